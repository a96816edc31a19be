/*
 * Runs one battle character or camp on a Spine skeleton. Init resolves stats and skills, joins a
 * BattleManager team and starts a state machine whose states are MEC coroutines tagged tag_FSM.
 * Each state loops once per frame until it changes _fsmState, then NextState starts the coroutine
 * for the new state. Spine events reach AnimEvent, which sets flags the loops poll and calls
 * HitEnemy on attack and skill keyframes. Hits and skills land in the target's OnHit and On*Skill
 * methods, which keep timed effects in _skillApplyInfoList and undo them from delayed coroutines.
 * SetDie may revive once; otherwise the death ends in DestroyMe, which despawns the object to the
 * Char pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Spine;
using Spine.Unity;
using CodeStage.AntiCheat.ObscuredTypes;
using PathologicalGames;
using MEC;

/// <summary>
/// Base behaviour for every battle character and camp. Init, DestroyMe, NotifyBattleStart and the
/// two NotifyAttackAnimation hooks are virtual so a subclass can extend them, and the base hooks do
/// nothing. DestroyMe returns the object to the Char pool instead of destroying it, so a later
/// spawn can reuse this instance. That is why Init and CachingVar reset so much state rather than
/// relying on field initialisers.
/// </summary>
public class CharBase : MonoBehaviour
{
    public int stageUniqueNum = -1;

    // 캐싱 변수
    public Transform _tr;
    /// <summary>
    /// Found in the children by CachingVar when not already assigned. That first lookup is the only
    /// place AnimEvent is subscribed to the animation state, so the handler is attached once per
    /// component however many times Init runs.
    /// </summary>
    public SkeletonAnimation _skelAnim;
    /// <summary>
    /// Not serialized, so the Inspector never stores it. Init clears it, and OnContinueSkill sets
    /// it on the first crowd-control effect from a camp. Later camp crowd control only shows the
    /// immunity text, so a camp can crowd-control a character at most once per spawn.
    /// </summary>
    [System.NonSerialized] public bool _isOnceCampCC = false;
    private Material _material;

    private GameMaster _gm;
    private BattleManager _bm;

    /// <summary>
    /// Skeleton slots whose bones anchor effects, the HP bar and projectiles. CachingVar looks each
    /// one up by name at every Init, and a slot is null when the skeleton has none of that name.
    /// Several Get*Pos methods then fall back to another slot or to the transform.
    /// </summary>
    private Slot _buffPosSlot;
    private Slot _skillBuffPosSlot;
    private Slot _hpBarPosSlot;
    private Slot _atkPosSlot;
    private Slot _skillPosSlot;
    private Slot _currPosSlot;
    private Slot _centerPosSlot;
    private Slot _hitPosSlot;
    private Slot _bulletPosSlot;
    private Slot _skillBulletPosSlot;
    /// <summary>
    /// Whether the skeleton data has idle-low, atk, skill and skillcast animations. The state loops
    /// use the atk, skill and skillcast flags to choose or skip a state. Idle-low moves skill
    /// effects to the centre anchor in SpawnSkillTypeEff.
    /// </summary>
    private bool _hasIdleLowAnim = false;
    private bool _hasAtkAnim = false;
    private bool _hasSkillAnim = false;
    private bool _hasSkillCastAnim = false;

    /// <summary>
    /// One-shot handshakes between AnimEvent and the state coroutines. The event handler sets a
    /// flag when Spine fires the matching event, and the waiting loop clears it as it leaves the
    /// state. Init clears them all so a reused object cannot end a state early on a stale flag.
    /// </summary>
    private bool _isStopMoveBackForDie = false;
    private bool _isDieAnimCompleted = false;
    private bool _isStopDieAnimCompleted = false;
    private bool _isAtkAnimCompleted = false;
    private bool _isSkillAnimCompleted = false;
    private bool _isSkillCastAnimCompleted = false;
    private bool _isGroggyAnimCompleted = false;
    /// <summary>
    /// Set by the stopMove animation event and cleared by move. While it is true, _WalkState keeps
    /// playing the walk animation but stops advancing the transform, so the walk animation's own
    /// events mark the pauses.
    /// </summary>
    private bool _isStopMoveForWalk = false;

    /// <summary>
    /// Reusable buffer. CachingVar creates it once and empties it by setting Length to 0 rather
    /// than allocating a new one for each spawn.
    /// </summary>
    private StringBuilder _sb;

    #region const text
    /// <summary>
    /// Names looked up in the Spine data: animation names passed to SetAnimation, event names
    /// matched in AnimEvent, and slot names passed to FindSlot. Each must match the skeleton data
    /// exactly. An absent animation name makes HasAnim false, and an event name that differs falls
    /// through to the default case and is ignored.
    /// </summary>
    public const string str_State = "State";
    public const string str_idle = "idle";
    public const string str_walk = "walk";
    public const string str_groggy = "groggy";
    public const string str_die = "die";
    public const string str_idle_low = "idle-low";
    public const string str_atk = "atk";
    public const string str_atk1 = "atk1";
    public const string str_atk2 = "atk2";
    public const string str_atk3 = "atk3";
    public const string str_atk4 = "atk4";
    public const string str_atk5 = "atk5";
    public const string str_atk6 = "atk6";
    public const string str_skill = "skill";
    public const string str_skill1 = "skill1";
    public const string str_skill2 = "skill2";
    public const string str_skill3 = "skill3";
    public const string str_skill4 = "skill4";
    public const string str_skill5 = "skill5";
    public const string str_skill6 = "skill6";
    public const string str_skill7 = "skill7";
    public const string str_skill8 = "skill8";
    public const string str_skill9 = "skill9";
    public const string str_skill10 = "skill10";
    public const string str_skill11 = "skill11";
    public const string str_skillCast = "skillcast";
    public const string str_idleCompleted = "idleCompleted";
    public const string str_walkCompleted = "walkCompleted";
    public const string str_groggyCompleted = "groggyCompleted";
    public const string str_dieCompleted = "dieCompleted";
    public const string str_atkCompleted = "atkCompleted";
    public const string str_skillCompleted = "skillCompleted";
    public const string str_skillCastCompleted = "skillcastCompleted";
    public const string str_move = "move";
    public const string str_stopMove = "stopMove";
    public const string str_dieStopMoveBack = "dieStopMoveBack";
    public const string str_stop_die = "stop_die";
    public const string str_Completed = "Completed";
    public const string str_play = "play";
    public const string str_hit = "hit";
    public const string str_BuffPos = "BuffPos";
    public const string str_SkillBuffPos = "SkillBuffPos";
    public const string str_HPBarPos = "HPBarPos";
    public const string str_AtkPos = "AtkPos";
    public const string str_SkillPos = "SkillPos";
    public const string str_CurrPos = "CurrPos";
    public const string str_CenterPos = "CenterPos";
    public const string str_HitPos = "HitPos";
    public const string str_BulletPos = "BulletPos";
    public const string str_SkillBulletPos = "SkillBulletPos";
    #endregion

    // Tag
    public string tag_FSM = "FSM";
    /// <summary>
    /// Tags that group MEC coroutines per character together with gameObject.GetInstanceID(), so
    /// FSM states and the debuff, buff and shield timers can be killed as separate groups. They are
    /// public instance fields rather than constants, so Unity serializes them and a prefab value
    /// can replace these initial strings.
    /// </summary>
    public string tag_DeBuff = "DeBuff";
    public string tag_Buff = "Buff";
    public string tag_PhyShield = "PhyShield";
    public string tag_MagShield = "MagShield";

    /// <summary>
    /// Current state. Each state coroutine loops only while this equals its own state, so any write
    /// here ends the running loop at its next check. The loop then calls NextState to start the
    /// coroutine for the new value. DieState is terminal: SetDie, NextState and OnHit all return at
    /// once when it is set.
    /// </summary>
    private FSM_State _fsmState = FSM_State.WalkState;
    /// <summary>
    /// Used as the user id for the stat lookup when Init receives a null userId.
    /// </summary>
    public string MajorCharID = "None";
    private string _userId = "None";

    /// <summary>
    /// HP at the end of Init, after enemy boosts, camp buffs and doubling. The HP bar draws
    /// _currCharStat.Hp divided by this value, so 500 left of 2000 shows a quarter bar.
    /// </summary>
    private double _basicallyHp = 0;

    /// <summary>
    /// Per-character battle counters: damage dealt and taken, heals, kills, deaths, skill and
    /// critical counts, evades and distance moved. Init replaces the object at every spawn, the
    /// AddBattleStas methods accumulate into it, and DestroyMe submits it through SaveBattleStas.
    /// </summary>
    public BattleStasInfo _battleStasInfo = new BattleStasInfo();

    /// <summary>
    /// _orgCharStat is the baseline from StatUtils after the spawn adjustments. _currCharStat holds
    /// the live values that damage, heals and skills change. Heals are capped at the baseline Hp,
    /// percent stat skills and percent HP damage scale from the baseline, and DelayedOnAtkCopy
    /// restores Atk from it.
    /// </summary>
    public CharStat _orgCharStat;
    public CharStat _currCharStat;

    // CharStatInfo
    public ObscuredInt _hp;
    public ObscuredInt _atkPower;
    public ObscuredInt _skillPower;

    public GD_Char _gd_Char;
    public CharInfo _charInfo;

    /// <summary>
    /// _orgSkillInfo comes from the skill table, keyed by animation id, and _currSkillInfo is what
    /// the states and HitEnemy use. The player's camp builds its own skill in AddCampPoisonSkill;
    /// for every other character Init assigns the table data as the current info.
    /// </summary>
    public SkillInfo _orgSkillInfo;
    public SkillInfo _currSkillInfo;

    /// <summary>
    /// Timed effects currently on this character (crowd-control debuffs, crowd-control buffs and
    /// shields), each tagged with its SkillApplyType. SkillUtils answers whether an effect is
    /// active by reading this list. OnContinueSkill and DoCharMakeShieldToMe add to it; the finish
    /// coroutines, AllImmunity, shield removal and CachingVar at each Init take entries out.
    /// </summary>
    [SerializeField] public List<SkillApplyInfo> _skillApplyInfoList = new List<SkillApplyInfo>();
    private SkillUtils _su;
    /// <summary>
    /// Effect transforms of crowd-control debuffs, kept so RemoveAllDebuff can despawn them all at
    /// once. A debuff that finishes on its own removes its own transform from this list.
    /// </summary>
    private List<Transform> skilltypeEffList = new List<Transform>();

    /// <summary>
    /// True from a skill1 event until DelayedRemoveSkillUsingChar runs, matching this character's
    /// registration in SkillUtils' list of skill users. DestroyMe uses it to unregister a character
    /// that dies partway through a skill.
    /// </summary>
    private bool _isUsingSkill;

    private string _animCharId;
    /// <summary>
    /// True for the player's side. Confusion flips this value while it lasts, and targeting, travel
    /// direction, facing and team-list membership all read it at the moment they run. A confused
    /// character therefore fights for the other side until the effect ends.
    /// </summary>
    private bool _isUnit = false;
    private bool _isCamp;
    private bool _isStealth = false;
    private bool _isClone = false;
    /// <summary>
    /// Limits revival to once per spawn: CheckResurrect sets it when a revival succeeds, and Init
    /// clears it.
    /// </summary>
    private bool _isAlreadyRevive = false;
    /// <summary>
    /// Sorting order set in CachingVar. It is also passed to the HP bar so the bar layers with this
    /// character.
    /// </summary>
    private int _orderInLayer = 0;
    /// <summary>
    /// Target chosen by the state loops and used again by HitEnemy and _StartHitEnemy. Those
    /// methods check range again because the target can move or die between the decision and the
    /// hit keyframe.
    /// </summary>
    private CharBase _targetCharBase;
    private CharBase _tempCharBase;
    /// <summary>
    /// The character that applied Aggro to this one. While an Aggro effect is active and this field
    /// is set, the states and hits consider only that character. CheckAggroChar clears it once
    /// BattleManager no longer reports that character alive, and the end of Aggro or Confusion
    /// clears it too.
    /// </summary>
    private CharBase _aggroCharBase;
    private List<CharBase> _tempCharBaseList = new List<CharBase>();
    public string AnimCharId { get { return _animCharId; } }
    public bool IsUnit { get { return _isUnit; } }
    public bool IsCamp { get { return _isCamp; } }
    public bool IsStealth { get { return _isStealth; } }
    public bool IsClone { get { return _isClone; } }
    public bool isalreadyRevive
    {
        get
        { 
            return _isAlreadyRevive;
        }
        set
        {
            _isAlreadyRevive = value;
        }
    }
    /// <summary>
    /// True when the current target lies behind this character relative to its team's forward
    /// direction. It flips both the facing in UpdateCharAnimDirection and the travel sign in
    /// CharDirection.
    /// </summary>
    private bool _isEnemyExistBack = false;
    public bool IsEnemyExistBack { get { return _isEnemyExistBack; } }
    public string userID {  get { return _userId; } }
    /// <summary>
    /// An enemy boss with no target stays idle until this is set. StartBossMove sets it after
    /// SetBossMoveTime's delay, and surviving a hit in OnHit sets it too. SetBossInfo and Init
    /// clear it.
    /// </summary>
    private bool _isReadyBossMove = false;

    /// <summary>
    /// Spawn scale passed to Init. ApplyScaleToStat multiplies the ranges by it, and every bullet
    /// spawned here receives it.
    /// </summary>
    private float _newScale = 1f;
    /// <summary>
    /// Countdown in scaled seconds. The Idle, Walk, Atk and Skill loops subtract deltaTime times
    /// BattleSpeed on each pass. IsCanUseSkillWithAtkDelay rolls for a skill only once it reaches
    /// 0, then resets it to GetNewAtkDelay; with AtkDelay 2 at speed 2 the next roll comes about 1
    /// s later.
    /// </summary>
    public float _skillAtkDelay = 0f;  // 0초보다 큰경우, Attack Delay
    public bool _isCampSummon = false;
    /// <summary>
    /// Gap that Update keeps between an enemy boss and the camp GetMyCamp returns for its side.
    /// With that camp at x = 120, the boss is held at x ≤ 105.
    /// </summary>
    private const float _bossFrontCamp = 15f;
    /// <summary>
    /// Converts MoveSpeed into world units. Each frame moves deltaTime × MoveSpeed × battle speed ×
    /// direction × 0.05, so MoveSpeed 100 at speed 1 covers 5 units per second.
    /// </summary>
    private const float _moveSpeedFactor = 0.05f;

    // Tag 및 Buff 보정치
    private CampSkinUtils _campSkinUtils;

    /// <summary>
    /// Percent bonus this character adds to its normal hits on bosses. ProcessBossAddDamageBuff
    /// sums it at Init, and _StartHitEnemy applies it per target. It stays 0 for the enemy side.
    /// </summary>
    private bool _isHaveBuffBossAddDamage = false;
    private double _buffBossAddDamageValue = 0d;
    public bool IsHaveBuffBossAddDamage
    {
        get
        {
            return _isHaveBuffBossAddDamage;
        }
        set
        {
            _isHaveBuffBossAddDamage = value;
        }
    }
    public double BuffBossAddDamageValue
    {
        get
        {
            return _buffBossAddDamageValue;
        }
        set
        {
            _buffBossAddDamageValue = value;
        }
    }

    /// <summary>
    /// Percent reduction applied when a normal hit from _StartHitEnemy lands on this character; the
    /// hitting side reads these values and lowers its Atk copy before calling OnHit.
    /// ProcessDamageDecreaseBuff computes them, so only player-side characters get a nonzero value.
    /// </summary>
    private bool _isHaveBuffDamageDecrease = false;
    private double _buffDamageDecreaseValue = 0d;
    public bool IsHaveBuffDamageDecrease
    {
        get
        {
            return _isHaveBuffDamageDecrease;
        }
        set
        {
            _isHaveBuffDamageDecrease = value;
        }
    }
    public double BuffDamageDecreaseValue
    {
        get
        {
            return _buffDamageDecreaseValue;
        }
        set
        {
            _buffDamageDecreaseValue = value;
        }
    }

    /// <summary>
    /// Summed trigger-rate bonus from ProcessSkillTriggerBuff. Init adds it to AdditionalSkillRate,
    /// which IsCanUseSkillWithAtkDelay adds to the skill table's trigger rate.
    /// </summary>
    private bool _isHaveBuffSkillTrigger = false;
    private double _buffSkillTriggerValue = 0d;
    public bool IsHaveBuffSkillTrigger
    {
        get
        {
            return _isHaveBuffSkillTrigger;
        }
        set
        {
            _isHaveBuffSkillTrigger = value;
        }
    }
    public double BuffSkillTriggerValue
    {
        get
        {
            return _buffSkillTriggerValue;
        }
        set
        {
            _buffSkillTriggerValue = value;
        }
    }

    private bool _isHaveBuffReflect = false;
    private double _buffReflectValue = 0d;
    public bool IsHaveBuffReflect
    {
        get
        {
            return _isHaveBuffReflect;
        }
        set
        {
            _isHaveBuffReflect = value;
        }
    }
    public double BuffReflectValue
    {
        get
        {
            return _buffReflectValue;
        }
        set
        {
            _buffReflectValue = value;
        }
    }

    /// <summary>
    /// Percent boosts that Init applies to enemy Atk and Hp in stage battles. They are stored so
    /// that Clone can pass the same values to the characters it spawns.
    /// </summary>
    private double _enemyHpAddBuff;
    private double _enemyAtkAddBuff;

    /// <summary>
    /// Handles of the latest debuff, buff and shield finish timers. While a buff or shield handle
    /// reports IsRunning, no second timer of that kind is started. AllImmunity and shield removal
    /// kill coroutines through these handles.
    /// </summary>
    CoroutineHandle _debuffCoroutine;
    CoroutineHandle _buffCoroutine;
    CoroutineHandle _phyShieldCoroutine;
    CoroutineHandle _magShieldCoroutine;

    /// <summary>
    /// Last skill bullet spawned by HitEnemy or by the eggfry sequence.
    /// </summary>
    BulletBase _spawnedSkillBullet;

    /// <summary>
    /// Pooled HP bar under this transform. It is null after DespawnHPBar, and UpdateHpBar checks
    /// for null before drawing.
    /// </summary>
    HPBar _hpBar;
    SpawnPool _tempSpawnPool;
    string _strEvent;

    #region OnDisable
    /// <summary>
    /// Stops every coroutine group and pending Invoke whenever the component is disabled, so no
    /// state loop, timer or delayed call keeps acting on an inactive object.
    /// </summary>
    void OnDisable()
    {
        KillAllCoroutineAndTimer();
    }
    #endregion

    #region Update
    /// <summary>
    /// Each frame, caps an enemy boss's x at the x of the camp GetMyCamp returns, minus
    /// _bossFrontCamp, and resets its rotation when it applies the cap. Player-side characters and
    /// non-bosses are untouched.
    /// </summary>
    void Update()
    {
        if (_charInfo.IsBoss)
        {
            if (!_isUnit)
            {
                CharBase targetCampCharBase = _bm.GetMyCamp(_isUnit);

                if (targetCampCharBase != null)
                {
                    if (_tr.position.x >= targetCampCharBase._tr.position.x - _bossFrontCamp)
                    {
                        _tr.SetPositionAndRotation(new Vector3(targetCampCharBase._tr.position.x - _bossFrontCamp, _tr.position.y, _tr.position.z), Quaternion.Euler(0, 0, 0));
                    }
                }
            }
        }

    }
    #endregion

    #region 캐싱
    /// <summary>
    /// Per-spawn setup, called from Init after _charInfo and _isUnit are set, because it reads
    /// both. It fills component and singleton caches only when they are empty and empties the
    /// effect list. It hides the skeleton with alpha 0 until Init shows it, finds every anchor slot
    /// again and caches which animations exist. Finally it sets sorting: the player's camp applies
    /// its skin at the current camp level, an enemy camp gets order 0, and other characters get an
    /// order from their Y position.
    /// </summary>
    private void CachingVar()
    {
        if (_sb == null)
        {
            _sb = new StringBuilder();
        }
        _sb.Length = 0;

        if (_tr == null) 
        { 
            _tr = this.gameObject.GetComponent<Transform>(); 
        }

        if (_gm == null)
        {
            _gm = GameMaster.instance;
        }

        if (_bm == null)
        {
            _bm = BattleManager.instance;
        }
        if (_su == null)
        {
            _su = Singleton<SkillUtils>.Instance;
        }

        if (_skillApplyInfoList == null)
        {
            _skillApplyInfoList = new List<SkillApplyInfo>();
        }
        // Cleared on every call, so effects recorded before a pooled object's last despawn do not
        // carry into the new spawn.
        _skillApplyInfoList.Clear();

        if (_skelAnim == null)
        {
            _skelAnim = this.gameObject.GetComponentInChildren<SkeletonAnimation>();

            // Editor를 통하여 소환할 때 null발생
            if (_skelAnim.state == null)
            {
                // Builds the animation state so that the Event subscription below has a state to
                // attach to.
                _skelAnim.Initialize(false);
            }
            _skelAnim.state.Event += AnimEvent;
            _material = _skelAnim.skeletonDataAsset.atlasAssets[0].materials[0];
        }
        _skelAnim.skeleton.A = 0;


        _buffPosSlot = _skelAnim.skeleton.FindSlot(str_BuffPos);
        _skillBuffPosSlot = _skelAnim.skeleton.FindSlot(str_SkillBuffPos);
        _hpBarPosSlot = _skelAnim.skeleton.FindSlot(str_HPBarPos);
        _atkPosSlot = _skelAnim.skeleton.FindSlot(str_AtkPos);
        _skillPosSlot = _skelAnim.skeleton.FindSlot(str_SkillPos);
        _currPosSlot = _skelAnim.skeleton.FindSlot(str_CurrPos);
        _centerPosSlot = _skelAnim.skeleton.FindSlot(str_CenterPos);
        // Skeletons without a CenterPos slot use HitPos as their centre; GetCenterPos repeats the
        // same fallback.
        if (_centerPosSlot == null) _centerPosSlot = _skelAnim.skeleton.FindSlot(str_HitPos);
        _hitPosSlot = _skelAnim.skeleton.FindSlot(str_HitPos);
        _bulletPosSlot = _skelAnim.skeleton.FindSlot(str_BulletPos);
        _skillBulletPosSlot = _skelAnim.skeleton.FindSlot(str_SkillBulletPos);


        _hasIdleLowAnim = HasAnim(str_idle_low);
        _hasAtkAnim = HasAnim(str_atk);
        _hasSkillAnim = HasAnim(str_skill);
        _hasSkillCastAnim = HasAnim(str_skillCast);
        // Characters whose id contains bombie never enter SkillCastState, even when the skeleton
        // has a skillcast animation, so their skill goes straight to SkillState.
        if (_charInfo.CharId.Contains("bombie"))
        {
            _hasSkillCastAnim = false;
        }

        // Camps are layered differently from fighters: the player's camp hands its look to
        // CampSkinUtils at the current upgrade level, created once and reinitialised on later
        // spawns.
        if (_charInfo.IsCamp)
        {
            if (_isUnit)
            {
                if (_campSkinUtils == null)
                {
                    _campSkinUtils = gameObject.GetComponentInChildren<CampSkinUtils>();

                    if (_campSkinUtils != null)
                    {
                        _campSkinUtils.InitForBattle();
                        _campSkinUtils.SetSkinLevel(CampUpgradeTable.instance.GetCurrentCampLevel());
                    }
                }
                else
                {
                    _campSkinUtils.InitForBattle();
                    _campSkinUtils.SetSkinLevel(CampUpgradeTable.instance.GetCurrentCampLevel());
                }

            }
            else
            {
                _orderInLayer = 0;
                SpineUtils.SetSpineCampLayer(_tr, UnityEngine.LayerMask.NameToLayer("Default"), _orderInLayer);
            }
        }
        else
        {
            _orderInLayer = BattleUtils.GetCharSpineLayerWithPosY(_tr.position.y);
            SpineUtils.SetSpineLayer(_tr, UnityEngine.LayerMask.NameToLayer("Default"), _orderInLayer);
        }

    }
    #endregion

    #region ApplyScaleToStat
    /// <summary>
    /// Scales the baseline ranges by _newScale and records it as spineScale. A boss with bullets
    /// and a scale above 1 grows AtkRange by a fixed 1.5 instead: at scale 2 an AtkRange of 10
    /// becomes 15 for it and 20 for everyone else. DamageRange and BuffRange scale by the full
    /// factor in every case. Camps keep their skill range; others scale _orgSkillInfo.AtkRange the
    /// same way as AtkRange. Init calls this after loading the skill info, since it writes into
    /// _orgSkillInfo.
    /// </summary>
    private void ApplyScaleToStat()
    {
        _orgCharStat.spineScale = _newScale;

        if (_charInfo.IsBoss && _newScale > 1)
        {
            if (_charInfo.HasBullet)
            {
                float diffValue = _newScale - 1;
                _orgCharStat.AtkRange *= 1.5f;
                _orgCharStat.DamageRange *= _orgCharStat.spineScale;
                _orgCharStat.BuffRange *= _orgCharStat.spineScale;

                if (!_charInfo.IsCamp)
                {
                    _orgSkillInfo.AtkRange *= 1.5f;
                    for (int i = 0; i < _orgSkillInfo.SkillItemList.Count; i++)
                    {
                    }
                    
                }
            }
            else
            {
                _orgCharStat.AtkRange *= _orgCharStat.spineScale;
                _orgCharStat.DamageRange *= _orgCharStat.spineScale;
                _orgCharStat.BuffRange *= _orgCharStat.spineScale;

                if (!_charInfo.IsCamp)
                {
                    _orgSkillInfo.AtkRange *= _orgCharStat.spineScale;
                    for (int i = 0; i < _orgSkillInfo.SkillItemList.Count; i++)
                    {
                    }
                }
            }
        }
        else
        {
            _orgCharStat.AtkRange *= _orgCharStat.spineScale;
            _orgCharStat.DamageRange *= _orgCharStat.spineScale;
            _orgCharStat.BuffRange *= _orgCharStat.spineScale;

            if (!_charInfo.IsCamp)
            {
                _orgSkillInfo.AtkRange *= _orgCharStat.spineScale;
                for (int i = 0; i < _orgSkillInfo.SkillItemList.Count; i++)
                {
                }
            }
        }

    }
    #endregion

    #region Init
    /// <summary>
    /// Prepares a spawned character for battle. Callers pass the team, table and game data, the
    /// clone flag, the percent boosts for enemy Hp and Atk, the spawn scale and an owning user id,
    /// where null means MajorCharID. The order matters. Fields come first, then caches, stats and
    /// skills, then battle speed and the reset of transient flags. Visuals, team registration and
    /// the camp and team buffs follow, then _basicallyHp, the state machine and the HP bar, and
    /// last the buff totals and an initial freeze.
    /// </summary>
    public virtual void Init(bool isUnit, 
                             CharInfo charInfo, 
                             GD_Char gd_char, 
                             bool isClone, 
                             double enemyHpAddBuff,
                             double enemyAtkAddBuff,
                             float newScale, 
                             string userId, 
                             bool isCampSummon = false)
    {
        // These fields must be set before CachingVar runs, because it reads _charInfo and _isUnit.
        _isUnit = isUnit;
        _isCamp = charInfo.IsCamp;
        _charInfo = charInfo;
        _gd_Char = gd_char;
        _isClone = isClone;
        _enemyHpAddBuff = enemyHpAddBuff;
        _enemyAtkAddBuff = enemyAtkAddBuff;
        _newScale = newScale;
        _isCampSummon = isCampSummon;
        _isOnceCampCC = false;

        // 캐싱
        CachingVar();

        // 전투 스탯 관련
        StatUseType battleStatUseType = StatUseType.StageBattle;

        _battleStasInfo.objectId = gd_char.objectId;

        if (_bm.BattleType == BattleType.Stage)
        {
            battleStatUseType = StatUseType.StageBattle;
        }

        // A fresh counter object for each spawn, so statistics from the previous use of this
        // pooled object are not carried over.
        _battleStasInfo = new BattleStasInfo();
        _battleStasInfo.objectId = gd_char.objectId;

        if (userId == null) _userId = MajorCharID;
        else _userId = userId;

        _orgCharStat = _gm.statUtils.GetBattleCharStat(battleStatUseType, _userId, _charInfo, _gd_Char);

        // 적팀에 추가 스탯 적용
        if (!_isUnit)
        {
            // Stage enemies gain the percent boosts: Atk 200 with enemyAtkAddBuff 50 becomes 200 +
            // 200 × 50 × 0.01 = 300.
            if (_bm.BattleType == BattleType.Stage )
            {
                _orgCharStat.Atk = _orgCharStat.Atk + _orgCharStat.Atk * _enemyAtkAddBuff * 0.01d;
                _orgCharStat.Hp = _orgCharStat.Hp + _orgCharStat.Hp * _enemyHpAddBuff * 0.01d;
            }
        }
        else
        {
            // Player-side non-camp characters double Atk when BattleManager's double-attack flag
            // is on. The player's camp is doubled later, after its camp buffs.
            if (_isUnit && !_isCamp && _bm.IsUnitAtkPower2X)
            {
                _orgCharStat.Atk = _orgCharStat.Atk * 2d;  // 2배
            }
        }

        // currCharStat
        _currCharStat = _orgCharStat;


        // GetSkillInfo fills _orgSkillInfo through its out parameter, replacing the empty instance
        // created just before.
        _animCharId = MyStrings.GetAnimCharId(_charInfo.CharId);
        _orgSkillInfo = new SkillInfo();
        _gm.skillTable.GetSkillInfo(_animCharId, out _orgSkillInfo);
        ApplyScaleToStat();  // 배율은 모든 char 공통
        // The player's camp builds its own skill list. Every other character uses the table skill
        // and starts its skill countdown from CharInfo.AtkDelay.
        if (_isCamp && _isUnit)
        {
            _currSkillInfo.SkillItemList = new List<SkillItem>();
            AddCampPoisonSkill();
        }
        else
        {
            _currSkillInfo = _orgSkillInfo;
            _skillAtkDelay = _charInfo.AtkDelay;
        }

        // Sets the animation time scale and the speed-dependent slide values. It writes into
        // _currCharStat, so it runs after the current stats are in place.
        UpdateBattleSpeed((float)_bm.BattleSpeed);

        // Temporal Var
        _targetCharBase = null;
        // Transient combat state is reset here because the object may come back from the pool
        // carrying values from its previous life.
        _isEnemyExistBack = false;
        _isStopMoveBackForDie = false;
        _isDieAnimCompleted = false;
        _isStopDieAnimCompleted = false;
        _isAtkAnimCompleted = false;
        _isSkillAnimCompleted = false;
        _isSkillCastAnimCompleted = false;
        _isGroggyAnimCompleted = false;
        _isStopMoveForWalk = false;
        _isReadyBossMove = false;
        _isUsingSkill = false;
        _isAlreadyRevive = false;
        _isStealth = false;
        _aggroCharBase = null;
        _spawnedSkillBullet = null;
        _isFreeze = false;

        // Flip
        UpdateCharAnimDirection();

        // Show char
        if (_charInfo.IsCamp)
        {
            // Camps appear at once. Other characters stay at alpha 0 from CachingVar for one
            // frame, and then _StartDelayedShowSpineAlpha shows them.
            _skelAnim.skeleton.A = 1f;
        }
        else
        {
            Timing.RunCoroutine(_StartDelayedShowSpineAlpha(), this.gameObject);
        }

        // CharAnimatinoReset
        _skelAnim.skeleton.SetToSetupPose();
        _skelAnim.state.ClearTracks();
        if (_isCamp)
        {
        }
        else
        {
            if (_charInfo.IsEvolve)
            {
                SpineUtils.SetSkin(gameObject, "2");
            }
            else
            {
                SpineUtils.SetSkin(gameObject, "1");
            }
            SpineUtils.SetIdleHighAnimIfPossible(gameObject);
        }

        // Joining the team list makes this character visible to BattleManager's target searches.
        _bm.AddCharToTeam(_isUnit, this);

        // Called only to refresh the cached CurrPos slot; the returned position is discarded.
        GetCurrPos();

        if (_isCamp)
        {
            // The player's camp stats are built in this order: the lab camp buffs add to
            // DamageRange, Atk and Hp, CampUpgradeTable adds the camp self buff, and then Atk
            // doubles when the double-attack flag is on. With no self buff, Atk 100 plus a lab
            // bonus of 20 ends at 240.
            if (_isUnit)
            {
                // 캠프 버프로 인한 증가
                _currCharStat.DamageRange = _currCharStat.DamageRange + LabBuffTable.instance.CampBuffValue(DataKey.camp_damagerange.ToString(), BuffType.CampDamageRange);
                _currCharStat.Atk = _currCharStat.Atk + LabBuffTable.instance.CampBuffValue(DataKey.camp_atk.ToString(), BuffType.CampAtk);
                _currCharStat.Hp = _currCharStat.Hp + LabBuffTable.instance.CampBuffValue(DataKey.camp_hp.ToString(), BuffType.CampHp);
                _currCharStat = CampUpgradeTable.instance.AddCampSelfBuff(_currCharStat);
                if (_bm.IsUnitAtkPower2X)
                {
                    _currCharStat.Atk = _currCharStat.Atk * 2d;  // 2배
                }
                // The TutorialManager receives a reference to this camp only when
                // userInfo.IsTutorial is false.
                if (!GameData.instance.userInfo.IsTutorial)
                {
                    MenuManager.instance.tutorialManagerObj.GetComponent<TutorialManager>().userCamp = this.gameObject;
                }
            }
            else
            {
                if (!GameData.instance.userInfo.IsTutorial)
                {
                    MenuManager.instance.tutorialManagerObj.GetComponent<TutorialManager>().enemyCamp = this.gameObject;
                }
            }
        }
        else
        {
            // Non-camp characters get the camp-level team effects: CampUpgradeTable buffs the
            // player side and debuffs the enemy side.
            if (_isUnit)
            {
                _currCharStat = CampUpgradeTable.instance.AddCampCharBuff(_currCharStat);
            }
            else
            {
                _currCharStat = CampUpgradeTable.instance.AddCampEnemyDebuff(_currCharStat);
            }
        }

        // hp
        _basicallyHp = _currCharStat.Hp;

        // State
        Timing.RunCoroutine(_InitState(), this.gameObject.GetInstanceID(), tag_FSM);

        // HPBar
        Transform hpBarParent = PathologicalGames.PoolManager.Pools[PoolName.Char.ToString()].Spawn(PoolName.HPBar.ToString(), GetHPBarPos(), Quaternion.identity, _tr);

        // The HP bar is parented to this transform, so its scale is set to the inverse of the
        // parent's x scale to keep its world size fixed. A character at localScale 0.7 gives the
        // bar a scale of 1 / 0.7 ≈ 1.43.
        float scaleValue = 1f / _tr.localScale.x;
        hpBarParent.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
        _hpBar = hpBarParent.GetComponent<HPBar>();
        _hpBar.Init(_isUnit, _charInfo.IsCamp || _charInfo.IsBoss, _orderInLayer);
        // SkillUtils tracks the bar from here on, and DespawnHPBar removes it from there.
        _su.AddHPBar(_hpBar);
        UpdateHpBar();

        // Init Buff
        ProcessBossAddDamageBuff();
        ProcessDamageDecreaseBuff();
        ProcessSkillTriggerBuff();
        // Adds the summed trigger bonus once per spawn. With a bonus of 5 and a table trigger rate
        // of 20, IsCanUseSkill receives 25.
        if (IsHaveBuffSkillTrigger)
        {
            _currCharStat.AdditionalSkillRate = _currCharStat.AdditionalSkillRate + (float)BuffSkillTriggerValue;
        }

        // 얼리기 스킬
        if (!_isUnit && _bm.IsInFreeze)
        {
            // An enemy spawned while the freeze spell is active starts frozen and takes the freeze
            // damage, like the enemies already on the field.
            StartFreeze();
        }
    }
    #endregion

    /// <summary>
    /// Turns a freshly initialised character into a weaker copy. Atk, Hp, both defences, the
    /// critical values and Evade are multiplied by percentRate, and then the current stats restart
    /// from that baseline. Clone passes SkillValue × 0.01, so a SkillValue of 50 halves Atk 200 to
    /// 100.
    /// </summary>
    public void UpdateCloneInfo(float percentRate)
    {
        // Stat
        _isClone = true;
        _orgCharStat.Atk *= percentRate;
        _orgCharStat.Hp *= percentRate;
        _orgCharStat.PhyDef *= percentRate;
        _orgCharStat.MagDef *= percentRate;
        _orgCharStat.CriPercent *= percentRate;
        _orgCharStat.CriDamage *= percentRate;
        _orgCharStat.Evade *= percentRate;
        _currCharStat = _orgCharStat;
    }

    #region _StartDelayedShowSpineAlpha
    /// <summary>
    /// Shows the skeleton one frame after Init by setting its alpha back to 1.
    /// </summary>
    IEnumerator<float> _StartDelayedShowSpineAlpha()
    {
        // Show char
        yield return Timing.WaitForOneFrame;
        _skelAnim.skeleton.A = 1f;
    }
    #endregion

    #region StopAllFSMCoroutine
    /// <summary>
    /// Kills only this character's FSM group. Debuff, buff and shield timers and gameObject-bound
    /// coroutines keep running.
    /// </summary>
    private void StopAllFSMCoroutine()
    {
        Timing.KillCoroutines(this.gameObject.GetInstanceID(), tag_FSM);
    }
    #endregion

    #region SetIdle
    /// <summary>
    /// Restarts the idle loop. Without isForce it does nothing while the character is already idle.
    /// Crowd control, freeze and ResetChar force it, so a running idle loop is replaced by a fresh
    /// one that weighs the new effects from the top of its decision.
    /// </summary>
    public void SetIdle(bool isForce)
    {
        if (!isForce)
        {
            if (_fsmState == FSM_State.IdleState)
            {
                return;
            }
        }

        StopAllFSMCoroutine();
        Timing.RunCoroutine(_IdleState(), this.gameObject.GetInstanceID(), tag_FSM);
    }
    #endregion
    #region SetAtk
    /// <summary>
    /// Starts the attack state unless it is already running.
    /// </summary>
    public void SetAtk()
    {
        if (_fsmState == FSM_State.AtkState)
        {
            return;
        }

        StopAllFSMCoroutine();
        Timing.RunCoroutine(_AtkState(), this.gameObject.GetInstanceID(), tag_FSM);
    }
    #endregion
    #region ForceSetSkill
    /// <summary>
    /// Player request to fire this character's skill now. It qualifies only for a player-side
    /// non-camp character with no active timed effect, standing in Idle, Walk or Atk. It then
    /// switches to SkillState, plays the confirm sound and returns true; any other case plays the
    /// error sound and returns false. The switch bypasses the trigger roll and leaves the countdown
    /// untouched.
    /// </summary>
    public bool ForceSetSkill()
    {
        if (!_isUnit || IsCamp)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_Match3_WrongMove);
            return false;
        }

        if (_skillApplyInfoList.Count > 0)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_Match3_WrongMove);
            return false;
        }

        if (_fsmState == FSM_State.IdleState
            || _fsmState == FSM_State.WalkState
            || _fsmState == FSM_State.AtkState)
        {
            SetSkill();
            SoundManager.instance.PlayUISFX(UISoundType.sfx_gacha1A);
            return true;
        }
        else
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_Match3_WrongMove);
            return false;
        }
    }
    #endregion
    #region GetCharState
    /// <summary>
    /// Same eligibility test as ForceSetSkill, without sounds or a state change, so a caller can
    /// ask whether the skill is ready.
    /// </summary>
    public bool GetCharState()
    {
        if (!_isUnit || IsCamp)
        {
            return false;
        }

        if (_skillApplyInfoList.Count > 0)
        {
            return false;
        }

        if (_fsmState == FSM_State.IdleState
            || _fsmState == FSM_State.WalkState
            || _fsmState == FSM_State.AtkState)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
    #region SetSkill
    /// <summary>
    /// Switches to SkillState; _SkillState itself falls back to idle when the skeleton has no skill
    /// animation.
    /// </summary>
    private void SetSkill()
    {
        if (_fsmState == FSM_State.SkillState)
        {
            return;
        }

        StopAllFSMCoroutine();
        Timing.RunCoroutine(_SkillState(), this.gameObject.GetInstanceID(), tag_FSM);
    }
    #endregion
    #region SetSkillCast
    /// <summary>
    /// Switches to SkillCastState, whose completion event later runs ProcessSkillCast.
    /// </summary>
    private void SetSkillCast()
    {
        if (_fsmState == FSM_State.SkillCastState)
        {
            return;
        }

        StopAllFSMCoroutine();
        Timing.RunCoroutine(_SkillCastState(), this.gameObject.GetInstanceID(), tag_FSM);
    }
    #endregion

    #region SetCampHit
    /// <summary>
    /// Plays a one-shot hit reaction on a damaged camp and queues idle after it, mirrored on the
    /// camp skin. It is skipped while the camp is attacking, so the attack animation is not cut
    /// off.
    /// </summary>
    private void SetCampHit()
    {
        if (_fsmState != FSM_State.AtkState)
        {
            _skelAnim.state.SetAnimation(0, str_hit, false);
            NotifyAttackAnimationSet(str_hit, false);
            _skelAnim.state.AddAnimation(0, str_idle, true, 0f);
            NotifyAttackAnimationAdd(str_idle, true, 0f);

            if (_campSkinUtils != null)
            {
                _campSkinUtils.SetAnimation(str_hit, false);
                _campSkinUtils.AddAnimation(str_idle, true);
            }
        }
    }
    #endregion

    #region SetDie
    /// <summary>
    /// Entry point for death from any cause. The death counter increments before the revival check,
    /// so a revived character still counts one death.
    /// </summary>
    public void SetDie()
    {
        if (_fsmState == FSM_State.DieState)
        {
            return;
        }

        AddBattleStasDie();

        // On resurrection, every coroutine on this object is killed, including buff and debuff
        // timers, and the crowd-control debuffs are ended. Then the die-and-revive sequence
        // starts. The state is set to DieState first so NextState and OnHit ignore the body
        // meanwhile.
        if (CheckResurrect())
        {
            _fsmState = FSM_State.DieState;
            Timing.KillCoroutines(this.gameObject.GetInstanceID());
            Timing.KillCoroutines(this.gameObject);
            RemoveAllDebuff();
            Timing.RunCoroutine(_Resurrect(), this.gameObject.GetInstanceID(), tag_FSM);
        }
        else
        {
            // 얼리기 끝
            if (!_isUnit && !_isCamp)
            {
                StopFreeze();
            }

            // Boss Die
            if (_bm.BattleType == BattleType.Stage)
            {
                // In stage battles an enemy's death removes the boss banner when the enemy is a
                // boss, and it pays rewards. Every enemy grants gold and capsules through a
                // coroutine, and the enemy camp also grants an orb.
                if (!_isUnit && _charInfo.IsBoss)
                {
                    StageBossAppear.instance.DestroyMe();
                }

                // 적 영웅 골드와 캡슐 지급
                if (!_isUnit)
                {
                    if (_isCamp)
                    {
                        _gm.buffUtils.AddStageClearGetOrb(_tr);
                        Timing.RunCoroutine(_gm.buffUtils.AddStageEnemyGetGoldAndCapsule(_tr, _charInfo));
                    }
                    else
                    {
                        Timing.RunCoroutine(_gm.buffUtils.AddStageEnemyGetGoldAndCapsule(_tr, _charInfo));
                    }
                }
            }

            // Hp is forced to 0 so IsDie holds even when SetDie was reached without damage. Then
            // the bar is redrawn, gameObject-bound coroutines such as stat reverts, skill hits and
            // poison ticks are stopped, and the die state starts in the FSM group.
            _currCharStat.Hp = 0;
            UpdateHpBar();
            Timing.KillCoroutines(this.gameObject);
            Timing.RunCoroutine(_DieState(), this.gameObject.GetInstanceID(), tag_FSM);
        }
    }
    #endregion
    #region SetGroggy
    /// <summary>
    /// Starts the groggy state unless it is already running.
    /// </summary>
    private void SetGroggy()
    {
        if (_fsmState == FSM_State.GroggyState)
        {
            return;
        }

        StopAllFSMCoroutine();
        Timing.RunCoroutine(_GroggyState(), this.gameObject.GetInstanceID(), tag_FSM);
    }
    #endregion
    #region SetWalk
    /// <summary>
    /// Starts the walk state unless it is already running.
    /// </summary>
    private void SetWalk()
    {
        if (_fsmState == FSM_State.WalkState)
        {
            return;
        }

        StopAllFSMCoroutine();
        Timing.RunCoroutine(_WalkState(), this.gameObject.GetInstanceID(), tag_FSM);
    }
    #endregion

    /// <summary>
    /// Extra voice for boss skill keyframes, chosen by animation id. Two bosses sound only on
    /// skill1 and the other listed ones on every skill event; ids not listed play nothing.
    /// </summary>
    private void PlayBossSkillSound(string strEvent)
    {
        if (_animCharId.Equals(CastleParadeString.E_bossgoblin.ToString()))
        {
            if (strEvent.Equals(str_skill1))
            {
                SoundManager.instance.PlayBattleSFX(SfxType.sfx_E_bossgoblin_2);
            }
            else { }
        }

        else if (_animCharId.Equals(CastleParadeString.E_catboss.ToString()))
        {
            if (strEvent.Equals(str_skill1))
            {
                SoundManager.instance.PlayBattleSFX(SfxType.sfx_E_catboss_2);
            }
            else { }
        }

        else if (_animCharId.Equals(CastleParadeString.E_deadtree.ToString()))
        {
            SoundManager.instance.PlayBattleSFX(SfxType.sfx_E_deadtree);
        }

        else if (_animCharId.Equals(CastleParadeString.E_maskgoblin.ToString()))
        {
            SoundManager.instance.PlayBattleSFX(SfxType.sfx_E_maskgoblin);
        }


        else if (_animCharId.Equals(CastleParadeString.E_twins.ToString()))
        {
            SoundManager.instance.PlayBattleSFX(SfxType.sfx_E_twins);
        }
    }

    /// <summary>
    /// Spine event handler, subscribed once in CachingVar; the event names drive combat. atk1–atk6
    /// and skill1–skill11 call HitEnemy, so an animation carrying several such events hits several
    /// times. move and stopMove gate walking, and the *Completed events set the flags the state
    /// loops wait on.
    /// </summary>
    public void AnimEvent(TrackEntry trackEntry, Spine.Event e)
    {
        _strEvent = e.ToString();

        // 기술 사용 세팅
        if (_strEvent == str_skill1)
        {
            // skill1 also marks the start of a skill: the character registers as a skill user, and
            // Invoke clears the mark after CoolTime seconds. Invoke finds the method by its name
            // string, so renaming DelayedRemoveSkillUsingChar breaks this without a compile error.
            // This delay is not divided by the animation time scale, unlike the skill durations
            // elsewhere.
            _isUsingSkill = true;
            _su.AddSkillUsingChar(_tr);

            // CoolTime이후 사용 불가
            Invoke("DelayedRemoveSkillUsingChar", _currSkillInfo.CoolTime);
        }

        // Atk와 Skill은 상황에따라 변경될 수 있다.
        switch (_strEvent)
        {
            case str_atk1:
            case str_atk2:
            case str_atk3:
            case str_atk4:
            case str_atk5:
            case str_atk6:
                HitEnemy();
                break;
            case str_skill1:
            case str_skill2:
            case str_skill3:
            case str_skill4:
            case str_skill5:
            case str_skill6:
            case str_skill7:
            case str_skill8:
            case str_skill9:
            case str_skill10:
            case str_skill11:
                PlayBossSkillSound(_strEvent);
                HitEnemy();
                break;
            // Walk pauses come from the walk animation: stopMove halts the transform and move
            // resumes it.
            case str_stopMove:
                _isStopMoveForWalk = true;
                break;
            case str_move:
                _isStopMoveForWalk = false;
                break;
            // Ends the backward slide of a dying character. The first time this event arrives, a
            // non-camp character's HP bar is removed; a camp keeps its bar until dieCompleted.
            case str_dieStopMoveBack:
                if (!_isCamp)
                {
                    if (!_isStopMoveBackForDie)
                    {
                        DespawnHPBar();
                    }
                }
                _isStopMoveBackForDie = true;
                break;
            case str_idleCompleted:
                break;
            case str_walkCompleted:
                break;
            // For a camp this event ends a stage battle. The player's camp dying fails the stage,
            // and the enemy camp dying clears it.
            case str_dieCompleted:
                _isDieAnimCompleted = true;

                if (_isCamp)
                {
                    DespawnHPBar();

                    if (_bm.BattleType == BattleType.Stage)
                    {
                        if (_isUnit)
                        {
                            _bm.OnStageFail();
                        }
                        else
                        {
                            _bm.OnStageClear();
                        }
                    }
                }
                break;
            case str_groggyCompleted:
                _isGroggyAnimCompleted = true;
                break;
            case str_atkCompleted:
                _isAtkAnimCompleted = true;
                break;
            // Skill completions count toward the skill statistic. A skillcast completion also
            // counts, and then runs the cast payload.
            case str_skillCompleted:
                _isSkillAnimCompleted = true;
                AddBattleStasSkillCount();
                break;
            case str_skillCastCompleted:
                _isSkillCastAnimCompleted = true;
                AddBattleStasSkillCount();
                // skillcast 종료 후 스킬 발동
                ProcessSkillCast();
                break;
            default:
                break;
        }
    }

    #region Skill Cast
    /// <summary>
    /// Runs the cast payload for the first skill item only. Only stealth and teleport items do
    /// anything there.
    /// </summary>
    private void ProcessSkillCast() 
    {
        Timing.RunCoroutine(_StartStealthTeleportSkill(_currSkillInfo.SkillItemList[0]), this.gameObject);
    }

    /// <summary>
    /// Stealth makes the character half transparent and untargetable, because OnHit ignores it, and
    /// it walks forward for the skill duration before firing its skill. Teleport shows the effect,
    /// waits 0.1 s and jumps in front of the enemy camp. The player side lands at campX − (AtkRange
    /// + 1) and the enemy side at campX + (AtkRange − 1): with camp x 50 and AtkRange 5 that is 44
    /// or 54. It then fires its skill.
    /// </summary>
    IEnumerator<float> _StartStealthTeleportSkill(SkillItem skillItem) 
    {
        if (skillItem.SkillType == SkillType.Stealth)
        {
            _isStealth = true;
            _skelAnim.skeleton.A = 0.5f;
            SetWalk();

            // Dividing by the animation time scale keeps the effect the same length in animation
            // time: 4 s at double speed waits 2 s.
            float newDuration = (float)skillItem.SkillDuration / _skelAnim.timeScale;
            yield return Timing.WaitForSeconds(newDuration);

            _isStealth = false;
            _skelAnim.skeleton.A = 1f;
            
            SetSkill();
        }
        else if (skillItem.SkillType == SkillType.Teleport)
        {
            // 순간이동 스킬
            Transform effTr = SpawnSkillTypeEff(skillItem, true, false);
            yield return Timing.WaitForSeconds(0.1f);

            CharBase enemyCamp = _bm.GetEnemyCamp(_isUnit);

            if (enemyCamp != null)
            {
                Vector3 teleportPosition = enemyCamp._tr.localPosition;
                if (_isUnit)
                {
                    teleportPosition.x -= (_currCharStat.AtkRange + 1f); 
                }
                else
                {
                    teleportPosition.x += (_currCharStat.AtkRange - 1f);
                }
                _tr.localPosition = teleportPosition;
            }

            SetSkill();
        }
        else
        {
            // it doesn't need to do anything
        }
        yield return 0f;
    }
    #endregion

    #region FSM
    /// <summary>
    /// Invoked CoolTime seconds after a skill1 event to end the skill-user mark.
    /// </summary>
    private void DelayedRemoveSkillUsingChar()
    {
        _isUsingSkill = false;
        _su.RemoveSkillUsingChar(_tr);
    }
    /// <summary>
    /// Chooses the first state: camps and enemy bosses start idle, and everything else walks.
    /// NextState then starts that state's loop in the FSM group.
    /// </summary>
    public IEnumerator<float> _InitState()
    {
        if (_charInfo.IsCamp)
        {
            // 캠프
            _fsmState = FSM_State.IdleState;
        }
        // 보스 대비 멈춰있기
        else if (_charInfo.IsBoss && !_isUnit)
        {
            _fsmState = FSM_State.IdleState;
        }
        else
        {
            _fsmState = FSM_State.WalkState;
        }

        NextState();
        yield return 0f;
    }

    /// <summary>
    /// Rolls for a skill at most once per attack delay. While _skillAtkDelay is positive it returns
    /// false. At 0 or below it resets the countdown and asks SkillUtils with the table trigger rate
    /// plus AdditionalSkillRate. A failed roll still costs the full delay.
    /// </summary>
    private bool IsCanUseSkillWithAtkDelay() 
    {
        if (_skillAtkDelay <= 0f)
        {
            _skillAtkDelay = GetNewAtkDelay();
            float triggerRate = (float)GetCurrCharStat(CharStatType.SkillTrigger) + _currCharStat.AdditionalSkillRate;
            return _su.IsCanUseSkill(_tr,
                                _isUnit,
                                triggerRate);
        }

        return false;
    }

    /// <summary>
    /// Idle state and the main decision point. Every pass picks the next state. A pass that keeps
    /// IdleState loops again a frame later, and the loop ends through NextState only when another
    /// state is chosen. Non-camp characters wait one attack delay per pass before deciding, which
    /// paces their attacks.
    /// </summary>
    public IEnumerator<float> _IdleState()
    {
        _skelAnim.skeleton.SetToSetupPose();

        _fsmState = FSM_State.IdleState;
        // After the battle ends, idle is queued behind the current animation instead of cutting it
        // off, and the loop below just keeps idling.
        if (_bm.IsBattleDone)
        {
            _skelAnim.state.AddAnimation(0, str_idle, true, 0f);

            if (_campSkinUtils != null)
            {
                _campSkinUtils.AddAnimation(str_idle, true);
            }
        }
        else
        {
            _skelAnim.state.SetAnimation(0, str_idle, true);

            if (_campSkinUtils != null)
            {
                _campSkinUtils.SetAnimation(str_idle, true);
            }

            NotifyAttackAnimationSet(str_idle, true);
        }

        while (_fsmState == FSM_State.IdleState)
        {
            // Advances the skill countdown by one frame of scaled time per pass.
            _skillAtkDelay -= Time.deltaTime * _bm.BattleSpeed;
            // Battle Done
            if (_bm.IsBattleDone)
            {
                _fsmState = FSM_State.IdleState;
            }
            // Camp
            else if (_charInfo.IsCamp)
            {
                // 캠프 공격
                if (!_isUnit)
                {
                    // Only the enemy camp attacks from here. When its countdown expires and an
                    // enemy is within AtkRange, it resets the countdown and attacks if it has an
                    // attack animation. The player's camp stays in this loop without acting.
                    if (_skillAtkDelay <= 0)
                    {
                        _targetCharBase = _bm.GetNearestEnemyChar(_isUnit,
                                                                        _tr.position,
                                                                        _currCharStat.AtkRange,
                                                                        false);
                        if (_targetCharBase)
                        {
                            if (_hasAtkAnim)
                            {
                                _skillAtkDelay = GetNewAtkDelay();
                                _fsmState = FSM_State.AtkState;
                            }
                            else
                            {
                                _fsmState = FSM_State.IdleState;
                            }
                        }
                        else
                        {
                            _fsmState = FSM_State.IdleState;
                        }

                    }
                    else
                    {
                        _fsmState = FSM_State.IdleState;
                    }
                }
            }
            // Boss, Normal
            else
            {
                // 몬스터 이동
                if (!_charInfo.IsCamp && _su.IsUsingMoveSwitchSkill(_skillApplyInfoList))
                {
                    // A move-switch effect overrides every other choice and sends the character
                    // walking.
                    _fsmState = FSM_State.WalkState;
                    break;
                }

                // 공격 혹은 이동
                float newDuration = GetNewAtkDelay();
                // Pauses one attack delay before deciding, which sets the rhythm between attacks:
                // AtkDelay 1.5 at battle speed 1.5 waits 1 s.
                yield return Timing.WaitForSeconds(newDuration);

                // Battle Done을 빠르게 캐치하기 위해서 한번 더 체크
                if (_bm.IsBattleDone)
                {
                    _fsmState = FSM_State.IdleState;
                    break;
                }

                // Stealth
                if (_isStealth)
                {
                    // A stealthed character ignores other characters and cares only about the
                    // enemy camp. It attacks if the camp is within DamageRange and otherwise walks
                    // forward.
                    _isEnemyExistBack = false;
                    UpdateCharAnimDirection();
                    bool isCampEnemyInAtkRange = _bm.IsEnemyCampInAtkRange(_isUnit, _tr.position, _currCharStat.DamageRange);

                    if (isCampEnemyInAtkRange)
                    {
                        _fsmState = FSM_State.AtkState;
                        break;
                    }
                    else
                    {
                        _fsmState = FSM_State.WalkState;
                        break;
                    }
                }

                // Under Aggro with a living source, that source is the only allowed target: attack
                // it when it is within AtkRange, otherwise walk toward it.
                CheckAggroChar();
                if (_su.IsUsingSkill(_skillApplyInfoList, SkillType.Aggro) && _aggroCharBase != null)
                {
                    _targetCharBase = _bm.GetSpecificEnemyInRange(_isUnit, _aggroCharBase, _tr.position, _currCharStat.AtkRange);

                    if (_targetCharBase != null)
                    {
                        _fsmState = FSM_State.AtkState;
                    }
                    else
                    { 
                        _fsmState = FSM_State.WalkState;
                    }

                    UpdateEnemyExistBack();
                    UpdateCharAnimDirection();
                    break;
                }

                // Stop-move effects keep the character idle. Under Hold it may still attack an
                // enemy already within AtkRange.
                if (_su.IsUsingStopMoveSkill(_skillApplyInfoList))
                {
                    if (_su.IsUsingHoldSkill(_skillApplyInfoList))
                    {
                        _targetCharBase = _bm.GetNearestEnemyChar(_isUnit,
                                                                _tr.position,
                                                                _currCharStat.AtkRange,
                                                                true);
                        if (_targetCharBase)
                        {
                            _fsmState = FSM_State.AtkState;
                            break;
                        }
                        else
                        {
                            _fsmState = FSM_State.IdleState;
                        }

                    }
                    else
                    {
                        _fsmState = FSM_State.IdleState;
                    }
                }
                else if (_su.IsUsingMoveSwitchSkill(_skillApplyInfoList))
                {
                    _fsmState = FSM_State.WalkState;
                }
                else
                {
                    // Normal decision. A skill is tried first when an enemy is within the skill's
                    // range, no stop-skill effect is active and this is not a clone. A passing
                    // roll picks SkillCastState when a cast animation exists, else SkillState. If
                    // no skill was chosen, an enemy within AtkRange means attack and none means
                    // walk. The second lookup after the roll confirms the target again.
                    _targetCharBase = _bm.GetNearestEnemyChar(_isUnit,
                                                               _tr.position,
                                                               _currSkillInfo.AtkRange,
                                                               false);
                    // Skill Priority
                    if (_targetCharBase && !_su.IsUsingStopSkillSkill(_skillApplyInfoList) && !_isClone)
                    {
                        if (IsCanUseSkillWithAtkDelay())
                        {
                            _targetCharBase = _bm.GetNearestEnemyChar(_isUnit,
                                                               _tr.position,
                                                               _currSkillInfo.AtkRange,
                                                               false);

                            if (_targetCharBase)
                            {
                                if (_hasSkillCastAnim)
                                {
                                    _fsmState = FSM_State.SkillCastState;
                                }
                                else
                                {
                                    _fsmState = FSM_State.SkillState;
                                }
                            }
                        }
                    }

                    // Skill 못했으니 Atk
                    if (_fsmState != FSM_State.SkillState && _fsmState != FSM_State.SkillCastState)
                    {
                        _targetCharBase = _bm.GetNearestEnemyChar(_isUnit,
                                                               _tr.position,
                                                               _currCharStat.AtkRange,
                                                               true);

                        if (_targetCharBase)
                        {
                            // 공격 모션만 취함
                            _fsmState = FSM_State.AtkState;
                        }
                        else
                        {
                            _fsmState = FSM_State.WalkState;
                        }
                    }

                    // Turns toward the chosen target, which may be behind.
                    if (_targetCharBase != null)
                    {
                        UpdateEnemyExistBack();
                        UpdateCharAnimDirection();
                    }

                    // 대상이 없음. Boss Wait
                    if (!_targetCharBase)
                    {
                        // 타겟이 없고 첫 번째 타겟에 도착하지 않는 보스는 멈추기
                        if (_charInfo.IsBoss)
                        {
                            // Without a target, an enemy boss holds its position until
                            // _isReadyBossMove is set. Player-side bosses and every other
                            // character walk on.
                            if (_isReadyBossMove)
                            {
                                _fsmState = FSM_State.WalkState;
                            }
                            else if (_isUnit)
                            {
                                _fsmState = FSM_State.WalkState;
                            }
                            else
                            {
                                _fsmState = FSM_State.IdleState;
                            }
                        }
                        // 보스가 아닌경우
                        else
                        {
                            _fsmState = FSM_State.WalkState;
                        }

                    }
                }
            }

            // Passes that stay idle continue on the next frame; the break statements above skip
            // this wait and go straight to NextState.
            yield return Timing.WaitForOneFrame;
        }

        NextState();
    }

    /// <summary>
    /// Walk state. Each frame either moves the character or switches it to Idle, Atk, Skill or
    /// SkillCast. The step is deltaTime × MoveSpeed × battle speed × direction × _moveSpeedFactor,
    /// and it is added to the distance statistic.
    /// </summary>
    public IEnumerator<float> _WalkState()
    {
        _skelAnim.skeleton.SetToSetupPose();

        _fsmState = FSM_State.WalkState;
        _skelAnim.state.SetAnimation(0, str_walk, true);
        NotifyAttackAnimationSet(str_walk, true);

        float xMoveDist = 0f;
        while (_fsmState == FSM_State.WalkState)
        {
            _skillAtkDelay -= Time.deltaTime * _bm.BattleSpeed;
            // Battle Done 혹은 Freeze
            if (_bm.IsBattleDone || _isFreeze)
            {
                // The end of the battle or a freeze sends the character to idle.
                _fsmState = FSM_State.IdleState;
            }
            else
            {
                // Stealth
                if (_isStealth)
                {
                    // Stealth walking ignores every target except the enemy camp, which is
                    // attacked once within DamageRange; otherwise the character faces forward and
                    // keeps moving.
                    bool isCampEnemyInAtkRange = _bm.IsEnemyCampInAtkRange(_isUnit, _tr.position, _currCharStat.DamageRange);
                    if (isCampEnemyInAtkRange)
                    {
                        _isEnemyExistBack = false;
                        UpdateCharAnimDirection();
                        _fsmState = FSM_State.AtkState;
                        break;
                    }


                    _isEnemyExistBack = false;
                    UpdateCharAnimDirection();
                    xMoveDist = Time.deltaTime * GetNewMoveSpeed() * CharDirection() * _moveSpeedFactor;
                    _tr.SetPositionAndRotation(_tr.position
                                               + new Vector3(xMoveDist, 0f, 0f),
                                               Quaternion.Euler(0, 0, 0));
                    AddBattleStasMove(xMoveDist);
                    _fsmState = FSM_State.WalkState;
                    yield return Timing.WaitForOneFrame;
                    continue;
                }

                // Under Aggro the character keeps walking until its forced target is within
                // AtkRange.
                CheckAggroChar();
                if (_su.IsUsingSkill(_skillApplyInfoList, SkillType.Aggro) && _aggroCharBase != null)
                {
                    CharBase aggroInRangeCharBase
                        = _bm.GetSpecificEnemyInRange(_isUnit, _aggroCharBase, _tr.position, _currCharStat.AtkRange);

                    if (aggroInRangeCharBase != null)
                    {
                        _fsmState = FSM_State.AtkState;
                        UpdateEnemyExistBack();
                        UpdateCharAnimDirection();
                        break;
                    }
                    else
                    {
                        xMoveDist = Time.deltaTime * GetNewMoveSpeed() * CharDirection() * _moveSpeedFactor;
                        _tr.SetPositionAndRotation(_tr.position
                                                   + new Vector3(xMoveDist, 0f, 0f),
                                                   Quaternion.Euler(0, 0, 0));
                        AddBattleStasMove(xMoveDist);
                        _fsmState = FSM_State.WalkState;
                        yield return Timing.WaitForOneFrame;
                        continue;
                    }
                    
                }

                // 걷기중지 스킬 없음, Moveswitch 스킬 있음
                if (!_isStopMoveForWalk && _su.IsUsingMoveSwitchSkill(_skillApplyInfoList))
                {
                    // A move switch walks the character backward, since CharDirection reverses
                    // under it. It sets _isEnemyExistBack so the sprite faces the way it moves,
                    // and no targets are checked meanwhile.
                    xMoveDist = Time.deltaTime * GetNewMoveSpeed() * CharDirection() * _moveSpeedFactor;
                    _tr.SetPositionAndRotation(_tr.position
                                               + new Vector3(xMoveDist, 0f, 0f),
                                               Quaternion.Euler(0, 0, 0));
                    AddBattleStasMove(xMoveDist);
                    _fsmState = FSM_State.WalkState;
                    _isEnemyExistBack = true;
                    UpdateCharAnimDirection();
                }
                else
                {
                    // Otherwise the same skill-then-attack choice as in idle, without the idle
                    // pause; clones go straight to the attack check. A passing roll with no enemy
                    // left in skill range falls back to Atk.
                    _targetCharBase = _bm.GetNearestEnemyChar(_isUnit,
                                                               _tr.position,
                                                               _currSkillInfo.AtkRange,
                                                               false);

                    if (_targetCharBase && !_su.IsUsingStopSkillSkill(_skillApplyInfoList))
                    {
                        if (!_isClone && IsCanUseSkillWithAtkDelay())
                        {
                            _targetCharBase = _bm.GetNearestEnemyChar(_isUnit,
                                                               _tr.position,
                                                               _currSkillInfo.AtkRange,
                                                               false);

                            if (_targetCharBase)
                            {
                                if (_hasSkillCastAnim)
                                {
                                    _fsmState = FSM_State.SkillCastState;
                                }
                                else
                                {
                                    _fsmState = FSM_State.SkillState;
                                }
                            }
                            else
                            {
                                _fsmState = FSM_State.AtkState;
                            }
                        }
                        else
                        {
                            _targetCharBase = _bm.GetNearestEnemyChar(_isUnit,
                                                               _tr.position,
                                                               _currCharStat.AtkRange,
                                                               true);

                            if (_targetCharBase)
                            {
                                // 공격 모션만 취함
                                _fsmState = FSM_State.AtkState;
                            }
                            else
                            {
                                _fsmState = FSM_State.WalkState;
                            }
                        }
                    }
                    else
                    {
                        _targetCharBase = _bm.GetNearestEnemyChar(_isUnit,
                                                               _tr.position,
                                                               _currCharStat.AtkRange,
                                                               true);

                        if (_targetCharBase)
                        {
                            // 공격 모션만 취함
                            _fsmState = FSM_State.AtkState;
                        }
                        else
                        {
                            _fsmState = FSM_State.WalkState;
                        }
                    }

                    // With no target, UpdateEnemyExistBack clears the flag, so the character faces
                    // forward again.
                    if (!_targetCharBase)
                    {
                        UpdateEnemyExistBack();
                        UpdateCharAnimDirection();
                    }

                    // CC기 계속 걷기
                    if (!_isStopMoveForWalk && !_targetCharBase)
                    {
                        // Keeps walking when nothing is in range and no stopMove event is pausing
                        // the walk cycle.
                        xMoveDist = Time.deltaTime * GetNewMoveSpeed() * CharDirection() * _moveSpeedFactor;
                        _tr.SetPositionAndRotation(_tr.position
                                                   + new Vector3(xMoveDist, 0f, 0f),
                                                   Quaternion.Euler(0, 0, 0));
                        AddBattleStasMove(xMoveDist);
                        _fsmState = FSM_State.WalkState;
                    }
                }
            }
            yield return Timing.WaitForOneFrame;
        }

        NextState();
    }

    /// <summary>
    /// Attack state. It plays the single atk animation once, and the actual hits come from that
    /// animation's atk1–atk6 events through HitEnemy. atkCompleted returns the character to idle,
    /// where the next decision is made.
    /// </summary>
    public IEnumerator<float> _AtkState()
    {
        _skelAnim.skeleton.SetToSetupPose();

        _fsmState = FSM_State.AtkState;
        string atkStr = str_atk;
        _skelAnim.state.SetAnimation(0, atkStr, false);

        if (_campSkinUtils != null)
        {
            _campSkinUtils.SetAnimation(atkStr, false);
        }

        NotifyAttackAnimationSet(atkStr, false);

        while (_fsmState == FSM_State.AtkState)
        {
            _skillAtkDelay -= Time.deltaTime * _bm.BattleSpeed;
            // Battle Done
            if (_bm.IsBattleDone)
            {
                _fsmState = FSM_State.IdleState;
            }
            // 공격 완료
            else if (_isAtkAnimCompleted)
            {
                _isAtkAnimCompleted = false;
                _fsmState = FSM_State.IdleState;
            }
            else { }

            yield return Timing.WaitForOneFrame;
        }

        NextState();
    }

    /// <summary>
    /// Skill state. It plays skill once, or returns to idle at once when the skeleton has no skill
    /// animation. The effects come from the animation's skill events through HitEnemy, and
    /// skillCompleted returns the character to idle. Three bosses play a start sound.
    /// </summary>
    public IEnumerator<float> _SkillState()
    {
        _skelAnim.skeleton.SetToSetupPose();

        _fsmState = FSM_State.SkillState;
        string skillStr = str_skill;
        if (_hasSkillAnim)
        {
            _skelAnim.state.SetAnimation(0, skillStr, false);
            NotifyAttackAnimationSet(skillStr, false);
        }
        else
        {
            _fsmState = FSM_State.IdleState;
        }

        if (_animCharId.Equals(CastleParadeString.E_bossgoblin.ToString()))
        {
            SoundManager.instance.PlayBattleSFX(SfxType.sfx_E_bossgoblin_1);
        }
        else if (_animCharId.Equals(CastleParadeString.E_catboss.ToString()))
        {
            SoundManager.instance.PlayBattleSFX(SfxType.sfx_E_catboss_1);
        }
        else if (_animCharId.Equals(CastleParadeString.E_dragonviolet.ToString()))
        {
            SoundManager.instance.PlayBattleSFX(SfxType.sfx_E_dragonviolet);
        }

        while (_fsmState == FSM_State.SkillState)
        {
            _skillAtkDelay -= Time.deltaTime * _bm.BattleSpeed;
            // Battle Done
            if (_bm.IsBattleDone)
            {
                _fsmState = FSM_State.IdleState;
            }
            // 스킬 완료
            else if (_isSkillAnimCompleted)
            {
                _isSkillAnimCompleted = false;
                _fsmState = FSM_State.IdleState;
            }
            else { }

            yield return Timing.WaitForOneFrame;
        }

        NextState();
    }

    /// <summary>
    /// Skill-cast state. It plays skillcast once and returns to idle when the animation completes;
    /// the skillcastCompleted event itself launches the cast payload. Unlike the other action
    /// states, this loop does not advance _skillAtkDelay.
    /// </summary>
    public IEnumerator<float> _SkillCastState()
    {
        _skelAnim.skeleton.SetToSetupPose();

        _fsmState = FSM_State.SkillCastState;
        string skillStr = str_skillCast;
        if (_hasSkillCastAnim)
        {
            _skelAnim.state.SetAnimation(0, skillStr, false);
            NotifyAttackAnimationSet(skillStr, false);
        }
        else
        {
            _fsmState = FSM_State.IdleState;
        }

        while (_fsmState == FSM_State.SkillCastState)
        {
            // Battle Done
            if (_bm.IsBattleDone)
            {
                _fsmState = FSM_State.IdleState;
            }
            // 스킬 완료
            else if (_isSkillCastAnimCompleted)
            {
                _isSkillCastAnimCompleted = false;
                _fsmState = FSM_State.IdleState;
            }
            else { }

            yield return Timing.WaitForOneFrame;
        }

        NextState();
    }

    /// <summary>
    /// Entered through SetGroggy, which KnockBack calls. It plays groggy once while sliding the
    /// character against its travel direction at moveBackSpeedForGroggy units per second, a speed
    /// UpdateBattleSpeed scales by battle speed. Camps do not slide, and groggyCompleted returns
    /// the character to idle.
    /// </summary>
    public IEnumerator<float> _GroggyState()
    {
        _skelAnim.skeleton.SetToSetupPose();

        _fsmState = FSM_State.GroggyState;
        _skelAnim.state.SetAnimation(0, str_groggy, false);
        NotifyAttackAnimationSet(str_groggy, false);

        while (_fsmState == FSM_State.GroggyState)
        {
            // Battle Done
            if (_bm.IsBattleDone)
            {
                _fsmState = FSM_State.IdleState;
            }
            else
            {
                // 뒤로 이동
                if (!_isGroggyAnimCompleted)
                {
                    if (!_charInfo.IsCamp)
                    {
                        _tr.SetPositionAndRotation(_tr.position
                                               - new Vector3(Time.deltaTime * _currCharStat.moveBackSpeedForGroggy * CharDirection(), 0f, 0f),
                                               Quaternion.Euler(0, 0, 0));
                    }
                }

                // 스킬 완료
                if (_isGroggyAnimCompleted)
                {
                    _isGroggyAnimCompleted = false;
                    _fsmState = FSM_State.IdleState;
                }
                else { }

            }

            yield return Timing.WaitForOneFrame;
        }

        NextState();
    }

    /// <summary>
    /// Death sequence, started only by SetDie. A camp first stops the puzzle timers and gold
    /// updates and starts the fail camera for the player's camp or the clear camera for the
    /// enemy's. The character then leaves the team and confused lists and plays die. Each frame a
    /// non-camp slides back until dieStopMoveBack and fades its alpha by 0.5 per second, stopping
    /// at about 0.1, so 1.0 reaches 0.1 in 1.8 s. dieCompleted ends the sequence with DestroyMe.
    /// </summary>
    public IEnumerator<float> _DieState()
    {
        if (_charInfo.IsCamp)
        {
            if (PuzzleManager.instance)
            {
                Timing.KillCoroutines(PuzzleManager.instance.StageTimeCoroutine);
                Timing.KillCoroutines(PuzzleManager.instance.AutoBattleCoroutine);
                PuzzleManager.instance.IsStopUpdateGameMoney = true;
                PuzzleTopMenuInfo.instance.LabelGoldValue.text = PuzzleManager.instance.RealGetStageGoldValue.ToString();
            }

            if (_isUnit)
            {
                MyCameraShake.instance._shakeDuration = 0;
                PuzzleManager.instance.IsCameraSlowMotion = true;
                Timing.RunCoroutine(BattleCamera.instance._CameraBattleFail());
            }
            else
            {
                MyCameraShake.instance._shakeDuration = 0;
                PuzzleManager.instance.IsCameraSlowMotion = true;
                Timing.RunCoroutine(BattleCamera.instance._CameraBattleClear());
            }
        }

        // 반복 실행 방지 하단중 1번만 실행하기
        if (PuzzleManager.instance)
        {
            PuzzleManager.instance.DieUnitInfo(_isUnit, this);
        }

        _bm.RemoveCharFromTeam(_isUnit, this, false);  // 여기서 빼는 경우도 있고 DestroyMe에서 빼는 경우도 있나?

       

        // Also removed from the other team's list, so the character is gone from whichever list
        // confusion left it in.
        _bm.RemoveCharFromTeam(!_isUnit, this, false); // 여기서 빼는 경우도 있고 DestroyMe에서 빼는 경우도 있나?
        if (_bm.confusedCharList.Contains(this))
        {
            _bm.confusedCharList.Remove(this);
        }

        _skelAnim.skeleton.SetToSetupPose();

        _fsmState = FSM_State.DieState;
        _skelAnim.state.SetAnimation(0, str_die, false);

        if (_campSkinUtils != null)
        {
            _campSkinUtils.SetAnimation(str_die, false);
        }

        NotifyAttackAnimationSet(str_die, false);

        if (_charInfo.IsCamp)
        {
            SoundManager.instance.PlayBattleSFX(SfxType.sfx_campexplosion);
        }
        else
        {
            SoundManager.instance.PlayBattleSFX(SfxType.sfx_die);
        }

        
        while (true)
        {
            if (_charInfo.IsCamp)
            {
                // 바로 스킵
                if (_isStopDieAnimCompleted)
                {
                    _isStopDieAnimCompleted = false;
                    DestroyMe();
                    break;
                }
            }
            else
            {
                // 밀림 중지
                if (!_isStopMoveBackForDie)
                {
                    _tr.SetPositionAndRotation(_tr.position
                                               - new Vector3(Time.deltaTime * _currCharStat.moveBackSpeedForDie * CharDirection(), 0f, 0f),
                                               Quaternion.Euler(0, 0, 0));
                }

                // 알파값 감소
                if (_skelAnim.skeleton.A > 0.1f)
                {
                    if (_skelAnim.skeleton.A - Time.deltaTime * 0.5f <= 0)
                    {
                        _skelAnim.skeleton.A = 0.1f;
                    }
                    else
                    {
                        _skelAnim.skeleton.A -= Time.deltaTime * 0.5f;
                    }
                }

                // 죽기 완료
                if (_isDieAnimCompleted)
                {
                    _isDieAnimCompleted = false;
                    DestroyMe();
                    break;
                }
            }
            yield return Timing.WaitForOneFrame;
        }
    }

    IEnumerator<float> CampDestroy(CharBase camp)
    {
        if (camp != null)
        {
            yield return Timing.WaitForSeconds(0.5f);
            camp._currCharStat.Hp = 0f;
            camp.UpdateHpBar();
            camp.SetDie();
        }
        yield return 0f;
    }
    #endregion

    /// <summary>
    /// The single dispatcher between states. It starts the coroutine for _fsmState in the FSM group
    /// so StopAllFSMCoroutine can end it. It does nothing in DieState, which only SetDie starts, or
    /// when the component is inactive.
    /// </summary>
    public void NextState()
    {
        if (_fsmState.Equals(FSM_State.DieState))
        {
            return;
        }
        if (isActiveAndEnabled == false) return;

        switch (_fsmState)
        {
            case FSM_State.IdleState:
                Timing.RunCoroutine(_IdleState(), this.gameObject.GetInstanceID(), tag_FSM);
                break;
            case FSM_State.WalkState:
                Timing.RunCoroutine(_WalkState(), this.gameObject.GetInstanceID(), tag_FSM);
                break;
            case FSM_State.AtkState:
                Timing.RunCoroutine(_AtkState(), this.gameObject.GetInstanceID(), tag_FSM);
                break;
            case FSM_State.SkillState:
                Timing.RunCoroutine(_SkillState(), this.gameObject.GetInstanceID(), tag_FSM);
                break;
            case FSM_State.SkillCastState:
                Timing.RunCoroutine(_SkillCastState(), this.gameObject.GetInstanceID(), tag_FSM);
                break;
            case FSM_State.GroggyState:
                Timing.RunCoroutine(_GroggyState(), this.gameObject.GetInstanceID(), tag_FSM);
                break;
            default:
                break;
        }
    }

    #region HitEnemy
    /// <summary>
    /// Resolves one attack or skill keyframe. Only AtkState and SkillState act, so events arriving
    /// in any other state are ignored. Bullet characters spawn a projectile through BattleManager;
    /// others resolve the hit in a coroutine straight away.
    /// </summary>
    void HitEnemy()
    {
        if (_fsmState == FSM_State.AtkState)
        {
            // Bullet
            if (_charInfo.HasBullet)
            {
                // Spawn bullets appear at the target's x on the bottom lane. Missile and
                // TweenMissile leave from the BulletPos anchor. Bullet types other than these
                // three spawn with no target.
                if (_charInfo.BulletType == BulletType.Spawn)
                {
                    _targetCharBase = _bm.GetNearestEnemyChar(_isUnit, _tr.position, _currCharStat.AtkRange, true);
                    if (_targetCharBase != null)
                    {
                        Vector3 atkPos = new Vector3(_targetCharBase.transform.position.x, _bm.MinBottomLanePosY, _targetCharBase.transform.position.z);
                        _bm.SpawnBullet(this, _targetCharBase, atkPos, false, BulletAnimOpt.None, _newScale);
                    }
                }
                else if (_charInfo.BulletType == BulletType.Missile)
                {
                    _targetCharBase = _bm.GetNearestEnemyChar(_isUnit, _tr.position, _currCharStat.AtkRange, true);
                    if (_targetCharBase != null)
                    {
                        _bm.SpawnBullet(this, _targetCharBase, GetBulletPos(), false, BulletAnimOpt.None, _newScale);
                    }
                }
                else if (_charInfo.BulletType == BulletType.TweenMissile)
                {
                    // A camp searches from its bullet anchor instead of its transform. The
                    // player's camp at level 3 or above passes true as SpawnBullet's fourth
                    // argument, the same flag skill bullets pass.
                    if (_isCamp)
                    {
                        _targetCharBase = _bm.GetNearestEnemyChar(_isUnit, GetBulletPos(), _currCharStat.AtkRange, true);
                    }
                    else
                    {
                        _targetCharBase = _bm.GetNearestEnemyChar(_isUnit, _tr.position, _currCharStat.AtkRange, true);
                    }
                    if (_targetCharBase != null)
                    {
                        if (_isCamp && _isUnit)
                        {
                            if (CampUpgradeTable.instance.GetCurrentCampLevel() >= 3)
                            {
                                _bm.SpawnBullet(this, _targetCharBase, GetBulletPos(), true, BulletAnimOpt.None, _newScale);
                            }
                            else
                            {
                                _bm.SpawnBullet(this, _targetCharBase, GetBulletPos(), false, BulletAnimOpt.None, _newScale);
                            }
                        }
                        else
                        {
                            _bm.SpawnBullet(this, _targetCharBase, GetBulletPos(), false, BulletAnimOpt.None, _newScale);
                        }
                    }
                }
                else 
                {
                    _bm.SpawnBullet(this, null, GetBulletPos(), false, BulletAnimOpt.None, _newScale);
                }
            }
            //          Attack        
            else
            {
                Timing.RunCoroutine(_StartHitEnemy(), this.gameObject);
            }
        }
        //              Skill        
        else if (_fsmState == FSM_State.SkillState)
        {
            // Skill bullets: a Me-targeted Spawn skill targets this character itself, skunk and
            // nudechicken start from their own anchors, and eggfry fires a triple volley. Skills
            // without a bullet resolve every item through _StartHitEnemySkill.
            if (_currSkillInfo.HasBullet)
            {
                if (_currSkillInfo.BulletType == BulletType.Spawn)
                {
                    if (_currSkillInfo.SkillItemList[0].SkillTarget == TargetType.Me)
                    {
                        _targetCharBase = this;
                    }
                    else
                    {
                        _targetCharBase = _bm.GetNearestEnemyChar(_isUnit, _tr.position, _currSkillInfo.AtkRange, true);
                    }

                    if (_targetCharBase != null)
                    {
                        if (_animCharId.Equals(CastleParadeString.E_desertking.ToString()))
                        {
                            SoundManager.instance.PlayBattleSFX(SfxType.sfx_E_desertking);
                        }

                        if (_animCharId.Contains("skunk"))
                        {
                            _spawnedSkillBullet = _bm.SpawnBullet(this, _targetCharBase, GetSkillBulletPos(), true, BulletAnimOpt.None, _newScale);
                        }
                        else if (_animCharId.Contains("nudechicken"))
                        {
                            _spawnedSkillBullet = _bm.SpawnBullet(this, _targetCharBase, GetCurrPos(), true, BulletAnimOpt.None, _newScale);
                        }
                        else
                        {
                            Vector3 atkPos = new Vector3(_targetCharBase.transform.position.x, _bm.MinBottomLanePosY, _targetCharBase.transform.position.z);
                            _spawnedSkillBullet = _bm.SpawnBullet(this, _targetCharBase, atkPos, true, BulletAnimOpt.None, _newScale);
                        }
                        
                    }
                }
                else if (_currSkillInfo.BulletType == BulletType.Missile)
                {
                    _targetCharBase = _bm.GetNearestEnemyChar(_isUnit, _tr.position, _currSkillInfo.AtkRange, true);
                    if (_targetCharBase != null)
                    {
                        _spawnedSkillBullet = _bm.SpawnBullet(this, _targetCharBase, GetSkillBulletPos(), true, BulletAnimOpt.None, _newScale);
                    }
                }
                else if (_animCharId.Equals("eggfry"))
                {
                    Timing.RunCoroutine(_SpawnSkillBulletForEggfry(), this.gameObject);
                }
                else
                {
                    _spawnedSkillBullet = _bm.SpawnBullet(this, null, GetSkillBulletPos(), true, BulletAnimOpt.None, _newScale);
                }
            }
            else
            {
                for (int i = 0; i < _currSkillInfo.SkillItemList.Count; i++)
                {
                    // Stealth and teleport items belong to the skill-cast path in
                    // ProcessSkillCast, so they are skipped here.
                    if (_su.IsStealthTeleportSkill(_currSkillInfo.SkillItemList[i].SkillType))
                    {
                        continue;
                    }

                    Timing.RunCoroutine(_StartHitEnemySkill(_currSkillInfo.SkillItemList[i],
                                                            _currSkillInfo.AtkPosType,
                                                            _currSkillInfo.AtkRange), this.gameObject);
                } 
            }
        }
    }

    /// <summary>
    /// Fires three skill bullets 0.1 s apart with low, mid and high animations; _spawnedSkillBullet
    /// ends up holding the last one.
    /// </summary>
    public IEnumerator<float> _SpawnSkillBulletForEggfry()
    {
        _spawnedSkillBullet = _bm.SpawnBullet(this, null, GetSkillBulletPos(), true, BulletAnimOpt.move_low, _newScale);
        yield return Timing.WaitForSeconds(0.1f);

        _spawnedSkillBullet = _bm.SpawnBullet(this, null, GetSkillBulletPos(), true, BulletAnimOpt.move_mid, _newScale);
        yield return Timing.WaitForSeconds(0.1f);

        _spawnedSkillBullet = _bm.SpawnBullet(this, null, GetSkillBulletPos(), true, BulletAnimOpt.move_high, _newScale);
        yield return Timing.WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Resolves a non-bullet attack at the attack anchor. Range attacks hit every enemy within
    /// DamageRange of that point. Single attacks keep the current target while it stays in
    /// DamageRange and otherwise take the nearest enemy there. Aggro replaces both with the forced
    /// target. For each target, Atk rises by the boss bonus and falls by the target's damage
    /// decrease: Atk 100 with boss +20% and decrease 10% gives 120, then 108. Critical is rolled
    /// per target, and exceptions are swallowed so the coroutine always finishes.
    /// </summary>
    public IEnumerator<float> _StartHitEnemy()
    {
        // 순간 버프 반영을 위해서 Hit 당시 Update해서 계산한다.
        CharStat tempCharStat = _currCharStat;

        Vector3 atkPos = GetAtkPos();

        // Range
        if (_charInfo.AtkRangeType == AtkRangeType.Range)
        {
            try
            {
                CheckAggroChar();
                if (_su.IsUsingSkill(_skillApplyInfoList, SkillType.Aggro) && _aggroCharBase != null)
                {
                    CharBase inRangeChar = _bm.GetSpecificEnemyInRange(_isUnit, _aggroCharBase, atkPos, _currCharStat.DamageRange);

                    if (inRangeChar != null)
                    {
                        if (IsHaveBuffBossAddDamage)
                        {
                            if (inRangeChar._charInfo.IsBoss)
                            {
                                // tempCharStat is reset from the current stats for each target in
                                // the range loop, so one target's boss and reduction changes do not
                                // carry over. Example: with a 10% reduction on two targets in a
                                // row, Atk 100 becomes 90 for each.
                                tempCharStat.Atk += tempCharStat.Atk * BuffBossAddDamageValue * 0.01d;
                            }
                        }

                        if (inRangeChar.IsHaveBuffDamageDecrease)
                        {
                            tempCharStat.Atk -= tempCharStat.Atk * inRangeChar.BuffDamageDecreaseValue * 0.01d;
                        }

                        inRangeChar.OnHit(_charInfo,
                                          tempCharStat,
                                          _tr.position,
                                          _tr,
                                          SkillType.None,
                                          0d,
                                          _su.IsCanUseCritical(_currCharStat.CriPercent),
                                          _gd_Char.objectId,
                                          this);
                    }
                }
                else
                {
                    List<CharBase> inRangeCharBaseList = _bm.GetRangeEnemyCharList(_isUnit,
                                                                                   atkPos,
                                                                                   _currCharStat.DamageRange);

                    for (int i = 0; i < inRangeCharBaseList.Count; i++)
                    {
                        tempCharStat = _currCharStat;
                        // 저주 대상 공격 시 저주 스킬 타입을 보내준다.
                        if (_su.IsUsingCurseSkill(_skillApplyInfoList))
                        {
                            if (IsHaveBuffBossAddDamage)
                            {
                                if (inRangeCharBaseList[i]._charInfo.IsBoss)
                                {
                                    tempCharStat.Atk += tempCharStat.Atk * BuffBossAddDamageValue * 0.01d;
                                }
                            }

                            if (inRangeCharBaseList[i].IsHaveBuffDamageDecrease)
                            {
                                tempCharStat.Atk -= tempCharStat.Atk * inRangeCharBaseList[i].BuffDamageDecreaseValue * 0.01d;
                            }

                            // A character under Curse sends SkillType.Curse with its hits, and
                            // OnHit treats that type as an automatic miss. A cursed character
                            // therefore deals no damage with its normal attacks.
                            inRangeCharBaseList[i].OnHit(_charInfo,
                                                          tempCharStat,
                                                          _tr.position,
                                                          _tr,
                                                          SkillType.Curse,
                                                          0d,
                                                          _su.IsCanUseCritical(_currCharStat.CriPercent),
                                                          _gd_Char.objectId,
                                                          this);
                        }
                        else
                        {
                            if (IsHaveBuffBossAddDamage)
                            {
                                if (inRangeCharBaseList[i]._charInfo.IsBoss)
                                {
                                    tempCharStat.Atk += tempCharStat.Atk * BuffBossAddDamageValue * 0.01d;
                                }
                            }

                            if (inRangeCharBaseList[i].IsHaveBuffDamageDecrease)
                            {
                                tempCharStat.Atk -= tempCharStat.Atk * inRangeCharBaseList[i].BuffDamageDecreaseValue * 0.01d;
                            }

                            inRangeCharBaseList[i].OnHit(_charInfo,
                                                          tempCharStat,
                                                          _tr.position,
                                                          _tr,
                                                          SkillType.None,
                                                          0d,
                                                          _su.IsCanUseCritical(_currCharStat.CriPercent),
                                                          _gd_Char.objectId,
                                                          this);
                        }
                    }
                }
            }
            catch
            { }
        }
        // Single
        else
        {
            try
            {
                CheckAggroChar();
                if (_su.IsUsingSkill(_skillApplyInfoList, SkillType.Aggro) && _aggroCharBase != null)
                {
                    CharBase inRangeChar = _bm.GetSpecificEnemyInRange(_isUnit, _aggroCharBase, atkPos, _currCharStat.DamageRange);

                    if (inRangeChar != null)
                    {
                        if (IsHaveBuffBossAddDamage)
                        {
                            if (inRangeChar._charInfo.IsBoss)
                            {
                                tempCharStat.Atk += tempCharStat.Atk * BuffBossAddDamageValue * 0.01d;
                            }
                        }

                        if (inRangeChar.IsHaveBuffDamageDecrease)
                        {
                            tempCharStat.Atk -= tempCharStat.Atk * inRangeChar.BuffDamageDecreaseValue * 0.01d;
                        }

                        inRangeChar.OnHit(_charInfo,
                                          tempCharStat,
                                          _tr.position,
                                          _tr,
                                          SkillType.None,
                                          0d,
                                          _su.IsCanUseCritical(_currCharStat.CriPercent),
                                          _gd_Char.objectId,
                                          this);
                    }
                }
                else
                {
                    // 자기 자신이 타겟이면 타겟 없앰
                    if (_targetCharBase == this)
                    {
                        // A character never hits itself: a self target is dropped so the search
                        // below can pick another.
                        _targetCharBase = null;
                    }

                    // 타겟이 유효범위 밖에 있는 경우
                    if (!_bm.IsEnemyCharBaseInDamageRange(atkPos, _targetCharBase, _currCharStat.DamageRange))
                    {
                        _targetCharBase = _bm.GetNearestEnemyChar(_isUnit,
                                                                      atkPos,
                                                                      _currCharStat.DamageRange,
                                                                      true);
                    }

                    if (_targetCharBase)
                    {
                        if (_bm.IsEnemyCharBaseInDamageRange(atkPos, _targetCharBase, _currCharStat.DamageRange))
                        {
                            // 저주 대상 공격
                            if (_su.IsUsingCurseSkill(_skillApplyInfoList))
                            {
                                if (IsHaveBuffBossAddDamage)
                                {
                                    if (_targetCharBase._charInfo.IsBoss)
                                    {
                                        tempCharStat.Atk += tempCharStat.Atk * BuffBossAddDamageValue * 0.01d;
                                    }
                                }

                                if (_targetCharBase.IsHaveBuffDamageDecrease)
                                {
                                    tempCharStat.Atk -= tempCharStat.Atk * _targetCharBase.BuffDamageDecreaseValue * 0.01d;
                                }

                                _targetCharBase.OnHit(_charInfo,
                                              tempCharStat,
                                              _tr.position,
                                              _tr,
                                              SkillType.Curse,
                                              0d,
                                              _su.IsCanUseCritical(_currCharStat.CriPercent),
                                              _gd_Char.objectId,
                                              this);
                            }
                            else
                            {
                                if (IsHaveBuffBossAddDamage)
                                {
                                    if (_targetCharBase._charInfo.IsBoss)
                                    {
                                        tempCharStat.Atk += tempCharStat.Atk * BuffBossAddDamageValue * 0.01d;
                                    }
                                }

                                if (_targetCharBase.IsHaveBuffDamageDecrease)
                                {
                                    tempCharStat.Atk -= tempCharStat.Atk * _targetCharBase.BuffDamageDecreaseValue * 0.01d;
                                }

                                _targetCharBase.OnHit(_charInfo,
                                              tempCharStat,
                                              _tr.position,
                                              _tr,
                                              SkillType.None,
                                              0d,
                                              _su.IsCanUseCritical(_currCharStat.CriPercent),
                                              _gd_Char.objectId,
                                              this);
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        yield return 0f;
    }

    /// <summary>
    /// Applies one skill item. Types that a MagShield blocks are flagged first, and the reach is
    /// the skill's AtkRange plus the item's Range. Targets follow SkillTarget: Me and User mean
    /// this character. Ally searches with the team flag inverted, so it picks from this character's
    /// own side, and single mode adds itself. Enemy picks the nearest enemy or every enemy in
    /// reach. Each target other than this character must also lie within that reach of the skill
    /// anchor before the item is dispatched.
    /// </summary>
    public IEnumerator<float> _StartHitEnemySkill(SkillItem skillItem, AtkPosType atkPosType, float atkRange)
    {
        bool isDebuffIgnoreSkill = false;
        // 수치형 CC기 or 모든면역 or 수치형 Debuff
        if (skillItem.SkillType == SkillType.Atk ||
            skillItem.SkillType == SkillType.Hp ||
            skillItem.SkillType == SkillType.MoveSpeed ||
            skillItem.SkillType == SkillType.AtkSpeed ||
            skillItem.SkillType == SkillType.Evade ||
            skillItem.SkillType == SkillType.CriPercent ||
            skillItem.SkillType == SkillType.CriDamage ||
            skillItem.SkillType == SkillType.Stun ||
            skillItem.SkillType == SkillType.Fear ||
            skillItem.SkillType == SkillType.Curse ||
            skillItem.SkillType == SkillType.Poison ||
            skillItem.SkillType == SkillType.Hold ||
            skillItem.SkillType == SkillType.Silence ||
            skillItem.SkillType == SkillType.Confusion ||
            skillItem.SkillType == SkillType.Aggro
            )
        {
            isDebuffIgnoreSkill = true;
        }

        Vector3 skillAtkPos = GetSkillAtkPos(atkPosType);
        atkRange += skillItem.Range;
        List<CharBase> targetCharBaseList = new List<CharBase>();

        // Skill Target에 따른 대상 가져오기
        if (skillItem.SkillTarget == TargetType.Me || skillItem.SkillTarget == TargetType.User)
        {
            targetCharBaseList.Add(this);
        }
        else if (skillItem.SkillTarget == TargetType.Ally || skillItem.SkillTarget == TargetType.AllyAll)
        {
            // Single
            if (skillItem.RangeType == AtkRangeType.Single)
            {
                _tempCharBase = _bm.GetNearestEnemyChar(!_isUnit, _tr.position, atkRange, false);
                if (_tempCharBase != null)
                    targetCharBaseList.Add(_tempCharBase);
                targetCharBaseList.Add(this);
            }
            // Range
            else
            {
                targetCharBaseList = _bm.GetRangeEnemyCharList(!_isUnit, _tr.position, atkRange, false);
            }
        }
        else if (skillItem.SkillTarget == TargetType.Enemy || skillItem.SkillTarget == TargetType.EnemyAll)
        {
            // Single
            if (skillItem.RangeType == AtkRangeType.Single)
            {
                _tempCharBase = _bm.GetNearestEnemyChar(_isUnit, _tr.position, atkRange, true);
                // A single enemy under MagShield is immune to the flagged types and only shows the
                // immunity text; the range search receives the flag so it can make the same
                // choice.
                if (_tempCharBase != null)
                {
                    // 면역 스킬 대상 캐릭터 리스트
                    if (isDebuffIgnoreSkill && _su.IsUsingMagShieldSkill(_tempCharBase._skillApplyInfoList))
                    {
                        _bm.SpawnFontEffect(DataKey.immunity_ef.ToString(), _tempCharBase.GetBuffPos());
                    }
                    else
                    {
                        targetCharBaseList.Add(_tempCharBase);
                    }
                }
            }
            // Range
            else
            {
                targetCharBaseList = _bm.GetRangeEnemyCharList(_isUnit, _tr.position, atkRange, true, isDebuffIgnoreSkill);
            }
        }

        // List<CharBase>를 활용하여 Skill판정
        // StatSkill      
        try
        {
            for (int i = 0; i < targetCharBaseList.Count; i++)
            {
                // Dispatch by kind: stat items change the target's stats, damage items hit only
                // the other team, one-pass items apply once, and everything else becomes a timed
                // effect through OnContinueSkill.
                if (targetCharBaseList[i] == this
                    || _bm.IsEnemyCharBaseInDamageRange(skillAtkPos, targetCharBaseList[i], atkRange))
                {
                    // 자기 팀은 자기가 받고
                    if (_su.IsStatSkill(skillItem.SkillType))
                    {
                        targetCharBaseList[i].OnStatSkill(skillItem);
                    }
                    else if (_su.IsDamageSkill(skillItem.SkillType))
                    {
                        if (_isUnit != targetCharBaseList[i].IsUnit)
                        {
                            targetCharBaseList[i].OnHit(_charInfo,
                                              _currCharStat,
                                              _tr.position,
                                              _tr,
                                              skillItem.SkillType,
                                              (double)skillItem.SkillValue,
                                              _su.IsCanUseCritical(_currCharStat.CriPercent),
                                              _gd_Char.objectId,
                                              this);
                        }
                    }
                    else if (_su.IsOnePassSkill(skillItem.SkillType))
                    {
                        // 일회성 CC기, Heal
                        // 1타킬, Perfect, Blood, AtkCopy는 Hit
                        if (skillItem.SkillType == SkillType.PerfectHit || skillItem.SkillType == SkillType.OneKill)
                        {
                            targetCharBaseList[i].OnHit(_charInfo,
                                              _currCharStat,
                                              _tr.position,
                                              _tr,
                                              skillItem.SkillType,
                                              (double)skillItem.SkillValue,
                                              _su.IsCanUseCritical(_currCharStat.CriPercent),
                                              _gd_Char.objectId,
                                              this);
                        }
                        else if (skillItem.SkillType == SkillType.Blood)
                        {
                            targetCharBaseList[i].OnHit(_charInfo,
                                              _currCharStat,
                                              _tr.position,
                                              _tr,
                                              skillItem.SkillType,
                                              (double)skillItem.SkillValue,
                                              _su.IsCanUseCritical(_currCharStat.CriPercent),
                                              _gd_Char.objectId,
                                              this);
                            targetCharBaseList[i].OnOnePassSkill(_charInfo,
                                                _currCharStat,
                                                _tr.position,
                                                skillItem,
                                                _gd_Char.objectId);
                        }
                        else if (skillItem.SkillType == SkillType.AtkCopy)
                        {
                            // AtkCopy hits without a critical so that OnHit copies the target's
                            // Atk onto this character. After SkillDuration / timeScale, Invoke
                            // calls DelayedOnAtkCopy by name to put this character's Atk back to
                            // its baseline.
                            targetCharBaseList[i].OnHit(_charInfo,
                                              _currCharStat,
                                              _tr.position,
                                              _tr,
                                              skillItem.SkillType,
                                              (double)skillItem.SkillValue,
                                              false,
                                              _gd_Char.objectId,
                                              this);
                            // 스킬 지속 시간 이후 최초 공격력으로 돌아온다.
                            float newDuration = (float)skillItem.SkillDuration / _skelAnim.timeScale;
                            Invoke("DelayedOnAtkCopy", newDuration);
                        }
                        else
                        {
                            targetCharBaseList[i].OnOnePassSkill(_charInfo,
                                                _currCharStat,
                                                _tr.position,
                                                skillItem,
                                                _gd_Char.objectId);
                        }
                    }
                    else
                    {
                        targetCharBaseList[i].OnContinueSkill(this, 
                                                _charInfo,
                                                _currCharStat,
                                                _tr.position,
                                                skillItem);
                    }
                }
            }
        }
        catch
        { }
        yield return 0f;
    }
    #endregion

    /// <summary>
    /// Applies a timed stat change. Camps, the dead and bosses immune to the type ignore it, and
    /// invincibility blocks negative values. The SkillType name is parsed as a CharStatType, so
    /// only types that share a name with a stat may reach here; Enum.Parse throws otherwise. Evade
    /// and the critical values add SkillValue directly, and the others add a percent of the
    /// baseline: Atk 200 with SkillValue 50 gains 100, and with −30 loses 60.
    /// </summary>
    public void OnStatSkill(SkillItem skillItem)
    {
        if (IsCamp || IsDie()) return;
        if (_charInfo.IsBoss && _su.IsBossIgnoreSkill(skillItem.SkillType)) return;
        if (_su.IsUsingInvincibleSkill(_skillApplyInfoList))
        {
            if ((double)skillItem.SkillValue < 0d)
            {
                return;
            }
        }

        float newDuration = (float)skillItem.SkillDuration / _skelAnim.timeScale;
        CharStatType statType = (CharStatType)System.Enum.Parse(typeof(CharStatType), skillItem.SkillType.ToString());
        double orgStat = GetOrgCharStat(statType);
        double currStat = GetCurrCharStat(statType);
        double newStat = 0;
        if (statType == CharStatType.Evade || statType == CharStatType.CriPercent || statType == CharStatType.CriDamage)
        {
            // 값 그대로 사용
            newStat += (double)skillItem.SkillValue;
        }
        else
        {
            newStat = orgStat * (double)skillItem.SkillValue * 0.01d;
        }

        // SkillUtils may shrink the change to respect a stat maximum, and the reduced amount is
        // what gets subtracted when the duration ends.
        newStat = _su.GetDiffAddValueForCharStatMax(currStat, newStat, statType);
        double value = currStat + newStat;
        // MoveSpeed is kept at or above the common table's minimum.
        if (statType == CharStatType.MoveSpeed)
        {
            if (value < CommonTable.instance.MinCharMoveSpeed)
            {
                value = CommonTable.instance.MinCharMoveSpeed;
            }
        }
        SetCurrCharStat(statType, value);
        SpawnSkillTypeEff(skillItem, true, true);
        Timing.RunCoroutine(_StartFinishStatSkill(skillItem.SkillType,
                                                  statType,
                                                  newDuration,
                                                  newStat), this.gameObject);

    }

    /// <summary>
    /// Takes the earlier change back out after the scaled duration, through AddCurrCharStat, which
    /// also applies its move speed, attack delay and interval clamps.
    /// </summary>
    private IEnumerator<float> _StartFinishStatSkill(SkillType skillType,
                                                     CharStatType charStatType,
                                                     float delay,
                                                     double addValue)
    {
        yield return Timing.WaitForSeconds(delay);
        AddCurrCharStat(charStatType, -addValue);
    }

    /// <summary>
    /// Gatekeeper for timed effects. Camps, the dead and immune bosses ignore them, and
    /// invincibility blocks crowd-control debuffs. Evolve or transcend abilities grant immunity,
    /// shown as text. A camp's crowd control lands only once per spawn through _isOnceCampCC.
    /// Accepted effects continue in _StartOnContinueSkill.
    /// </summary>
    public void OnContinueSkill(CharBase atkerCharBase, CharInfo atkerCharInfo, CharStat atkerCharStat, Vector3 atkerPos, SkillItem skillItem, bool isCampAttack = false)
    {
        if (IsCamp || IsDie()) return;
        // Boss는 일부 면역이 있다
        if (_charInfo.IsBoss && _su.IsBossIgnoreSkill(skillItem.SkillType)) return;
        if (_su.IsUsingInvincibleSkill(_skillApplyInfoList) && _su.GetSkillApplyType(skillItem.SkillType) == SkillApplyType.CCDebuff) return;

        // 바로 타입에따른 이펙트 소환        
        if (_su.IsEvolveAbilityIgnoreSkill(_charInfo, skillItem.SkillType))
        {
            _bm.SpawnFontEffect(DataKey.immunity_ef.ToString(), GetBuffPos());
            return;
        }
        else if (_su.IsTranscendAbilityIgnoreSkill(_charInfo, _gd_Char, skillItem.SkillType))
        {
            _bm.SpawnFontEffect(DataKey.immunity_ef.ToString(), GetBuffPos());
            return;
        }
        else
        {
        }

        if (isCampAttack)
        {
            if (_isOnceCampCC)
            {
                _bm.SpawnFontEffect(DataKey.immunity_ef.ToString(), GetBuffPos());
                return;
            }
            else
            {
                _isOnceCampCC = true;
            }
        }

        Timing.RunCoroutine(_StartOnContinueSkill(atkerCharBase, atkerCharInfo, atkerCharStat, atkerPos, skillItem), this.gameObject);
    }


    /// <summary>
    /// Starts a timed effect according to its apply type. Crowd-control debuffs and buffs are added
    /// only when SkillUtils' priority check allows. The buff kind and each shield kind allow one
    /// running finish timer at a time. Each accepted effect is recorded in _skillApplyInfoList with
    /// its effect object and gets a finish timer in the matching tag group.
    /// </summary>
    private IEnumerator<float> _StartOnContinueSkill(CharBase atkerCharBase, CharInfo atkerCharInfo, CharStat atkerCharStat, Vector3 atkerPos, SkillItem skillItem)
    {
        // Skill
        if (_su.GetSkillApplyType(skillItem.SkillType) == SkillApplyType.CCDebuff)
        {
            if (_su.IsUsingPriorityCCSkill(_skillApplyInfoList, skillItem.SkillType))
            {
                //CC기와 일회성CC기는 순위를 정해 스킬을 사용한다.
                SkillApplyInfo skilApplyInfo = new SkillApplyInfo();
                skilApplyInfo.item = skillItem;
                skilApplyInfo.type = _su.GetSkillApplyType(skillItem.SkillType);
                _skillApplyInfoList.Add(skilApplyInfo);
                Transform effTr = SpawnSkillTypeEff(skillItem, false, true);
                skilltypeEffList.Add(effTr);
                // KnockBack plays the groggy slide. Confusion moves this character to the other
                // team list, flips _isUnit and drops its targets. Aggro records the source, and
                // any other debuff restarts idle so the new effect is weighed from the top of the
                // decision loop.
                if (skillItem.SkillType == SkillType.KnockBack)
                {
                    _debuffCoroutine = Timing.RunCoroutine(_StartFinishCrowdControlSkill(skillItem.SkillType, effTr), this.gameObject.GetInstanceID(), tag_DeBuff);
                    SetGroggy();
                }
                else if (skillItem.SkillType == SkillType.Confusion)
                {
                    _debuffCoroutine = Timing.RunCoroutine(_StartFinishCrowdControlSkill(skillItem.SkillType, effTr), this.gameObject.GetInstanceID(), tag_DeBuff);
                    _bm.confusedCharList.Add(this);
                    _bm.RemoveCharFromTeam(_isUnit, this, true);
                    _bm.AddCharToTeam(!_isUnit, this);
                    _isUnit = !_isUnit;
                    _targetCharBase = null;
                    _aggroCharBase = null;
                }
                else if (skillItem.SkillType == SkillType.Aggro)
                {
                    _aggroCharBase = atkerCharBase;
                    _debuffCoroutine = Timing.RunCoroutine(_StartFinishCrowdControlSkill(skillItem.SkillType, effTr), this.gameObject.GetInstanceID(), tag_DeBuff);
                }
                else
                {
                    _debuffCoroutine = Timing.RunCoroutine(_StartFinishCrowdControlSkill(skillItem.SkillType, effTr), this.gameObject.GetInstanceID(), tag_DeBuff);
                    SetIdle(true);
                }
            }
        }
        else if (_su.GetSkillApplyType(skillItem.SkillType) == SkillApplyType.CCBuff)
        {
            if (_su.IsUsingPriorityCCSkill(_skillApplyInfoList, skillItem.SkillType))
            {
                SkillApplyInfo skilApplyInfo = new SkillApplyInfo();
                skilApplyInfo.item = skillItem;
                skilApplyInfo.type = _su.GetSkillApplyType(skillItem.SkillType);
                _skillApplyInfoList.Add(skilApplyInfo);
                Transform effTr = SpawnSkillTypeEff(skillItem, false, true);
                // Detect calls BattleManager.CancelStealth for this side once per second of
                // animation time, SkillDuration times in all: duration 3 cancels at 0, 1 and 2 s.
                // It stops early if this character dies, and this coroutine stays alive for that
                // whole time.
                if (skillItem.SkillType == SkillType.Detect)
                {
                    if (!_buffCoroutine.IsRunning)
                    {
                        int count = (int)(float)skillItem.SkillDuration;
                        float newDuration = 1f / _skelAnim.timeScale;
                        _buffCoroutine = Timing.RunCoroutine(_StartFinishCrowdControlSkill(skillItem.SkillType, effTr), this.gameObject.GetInstanceID(), tag_Buff);
                        while (true)
                        {
                            if (IsDie())
                            {
                                break;
                            }

                            _bm.CancelStealth(_isUnit);
                            count--;
                            if (count <= 0)
                            {
                                break;
                            }
                            yield return Timing.WaitForSeconds(newDuration);

                            if (IsDie())
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (!_buffCoroutine.IsRunning)
                    {
                        _buffCoroutine = Timing.RunCoroutine(_StartFinishCrowdControlSkill(skillItem.SkillType, effTr), this.gameObject.GetInstanceID(), tag_Buff);
                    }
                }
            }
        }
        else if (_su.GetSkillApplyType(skillItem.SkillType) == SkillApplyType.PhyShield)
        {
            if (!_phyShieldCoroutine.IsRunning)
            {
                SkillApplyInfo skilApplyInfo = new SkillApplyInfo();
                skilApplyInfo.item = skillItem;
                skilApplyInfo.type = _su.GetSkillApplyType(skillItem.SkillType);
                _skillApplyInfoList.Add(skilApplyInfo);
                Transform effTr = SpawnSkillTypeEff(skillItem, false, true);
                _phyShieldCoroutine = Timing.RunCoroutine(_StartFinishCrowdControlSkill(skillItem.SkillType, effTr), this.gameObject.GetInstanceID(), tag_PhyShield);
            }
        }
        else if (_su.GetSkillApplyType(skillItem.SkillType) == SkillApplyType.MagShield)
        {
            if (!_magShieldCoroutine.IsRunning)
            {
                SkillApplyInfo skilApplyInfo = new SkillApplyInfo();
                skilApplyInfo.item = skillItem;
                skilApplyInfo.type = _su.GetSkillApplyType(skillItem.SkillType);
                _skillApplyInfoList.Add(skilApplyInfo);
                Transform effTr = SpawnSkillTypeEff(skillItem, false, true);
                _magShieldCoroutine = Timing.RunCoroutine(_StartFinishCrowdControlSkill(skillItem.SkillType, effTr), this.gameObject.GetInstanceID(), tag_MagShield);
            }
        }
        else
        {
            // 소환, 재소환, 은신, 순간이동, 1타킬, 퍼펙트, 흡혈, 힐은 즉시 사용
        }

        yield return 0f;
    }

    /// <summary>
    /// Waits for the effect's duration, as SkillUtils reads it from _skillApplyInfoList, divided by
    /// the time scale, and then ends the effect.
    /// </summary>
    private IEnumerator<float> _StartFinishCrowdControlSkill(SkillType skillType, Transform effTr)
    {
        float newDuration = _su.GetSkillDuration(_skillApplyInfoList, skillType) / _skelAnim.timeScale;
        yield return Timing.WaitForSeconds(newDuration);
        AfterStartFinishCrowdControlSkill(skillType, effTr);
    }

    /// <summary>
    /// Ends every crowd-control debuff at once. Each CCDebuff entry is finished as if it had
    /// expired, which undoes confusion and aggro, and then every tracked debuff effect object is
    /// despawned.
    /// </summary>
    private void RemoveAllDebuff()
    {
        for(int i = 0; i < _skillApplyInfoList.Count; i++)
        {
            SkillApplyType skillType = _skillApplyInfoList[i].type;

            if(skillType == SkillApplyType.CCDebuff)
            {
                SkillApplyInfo tempApplyInfo = _skillApplyInfoList[i];
                AfterStartFinishCrowdControlSkill(tempApplyInfo.item.SkillType, null);
            }
        }

        for (int i = 0; i < skilltypeEffList.Count; i++)
        {
            DespawnSkillTypeEff(skilltypeEffList[i]);
        }
        skilltypeEffList.Clear();
    }

    /// <summary>
    /// Shared end of a timed effect. It despawns the effect, undoes Confusion by moving back to the
    /// original team, clears Aggro's source and removes entries from _skillApplyInfoList. The
    /// removal matches by SkillApplyType, not SkillType, so ending one crowd-control debuff drops
    /// every CCDebuff entry with it.
    /// </summary>
    private void AfterStartFinishCrowdControlSkill(SkillType skillType, Transform effTr)
    {
        if (effTr != null)
        {
            DespawnSkillTypeEff(effTr);
            if (skilltypeEffList.Contains(effTr))
            {
                skilltypeEffList.Remove(effTr);
            }
        }

        // Confusion 원상 복귀 플레이어 Char라면 pvp로 돌아가고 pvp Char라면 플레이어로 돌아간다.
        if (skillType == SkillType.Confusion)
        {
            if (_bm.confusedCharList.Contains(this))
            {
                _bm.confusedCharList.Remove(this);
            }

            _bm.RemoveCharFromTeam(_isUnit, this, false);  // 여기서 빼는 경우도 있고 DestroyMe에서 빼는 경우도 있나?
            _bm.AddCharToTeam(!_isUnit, this);
            _isUnit = !_isUnit;
            _targetCharBase = null;
            _aggroCharBase = null;
        }
        else if (skillType == SkillType.Aggro)
        {
            _aggroCharBase = null;
        }

        // Skill 제거
        _skillApplyInfoList.RemoveAll(x => x.type == _su.GetSkillApplyType(skillType));
    }

    /// <summary>
    /// Gatekeeper for instant effects. Camps, the dead and immune bosses ignore them. Invincibility
    /// blocks all but the types SkillUtils exempts, and evolve or transcend immunity shows text.
    /// Accepted effects run in _StartOnOnePassSkill.
    /// </summary>
    public void OnOnePassSkill(CharInfo atkerCharInfo, CharStat atkerCharStat, Vector3 atkerPos, SkillItem skillItem, string atkerObjectId)
    {
        if (IsCamp || IsDie()) return;
        // Boss는 일부 면역이 있다
        if (_charInfo.IsBoss && _su.IsBossIgnoreSkill(skillItem.SkillType)) return;
        // 무적인데 Invincible이 아닌 경우
        if (_su.IsUsingInvincibleSkill(_skillApplyInfoList) && !_su.IsInvincibleIgnoreSkill(skillItem.SkillType))
        {
            return;
        }

        // 면역 Evolve
        if (_su.IsEvolveAbilityIgnoreSkill(_charInfo, skillItem.SkillType))
        {
            _bm.SpawnFontEffect(DataKey.immunity_ef.ToString(), GetBuffPos());
            return;
        }
        // 면역 Enchance
        else if (_su.IsTranscendAbilityIgnoreSkill(_charInfo, _gd_Char, skillItem.SkillType))
        {
            _bm.SpawnFontEffect(DataKey.immunity_ef.ToString(), GetBuffPos());
            return;
        }

        Timing.RunCoroutine(_StartOnOnePassSkill(atkerCharInfo,
                                                 atkerCharStat,
                                                 atkerPos,
                                                 skillItem,
                                                 atkerObjectId), this.gameObject);
    }

    /// <summary>
    /// Applies one instant effect. An effect that ends in death sets isDie, and SetDie is then
    /// called at the end.
    /// </summary>
    private IEnumerator<float> _StartOnOnePassSkill(CharInfo atkerCharInfo,
                                                    CharStat atkerCharStat,
                                                    Vector3 atkerPos,
                                                    SkillItem skillItem,
                                                    string atkerObjectId)
    {
        // Skill
        Transform effTr = null;
        bool isDie = false;

        // All Clear
        if (skillItem.SkillType == SkillType.AllImmunity)
        {
            // AllImmunity acts only while a debuff timer is running. It kills that timer, removes
            // every debuff entry while undoing confusion, clears aggro and destroys the debuff
            // effect objects found by name. The removal loop runs as many times as the list had
            // entries and finds one debuff per pass.
            if (_debuffCoroutine.IsRunning)
            {
                SpawnSkillTypeEff(skillItem, true, true);
                Timing.KillCoroutines(_debuffCoroutine);

                // Remove All Debuff Skill
                for (int i = _skillApplyInfoList.Count, count = 0; count < i; count++)
                {
                    int skillIndex = _skillApplyInfoList.FindIndex(x => _su.IsDebuffSkill(x.item.SkillType));

                    if (skillIndex != -1)
                    {
                        SkillApplyInfo skillApplyInfo = _skillApplyInfoList[skillIndex];

                        if (skillApplyInfo.item.SkillType == SkillType.Confusion)
                        {
                            _bm.RemoveCharFromTeam(_isUnit, this, false);  // 여기서 빼는 경우도 있고 DestroyMe에서 빼는 경우도 있나?
                            _bm.AddCharToTeam(!_isUnit, this);
                            _isUnit = !_isUnit;
                            _targetCharBase = null;
                            _aggroCharBase = null;
                        }

                        _skillApplyInfoList.RemoveAt(skillIndex);
                    }
                }

                _aggroCharBase = null;

                SkillEffBase[] skillEffBases = this.gameObject.GetComponentsInChildren<SkillEffBase>();
                for (int i = 0; i < skillEffBases.Length; i++)
                {
                    if(_su.IsDebuffSkillEff(skillEffBases[i].gameObject.name))
                        Destroy(skillEffBases[i].gameObject);
                }
            }
        }
        // 은신
        else if (skillItem.SkillType == SkillType.Stealth)
        {
            // Stealth from a one-pass item works like the cast version, except the skill fires
            // only if OnCancelStealth did not end stealth in the meantime.
            _isStealth = true;
            _skelAnim.skeleton.A = 0.5f;
            SetWalk();

            float newDuration = (float)skillItem.SkillDuration / _skelAnim.timeScale;
            yield return Timing.WaitForSeconds(newDuration);
            if (_isStealth)
            {
                _isStealth = false;
                _skelAnim.skeleton.A = 1f;
                SetSkill();
            }

        }
        // AtkCopy
        else if (skillItem.SkillType == SkillType.AtkCopy)
        {
            // Spawn Skill Bullet에서 처리
        }
        // 소환
        else if (skillItem.SkillType == SkillType.Clone)
        {
            // Clone spawns one copy for leafmon and 1 to 3 otherwise, since Random.Range with ints
            // excludes its upper bound. The offsets accumulate: from x = 10 the copies land at 6,
            // 9 and 7, each shifted by a random y within ±0.7 that also accumulates. Each copy is
            // a full spawn flagged as a clone and shrunk to 0.7 of its scale.
            int count = 1;
            string charid = MyStrings.GetAnimCharId(_charInfo.CharId);
            if (charid.Equals(CastleParadeString.E_leafmon.ToString()))
            {
                count = 1;
            }
            else
            {
                count = UnityEngine.Random.Range(1, 4);
            }

            float[] locArray = new float[] { -4f, 3f, -2f };
            Vector3 newPos = _tr.position;

            for (int i = 0; i < count; i++)
            {
                newPos.x += locArray[i];
                newPos.y += UnityEngine.Random.Range(-0.7f, 0.7f);

                effTr = _bm.SpawnSkillTypeEff(newPos, null, _tr.localScale.x, _charInfo.CharSize, skillItem.SkillEff, BattleUtils.GetCharSpineLayerWithPosY(newPos.y), true);
                yield return Timing.WaitForOneFrame;
                CharBase charBase = _bm.SpawnChar(_isUnit, _gd_Char, _charInfo, newPos, true, _enemyHpAddBuff, _enemyAtkAddBuff, _newScale, _userId);

                // SkillValue is a percent: a value of 50 gives copies with half the stats through
                // UpdateCloneInfo.
                float skillValue = (float)(double)skillItem.SkillValue * 0.01f;
                charBase.transform.localScale *= 0.7f;
                charBase.UpdateCloneInfo(skillValue);
                yield return Timing.WaitForOneFrame;
            }

            yield return Timing.WaitForOneFrame;
        }
        // 순간이동
        else if (skillItem.SkillType == SkillType.Teleport)
        {
            // 순간이동 스킬
            effTr = SpawnSkillTypeEff(skillItem, true, false);
            // The same jump in front of the enemy camp as the cast version, after which the skill
            // fires.
            yield return Timing.WaitForSeconds(0.1f);

            CharBase enemyCamp = _bm.GetEnemyCamp(_isUnit);

            if (enemyCamp != null)
            {
                Vector3 teleportPosition = enemyCamp._tr.localPosition;
                if (_isUnit)
                {
                    teleportPosition.x -= (_currCharStat.AtkRange + 1f);
                }
                else
                {
                    teleportPosition.x += (_currCharStat.AtkRange - 1f);
                }
                _tr.localPosition =  teleportPosition;
            }

            SetSkill();
        }
        // 힐
        else if (skillItem.SkillType == SkillType.Heal)
        {
            // Heal restores a percent of baseline HP, capped at the gap between current and
            // baseline HP. Baseline 1000, current 700 and SkillValue 50 gives 500, capped to 300.
            // The healer identified by atkerObjectId is credited, searching the friendly list
            // first and then the enemy list.
            effTr = SpawnSkillTypeEff(skillItem, true, true);

            double healValue = _orgCharStat.Hp * (double)skillItem.SkillValue * 0.01d;
            if (healValue > _orgCharStat.Hp - _currCharStat.Hp)
            {
                healValue = _orgCharStat.Hp - _currCharStat.Hp;

            }

            if (healValue < 0)
            {
                healValue = 0;
            }

            _currCharStat.Hp += healValue;

            CharBase heroCharBase = _bm.GetUnitFriend().Find(x => x._gd_Char.objectId.Equals(atkerObjectId));
            if (heroCharBase != null)
            {
                heroCharBase.AddBattleStasHeal(healValue);
            }
            else if (heroCharBase == null)
            {
                heroCharBase = _bm.GetUnitEnemy().Find(x => x._gd_Char.objectId.Equals(atkerObjectId));
                if (heroCharBase != null)
                {
                    heroCharBase.AddBattleStasHeal(healValue);
                }
            }

            _bm.SpawnHealText(_isUnit, GetBattleTextPos(), healValue);
            UpdateHpBar();
        }
        // 1타킬
        else if (skillItem.SkillType == SkillType.OneKill || skillItem.SkillType == SkillType.PerfectHit)
        {

        }
        // 골드 강탈
        else if (skillItem.SkillType == SkillType.GoldGet)
        {
            // Gold steal pays out only for player-side characters in stage battles, with the
            // amount taken from buffUtils for the skill's value.
            if (_isUnit && _bm.BattleType == BattleType.Stage)
            {
                double total = _gm.buffUtils.GetTotalSkillGoldValue((double)skillItem.SkillValue);
                _gm.buffUtils.AddCharSkillGetGold(_tr, total);

                string str = _sb.AppendFormat("{0}_{1}", MyStrings.GetCharAtlasCharId(_animCharId), _charInfo.IsEvolve ? "2" : "1").ToString();
                _sb.Length = 0;
            }
        }
        // 방어막 해제
        else if (skillItem.SkillType == SkillType.PhyShieldRemove)
        {
            // Strips both shield kinds: it kills each finish timer, removes the first entry of
            // that kind and destroys the shield effect objects whose names contain the shield key.
            SpawnSkillTypeEff(skillItem, true, true);
            Timing.KillCoroutines(_phyShieldCoroutine);
            int removeIndex = _skillApplyInfoList.FindIndex(x => x.item.SkillType == SkillType.PhyShield);
            if (removeIndex != -1)
            {
                _skillApplyInfoList.RemoveAt(removeIndex);

                // 방패 이펙트 제거
                SkillEffBase[] skillEffBases = this.gameObject.GetComponentsInChildren<SkillEffBase>();
                for (int i = 0; i < skillEffBases.Length; i++)
                {
                    if (skillEffBases[i].gameObject.name.Contains(DataKey.buff_physhield.ToString()))
                    {
                        Destroy(skillEffBases[i].gameObject);
                    }
                }
            }

            Timing.KillCoroutines(_magShieldCoroutine);
            int removeIndex2 = _skillApplyInfoList.FindIndex(x => x.item.SkillType == SkillType.MagShield);
            if (removeIndex2 != -1)
            {
                _skillApplyInfoList.RemoveAt(removeIndex2);

                // 방패 이펙트 제거
                SkillEffBase[] skillEffBases = this.gameObject.GetComponentsInChildren<SkillEffBase>();
                for (int i = 0; i < skillEffBases.Length; i++)
                {
                    if (skillEffBases[i].gameObject.name.Contains(DataKey.buff_magshield.ToString()))
                    {
                        Destroy(skillEffBases[i].gameObject);
                    }
                }
            }
        }
        // 흡혈
        else if (skillItem.SkillType == SkillType.Blood)
        {

        }
        // 중독
        else if (skillItem.SkillType == SkillType.Poison)
        {
            // Poison ticks SkillDuration times, once per second of animation time, starting at
            // once. SkillValue 5 on baseline HP 1000 with duration 3 deals 50 at 0, 1 and 2 s. A
            // camp's poison takes its damage from CampUpgradeTable instead. Reaching 0 HP stops
            // the ticking and marks the death, with no damage number for that tick.
            int count = (int)(float)skillItem.SkillDuration;
            float newDuration = 1f / _skelAnim.timeScale;
            effTr = SpawnSkillTypeEff(skillItem, false, true);
            while (true)
            {
                count--;

                double damage = 0d;
                if (atkerCharInfo.CharId.Equals(DataKey.camp.ToString()))
                {
                    damage = CampUpgradeTable.instance.GetCampPoisonDebuffValue(_orgCharStat.Hp);
                }
                else
                {
                    damage = _orgCharStat.Hp * (double)skillItem.SkillValue * 0.01d;
                }

                _currCharStat.Hp -= damage;

                // 죽었다
                if (_currCharStat.Hp <= 0d)
                {
                    _currCharStat.Hp = 0d;
                    UpdateHpBar();
                    isDie = true;
                    break;
                }

                UpdateHpBar();
                _bm.SpawnDamageText(_isUnit, false, GetBattleTextPos(), damage);

                if (count <= 0)
                {
                    break;
                }

                yield return Timing.WaitForSeconds(newDuration);
            }
            DespawnSkillTypeEff(effTr);
        }

        // 죽었음
        if (isDie)
        {
            // 0.1f 딜레이를 주는 이유는 특성에 의해서 스킬 효과를 위해 사용한다.
            // 0.1f의 딜레이 조차 적용되지 않는 City 특성에 의해 Despawn된 Char의 경우 Spawn을 굉장히 빠르게 하기 때문이다.
            // Despawn 시 SkillEff를 Clear시키기 때문에 버프가 사라지는 현상이 발생 Timing을 활용해 Delay시키는 건 오류남
            Invoke("SetDie", 0.1f);
        }
    }

    /// <summary>
    /// Spawns a skill effect and registers it with SkillUtils under this character. Shield effects,
    /// characters with an idle-low animation and centre-type skills use the centre anchor. Revive
    /// uses the feet, and everything else uses the buff position above the HP bar. isThisParent
    /// parents the effect to this transform, and isAutoDestroy is passed on to BattleManager. It
    /// returns null when SkillEff is None.
    /// </summary>
    private Transform SpawnSkillTypeEff(SkillItem skillItem, bool isAutoDestroy, bool isThisParent)
    {
        Transform tr = null;
        if (skillItem.SkillEff != DataKey.None.ToString())
        {
            Transform parentTr = isThisParent ? _tr : null;

            // Tweelsoul 종아 예외 처리
            if (_su.IsShieldSkill(skillItem.SkillType) || _hasIdleLowAnim)
            {
                tr = _bm.SpawnSkillTypeEff(GetCenterPos(), parentTr, _tr.localScale.x, _charInfo.CharSize, skillItem.SkillEff, BattleUtils.GetSkillEffSpineLayerWithPosY(_tr.position.y), isAutoDestroy);
            }
            else if (_su.IsCenterPos(skillItem.SkillType))
            {
                tr = _bm.SpawnSkillTypeEff(GetCenterPos(), parentTr, _tr.localScale.x, _charInfo.CharSize, skillItem.SkillEff, BattleUtils.GetSkillEffSpineLayerWithPosY(_tr.position.y), isAutoDestroy);
            }
            else if (skillItem.SkillType == SkillType.Revive)
            {
                tr = _bm.SpawnSkillTypeEff(_tr.position, parentTr, _tr.localScale.x, _charInfo.CharSize, skillItem.SkillEff, BattleUtils.GetSkillEffSpineLayerWithPosY(_tr.position.y), isAutoDestroy);
            }
            else
            {
                tr = _bm.SpawnSkillTypeEff(GetBuffPos(), parentTr, _tr.localScale.x, _charInfo.CharSize, skillItem.SkillEff, BattleUtils.GetSkillEffSpineLayerWithPosY(_tr.position.y), isAutoDestroy);
            }

            if (tr != null)
            {
                _su.AddSkillEff(_tr, tr);
            }
        }
        return tr;
    }

    /// <summary>
    /// Boss variant: the same choices at a fixed scale of 1, with shields placed at CurrPos instead
    /// of the centre.
    /// </summary>
    private Transform SpawnBossSkillTypeEff(SkillItem skillItem, bool isAutoDestroy, bool isThisParent)
    {
        Transform tr = null;
        if (skillItem.SkillEff != DataKey.None.ToString())
        {
            Transform parentTr = isThisParent ? _tr : null;

            // Tweelsoul 종아 예외 처리
            if (_su.IsShieldSkill(skillItem.SkillType) || _hasIdleLowAnim)
            {
                tr = _bm.SpawnSkillTypeEff(GetCurrPos(), parentTr, 1f, _charInfo.CharSize, skillItem.SkillEff, BattleUtils.GetSkillEffSpineLayerWithPosY(_tr.position.y), isAutoDestroy);
            }
            else if (_su.IsCenterPos(skillItem.SkillType))
            {
                tr = _bm.SpawnSkillTypeEff(GetCenterPos(), parentTr, 1f, _charInfo.CharSize, skillItem.SkillEff, BattleUtils.GetSkillEffSpineLayerWithPosY(_tr.position.y), isAutoDestroy);
            }
            else if (skillItem.SkillType == SkillType.Revive)
            {
                tr = _bm.SpawnSkillTypeEff(_tr.position, parentTr, 1f, _charInfo.CharSize, skillItem.SkillEff, BattleUtils.GetSkillEffSpineLayerWithPosY(_tr.position.y), isAutoDestroy);
            }
            else
            {
                tr = _bm.SpawnSkillTypeEff(GetBuffPos(), parentTr, 1f, _charInfo.CharSize, skillItem.SkillEff, BattleUtils.GetSkillEffSpineLayerWithPosY(_tr.position.y), isAutoDestroy);
            }

            if (tr != null)
            {
                _su.AddSkillEff(_tr, tr);
            }
        }
        return tr;
    }

    /// <summary>
    /// Despawns only effects still registered for this character, so a second call for the same
    /// transform does nothing. Objects without SkillEffBase are only unregistered.
    /// </summary>
    private void DespawnSkillTypeEff(Transform tr)
    {
        if (tr != null && _su.IsExistSkillEff(_tr, tr))
        {
            if (tr.GetComponent<SkillEffBase>() != null)
            {
                _bm.DespawnSkillTypeEff(tr);
            }
            _su.RemoveSkillEff(_tr, tr);
        }
    }

    /// <summary>
    /// Reads a live stat by enum. AtkSpeed maps to AtkDelay, SkillTrigger reads the decrypted
    /// trigger rate of the current skill, and unlisted types return 0.
    /// </summary>
    public double GetCurrCharStat(CharStatType charStatType)
    {
        if (charStatType == CharStatType.Atk)
        {
            return _currCharStat.Atk;
        }
        else if (charStatType == CharStatType.Hp)
        {
            return _currCharStat.Hp;
        }
        else if (charStatType == CharStatType.PhyDef)
        {
            return _currCharStat.PhyDef;
        }
        else if (charStatType == CharStatType.MagDef)
        {
            return _currCharStat.MagDef;
        }
        else if (charStatType == CharStatType.MoveSpeed)
        {
            return _currCharStat.MoveSpeed;
        }
        else if (charStatType == CharStatType.AtkSpeed)
        {
            return _currCharStat.AtkDelay;
        }
        else if (charStatType == CharStatType.CriPercent)
        {
            return _currCharStat.CriPercent;
        }
        else if (charStatType == CharStatType.CriDamage)
        {
            return _currCharStat.CriDamage;
        }
        else if (charStatType == CharStatType.Evade)
        {
            return _currCharStat.Evade;
        }
        else if (charStatType == CharStatType.CharInterval)
        {
            return _currCharStat.CharInterval;
        }
        else if (charStatType == CharStatType.RegenTime)
        {
            return _currCharStat.RegenTime;
        }
        else if (charStatType == CharStatType.AtkRange)
        {
            return _currCharStat.AtkRange;
        }
        else if (charStatType == CharStatType.Explore)
        {
            return _currCharStat.Explore;
        }
        else if (charStatType == CharStatType.SkillTrigger)
        {
            return _currSkillInfo.TriggerRate.GetDecrypted();
        }
        return 0f;
    }
    /// <summary>
    /// Overwrites a live stat. Changing Atk or CriDamage recomputes CriAtk = Atk × (1 + CriDamage /
    /// 100), so Atk 200 with CriDamage 50 gives 300. SkillTrigger writes the current skill's
    /// trigger rate.
    /// </summary>
    public void SetCurrCharStat(CharStatType charStatType, double value)
    {
        if (charStatType == CharStatType.Atk)
        {
            _currCharStat.Atk = value;
            _currCharStat.CriAtk = _currCharStat.Atk + _currCharStat.Atk * _currCharStat.CriDamage * 0.01d;
        }
        else if (charStatType == CharStatType.Hp)
        {
            _currCharStat.Hp = value;
        }
        else if (charStatType == CharStatType.PhyDef)
        {
            _currCharStat.PhyDef = value;
        }
        else if (charStatType == CharStatType.MagDef)
        {
            _currCharStat.MagDef = value;
        }
        else if (charStatType == CharStatType.MoveSpeed)
        {
            _currCharStat.MoveSpeed = (float)value;
        }
        else if (charStatType == CharStatType.AtkSpeed)
        {
            _currCharStat.AtkDelay = (float)value;
        }
        else if (charStatType == CharStatType.CriPercent)
        {
            _currCharStat.CriPercent = (float)value;
        }
        else if (charStatType == CharStatType.CriDamage)
        {
            _currCharStat.CriDamage = (float)value;
            _currCharStat.CriAtk = _currCharStat.Atk + _currCharStat.Atk * _currCharStat.CriDamage * 0.01d;
        }
        else if (charStatType == CharStatType.Evade)
        {
            _currCharStat.Evade = (float)value;
        }
        else if (charStatType == CharStatType.CharInterval)
        {
            _currCharStat.CharInterval = (float)value;
        }
        else if (charStatType == CharStatType.RegenTime)
        {
            _currCharStat.RegenTime = (float)value;
        }
        else if (charStatType == CharStatType.AtkRange)
        {
            _currCharStat.AtkRange = (float)value;
        }
        else if (charStatType == CharStatType.Explore)
        {
            _currCharStat.Explore = value;
        }
        else if(charStatType == CharStatType.SkillTrigger)
        {
            _currSkillInfo.TriggerRate = (float)value;
        }
    }
    /// <summary>
    /// Adds to a live stat, with clamps. MoveSpeed stays between 0 and the table maximum. AtkDelay
    /// stays between MaxCharAtkSpeed, the smallest delay, and MinCharAtkSpeed, the largest.
    /// CharInterval cannot fall below MaxCharInterVal. Atk and CriDamage recompute CriAtk as
    /// SetCurrCharStat does, and SkillTrigger has no branch, so adding to it does nothing.
    /// </summary>
    public void AddCurrCharStat(CharStatType charStatType, double addValue)
    {
        if (charStatType == CharStatType.Atk)
        {
            _currCharStat.Atk += addValue;
            _currCharStat.CriAtk = _currCharStat.Atk + _currCharStat.Atk * _currCharStat.CriDamage * 0.01d;
        }
        else if (charStatType == CharStatType.Hp)
        {
            _currCharStat.Hp += addValue;
        }
        else if (charStatType == CharStatType.PhyDef)
        {
            _currCharStat.PhyDef += addValue;
        }
        else if (charStatType == CharStatType.MagDef)
        {
            _currCharStat.MagDef += addValue;
        }
        else if (charStatType == CharStatType.MoveSpeed)
        {
            _currCharStat.MoveSpeed += (float)addValue;
            _currCharStat.MoveSpeed = Mathf.Clamp(_currCharStat.MoveSpeed, 0, _gm.commonTable.MaxCharMoveSpeed);
        }
        else if (charStatType == CharStatType.AtkSpeed)
        {
            _currCharStat.AtkDelay += (float)addValue;
            _currCharStat.AtkDelay = Mathf.Clamp(_currCharStat.AtkDelay, _gm.commonTable.MaxCharAtkSpeed, _gm.commonTable.MinCharAtkSpeed);
        }
        else if (charStatType == CharStatType.CriPercent)
        {
            _currCharStat.CriPercent += (float)addValue;
        }
        else if (charStatType == CharStatType.CriDamage)
        {
            _currCharStat.CriDamage += (float)addValue;
            _currCharStat.CriAtk = _currCharStat.Atk + _currCharStat.Atk * _currCharStat.CriDamage * 0.01d;
        }
        else if (charStatType == CharStatType.Evade)
        {
            _currCharStat.Evade += (float)addValue;
        }
        else if (charStatType == CharStatType.CharInterval)
        {
            _currCharStat.CharInterval += (float)addValue;
            _currCharStat.CharInterval = Mathf.Clamp(_currCharStat.CharInterval, _gm.commonTable.MaxCharInterVal, float.MaxValue);
        }
        else if (charStatType == CharStatType.RegenTime)
        {
            _currCharStat.RegenTime += (float)addValue;
        }
        else if (charStatType == CharStatType.AtkRange)
        {
            _currCharStat.AtkRange += (float)addValue;
        }
        else if (charStatType == CharStatType.Explore)
        {
            _currCharStat.Explore += addValue;
        }
    }

    /// <summary>
    /// Reads a baseline stat as a double. SkillTrigger and unlisted types return 0, so a percent
    /// stat skill on them adds nothing.
    /// </summary>
    public double GetOrgCharStat(CharStatType charStatType)
    {
        if (charStatType == CharStatType.Atk)
        {
            return _orgCharStat.Atk;
        }
        else if (charStatType == CharStatType.Hp)
        {
            return _orgCharStat.Hp;
        }
        else if (charStatType == CharStatType.PhyDef)
        {
            return _orgCharStat.PhyDef;
        }
        else if (charStatType == CharStatType.MagDef)
        {
            return _orgCharStat.MagDef;
        }
        else if (charStatType == CharStatType.MoveSpeed)
        {
            return Convert.ToDouble(_orgCharStat.MoveSpeed);
        }
        else if (charStatType == CharStatType.AtkSpeed)
        {
            return Convert.ToDouble(_orgCharStat.AtkDelay);
        }
        else if (charStatType == CharStatType.CriPercent)
        {
            return Convert.ToDouble(_orgCharStat.CriPercent);
        }
        else if (charStatType == CharStatType.CriDamage)
        {
            return Convert.ToDouble(_orgCharStat.CriDamage);
        }
        else if (charStatType == CharStatType.Evade)
        {
            return Convert.ToDouble(_orgCharStat.Evade);
        }
        else if (charStatType == CharStatType.CharInterval)
        {
            return Convert.ToDouble(_orgCharStat.CharInterval);
        }
        else if (charStatType == CharStatType.RegenTime)
        {
            return Convert.ToDouble(_orgCharStat.RegenTime);
        }
        else if (charStatType == CharStatType.AtkRange)
        {
            return Convert.ToDouble(_orgCharStat.AtkRange);
        }
        else if (charStatType == CharStatType.Explore)
        {
            return _orgCharStat.Explore;
        }
        return 0d;
    }

    #region OnHit

    /// <summary>
    /// Scratch values for OnHit, kept as fields, so between calls they hold the previous hit's
    /// numbers.
    /// </summary>
    double tempAtk = 0f;
    double newHp;
    /// <summary>
    /// Anchor positions are returned this far below the transform's z.
    /// </summary>
    private const float _posZOffset = 1f;
    /// <summary>
    /// Applies one hit or damage skill, in an order that matters. First come the ignore checks,
    /// then critical and skill scaling of atkerCharStat.Atk, then defence. Next are the effects and
    /// the invulnerability and miss checks, then reflect and the evade roll. The special skills
    /// AtkCopy, OneKill and Blood follow, then the tribe bonuses and shield reduction. Last come
    /// the HP change and statistics, and then death or the hit reaction. pAtker is the character
    /// credited with the hit.
    /// </summary>
    public void OnHit(CharInfo atkerCharInfo, 
                      CharStat atkerCharStat, 
                      Vector3 atkerPos, 
                      Transform atkerTr, 
                      SkillType skillType, 
                      double skillValue, 
                      bool isCritical, 
                      string atkerObjectId, 
                      CharBase pAtker, 
                      bool bDirectDamage = false)
    {
        // Dead, battle-finished and stealthed characters take no hits.
        if (_fsmState == FSM_State.DieState) { return; }

        // 무한 반복 데미지 방지
        if (_bm.IsBattleDone) { return; }

        if (_isStealth) { return; }

        // A confused character ignores hits from characters that are now on its own side.
        if (_su.IsUsingConfusionSkill(_skillApplyInfoList) && pAtker != null)
        {
            try
            {
                if (pAtker.IsUnit == _isUnit)
                {
                    return;
                }
            }
            catch { }
        }

        // 치명타 여부에 따라서 기본 공격력 가감
        atkerCharStat.Atk = isCritical ? atkerCharStat.Atk + atkerCharStat.Atk * atkerCharStat.CriDamage * 0.01d : atkerCharStat.Atk;
        // A critical raises Atk by the CriDamage percent, so 200 with CriDamage 50 becomes 300,
        // and counts toward the hitting character's critical statistic.
        if (isCritical)
        {
            // 치명타
            try
            {
                if (pAtker != null)
                {
                    pAtker.AddBattleStasCriticalCount();
                }
            }
            catch { }
        }

        // 스킬 여부에 따라서 기본 공격력 가감
        if(_su.IsDamageSkill(skillType))
        {
            // Damage skills then scale that Atk by the SkillValue percent and by the hitting
            // character's AtkCount: 300 × 150% × 2 = 900.
            atkerCharStat.Atk = atkerCharStat.Atk * skillValue * 0.01d * atkerCharInfo.AtkCount;
        }

        // 방어력 혹은 마법 방어력
        if (skillType == SkillType.FixDamage)
        {
            // Fixed damage and any damage to a camp ignore defence. Otherwise the relevant
            // defence, or the larger of the two for Both, is weakened by penetration and
            // subtracted: Atk 900 against PhyDef 100 with a penetration rate of 0.7 leaves 830.
            // The result is at least 1.
            tempAtk = atkerCharStat.Atk;
        }
        else if (_charInfo.IsCamp)
        {
            tempAtk = atkerCharStat.Atk;
        }
        else
        {
            double penetrateDamageRate = ExtractPenentrateDamageRate(atkerCharStat);
            if (atkerCharInfo.AtkType == AtkType.Physical)
            {
                tempAtk = atkerCharStat.Atk - _currCharStat.PhyDef * penetrateDamageRate;
            }
            else if (atkerCharInfo.AtkType == AtkType.Magic)
            {
                tempAtk = atkerCharStat.Atk - _currCharStat.MagDef * penetrateDamageRate;
            }
            else if (atkerCharInfo.AtkType == AtkType.Both)
            {
                double def = Math.Max(_currCharStat.PhyDef, _currCharStat.MagDef);
                tempAtk = atkerCharStat.Atk - def * penetrateDamageRate;
            }
            // 최소 데미지 1
            if (tempAtk <= 0)
            {
                tempAtk = 1f;
            }
        }

        // Hit Effect
        _bm.SpawnHitEffect(atkerCharInfo.AtkHitEffType, _charInfo.CharSize, GetHitPos());
        // The hit effect and sound play before the blocking checks, so blocked and evaded hits
        // still show an impact.
        SoundManager.instance.PlayHit(atkerCharInfo.AtkHitEffType);

        // In stage battles the enemy camp takes no damage while BattleManager reports a boss on
        // its side.
        if (_bm.BattleType == BattleType.Stage && _charInfo.IsCamp && !_isUnit && _bm.IsExistBossChar(_isUnit))
        {
            return;
        }
        // Invincible
        if (_su.IsUsingInvincibleSkill(_skillApplyInfoList))
        {
            return;
        }

        // 회피 관련
        // 혼란 스킬로 적이 된 영웅이 아군 공격 시 회피가 발생하면 debuff텍스트가 발생하여 시각적으로 가시성이 떨어져 제거
        if (skillType == SkillType.Evade || skillType == SkillType.Curse)
        {
            // Hits tagged Evade or Curse always miss, with the evade text, and count as an evade.
            _bm.SpawnFontEffect(DataKey.evade_ef.ToString(), GetBuffPos());
            AddBattleStasEvadeCount();
            return;
        }

        // 반사
        if (_su.IsUsingReflectSkill(_skillApplyInfoList) && skillType != SkillType.Reflect)
        {
            // Reflect sends a percent of the damage after defence back to a non-camp hitter as a
            // Reflect hit, and a Reflect hit cannot be reflected again. 830 with Reflect 20 sends
            // 166 Atk through the hitter's own OnHit. This happens before the evade roll, so the
            // hitter is struck even if this character then evades.
            try
            {
                if (tempAtk <= 0d)
                {
                    atkerCharStat.Atk = 0d;
                }
                else
                {
                    atkerCharStat.Atk = tempAtk * _su.GetSkillValue(_skillApplyInfoList, SkillType.Reflect) * 0.01d;
                }

                CharBase atkerCharBase = atkerTr.GetComponent<CharBase>();

                if (atkerCharBase != null)
                {
                    if (!atkerCharBase.IsCamp)
                    {
                        atkerCharBase.OnHit(_charInfo,
                                            atkerCharStat,
                                            _tr.position,
                                            _tr,
                                            SkillType.Reflect,
                                            0d,
                                            isCritical,
                                            _gd_Char.objectId,
                                            this);
                    }
                }
            }
            catch { }
        }
        // Random evade roll; PerfectHit cannot be evaded.
        if (IsCanEvade() && skillType != SkillType.PerfectHit)
        {
            _bm.SpawnFontEffect(DataKey.evade_ef.ToString(), GetBuffPos());
            AddBattleStasEvadeCount();
            return;
        }

        // 사진사 스킬, Camp가 아니며 Boss가 아닌 경우
        if (skillType == SkillType.AtkCopy
            && !_isCamp
            && !_charInfo.IsBoss)
        {
            // AtkCopy deals no damage: the hitting character's Atk becomes this target's current
            // Atk, and the copy effect is shown here. Camps and bosses are not copied and take the
            // hit normally.
            try
            {
                CharBase atkerCharBase = atkerTr.GetComponent<CharBase>();

                if (atkerCharBase != null)
                {
                    SkillItem skillItem = new SkillItem();
                    skillItem.SkillEff = DataKey.buff_shotman.ToString();
                    skillItem.SkillType = SkillType.AtkCopy;
                    SpawnSkillTypeEff(skillItem, true, true);
                    atkerCharBase.OnAtkCopy(_currCharStat.Atk);
                }
            }
            catch { }

            return;
        }

        // 1타킬, Camp가 아니며 Boss가 아닌 경우
        if (skillType == SkillType.OneKill
            && !_isCamp
            && !_charInfo.IsBoss)
        {
            // OneKill zeroes HP on non-camp, non-boss targets. tempAtk becomes 0, so the
            // statistics and the damage number record 0.
            _currCharStat.Hp = 0f;
            tempAtk = _currCharStat.Hp;

            try
            {
                if (pAtker!=null)
                {
                    pAtker.AddBattleStasDeal(tempAtk);
                    pAtker.AddBattleStasUnitKill();
                }
                AddBattleStasDamage(tempAtk);
            }
            catch { }
            _bm.SpawnDamageText(_isUnit, true, GetBattleTextPos(), tempAtk);
            SetDie();
            return;
        }

        // 흡혈
        if (skillType == SkillType.Blood && !_isCamp)
        {
            // Blood heals the hitting character by the SkillValue percent of the damage after
            // defence, or of the HP left when the hit is lethal. 830 damage on 500 HP with
            // SkillValue 20 heals 100. It is computed before the tribe and shield adjustments.
            if (tempAtk >= 0d)
            {
                double restHp = _currCharStat.Hp - tempAtk;
                double healValue = restHp > 0f ? tempAtk * skillValue * 0.01d : _currCharStat.Hp *  skillValue * 0.01d;
                try
                {
                    CharBase atkerCharBase = atkerTr.GetComponent<CharBase>();
                    if (atkerCharBase != null)
                    {
                        if (!atkerCharBase.IsCamp)
                        {
                            atkerCharBase.OnHeal(atkerObjectId,
                                                 healValue, 
                                                 true);
                        }
                    }
                }
                catch { }
            }
        }

        // Damage then gains the hitter's bonus against this character's tribe, Atk × AtkToHeaven,
        // AtkToMiddle or AtkToDevildom percent, and the tribe advantage multiplier. For physical
        // hits the PhyShield reduction by the table percent follows, so 100 with a reduction of 30
        // becomes 70.
        if (tempAtk >= 0)
        {
            // 유형에 밸런스 데미지
            tempAtk += ExtractAdditionalTribeDamage(this._charInfo.Tribe, atkerCharStat);

            if (isCritical)
            {
                _bm.SpawnFontEffect(DataKey.critical_ef.ToString(), GetBuffPos());
            }

            tempAtk = ExtractTribeDamage(atkerCharInfo.Tribe, _charInfo.Tribe, tempAtk);

            // 방어막에 의해서 줄어들음
            if (atkerCharInfo.AtkType != AtkType.Both && atkerCharInfo.AtkType == AtkType.Physical)
            {
                if (_su.IsUsingPhyShieldSkill(_skillApplyInfoList))
                {
                    tempAtk = tempAtk * (1d - CommonTable.instance.ShieldDamageDecrease / 100d);
                }
            }

            // 실제 나의 체력 감소
            if (_bm.BattleType == BattleType.PvP && IsCamp)
            {
                // A camp in PvP loses exactly 1 HP per hit, whatever the damage.
                newHp = _currCharStat.Hp - 1f;
            }
            else
            {
                newHp = _currCharStat.Hp - tempAtk;
            }
            // A hitting character with HitAndHeal heals itself by its Atk times that factor on
            // every hit.
            if (pAtker._currCharStat.HitAndHeal != 0)
            {
                double hitAndHealValue = pAtker._currCharStat.Atk * pAtker._currCharStat.HitAndHeal;
                pAtker.OnHeal(atkerObjectId, hitAndHealValue, true);
            }

            // Stage
            if (newHp <= 0f)
            {
                newHp = 0f;
            }

            _currCharStat.Hp = newHp;
            AddBattleStasDamage(tempAtk);

            try
            {
                if (pAtker != null)
                {
                    pAtker.AddBattleStasDeal(tempAtk);
                }
            }
            catch { }
            _bm.SpawnDamageText(_isUnit, isCritical, GetBattleTextPos(), tempAtk);
            UpdateHpBar();
            // A lethal hit credits a camp kill or a unit kill to the hitting character before
            // SetDie.
            if (newHp <= 0)
            {
                try
                {
                    if (_charInfo.IsCamp)
                    {
                        if (pAtker != null)
                        {
                            pAtker.AddBattleStasCampKill();
                        }
                    }
                    else
                    {
                        if (pAtker != null)
                        {
                            pAtker.AddBattleStasUnitKill();
                        }
                    }
                }
                catch { }
                SetDie();
            }
            else
            {
                // A survivor reacts. A camp plays its hit animation. Any other character is pushed
                // back by moveBackWhenOnHit against its travel direction, and _isReadyBossMove is
                // set, which releases a waiting boss. Hits from bullet characters push without
                // turning; other hits also turn the target toward the hitter unless
                // bNonReactionAttack is set.
                if (_charInfo.IsCamp)
                {
                    SetCampHit();
                }
                else
                {
                    _isReadyBossMove = true;
                    // 원거리는 일정 거리만 밀리게
                    if (atkerCharInfo.HasBullet)
                    {
                        if (_charInfo.BulletType == BulletType.Arrow)
                        {
                            _tr.SetPositionAndRotation(new Vector3(_tr.position.x - _currCharStat.moveBackWhenOnHit * CharDirection(), _tr.position.y, _tr.position.z), Quaternion.Euler(0, 0, 0));
                        }
                        else
                        {
                            _tr.SetPositionAndRotation(new Vector3(_tr.position.x - _currCharStat.moveBackWhenOnHit * CharDirection(), _tr.position.y, _tr.position.z), Quaternion.Euler(0, 0, 0));
                        }
                    }
                    else
                    {
                        if (atkerCharStat.bNonReactionAttack)
                        {
                            // Nope
                        }
                        else
                        {
                            UpdateCharAnimDirectionWithAtkerPos(atkerPos);
                            _tr.SetPositionAndRotation(new Vector3(_tr.position.x - _currCharStat.moveBackWhenOnHit * CharDirection(), _tr.position.y, _tr.position.z), Quaternion.Euler(0, 0, 0));
                        }
                    }
                }
            }
        }
        else
        {
            // 0 이상인 경우 오류가 발생하면 이펙트 생성하지 않음.
        }
    }

    /// <summary>
    /// Draws current HP over _basicallyHp on the bar. In stage battles it also mirrors an enemy
    /// boss's HP to the stage boss banner.
    /// </summary>
    public void UpdateHpBar()
    {
        if (_hpBar != null)
        {
            _hpBar.UpdateValue((float)(_currCharStat.Hp / _basicallyHp));
        }

        if (_bm.BattleType == BattleType.Stage)
        {
            if (!_isUnit && _charInfo.IsBoss)
            {
                StageBossAppear.instance.UpdateHp(_currCharStat.Hp, _basicallyHp);
            }
        }
    }
    #endregion

    /// <summary>
    /// Delayed heal sparkle, invoked by name from OnHeal.
    /// </summary>
    private void DelayedOnHealEff()
    {
        SkillItem skillItem = new SkillItem();
        skillItem.SkillEff = DataKey.healing_each_small_ef.ToString();
        skillItem.SkillType = SkillType.Blood;
        SpawnSkillTypeEff(skillItem, true, true);
    }

    /// <summary>
    /// Heals by value, capped at the gap to baseline HP. It credits the healer found by
    /// atkerObjectId among friends and then enemies, shows the number and clamps HP to the
    /// baseline. bHealEffect queues the sparkle 0.3 s later through Invoke, which the CancelInvoke
    /// in KillAllCoroutineAndTimer can cancel.
    /// </summary>
    public void OnHeal(string atkerObjectId, double value, bool bHealEffect = true)
    {
        if (_isCamp || IsDie()) return;

        double newHealValue = value;
        if (newHealValue > _orgCharStat.Hp - _currCharStat.Hp)
        {
            newHealValue = _orgCharStat.Hp - _currCharStat.Hp;
        }

        CharBase heroCharBase = _bm.GetUnitFriend().Find(x => x._gd_Char.objectId.Equals(atkerObjectId));
        if (heroCharBase != null)
        {
            heroCharBase.AddBattleStasHeal(newHealValue);
        }
        else if (heroCharBase == null)
        {
            heroCharBase = _bm.GetUnitEnemy().Find(x => x._gd_Char.objectId.Equals(atkerObjectId));
            if (heroCharBase != null)
            {
                heroCharBase.AddBattleStasHeal(newHealValue);
            }
        }

        _bm.SpawnHealText(_isUnit, GetBattleTextPos(), newHealValue);
        _currCharStat.Hp += newHealValue;
        if (_currCharStat.Hp > _orgCharStat.Hp)
        {
            _currCharStat.Hp = _orgCharStat.Hp;
        }
        UpdateHpBar();

        // 0.3s 뒤 On Heal 이펙트 호출
        if (bHealEffect)
        {
            Invoke("DelayedOnHealEff", 0.3f);
        }
    }

    /// <summary>
    /// Ends stealth early and restores full alpha; a stealth coroutine still waiting then skips its
    /// skill.
    /// </summary>
    public void OnCancelStealth()
    {
        if (_isStealth)
        {
            _isStealth = false;
            _skelAnim.skeleton.A = 1f;
        }
    }

    /// <summary>
    /// Invoked after an AtkCopy skill ends, to return Atk to the baseline.
    /// </summary>
    public void DelayedOnAtkCopy()
    {
        _currCharStat.Atk = _orgCharStat.Atk;
    }

    /// <summary>
    /// Sets live Atk to a copied value; camps and the dead refuse it.
    /// </summary>
    public void OnAtkCopy(double value)
    {
        if (_isCamp || IsDie()) return;

        _currCharStat.Atk = value;
    }

    /// <summary>
    /// Evade check: a uniform float in [0, 100] at or below Evade succeeds. Evade 25 succeeds about
    /// a quarter of the time, and 100 or more always does.
    /// </summary>
    private bool IsCanEvade()
    {
        float newRate = UnityEngine.Random.Range(0f, 100f);
        if (newRate <= _currCharStat.Evade)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #region GetPos
    /// <summary>
    /// Converts a bone position to world space by scaling it with the transform's local scale and
    /// adding the transform's position. Bone (1, 2) at scale 0.5 on a transform at (10, 0, 5) gives
    /// (10.5, 1, 4).
    /// </summary>
    public Vector3 GetHitPos()
    {
        float x = _hitPosSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
        float y = _hitPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;
        return new Vector3(x, y, _tr.position.z - _posZOffset);
    }

    /// <summary>
    /// Attack anchor for normal hits, chosen by CharInfo.AtkPosType: the AtkPos slot, falling back
    /// to CurrPos, or the CurrPos slot. Any other type, or an absent slot, gives the transform
    /// position.
    /// </summary>
    public Vector3 GetAtkPos()
    {
        Slot atkPosSlot = null;

        if (_charInfo.AtkPosType == AtkPosType.AtkPos)
        {
            atkPosSlot = _atkPosSlot;
            if (_atkPosSlot == null)
            {
                _currPosSlot = _skelAnim.skeleton.FindSlot(str_CurrPos);
                atkPosSlot = _currPosSlot;
            }
        }
        else if (_charInfo.AtkPosType == AtkPosType.CurrPos)
        {
            _currPosSlot = _skelAnim.skeleton.FindSlot(str_CurrPos);
            atkPosSlot = _currPosSlot;
        }
        else
        {
            return new Vector3(_tr.position.x, _tr.position.y, _tr.position.z - _posZOffset);
        }

        if (atkPosSlot == null)
        {
            return new Vector3(_tr.position.x, _tr.position.y, _tr.position.z - _posZOffset);
        }

        float x = atkPosSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
        float y = atkPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;

        return new Vector3(x, y, _tr.position.z - _posZOffset);
    }

    /// <summary>
    /// Skill anchor chosen by the caller's type. SkillPos is looked up fresh on each call, while
    /// AtkPos and CurrPos use the cached slots. Any other type, or an absent slot, gives the
    /// transform position.
    /// </summary>
    public Vector3 GetSkillAtkPos(AtkPosType atkPosType)
    {
        Slot skillAtkPosSlot = null;

        if (atkPosType == AtkPosType.SkillPos)
        {
            _skillPosSlot = _skelAnim.skeleton.FindSlot(str_SkillPos);
            skillAtkPosSlot = _skillPosSlot;
        }
        else if (atkPosType == AtkPosType.AtkPos)
        {
            skillAtkPosSlot = _atkPosSlot;
        }
        else if (atkPosType == AtkPosType.CurrPos)
        {
            skillAtkPosSlot = _currPosSlot;
        }
        else
        {
            return new Vector3(_tr.position.x, _tr.position.y, _tr.position.z - _posZOffset);
        }

        if (skillAtkPosSlot == null)
        {
            return new Vector3(_tr.position.x, _tr.position.y, _tr.position.z - _posZOffset);
        }

        float x = skillAtkPosSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
        float y = skillAtkPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;

        return new Vector3(x, y, _tr.position.z - _posZOffset);
    }

    /// <summary>
    /// Looks up CurrPos again on every call, refreshing the cache, and falls back to the centre
    /// anchor. It returns the origin before the skeleton is cached.
    /// </summary>
    public Vector3 GetCurrPos()
    {
        if (_skelAnim == null)
        {
            return Vector3.zero;
        }
        _currPosSlot = _skelAnim.skeleton.FindSlot(str_CurrPos);
        if (_currPosSlot == null)
        {
            return GetCenterPos();
        }
        float x = _currPosSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
        float y = _currPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;
        return new Vector3(x, y, _tr.position.z - _posZOffset);
    }

    /// <summary>
    /// Centre anchor from CenterPos, or from HitPos on skeletons without it.
    /// </summary>
    public Vector3 GetCenterPos()
    {
        if (_skelAnim == null)
        {
            return Vector3.zero;
        }
        _centerPosSlot = _skelAnim.skeleton.FindSlot(str_CenterPos);
        if (_centerPosSlot == null) _centerPosSlot = _skelAnim.skeleton.FindSlot(str_HitPos);
        float x = _centerPosSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
        float y = _centerPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;
        return new Vector3(x, y, _tr.position.z - _posZOffset);
    }

    /// <summary>
    /// Projectile start from BulletPos, falling back to CurrPos.
    /// </summary>
    public Vector3 GetBulletPos()
    {
        Slot bulletPosSlot;

        try
        {
            bulletPosSlot = _bulletPosSlot;
            if (_bulletPosSlot == null)
            {
                _currPosSlot = _skelAnim.skeleton.FindSlot(str_CurrPos);
                bulletPosSlot = _currPosSlot;
            }
        }
        catch
        {
            bulletPosSlot = _currPosSlot;
        }

        float x = bulletPosSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
        float y = bulletPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;
        return new Vector3(x, y, _tr.position.z - _posZOffset);
    }

    /// <summary>
    /// Skill projectile start from SkillBulletPos, falling back to CurrPos.
    /// </summary>
    public Vector3 GetSkillBulletPos()
    {
        Slot skillBulletPosSlot;

        try
        {
            skillBulletPosSlot = _skillBulletPosSlot;
            if (_skillBulletPosSlot == null)
            {
                _currPosSlot = _skelAnim.skeleton.FindSlot(str_CurrPos);
                skillBulletPosSlot = _currPosSlot;
            }
        }
        catch
        {
            skillBulletPosSlot = _currPosSlot;
        }

        float x = skillBulletPosSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
        float y = skillBulletPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;
        return new Vector3(x, y, _tr.position.z - _posZOffset);
    }

    /// <summary>
    /// Damage and heal numbers appear 5 units above the HP bar anchor and 20 lower on z.
    /// </summary>
    public Vector3 GetBattleTextPos()
    {
        Vector3 newPos = GetHPBarPos();
        newPos.y += 5f;
        newPos.z -= 20f;  // HP Bar위에 보이도록
        return newPos;
    }

    /// <summary>
    /// Status text and buff effects sit 3.35 units above the HP bar anchor.
    /// </summary>
    public Vector3 GetBuffPos()
    {
        Vector3 newPos = GetHPBarPos();
        newPos.y += 3.35f;
        return newPos;
    }

    /// <summary>
    /// HP bar anchor: the transform's x, the HPBarPos bone's height minus 1, and a z 0.2 below the
    /// transform.
    /// </summary>
    public Vector3 GetHPBarPos()
    {
        float offsetX = 0;
        float offsetY = -1;

        float x = _tr.position.x;
        float y = _hpBarPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;
        return new Vector3(x + offsetX, y + offsetY, (_tr.position.z) - 0.2f);
    }

    private Vector3 GetFreezePos()
    {
        // BuffPos로 쓰지 않는 이유는 X 좌표가 다르기 때문에 대체
        return new Vector3(_tr.position.x, _tr.position.y, (_tr.position.z) - 0.2f);
    }
    #endregion

    #region 얼리기 _isFreeze
    /// <summary>
    /// While set, _WalkState turns the character idle every frame; StopFreeze clears it.
    /// </summary>
    bool _isFreeze = false;
    Transform _freezeHardTr = null;

    /// <summary>
    /// Freeze spell on an enemy non-camp character. It forces idle, parents an ice effect, clears
    /// track 0 to stop the animation and plays a water hit. It then removes a percent of baseline
    /// HP: the table value plus the lab enhancement for evolved and normal characters, and nothing
    /// for bosses. Baseline 1000 with 10 + 5 percent loses 150. Characters that do not qualify pass
    /// 0 to the same call and lose nothing.
    /// </summary>
    public void StartFreeze()
    {
        float damageRate = 0f;

        bool isPVP = false;
        if (!_isUnit && !_isCamp && !IsDie() && !_isFreeze && !isPVP)
        {
            SetIdle(true);
            _isFreeze = true;
            // The ice is parented to this transform so it follows the character; StopFreeze and
            // DestroyMe despawn it.
            _freezeHardTr = _bm.SpawnIceHardEfItem(GetFreezePos(), _tr, 1f, _charInfo.CharSize, BattleUtils.GetIceEffSpineLayerWithPosY(_tr.localPosition.y));
            _skelAnim.AnimationState.ClearTrack(0);
            _bm.SpawnHitEffect(HitEffType.Water, _charInfo.CharSize, GetHitPos());
            float buffValue = (float)(double)LabBuffTable.instance.SpellBuffValue(UserLabBuffKey.spell_freeze_enhance.ToString(), BuffType.SplashDamage);

            if (_charInfo.IsEvolve)
            {
                damageRate = _gm.commonTable.FreezeSkillEvCharHp + buffValue;
            }
            else if (_charInfo.IsBoss)
            {
                damageRate = 0f;
            }
            else
            {
                damageRate = _gm.commonTable.FreezeSkillNormalCharHp + buffValue;
            }
        }
        else if (!_isUnit && !_isCamp && !IsDie() && !_isFreeze && isPVP)
        {
            SetIdle(true);
            _isFreeze = true;
            _freezeHardTr = _bm.SpawnIceHardEfItem(GetFreezePos(), _tr, 1f, _charInfo.CharSize, BattleUtils.GetIceEffSpineLayerWithPosY(_tr.localPosition.y));
            _skelAnim.AnimationState.ClearTrack(0);

            _bm.SpawnHitEffect(HitEffType.Water, _charInfo.CharSize, GetHitPos());

            if (_charInfo.IsEvolve)
            {
                damageRate = 20f;
            }
            else if (_charInfo.IsBoss)
            {
                damageRate = 0f;
            }
            else
            {
                damageRate = 30f;
            }
        }

        SetDamageByMaxHP(damageRate);
    }

    /// <summary>
    /// Ends the freeze on enemy non-camp characters: it removes the ice, reapplies the battle speed
    /// and sends them walking.
    /// </summary>
    public void StopFreeze()
    {
        if (!_isUnit && !_isCamp)
        {
            if (_freezeHardTr != null)
            {
                _bm.DespawnIceHardEfItem(_freezeHardTr);
                _freezeHardTr = null;
            }

            _isFreeze = false;
            UpdateBattleSpeed((float)_bm.BattleSpeed);
            SetWalk();
        }
    }
    #endregion

    #region 메테오
    /// <summary>
    /// Meteor spell on enemy non-camp characters. It deals half the lab damage value, doubled first
    /// when the double-attack flag is on, and stops HP at 0. The number shown is the HP actually
    /// lost: a value of 400 deals 200, or 150 to a character with 150 HP.
    /// </summary>
    public void StartMeteo()
    {
        bool isPVP = false;
        double damageValue = LabBuffTable.instance.SpellBuffValue(UserLabBuffKey.spell_meteo_enhance.ToString(), BuffType.SplashDamage);

        if (_bm.IsUnitAtkPower2X)
        {
            damageValue *= 2f;
        }

        double originalHp = _currCharStat.Hp;

        if (!_isUnit && !_isCamp && !IsDie() && !isPVP)
        {
            _bm.SpawnHitEffect(HitEffType.Fire, _charInfo.CharSize, GetHitPos());
            _currCharStat.Hp -= damageValue * 0.5d;

            if (_currCharStat.Hp < 0)
            {
                _currCharStat.Hp = 0;
            }

            originalHp -= _currCharStat.Hp;
            _bm.SpawnDamageText(_isUnit, false, GetBattleTextPos(), originalHp);
            UpdateHpBar();
            if (_currCharStat.Hp <= 0)
            {
                SetDie();
            }
        }
        else if (!_isUnit && !_isCamp && !IsDie() && isPVP)
        {
            _bm.SpawnHitEffect(HitEffType.Fire, _charInfo.CharSize, GetHitPos());

            _currCharStat.Hp -= damageValue * 0.5d;
            if (_currCharStat.Hp < 0)
            {
                _currCharStat.Hp = 0;
            }
            _bm.SpawnDamageText(_isUnit, true, GetBattleTextPos(), originalHp);
            UpdateHpBar();
            if (_currCharStat.Hp <= 0)
            {
                SetDie();
            }
        }
    }
    #endregion

    #region 무적 스킬
    /// <summary>
    /// Invincibility spell for player-side non-camp characters. It applies an Invincible timed
    /// effect lasting the lab value and removes every debuff. It also adds 200 percent of baseline
    /// Atk for InvincibleSkillDuration, subject to SkillUtils' cap, so Atk 100 becomes 300.
    /// </summary>
    public void StartInvincible()
    {
        bool isPVP = false;

        // Enemy Char에 적용
        if (_isUnit && !_isCamp && !IsDie() && !isPVP)
        {
            SkillItem skillItem = new SkillItem();
            skillItem.HitDir = HitDir.Both;
            skillItem.SkillType = SkillType.Invincible;
            skillItem.SkillAtkType = AtkType.Both;
            skillItem.SkillDuration = (float)LabBuffTable.instance.SpellBuffValue(UserLabBuffKey.spell_invincible_enhance.ToString(), BuffType.Invincible);
            skillItem.SkillRate = 100;
            skillItem.SkillTarget = TargetType.Me;
            skillItem.SkillValue = 0;
            skillItem.SkillEff = DataKey.buff_invincible.ToString();
            skillItem.RangeType = AtkRangeType.Range;
            skillItem.Range = 999f;
            Timing.RunCoroutine(_StartOnContinueSkill(this, _charInfo, _currCharStat, _tr.position, skillItem), this.gameObject);
            // DeBuff제거
            Timing.KillCoroutines(this.gameObject, tag_DeBuff);
            RemoveAllDebuff();
            SkillItem skillItem2 = new SkillItem();
            skillItem2.HitDir = HitDir.Both;
            skillItem2.SkillType = SkillType.Atk;
            skillItem2.SkillDuration = _gm.commonTable.InvincibleSkillDuration;
            skillItem2.SkillRate = 100;
            skillItem2.SkillTarget = TargetType.Me;
            skillItem2.SkillValue = 200;
            skillItem2.SkillEff = DataKey.None.ToString();
            skillItem2.RangeType = AtkRangeType.None;
            skillItem2.Range = 999f;
            OnStatSkill(skillItem2);
        }
        // PVP CHar에 적용
        else if (_isUnit && !_isCamp && !IsDie() && isPVP)
        {
            SkillItem skillItem = new SkillItem();
            skillItem.HitDir = HitDir.Both;
            skillItem.SkillType = SkillType.Invincible;
            skillItem.SkillAtkType = AtkType.Both;
            skillItem.SkillDuration = 7f;
            skillItem.SkillRate = 100;
            skillItem.SkillTarget = TargetType.Me;
            skillItem.SkillValue = 0;
            skillItem.SkillEff = DataKey.buff_invincible.ToString();
            skillItem.RangeType = AtkRangeType.Range;
            skillItem.Range = 999f;
            Timing.RunCoroutine(_StartOnContinueSkill(this, _charInfo, _currCharStat, _tr.position, skillItem), this.gameObject);
            // DeBuff제거
            Timing.KillCoroutines(this.gameObject, tag_DeBuff);
            RemoveAllDebuff();
            SkillItem statSkillItem = new SkillItem();
            statSkillItem.HitDir = HitDir.Both;
            statSkillItem.SkillType = SkillType.Atk;
            statSkillItem.SkillDuration = 7f;
            statSkillItem.SkillRate = 100;
            statSkillItem.SkillTarget = TargetType.Me;
            statSkillItem.SkillValue = 400;
            statSkillItem.SkillEff = DataKey.None.ToString();
            statSkillItem.RangeType = AtkRangeType.None;
            statSkillItem.Range = 999f;
            OnStatSkill(statSkillItem); // 공격력 500%
        }
    }
    #endregion

    #region 전체 힐
    /// <summary>
    /// Heal spell for player-side non-camp characters: a self-targeted Heal of the lab percent,
    /// routed through _StartHitEnemySkill like a skill item.
    /// </summary>
    public void StartHeal()
    {
        bool isPVP = false;

        // Enemy Char에 적용
        if (_isUnit && !_isCamp && !IsDie() && !isPVP)
        {
            double buffValue = LabBuffTable.instance.SpellBuffValue(UserLabBuffKey.spell_heal_enhance.ToString(), BuffType.Heal);

            SkillItem skillItem = new SkillItem();
            skillItem.HitDir = HitDir.Both;
            skillItem.SkillType = SkillType.Heal;
            skillItem.SkillAtkType = AtkType.Both;
            skillItem.SkillDuration = 0f;
            skillItem.SkillRate = 100;
            skillItem.SkillTarget = TargetType.Me;
            skillItem.SkillValue = buffValue;
            skillItem.SkillEff = DataKey.healing_each_small_ef.ToString();
            skillItem.RangeType = AtkRangeType.Range;
            skillItem.Range = 999f;
            Timing.RunCoroutine(_StartHitEnemySkill(skillItem, AtkPosType.SkillPos, 999f), this.gameObject);
        }
        // PVP CHar에 적용
        else if (_isUnit && !_isCamp && !IsDie() && isPVP)
        {
            SkillItem skillItem = new SkillItem();
            skillItem.HitDir = HitDir.Both;
            skillItem.SkillType = SkillType.Heal;
            skillItem.SkillAtkType = AtkType.Both;
            skillItem.SkillDuration = 0f;
            skillItem.SkillRate = 100;
            skillItem.SkillTarget = TargetType.Me;
            skillItem.SkillValue = 70;
            skillItem.SkillEff = DataKey.healing_each_small_ef.ToString();
            skillItem.RangeType = AtkRangeType.Range;
            skillItem.Range = 999f;
            Timing.RunCoroutine(_StartHitEnemySkill(skillItem, AtkPosType.SkillPos, 999f), this.gameObject);
        }
    }
    #endregion

    #region 전체 공포스킬
    /// <summary>
    /// Fear spell on enemy non-camp characters. It applies a Fear crowd-control effect for the lab
    /// duration and then removes a percent of baseline HP: the table value for evolved and normal
    /// characters, and none for bosses.
    /// </summary>
    public void StartFear()
    {
        bool isPVP = false;
        // 방해 효과 정도
        float nHpPercent = 0f;

        if (!_isUnit && !_isCamp && _fsmState != FSM_State.DieState && !isPVP)
        {
            SkillItem skillItem = new SkillItem();
            skillItem.HitDir = HitDir.Both;
            skillItem.SkillType = SkillType.Fear;
            skillItem.SkillAtkType = AtkType.Both;
            skillItem.SkillDuration = (float)LabBuffTable.instance.SpellBuffValue(UserLabBuffKey.spell_fear_enhance.ToString(), BuffType.Fear);
            skillItem.SkillRate = 100;
            skillItem.SkillTarget = TargetType.Me;
            skillItem.SkillValue = 0;
            skillItem.SkillEff = DataKey.debuff_fear.ToString();
            skillItem.RangeType = AtkRangeType.Range;
            skillItem.Range = 999f;
            Timing.RunCoroutine(_StartOnContinueSkill(this, _charInfo, _currCharStat, _tr.position, skillItem), this.gameObject);

            if (_charInfo.IsEvolve)
            {
                nHpPercent = _gm.commonTable.FearSkillEvCharHp;
            }
            else if (_charInfo.IsBoss)
            {
                nHpPercent = 0f;
            }
            else
            {
                nHpPercent = _gm.commonTable.FearSkillNormalCharHp;
            }

        }
        else if (!_isUnit && !_isCamp && _fsmState != FSM_State.DieState && isPVP)
        {
            SkillItem skillItem = new SkillItem();
            skillItem.HitDir = HitDir.Both;
            skillItem.SkillType = SkillType.Fear;
            skillItem.SkillAtkType = AtkType.Both;
            skillItem.SkillDuration = _gm.commonTable.FearSkillDuration;
            skillItem.SkillRate = 100;
            skillItem.SkillTarget = TargetType.Me;
            skillItem.SkillValue = 0;
            skillItem.SkillEff = DataKey.debuff_fear.ToString();
            skillItem.RangeType = AtkRangeType.Range;
            skillItem.Range = 999f;
            Timing.RunCoroutine(_StartOnContinueSkill(this, _charInfo, _currCharStat, _tr.position, skillItem), this.gameObject);

            if (_charInfo.IsEvolve)
            {
                nHpPercent = 20f;
            }
            else if (_charInfo.IsBoss)
            {
                nHpPercent = 0;
            }
            else
            {
                nHpPercent = 30f;
            }
        }

        SetDamageByMaxHP(nHpPercent);

    }
    #endregion

    #region SetEnemy방향 및 _isEnemyExistBack
    // Enemy가 유닛 기준으로 뒤에 있는 경우 뒷걸음
    private bool UpdateEnemyExistBack()
    {
        // The player side travels toward +x, so a unit whose x exceeds its target's x has the
        // enemy behind it, as with a unit at 10 and a target at 8. The enemy side is mirrored, and
        // no target means nothing is behind.
        if (_targetCharBase)
        {
            if (_isUnit)
            {
                if (_tr.position.x > _targetCharBase._tr.position.x)
                {
                    _isEnemyExistBack = true;
                }
                else
                {
                    _isEnemyExistBack = false;
                }
            }
            else
            {
                if (_tr.position.x < _targetCharBase._tr.position.x)
                {
                    _isEnemyExistBack = true;
                }
                else
                {
                    _isEnemyExistBack = false;
                }
            }
        }
        else
        {
            _isEnemyExistBack = false;
        }

        return _isEnemyExistBack;
    }

    /// <summary>
    /// Travel sign along x: forward is +1 for the player side and −1 for the enemy side, and a
    /// move-switch effect or an enemy behind makes it point backward. The knock-back and death
    /// slides subtract it, pushing the character backward.
    /// </summary>
    private float CharDirection()
    {
        // Switch
        if (_su.IsUsingMoveSwitchSkill(_skillApplyInfoList))
        {
            return _isUnit ? -1f : 1f;
        }

        if (_isEnemyExistBack)
        {
            return _isUnit ? -1f : 1f;
        }
        else
        {
            return _isUnit ? 1f : -1f;
        }
    }

    float _tempCharDir = 1f;
    /// <summary>
    /// Sets FlipX from team, art orientation and target side. The base sign is +1 for the player
    /// side and −1 for the enemy side, inverted when CharInfo.IsReverse is set and inverted again
    /// when the enemy is behind; −1 flips. A player-side unit with IsReverse and no enemy behind is
    /// therefore flipped.
    /// </summary>
    private void UpdateCharAnimDirection()
    {
        if (_isUnit)
        {
            _tempCharDir = _charInfo.IsReverse ? -1f : 1f;
        }
        else
        {
            _tempCharDir = _charInfo.IsReverse ? 1f : -1f;
        }

        _tempCharDir *= _isEnemyExistBack ? -1f : 1f;
        _skelAnim.skeleton.FlipX = _tempCharDir == 1f ? false : true;
    }

    /// <summary>
    /// Same as UpdateCharAnimDirection, but it first decides from the given position whether the
    /// hit came from behind, so a non-bullet hit turns the target toward its source.
    /// </summary>
    private void UpdateCharAnimDirectionWithAtkerPos(Vector3 atkPos)
    {
        if (_isUnit)
        {
            _tempCharDir = _charInfo.IsReverse ? -1f : 1f;

            if (_tr.position.x > atkPos.x)
            {
                _isEnemyExistBack = true;
            }
            else
            {
                _isEnemyExistBack = false;
            }
        }
        else
        {
            _tempCharDir = _charInfo.IsReverse ? 1f : -1f;

            if (_tr.position.x < atkPos.x)
            {
                _isEnemyExistBack = true;
            }
            else
            {
                _isEnemyExistBack = false;
            }
        }

        _tempCharDir *= _isEnemyExistBack ? -1f : 1f;
        _skelAnim.skeleton.FlipX = _tempCharDir == 1f ? false : true;
    }

    #endregion

    /// <summary>
    /// Battle speed last passed to UpdateBattleSpeed.
    /// </summary>
    float _battleSpeed = 1f;

    /// <summary>
    /// Movement is multiplied by the battle speed and the attack delay is divided by it.
    /// </summary>
    private float GetNewMoveSpeed()
    {
        return _currCharStat.MoveSpeed * _battleSpeed;
    }

    /// <summary>
    /// Attack delay at the current battle speed: AtkDelay 2 at speed 2 gives 1 s.
    /// </summary>
    private float GetNewAtkDelay()
    {
        float newDelay = _currCharStat.AtkDelay / _battleSpeed;
        return newDelay;
    }

    /// <summary>
    /// Applies a battle speed: animations play at that time scale, and the die and groggy slide
    /// speeds scale from the baseline. The on-hit push distance is reset to the baseline, unscaled.
    /// </summary>
    public void UpdateBattleSpeed(float newSpeed)
    {
        _skelAnim.timeScale = newSpeed;
        _battleSpeed = newSpeed;

        _currCharStat.moveBackSpeedForDie = _orgCharStat.moveBackSpeedForDie * newSpeed;
        _currCharStat.moveBackSpeedForGroggy = _orgCharStat.moveBackSpeedForGroggy * newSpeed;
        _currCharStat.moveBackWhenOnHit = _orgCharStat.moveBackWhenOnHit;
    }

    #region Boss
    CharShieldType _bossCharShieldType = CharShieldType.None;

    /// <summary>
    /// Stores the boss shield type and closes the move gate again; non-bosses ignore the call.
    /// </summary>
    public void SetBossInfo(float bossMoveTime, CharShieldType shieldType)
    {
        if (_charInfo.IsBoss)
        {
            _isReadyBossMove = false;
            _bossCharShieldType = shieldType;
        }
    }

    /// <summary>
    /// Releases a boss to walk bossMoveTime seconds later, through Invoke by name.
    /// </summary>
    public void SetBossMoveTime(float bossMoveTime)
    {
        if (_charInfo.IsBoss)
        {
            Invoke("StartBossMove", bossMoveTime);
        }
    }

    private void StartBossMove()
    {
        _isReadyBossMove = true;
    }
    #endregion

    #region Method

    #region Anim에 Anim이 있는지
    /// <summary>
    /// True when the skeleton data has an animation of that name.
    /// </summary>
    private bool HasAnim(string anim)
    {
        if (_skelAnim.skeleton.data.FindAnimation(anim) == null)
        { return false; }
        else
        { return true; }
    }
    #endregion

    /// <summary>
    /// Death judged by HP alone, independent of the FSM state. During a revival HP stays at 0 until
    /// _Resurrect restores it, so guards using IsDie reject effects meanwhile.
    /// </summary>
    public bool IsDie()
    {
        if (_currCharStat.Hp <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Hands the HP bar back through SkillUtils and forgets it, so a second call does nothing.
    /// </summary>
    private void DespawnHPBar()
    {
        if (_hpBar != null)
        {
            _su.RemoveHPBar(_hpBar);
            _hpBar = null;
        }
    }

    /// <summary>
    /// Forces a fresh idle loop.
    /// </summary>
    public void ResetChar()
    {
        SetIdle(true);
    }

    /// <summary>
    /// Stops the FSM, gameObject-bound, debuff, buff and shield coroutine groups, plus every
    /// pending Invoke on this component.
    /// </summary>
    private void KillAllCoroutineAndTimer()
    {
        StopAllFSMCoroutine();

        Timing.KillCoroutines(this.gameObject);
        Timing.KillCoroutines(this.gameObject.GetInstanceID(), tag_DeBuff);
        Timing.KillCoroutines(this.gameObject.GetInstanceID(), tag_Buff);
        Timing.KillCoroutines(this.gameObject.GetInstanceID(), tag_PhyShield);
        Timing.KillCoroutines(this.gameObject.GetInstanceID(), tag_MagShield);

        CancelInvoke();
    }

    /// <summary>
    /// Removes the character from battle. It stops all timers, removes the HP bar, unregisters a
    /// skill in progress and removes freeze ice. It then submits statistics for player-side
    /// characters and clears this character's skill effects in SkillUtils. Finally it returns the
    /// object to the Char pool if it is still active in the hierarchy.
    /// </summary>
    public virtual void DestroyMe()
    {
        KillAllCoroutineAndTimer();

        DespawnHPBar();

        if (_isUsingSkill)
        {
            _su.RemoveSkillUsingChar(_tr);
        }

        // 얼리기 끝
        if (_freezeHardTr != null)
        {
            _bm.DespawnIceHardEfItem(_freezeHardTr);
            _freezeHardTr = null;
            _isFreeze = false;
        }

        SaveBattleStas();
        _su.RemoveAllSkillEffInChar(_tr);

        if (gameObject.activeInHierarchy)
        {
            PathologicalGames.PoolManager.Pools[PoolName.Char.ToString()].Despawn(_tr, Pool_Char.instance.transform);
        }
    }

    public virtual void NotifyBattleStart()
    {
    }

    /// <summary>
    /// Hooks for subclasses, called whenever a state sets or queues an animation; the base versions
    /// do nothing.
    /// </summary>
    protected virtual void NotifyAttackAnimationSet(string strAnimationName, bool bLoop)
    {
    }

    protected virtual void NotifyAttackAnimationAdd(string strAnimationAdd, bool bLoop, float fDelay)
    {
    }

    /// <summary>
    /// Decides revival at death, at most once per spawn, and camps never revive. In stage battles
    /// ResurrectRateAdventure is a percent chance against a roll between 1 and 100, so a rate of 30
    /// revives on rolls up to 30. A player-side character with a self-targeted Revive ability
    /// always revives once.
    /// </summary>
    private bool CheckResurrect()
    {
        bool bResult = false;

        if (IsCamp)
        {
            return false;
        }

        // 특성
        float reviveRate = 0f;

        if (BattleManager.instance.BattleType == BattleType.Stage)
        {
            reviveRate = _currCharStat.ResurrectRateAdventure;
        }

        if (reviveRate > 0f)
        {
            float newRate = UnityEngine.Random.Range(1f, 100f);
            if (newRate <= reviveRate)
            {
                if (isalreadyRevive == false)
                {
                    isalreadyRevive = true;
                    bResult = true;
                }
            }
        }

        // Evolve
        if (BattleManager.instance.BattleType == BattleType.Stage && _isUnit)
        {
            for (int j = 0; j < _charInfo.AbilityBuffInfoList.Count; j++)
            {
                if (_charInfo.AbilityBuffInfoList[j].BuffType == BuffType.Revive)
                {
                    if (_charInfo.AbilityBuffInfoList[j].BuffTarget == TargetType.Me)
                    {
                        BuffInfo tempInfo = new BuffInfo();
                        tempInfo = _charInfo.AbilityBuffInfoList[j];

                        if (isalreadyRevive == false)
                        {
                            isalreadyRevive = true;
                            bResult = true;
                            break;
                        }
                    }
                }
            }
        }

        return bResult;
    }

    /// <summary>
    /// Revival sequence. It replays the die animation with the same backward slide and fade as
    /// _DieState. On dieCompleted it restores full alpha and baseline HP and spawns a new HP bar,
    /// since the old one went at dieStopMoveBack. It then shows the revive effect and resumes
    /// walking.
    /// </summary>
    private IEnumerator<float> _Resurrect()
    {
        _isStopMoveBackForDie = false;
        _skelAnim.skeleton.SetToSetupPose();

        _skelAnim.state.SetAnimation(0, str_die, false);
        NotifyAttackAnimationSet(str_die, false);

        SoundManager.instance.PlayBattleSFX(SfxType.sfx_die);

        while (true)
        {
            // 밀림 중지
            if (!_isStopMoveBackForDie)
            {
                _tr.SetPositionAndRotation(_tr.position
                                           - new Vector3(Time.deltaTime * _currCharStat.moveBackSpeedForDie * CharDirection(), 0f, 0f),
                                           Quaternion.Euler(0, 0, 0));
            }

            // 알파값 감소
            if (_skelAnim.skeleton.A > 0.1f)
            {
                if (_skelAnim.skeleton.A - Time.deltaTime * 0.5f <= 0)
                {
                    _skelAnim.skeleton.A = 0.1f;
                }
                else
                {
                    _skelAnim.skeleton.A -= Time.deltaTime * 0.5f;
                }
            }

            // 죽기 완료
            if (_isDieAnimCompleted)
            {
                _isDieAnimCompleted = false;
                // 다시 살아난다.
                _skelAnim.skeleton.A = 1f;
                _currCharStat.Hp = _orgCharStat.Hp;
                Transform hpBarParent = PathologicalGames.PoolManager.Pools[PoolName.Char.ToString()].Spawn(PoolName.HPBar.ToString(), GetHPBarPos(), Quaternion.identity, _tr);

                float scaleValue = 1f / _tr.localScale.x;
                hpBarParent.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
                _hpBar = hpBarParent.GetComponent<HPBar>();
                _hpBar.Init(_isUnit, _charInfo.IsCamp || _charInfo.IsBoss, _orderInLayer);
                _su.AddHPBar(_hpBar);
                // 부활 이펙트
                SkillItem skillItem = new SkillItem();
                skillItem.SkillEff = DataKey.buff_revive.ToString();
                skillItem.SkillType = SkillType.Revive;
                SpawnSkillTypeEff(skillItem, true, true);

                UpdateHpBar();
                _fsmState = FSM_State.WalkState;
                NextState();
                break;
            }

            yield return Timing.WaitForOneFrame;
        }
    }
    #endregion

    #region 특성과 관련 데미지

    /// <summary>
    /// Bonus damage from the hitting character's per-tribe attack stats against this character's
    /// tribe: Atk 300 with AtkToDevildom 10 adds 30 against Devil.
    /// </summary>
    private double ExtractAdditionalTribeDamage(Tribe eMyTribe, CharStat pAttackerCharStat)
    {
        double dResult = 0f;

        if (eMyTribe == Tribe.Heaven)
        {
            dResult = pAttackerCharStat.Atk * (pAttackerCharStat.AtkToHeaven * 0.01d);
        }
        else if (eMyTribe == Tribe.Middle)
        {
            dResult = pAttackerCharStat.Atk * (pAttackerCharStat.AtkToMiddle * 0.01d);
        }
        else if (eMyTribe == Tribe.Devil)
        {
            dResult = pAttackerCharStat.Atk * (pAttackerCharStat.AtkToDevildom * 0.01d);
        }
        return dResult;
    }

    /// <summary>
    /// Share of defence that still applies: 1, minus the hitter's stage penetration in stage
    /// battles, minus its general penetration, floored at 0. These stats are fractions, not
    /// percents, so 0.2 and 0.1 leave 0.7.
    /// </summary>
    private double ExtractPenentrateDamageRate(CharStat pAttackerStat)
    {
        double dResult = 1f;
        BattleType eBattleType = BattleManager.instance.BattleType;
        if (eBattleType == BattleType.Stage)
        {
            dResult -= pAttackerStat.AtkPenetrateInAdventure;
        }

        dResult -= pAttackerStat.AtkPenetrate;

        if (dResult < 0)
        {
            dResult = 0f;
        }

        return dResult;
    }
    #endregion

    #region Bullet을 날릴때 유닛의 뷰를 갱신하기 위해서 원거리 아쳐에 사용되는 방법.
    /// <summary>
    /// 실제 애니에이션에서 AnimationEvent를통해 Bullet을 발사하지만,
    /// 캠프에 있는 아쳐의 경우 서로를 바라보고 있기에 다른 쪽으로 Bullet을 쏘지 않고
    /// 캠프 뷰포트를 사라지도록 쏘기 때문에 정상적인 화면 구현을 위하는 방식입니다.
    /// </summary>
    /// <param name="isCampDoubleShot"></param>
    public void DoCharAttackSpawnBullet(bool isCampDoubleShot = false)
    {
        // A camp double shot searches within AtkRange; other calls search up to 999 units. Camps
        // are never shot at here.
        if (isCampDoubleShot)
        {
            _targetCharBase = _bm.GetNearestEnemyChar(_isUnit, _tr.position, _currCharStat.AtkRange, true);
        }
        else
        {
            _targetCharBase = _bm.GetNearestEnemyChar(_isUnit, _tr.position, 999f, true);
        }

        if (_targetCharBase != null)
        {
            if (!_targetCharBase.IsCamp)
            {
                _bm.SpawnBullet(this, _targetCharBase, GetBulletPos(), false, BulletAnimOpt.None, _newScale);
            }
        }
    }


    #endregion CharArcherAttack

    #region SetDamageByMaxHP
    /// <summary>
    /// Removes a percent of baseline HP without clamping and dies at 0 or below: 30 on baseline
    /// 1000 removes 300. A percent of 0 changes nothing but still redraws the bar.
    /// </summary>
    public void SetDamageByMaxHP(double dDamagePercent)
    {
        _currCharStat.Hp -= (_orgCharStat.Hp * dDamagePercent * 0.01d);
        UpdateHpBar();
        if (_currCharStat.Hp <= 0f)
        {
            SetDie();
        }
    }
    #endregion

    #region ExatractTribeDamage
    /// <summary>
    /// Tribe advantage cycle: Heaven beats Devil, Middle beats Heaven and Devil beats Middle, each
    /// adding the table advantage percent, so 100 with a rate of 20 becomes 120. Every other
    /// pairing returns the damage unchanged.
    /// </summary>
    public double ExtractTribeDamage(Tribe AtkTribe, Tribe DefTribe, double dAtkDamage)
    {
        double newAtkDamage = dAtkDamage;
        if (AtkTribe == Tribe.Heaven)
        {
            if (DefTribe == Tribe.Devil)
            {
                newAtkDamage += (dAtkDamage) * _gm.commonTable.CharTribeAdvantageDamageRate * 0.01d;
            }
        }
        else if (AtkTribe == Tribe.Middle)
        {
            if (DefTribe == Tribe.Heaven)
            {
                newAtkDamage += (dAtkDamage) * _gm.commonTable.CharTribeAdvantageDamageRate * 0.01d;
            }
        }
        else if (AtkTribe == Tribe.Devil)
        {
            if (DefTribe == Tribe.Middle)
            {
                newAtkDamage += (dAtkDamage) * _gm.commonTable.CharTribeAdvantageDamageRate * 0.01d;
            }
        }
        return newAtkDamage;
    }
    #endregion

    /// <summary>
    /// Gives this character a lasting physical or magic shield, with a duration of 10000 s. The
    /// entry and the effect are added on every call, but a new finish timer starts only when none
    /// of that kind is running. isBoss switches to the boss effect placement.
    /// </summary>
    public void DoCharMakeShieldToMe(CharShieldType eShieldType, bool isBoss = false)
    {
        // ShieldType이 None인 경우는 방어막을 사용하지 않음
        if (eShieldType == CharShieldType.None)
        {
            return;
        }

        SkillItem skillItem = new SkillItem();
        skillItem.HitDir = HitDir.Both;
        skillItem.Range = 10f;
        skillItem.SkillAtkType = AtkType.None;
        skillItem.RangeType = AtkRangeType.Range;
        skillItem.SkillDuration = 10000f;  // 무한대
        skillItem.SkillRate = 100;
        skillItem.SkillTarget = TargetType.Me;
        skillItem.SkillValue = 0;

        // PhyShield
        if (eShieldType == CharShieldType.PhyShield)
        {
            skillItem.SkillEff = DataKey.buff_physhield.ToString();
            skillItem.SkillType = SkillType.PhyShield;

            SkillApplyInfo skilApplyInfo = new SkillApplyInfo();
            skilApplyInfo.item = skillItem;
            skilApplyInfo.type = _su.GetSkillApplyType(skillItem.SkillType);
            _skillApplyInfoList.Add(skilApplyInfo);
            Transform effTr;

            if (isBoss)
            {
                effTr = SpawnBossSkillTypeEff(skillItem, false, true);
            }
            else
            {
                effTr = SpawnSkillTypeEff(skillItem, false, true);
            }

            if (!_phyShieldCoroutine.IsRunning)
            {
                _phyShieldCoroutine = Timing.RunCoroutine(_StartFinishCrowdControlSkill(skillItem.SkillType, effTr), this.gameObject.GetInstanceID(), tag_PhyShield);
            }
        }
        // MagShield
        else if (eShieldType == CharShieldType.MagShield)
        {
            skillItem.SkillEff = DataKey.buff_magshield.ToString();
            skillItem.SkillType = SkillType.MagShield;

            SkillApplyInfo skilApplyInfo = new SkillApplyInfo();
            skilApplyInfo.item = skillItem;
            skilApplyInfo.type = _su.GetSkillApplyType(skillItem.SkillType);
            _skillApplyInfoList.Add(skilApplyInfo);
            Transform effTr;

            if (isBoss)
            {
                effTr = SpawnBossSkillTypeEff(skillItem, false, true);
            }
            else
            {
                effTr = SpawnSkillTypeEff(skillItem, false, true);
            }

            if (!_magShieldCoroutine.IsRunning)
            {
                _magShieldCoroutine = Timing.RunCoroutine(_StartFinishCrowdControlSkill(skillItem.SkillType, effTr), this.gameObject.GetInstanceID(), tag_MagShield);
            }
        }
    }

    /// <summary>
    /// Drops the Aggro source once BattleManager no longer counts it alive.
    /// </summary>
    private void CheckAggroChar()
    {
        if (!_bm.IsAliveAggroChar(_isUnit, this))
        {
            _aggroCharBase = null;
        }
    }

    #region BattleStas
    /// <summary>
    /// Statistic accumulators on _battleStasInfo, each adding its argument or 1.
    /// </summary>
    public void AddBattleStasDeal(double deal)
    {
        _battleStasInfo.deal += deal;
    }

    public void AddBattleStasHeal(double heal)
    {
        _battleStasInfo.heal += heal;
    }

    public void AddBattleStasDamage(double damage)
    {
        _battleStasInfo.damage += damage;
    }


    public void AddBattleStasUnitKill()
    {
        _battleStasInfo.unitKill += 1;
    }

    public void AddBattleStasCampKill()
    {
        _battleStasInfo.campKill += 1;
    }

    public void AddBattleStasDie()
    {
        _battleStasInfo.dieCount += 1;
    }

    public void AddBattleStasSkillCount()
    {
        _battleStasInfo.skillCount += 1;
    }

    public void AddBattleStasCriticalCount()
    {
        _battleStasInfo.criticalCount += 1;
    }

    public void AddBattleStasEvadeCount()
    {
        _battleStasInfo.evadeCount += 1;
    }

    public void AddBattleStasMove(float moveDist)
    {
        _battleStasInfo.moveDist += moveDist;
    }

    /// <summary>
    /// Submits the statistics for player-side characters only.
    /// </summary>
    public void SaveBattleStas()
    {
        if (_isUnit)
        {
            _bm.UpdateBattleStas(_bm.BattleType, _battleStasInfo);
        }
    }
    #endregion
    #region AddCampPoisonSkill
    /// <summary>
    /// Builds the player's camp skill from its upgrade level. Below level 3 the list stays empty.
    /// From level 3 the skill becomes a TweenMissile bullet skill with unlimited range, carrying a
    /// 100 percent Damage item and a Stun item for CampStunDuration, each with Range 12. From level
    /// 4 it also carries a 5 percent Poison for CampPoisonDuration, the same value used as its
    /// CoolTime.
    /// </summary>
    private void AddCampPoisonSkill()
    {
        if (_isCamp && _isUnit)
        {
            if (CampUpgradeTable.instance.GetCurrentCampLevel() >= 3)
            {
                // 탄환 사용
                _currSkillInfo.CharId = _charInfo.CharId;
                _currSkillInfo.CoolTime = _gm.commonTable.CampPoisonDuration;
                _currSkillInfo.AtkRange = float.MaxValue;
                _currSkillInfo.TriggerRate = 0;
                _currSkillInfo.AtkPosType = AtkPosType.AtkPos;
                _currSkillInfo.HasBullet = true;
                _currSkillInfo.BulletType = BulletType.TweenMissile;
                _currSkillInfo.BulletMoveSpeed = 0f;
                _currSkillInfo.AtkCount = 1;
                _currSkillInfo.BulletAtkCount = 1;

                // 피해 스킬
                SkillItem damageSkill = new SkillItem();
                damageSkill.HitDir = HitDir.Both;
                damageSkill.SkillType = SkillType.Damage;
                damageSkill.SkillAtkType = AtkType.Both;
                damageSkill.SkillDuration = 0f;
                damageSkill.SkillRate = 100;
                damageSkill.SkillTarget = TargetType.Enemy;
                damageSkill.SkillValue = 100d;
                damageSkill.SkillEff = DataKey.None.ToString();
                damageSkill.RangeType = AtkRangeType.Range;
                damageSkill.Range = 12f;
                _currSkillInfo.SkillItemList.Add(damageSkill);

                // 기절 스킬
                SkillItem stunSkill = new SkillItem();
                stunSkill.HitDir = HitDir.Both;
                stunSkill.SkillType = SkillType.Stun;
                stunSkill.SkillAtkType = AtkType.Both;
                stunSkill.SkillDuration = _gm.commonTable.CampStunDuration;
                stunSkill.SkillRate = 100;
                stunSkill.SkillTarget = TargetType.Enemy;
                stunSkill.SkillValue = 2d;
                stunSkill.SkillEff = "debuff_stun";
                stunSkill.RangeType = AtkRangeType.Range;
                stunSkill.Range = 12f;
                _currSkillInfo.SkillItemList.Add(stunSkill);

                // 중독 스킬(Lv4부터 추가)
                if (CampUpgradeTable.instance.GetCurrentCampLevel() >= 4)
                {
                    SkillItem poisonSkill = new SkillItem();
                    poisonSkill.HitDir = HitDir.Both;
                    poisonSkill.SkillType = SkillType.Poison;
                    poisonSkill.SkillAtkType = AtkType.Both;
                    poisonSkill.SkillDuration = _gm.commonTable.CampPoisonDuration;
                    poisonSkill.SkillRate = 100;
                    poisonSkill.SkillTarget = TargetType.Enemy;
                    poisonSkill.SkillValue = 5.0d;
                    poisonSkill.SkillEff = "debuff_poison_dot";
                    poisonSkill.RangeType = AtkRangeType.Range;
                    poisonSkill.Range = 12f;
                    _currSkillInfo.SkillItemList.Add(poisonSkill);
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Totals the BossAddDamage buffs: the evolve and transcend buffs of the player's stage team,
    /// and for an evolved character also its self-targeted abilities and the transcend tiers it has
    /// reached. Transcend 2 reads tiers 0 and 1. Enemies always end with no bonus.
    /// </summary>
    private void ProcessBossAddDamageBuff()
    {
        double totalBuffValue = 0d;
        AllyBuffInfo allyBuffInfo = GameMaster.instance.GetAllyBuffInfo(GameData.instance.userInfo.UserId, BuffTeamType.StageTeam);

        for (int i = 0; i < allyBuffInfo.evolveBuffInfoList.Count; i++)
        {
            if (allyBuffInfo.evolveBuffInfoList[i].BuffType == BuffType.BossAddDamage)
            {
                totalBuffValue += (double)allyBuffInfo.evolveBuffInfoList[i].BuffValue;
            }
        }

        for (int i = 0; i < allyBuffInfo.transcendBuffInfoList.Count; i++)
        {
            if (allyBuffInfo.transcendBuffInfoList[i].BuffType == BuffType.BossAddDamage)
            {
                totalBuffValue += (double)allyBuffInfo.transcendBuffInfoList[i].BuffValue;
            }
        }

        if (_charInfo.IsEvolve)
        {
            for (int i = 0; i < _charInfo.AbilityBuffInfoList.Count; i++)
            {
                if(_charInfo.AbilityBuffInfoList[i].BuffTarget == TargetType.Me)
                {
                    if (_charInfo.AbilityBuffInfoList[i].BuffType == BuffType.BossAddDamage)
                    {
                        totalBuffValue += _charInfo.AbilityBuffInfoList[i].BuffValue;
                    }
                }
            }

            if (_gd_Char.Transcend > 0)
            {
                for (int z = 0; z < _charInfo.TranscendBuffInfoList.Count; z++)
                {
                    if (z >= _gd_Char.Transcend)
                    {
                        break;
                    }

                    for (int j = 0; j < _charInfo.TranscendBuffInfoList[z].BuffInfoList.Count; j++)
                    {
                        BuffInfo buff = _charInfo.TranscendBuffInfoList[z].BuffInfoList[j];
                        if (buff.BuffTarget == TargetType.Me && buff.BuffType == BuffType.BossAddDamage)
                        {
                            totalBuffValue += buff.BuffValue;
                        }
                    }
                }
            }
        }

        if (totalBuffValue == 0 || _isUnit == false)
        {
            IsHaveBuffBossAddDamage = false;
            BuffBossAddDamageValue = 0;
        }
        else
        {
            IsHaveBuffBossAddDamage = true;
            BuffBossAddDamageValue = totalBuffValue;
        }
    }

    /// <summary>
    /// Same totalling as ProcessBossAddDamageBuff, for DamageDecrease; only player-side characters
    /// keep the result.
    /// </summary>
    private void ProcessDamageDecreaseBuff()
    {
        double totalBuffValue = 0d;
        AllyBuffInfo allyBuffInfo = GameMaster.instance.GetAllyBuffInfo(GameData.instance.userInfo.UserId, BuffTeamType.StageTeam);

        for (int i = 0; i < allyBuffInfo.evolveBuffInfoList.Count; i++)
        {
            if (allyBuffInfo.evolveBuffInfoList[i].BuffType == BuffType.DamageDecrease)
            {
                totalBuffValue += (double)allyBuffInfo.evolveBuffInfoList[i].BuffValue;
            }
        }

        for (int i = 0; i < allyBuffInfo.transcendBuffInfoList.Count; i++)
        {
            if (allyBuffInfo.transcendBuffInfoList[i].BuffType == BuffType.DamageDecrease)
            {
                totalBuffValue += (double)allyBuffInfo.transcendBuffInfoList[i].BuffValue;
            }
        }

        if (_charInfo.IsEvolve)
        {
            for (int i = 0; i < _charInfo.AbilityBuffInfoList.Count; i++)
            {
                if (_charInfo.AbilityBuffInfoList[i].BuffTarget == TargetType.Me)
                {
                    if (_charInfo.AbilityBuffInfoList[i].BuffType == BuffType.DamageDecrease)
                    {
                        totalBuffValue += _charInfo.AbilityBuffInfoList[i].BuffValue;
                    }
                }
            }

            if (_gd_Char.Transcend > 0)
            {
                for (int z = 0; z < _charInfo.TranscendBuffInfoList.Count; z++)
                {
                    if (z >= _gd_Char.Transcend)
                    {
                        break;
                    }

                    for (int j = 0; j < _charInfo.TranscendBuffInfoList[z].BuffInfoList.Count; j++)
                    {
                        BuffInfo buff = _charInfo.TranscendBuffInfoList[z].BuffInfoList[j];
                        if (buff.BuffTarget == TargetType.Me && buff.BuffType == BuffType.DamageDecrease)
                        {
                            totalBuffValue += buff.BuffValue;
                        }
                    }
                }
            }
        }

        if (totalBuffValue == 0 || _isUnit == false)
        {
            IsHaveBuffDamageDecrease = false;
            BuffDamageDecreaseValue = 0;
        }
        else
        {
            IsHaveBuffDamageDecrease = true;
            BuffDamageDecreaseValue = totalBuffValue;
        }
    }

    private void ProcessReflectBuff()
    {
        double totalBuffValue = 0d;
        AllyBuffInfo allyBuffInfo = GameMaster.instance.GetAllyBuffInfo(GameData.instance.userInfo.UserId, BuffTeamType.StageTeam);

        for (int i = 0; i < allyBuffInfo.evolveBuffInfoList.Count; i++)
        {
            if (allyBuffInfo.evolveBuffInfoList[i].BuffType == BuffType.Reflect)
            {
                totalBuffValue += (double)allyBuffInfo.evolveBuffInfoList[i].BuffValue;
            }
        }

        for (int i = 0; i < allyBuffInfo.transcendBuffInfoList.Count; i++)
        {
            if (allyBuffInfo.transcendBuffInfoList[i].BuffType == BuffType.Reflect)
            {
                totalBuffValue += (double)allyBuffInfo.transcendBuffInfoList[i].BuffValue;
            }
        }

        if (_charInfo.IsEvolve)
        {
            for (int i = 0; i < _charInfo.AbilityBuffInfoList.Count; i++)
            {
                if (_charInfo.AbilityBuffInfoList[i].BuffTarget == TargetType.Me)
                {
                    if (_charInfo.AbilityBuffInfoList[i].BuffType == BuffType.Reflect)
                    {
                        totalBuffValue += _charInfo.AbilityBuffInfoList[i].BuffValue;
                    }
                }
            }

            if (_gd_Char.Transcend > 0)
            {
                for (int z = 0; z < _charInfo.TranscendBuffInfoList.Count; z++)
                {
                    if (z >= _gd_Char.Transcend)
                    {
                        break;
                    }

                    for (int j = 0; j < _charInfo.TranscendBuffInfoList[z].BuffInfoList.Count; j++)
                    {
                        BuffInfo buff = _charInfo.TranscendBuffInfoList[z].BuffInfoList[j];
                        if (buff.BuffTarget == TargetType.Me && buff.BuffType == BuffType.Reflect)
                        {
                            totalBuffValue += buff.BuffValue;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same totalling for SkillTrigger; Init adds the result to AdditionalSkillRate.
    /// </summary>
    private void ProcessSkillTriggerBuff()
    {
        double totalBuffValue = 0d;
        AllyBuffInfo allyBuffInfo = GameMaster.instance.GetAllyBuffInfo(GameData.instance.userInfo.UserId, BuffTeamType.StageTeam);

        for (int i = 0; i < allyBuffInfo.evolveBuffInfoList.Count; i++)
        {
            if (allyBuffInfo.evolveBuffInfoList[i].BuffType == BuffType.SkillTrigger)
            {
                totalBuffValue += (double)allyBuffInfo.evolveBuffInfoList[i].BuffValue;
            }
        }

        for (int i = 0; i < allyBuffInfo.transcendBuffInfoList.Count; i++)
        {
            if (allyBuffInfo.transcendBuffInfoList[i].BuffType == BuffType.SkillTrigger)
            {
                totalBuffValue += (double)allyBuffInfo.transcendBuffInfoList[i].BuffValue;
            }
        }

        if (_charInfo.IsEvolve)
        {
            for (int i = 0; i < _charInfo.AbilityBuffInfoList.Count; i++)
            {
                if (_charInfo.AbilityBuffInfoList[i].BuffTarget == TargetType.Me)
                {
                    if (_charInfo.AbilityBuffInfoList[i].BuffType == BuffType.SkillTrigger)
                    {
                        totalBuffValue += _charInfo.AbilityBuffInfoList[i].BuffValue;
                    }
                }
            }

            if (_gd_Char.Transcend > 0)
            {
                for (int z = 0; z < _charInfo.TranscendBuffInfoList.Count; z++)
                {
                    if (z >= _gd_Char.Transcend)
                    {
                        break;
                    }

                    for (int j = 0; j < _charInfo.TranscendBuffInfoList[z].BuffInfoList.Count; j++)
                    {
                        BuffInfo buff = _charInfo.TranscendBuffInfoList[z].BuffInfoList[j];
                        if (buff.BuffTarget == TargetType.Me && buff.BuffType == BuffType.SkillTrigger)
                        {
                            totalBuffValue += buff.BuffValue;
                        }
                    }
                }
            }
        }

        if (totalBuffValue == 0 || _isUnit == false)
        {
            IsHaveBuffSkillTrigger = false;
            BuffSkillTriggerValue = 0f;
        }
        else
        {
            IsHaveBuffSkillTrigger = true;
            BuffSkillTriggerValue = totalBuffValue;
        }
    }

    /// <summary>
    /// Removes both shields. It kills their timers, drops the first entry of each kind and destroys
    /// the matching shield effect objects by name. Shields from DoCharMakeShieldToMe, whose timers
    /// last 10000 s, can be ended early this way.
    /// </summary>
    public void RemoveSheild()
    {
        // Remove Shield
        Timing.KillCoroutines(_phyShieldCoroutine);
        int removeIndex = _skillApplyInfoList.FindIndex(x => x.item.SkillType == SkillType.PhyShield);
        if (removeIndex != -1)
        {
            _skillApplyInfoList.RemoveAt(removeIndex);

            // 방패 이펙트 제거
            SkillEffBase[] skillEffBases = this.gameObject.GetComponentsInChildren<SkillEffBase>();
            for (int i = 0; i < skillEffBases.Length; i++)
            {
                if (skillEffBases[i].gameObject.name.Contains(DataKey.buff_physhield.ToString()))
                {
                    Destroy(skillEffBases[i].gameObject);
                }
            }
        }

        Timing.KillCoroutines(_magShieldCoroutine);
        int removeIndex2 = _skillApplyInfoList.FindIndex(x => x.item.SkillType == SkillType.MagShield);
        if (removeIndex2 != -1)
        {
            _skillApplyInfoList.RemoveAt(removeIndex2);

            // 방패 이펙트 제거
            SkillEffBase[] skillEffBases = this.gameObject.GetComponentsInChildren<SkillEffBase>();
            for (int i = 0; i < skillEffBases.Length; i++)
            {
                if (skillEffBases[i].gameObject.name.Contains(DataKey.buff_magshield.ToString()))
                {
                    Destroy(skillEffBases[i].gameObject);
                }
            }
        }
    }
}
