/*
 * Runs one pooled, Spine-animated projectile fired by a CharBase, from spawn to despawn. Init
 * copies stats, skill data and direction from the sender, then calls CachingVar to resolve
 * components, animation names, anchor slots and sorting order. _InitState then picks a first state
 * from the bullet type and the animations the skeleton has. Each state is an MEC coroutine under
 * the object's instance id and tag_FSM; it loops a frame at a time until _fsmState changes, then
 * calls NextState to start the matching coroutine. Spine events set completion flags or call
 * HitEnemy, which applies plain damage through _StartHitEnemy or skill effects through
 * _StartHitEnemySkill. Missiles use a LeanTween move, tween missiles a computed arc, and DestroyMe
 * stops all work and returns the object to the "Char" pool.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using MEC;
using PathologicalGames;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Spine.Unity;
using Spine;

/// <summary>
/// A single component serves every bullet type; behaviour is chosen at run time from GetBulletType,
/// the sender's data and the animations in the attached skeleton.
/// </summary>
public class BulletBase : MonoBehaviour
{
    /// <summary>
    /// Name of the animation _PlayState actually plays; CachingVar may swap it for a size variant
    /// matching the target.
    /// </summary>
    private string _str_play = str_play;
    public const string str_play = "play";
    public const string str_play_s = "play_s";
    public const string str_play_m = "play_m";
    public const string str_play_l = "play_l";

    /// <summary>
    /// Name of the animation _MoveState actually plays; CachingVar may swap it for a low, mid or
    /// high variant according to _bulletAnimOpt.
    /// </summary>
    private string _str_move = str_move;
    public const string str_start = "start";
    public const string str_move = "move";
    public const string str_move_low = "move_low";
    public const string str_move_mid = "move_mid";
    public const string str_move_high = "move_high";
    public const string str_hit = "hit";
    public const string str_end = "end";
    public const string str_trace = "trace";
    public const string str_State = "State";

    public const string str_moveshort = "moveshort";
    public const string str_movemidi = "movemidi";
    public const string str_movelong = "movelong";
    /// <summary>
    /// Skeleton slot names whose bones give the attack, skill, current and center anchor points
    /// read by GetAtkPos, GetCurrPos and GetCenterPos.
    /// </summary>
    public const string str_AtkPos = "AtkPos";
    public const string str_SkillPos = "SkillPos";
    public const string str_CurrPos = "CurrPos";
    public const string str_CenterPos = "CenterPos";

    public const string str_atk1 = "atk1";
    public const string str_atk2 = "atk2";
    public const string str_atk3 = "atk3";
    public const string str_atk4 = "atk4";
    public const string str_atk5 = "atk5";
    public const string str_atk6 = "atk6";
    public const string str_atk7 = "atk7";
    public const string str_atk8 = "atk8";
    public const string str_atk9 = "atk9";

    public const string str_skill1 = "skill1";
    public const string str_skill2 = "skill2";
    public const string str_skill3 = "skill3";
    public const string str_skill4 = "skill4";

    /// <summary>
    /// Event names keyed in the animations; AnimEvent matches them to set the completion flags the
    /// state loops poll.
    /// </summary>
    public const string str_playCompleted = "playCompleted";

    public const string str_startCompleted = "startCompleted";

    public const string str_hitCompleted = "hitCompleted";

    public const string str_endCompleted = "endCompleted";

    public const string str_stopMove = "stopMove";

    public const string str_moveCompleted = "moveCompleted";

    /// <summary>
    /// MEC tag combined with the instance id so StopAllFSMCoroutine kills only state coroutines,
    /// leaving hit and arc coroutines started with gameObject running.
    /// </summary>
    public const string tag_FSM = "tag_FSM";

    public Transform _tr;

    public Transform _senderTr;

    public SkeletonAnimation _skelAnim;

    private Material _material;

    private GameMaster _gm;

    private BattleManager _bm;

    /// <summary>
    /// Any of these slots is null when the skeleton lacks it; GetAtkPos then falls back to another
    /// slot or to the transform position.
    /// </summary>
    private Slot _atkPosSlot;

    private Slot _skillPosSlot;

    private Slot _currPosSlot;

    private Slot _centerPosSlot;

    /// <summary>
    /// Current FSM state; each state coroutine loops only while this equals its own state, so
    /// assigning another value ends that loop and NextState launches the new one.
    /// </summary>
    private Bullet_FSM_State _fsmState;

    /// <summary>
    /// The _has flags record which named animations the skeleton contains; they are filled only the
    /// first time CachingVar finds the SkeletonAnimation on this pooled object.
    /// </summary>
    private bool _hasPlayAnim = false;

    private bool _hasStartAnim = false;

    private bool _hasMoveAnim = false;

    private bool _hasHitAnim = false;

    private bool _hasEndAnim = false;

    private bool _hasTraceAnim = false;

    /// <summary>
    /// Completion flags are raised by AnimEvent and cleared by Init or by the state loop that
    /// consumes them.
    /// </summary>
    private bool _isPlayAnimCompleted = false;

    private bool _isStartAnimCompleted = false;

    private bool _isMoveAnimCompleted = false;

    private bool _isHitAnimCompleted = false;

    private bool _isEndAnimCompleted = false;

    private bool _isMissileTweenCompleted = false;

    public CharStat _orgCharStat;

    public CharStat _currCharStat;

    /// <summary>
    /// ObscuredInt keeps these values encoded in memory through the anti-cheat library.
    /// </summary>
    public ObscuredInt _hp;

    public ObscuredInt _atkPower;

    public ObscuredInt _skillPower;

    public GD_Char _gd_Char;

    public CharInfo _charInfo;

    /// <summary>
    /// Side of the sender; it chooses which side target searches look at and, with
    /// _isEnemyExistBack, the travel direction.
    /// </summary>
    private bool _isUnit = true;

    private bool _isSkill = false;

    private string _animCharId;

    private int _orderInLayer;

    private CharBase _sender;

    private CharBase _targetCharBase;

    public bool m_bAttackEvent = true;

    /// <summary>
    /// When set, travel and facing are mirrored, so the bullet flies the opposite way for its side.
    /// </summary>
    private bool _isEnemyExistBack = false;

    /// <summary>
    /// int.MinValue marks that no LeanTween was started, so DestroyMe cancels only a tween this
    /// flight created.
    /// </summary>
    private int _leanTweenId = int.MinValue;

    /// <summary>
    /// Opponents already struck by a pass-through or skunk spawn bullet during this flight, so each
    /// is hit once; cleared in CachingVar.
    /// </summary>
    private List<CharBase> _attackedCharBaseList = new List<CharBase>();

    /// <summary>
    /// Records target and skill type pairs already given a stat skill, so a stat effect lands once
    /// per pair per Init.
    /// </summary>
    private List<HitChar> _hitCharList = new List<HitChar>();

    private SkillUtils _su;

    private BulletAnimOpt _bulletAnimOpt;

    private Vector3 _targetCenterPos = Vector3.zero;

    private Vector3 _originBulletPos = Vector3.zero;

    private SkillInfo _orgSkillInfo;

    private SkillInfo _currSkillInfo;

    private string _strEvent;

    /// <summary>
    /// Absolute distance an Arrow has travelled since entering MoveState, compared against
    /// _charInfo.BulletRange.
    /// </summary>
    private float _bulletArrowMoveRange;

    /// <summary>
    /// Anchor positions come back with z lowered by this amount, placing them one unit closer on
    /// the z axis than the bullet.
    /// </summary>
    private const float _posZOffset = 1f;

    private float _tempCharDir;

    private CharBase _tempCharBase;

    private List<CharBase> _tempCharBaseList = new List<CharBase>();

    private bool isClose = false;

    private SpawnPool _tempSpawnPool;

    private static Dictionary<string, int> bdt;

    /// <summary>
    /// Speed offset GetBulletMoveSpeed subtracts for move_low and adds for move_high skill bullets.
    /// </summary>
    private static float _diffSpeed = 10f;

    /// <summary>
    /// Battle speed at or above which the bomb speed path rescales speed down to this multiplier;
    /// e.g. speed 120 at battle speed 8 gives 120 / 8 * 6 = 90.
    /// </summary>
    private static float _battleSpeedLimit = 6f;

    #region TweenMissile
    /// <summary>
    /// Arc parameters and progress for the current tween missile, rewritten by each
    /// ShootTweenMissile call.
    /// </summary>
    private TweenMissileArc tmArc = new TweenMissileArc();
    #endregion

    /// <summary>
    /// Despawning deactivates the object, so stopping coroutines and invokes here keeps them from
    /// acting on the object after it is reused.
    /// </summary>
    void OnDisable()
    {
        KillAllCoroutineAndTimer();
    }

    /// <summary>
    /// Resolves cached references and per-flight setup; Init calls it after setting sender, target,
    /// _isSkill, _animCharId and _bulletAnimOpt, because animation and layer choices below read
    /// them.
    /// </summary>
    private void CachingVar()
    {
        if (_tr == null)
        {
            _tr = gameObject.GetComponent<Transform>();
        }

        if (_gm == null)
        {
            _gm = GameMaster.instance;
        }

        if (_bm == null)
        {
            _bm = BattleManager.instance;
        }

        if (_attackedCharBaseList == null)
        {
            _attackedCharBaseList = new List<CharBase>();
        }

        // Cleared on every Init so a reused bullet can strike the same characters again.
        _attackedCharBaseList.Clear();

        if (_su == null)
        {
            _su = Singleton<SkillUtils>.Instance;
        }

        // Runs only while _skelAnim is unassigned, so AnimEvent is subscribed once per pooled
        // object and the animation choices below stay as first made on later Init calls.
        if (_skelAnim == null)
        {
            _skelAnim = gameObject.GetComponent<SkeletonAnimation>();
            _skelAnim.state.Event += AnimEvent;
            _material = _skelAnim.skeletonDataAsset.atlasAssets[0].materials[0];

            //Play
            if (HasAnim(str_play) || HasAnim(str_play_m))
            {
                _hasPlayAnim = true;
            }
            else
            {
                _hasPlayAnim = false;
            }

            // Size variants are used only when a play_m animation exists; if the target or its
            // info is missing the catch keeps plain "play", and an unlisted size leaves the
            // previous value.
            if (_hasPlayAnim == true)
            {
                if (HasAnim(str_play_m))
                {
                    try
                    {
                        if (_targetCharBase._charInfo.CharSize == CharSize.Small)
                        {
                            _str_play = str_play_s;
                        }
                        else if (_targetCharBase._charInfo.CharSize == CharSize.Mid)
                        {
                            _str_play = str_play_m;
                        }
                        else if (_targetCharBase._charInfo.CharSize == CharSize.Large)
                        {
                            _str_play = str_play_l;
                        }
                    }
                    catch
                    {
                        _str_play = str_play;
                    }
                }
                else
                {
                    _str_play = str_play;
                }
            }

            //Move
            if (HasAnim(str_move) || HasAnim(str_move_mid))
            {
                _hasMoveAnim = true;
            }
            else
            {
                _hasMoveAnim = false;
            }

            if (_hasMoveAnim == true)
            {
                // Height variants are used only when move_low exists; with _bulletAnimOpt None the
                // name keeps its previous value, initially "move".
                if (HasAnim(str_move_low))
                {
                    if (_bulletAnimOpt == BulletAnimOpt.move_low)
                    {
                        _str_move = str_move_low;
                    }
                    else if (_bulletAnimOpt == BulletAnimOpt.move_mid)
                    {
                        _str_move = str_move_mid;
                    }
                    else if (_bulletAnimOpt == BulletAnimOpt.move_high)
                    {
                        _str_move = str_move_high;
                    }
                }
                else
                {
                    _str_move = str_move;
                }
            }
            else
            {
                _str_move = str_move;
            }

            //Start
            if (HasAnim(str_start))
            {
                _hasStartAnim = true;
            }
            else
            {
                _hasStartAnim = false;
            }

            //Hit
            if (HasAnim(str_hit))
            {
                _hasHitAnim = true;
            }
            else
            {
                _hasHitAnim = false;
            }

            //End
            if (HasAnim(str_end))
            {
                _hasEndAnim = true;
            }
            else
            {
                _hasEndAnim = false;
            }

            //Trace
            if (HasAnim(str_trace))
            {
                _hasTraceAnim = true;
            }
            else
            {
                _hasTraceAnim = false;
            }
        }

        // Hidden until _StartDelayedShowSpineAlpha shows it a frame later, after setup pose,
        // direction and skin are applied in Init.
        _skelAnim.skeleton.A = 0f;

        //positions
        _atkPosSlot = _skelAnim.skeleton.FindSlot(str_AtkPos);
        _skillPosSlot = _skelAnim.skeleton.FindSlot(str_SkillPos);
        _currPosSlot = _skelAnim.skeleton.FindSlot(str_CurrPos);
        _centerPosSlot = _skelAnim.skeleton.FindSlot(str_CenterPos);
        if (_centerPosSlot == null)
        {
            _centerPosSlot = _skelAnim.skeleton.FindSlot(str_CurrPos);
        }


        //layer

        if (_isSkill)
        {
            if (_animCharId.Contains("fishman") || _animCharId.Contains("widowspider"))
            {
                _orderInLayer = BattleUtils.defaultBgEffSpineLayer;
            }
            else if (_animCharId.Contains("skunk"))
            {
                _orderInLayer = BattleUtils.defaultOverBulletSpineLayer;
            }
            else if (_animCharId.Contains("flowermon"))
            {
                _orderInLayer = BattleUtils.defaultOverBulletSpineLayer;
            }
            else if (_animCharId.Contains("cheondung") || _animCharId.Contains("babyfire") || _animCharId.Contains("pandung"))
            {
                _orderInLayer = BattleUtils.defaultOverBulletSpineLayer;
            }
            else if (_animCharId.Equals("schoolgrandma"))
            {
                if (_targetCharBase != null)
                {
                    _orderInLayer = BattleUtils.GetCharSpineLayerWithPosY(_targetCharBase.transform.position.y) + 1;
                }
                else
                {
                    try
                    {
                        _orderInLayer = BattleUtils.GetCharSpineLayerWithPosY(_senderTr.position.y);
                    }
                    catch
                    {
                        _orderInLayer = BattleUtils.GetCharSpineLayerWithPosY(_tr.position.y);
                    }
                }
            }
            else
            {
                try
                {
                    _orderInLayer = BattleUtils.GetCharSpineLayerWithPosY(_senderTr.position.y);
                }
                catch
                {
                    _orderInLayer = BattleUtils.GetCharSpineLayerWithPosY(_tr.position.y);
                }
            }
        }
        else
        {
            // Non-skill camp bullets draw over other bullets; all others take the sender's y-based
            // layer, or the bullet's own when that read throws.
            try
            {
                if (_animCharId.Contains("camp"))
                {
                    _orderInLayer = BattleUtils.defaultOverBulletSpineLayer;
                }
                else
                {
                    _orderInLayer = BattleUtils.GetCharSpineLayerWithPosY(_senderTr.position.y);
                }
            }
            catch
            {
                _orderInLayer = BattleUtils.GetCharSpineLayerWithPosY(_tr.position.y);

            }
        }

        // Applies the Default layer and the computed order to the bullet's renderers.
        SpineUtils.SetSpineLayer(_tr, LayerMask.NameToLayer("Default"), _orderInLayer);
    }

    /// <summary>
    /// Prepares a freshly spawned bullet and starts its FSM; the steps run in order because
    /// CachingVar needs the sender data copied first and the skeleton reset needs _skelAnim from
    /// CachingVar.
    /// </summary>
    public void Init(CharBase sender, CharBase target, bool isSkill, BulletAnimOpt bulletAnimOpt)
    {
        _hitCharList.Clear();
        m_bAttackEvent = true;

        _sender = sender;
        _senderTr = sender.GetComponent<Transform>();
        _currCharStat = sender._currCharStat;
        _orgCharStat = sender._orgCharStat;
        _targetCharBase = target;
        _bulletAnimOpt = bulletAnimOpt;

        // The target's center is captured once; a Missile flies to this fixed point even if the
        // target moves afterwards.
        if (_targetCharBase != null)
        {
            _targetCenterPos = _targetCharBase.GetCenterPos();
        }

        _isUnit = sender.IsUnit;
        _isSkill = isSkill;

        _charInfo = sender._charInfo;
        _gd_Char = sender._gd_Char;
        _orgSkillInfo = _sender._orgSkillInfo;
        // _currSkillInfo is taken from the sender for non-camp senders, and for camp senders only
        // in Stage battles; otherwise it keeps the value left from an earlier flight.
        if (_charInfo.IsCamp == false)
        {
            _currSkillInfo = _sender._currSkillInfo;
            _currSkillInfo.SkillItemList = new List<SkillItem>();
            for (int i = 0; i < _sender._currSkillInfo.SkillItemList.Count; i++)
            {
                _currSkillInfo.SkillItemList.Add(_sender._currSkillInfo.SkillItemList[i]);
            }
        }
        else if (BattleManager.instance.BattleType == BattleType.Stage)
        {
            _currSkillInfo = _sender._currSkillInfo;
            _currSkillInfo.SkillItemList = new List<SkillItem>();
            for (int i = 0; i < _sender._currSkillInfo.SkillItemList.Count; i++)
            {
                _currSkillInfo.SkillItemList.Add(_sender._currSkillInfo.SkillItemList[i]);
            }
        }

        _animCharId = sender.AnimCharId;
        CachingVar();

        // Clears pose and tracks left from the previous use of this pooled object.
        _skelAnim.skeleton.SetToSetupPose();
        _skelAnim.state.ClearTracks();

        // Must follow the skill and stat assignments above, since it scales the current bullet
        // speed from the original.
        UpdateBattleSpeed((float)_bm.BattleSpeed);

        // Camp senders never fly reversed.
        _isEnemyExistBack = _charInfo.IsCamp ? false : sender.IsEnemyExistBack;

        _isPlayAnimCompleted = false;
        _isStartAnimCompleted = false;
        _isMoveAnimCompleted = false;
        _isHitAnimCompleted = false;
        _isEndAnimCompleted = false;

        // Reset so DestroyMe cannot cancel a tween id from an earlier flight.
        _leanTweenId = int.MinValue;

        UpdateCharAnimDirection();

        Timing.RunCoroutine(_StartDelayedShowSpineAlpha(), gameObject);
        // Skin "2" is used for evolved non-camp senders, "1" otherwise.
        if (_charInfo.IsEvolve && !_sender.IsCamp)
        {
            SpineUtils.SetSkin(gameObject, "2");
        }
        else
        {
            SpineUtils.SetSkin(gameObject, "1");
        }
        SpineUtils.SetIdleHighAnimIfPossible(gameObject);

        // The return value is not used here; the call refreshes _currPosSlot and needs the
        // skeleton to have a CurrPos slot.
        GetCurrPos();

        // Started under the FSM tag so a later state change can kill it with the other state
        // coroutines.
        Timing.RunCoroutine(_InitState(), gameObject.GetInstanceID(), tag_FSM);
    }

    /// <summary>
    /// Waits one frame before making the skeleton opaque, so the first rendered frame already has
    /// its final pose.
    /// </summary>
    private IEnumerator<float> _StartDelayedShowSpineAlpha()
    {
        yield return Timing.WaitForOneFrame;
        _skelAnim.skeleton.A = 1f;
    }

    //! ===========================
    //! FSM
    //! ===========================

    private void StopAllFSMCoroutine()
    {
        Timing.KillCoroutines(gameObject.GetInstanceID(), tag_FSM);
    }

    /// <summary>
    /// SetPlay, SetStart, SetMove and SetHit ignore a request for the current state, stop any
    /// running state, and start the new one only while the object is active.
    /// </summary>
    private void SetPlay()
    {
        if (_fsmState == Bullet_FSM_State.PlayState)
        {
            return;
        }
        StopAllFSMCoroutine();
        if(gameObject.activeInHierarchy)
        {
            Timing.RunCoroutine(_PlayState(), gameObject.GetInstanceID(), tag_FSM);
        }
    }

    private void SetStart()
    {
        if (_fsmState == Bullet_FSM_State.StartState)
        {
            return;
        }
        StopAllFSMCoroutine();
        if (gameObject.activeInHierarchy)
        {
            Timing.RunCoroutine(_StartState(), gameObject.GetInstanceID(), tag_FSM);
        }
    }

    private void SetMove()
    {
        if (_fsmState == Bullet_FSM_State.MoveState)
        {
            return;
        }
        StopAllFSMCoroutine();
        if (gameObject.activeInHierarchy)
        {
            Timing.RunCoroutine(_MoveState(), gameObject.GetInstanceID(), tag_FSM);
        }
    }

    private void SetHit()
    {
        if (_fsmState == Bullet_FSM_State.HitState)
        {
            return;
        }
        StopAllFSMCoroutine();
        if (gameObject.activeInHierarchy)
        {
            Timing.RunCoroutine(_HitState(), gameObject.GetInstanceID(), tag_FSM);
        }
    }

    /// <summary>
    /// Handles every Spine event on this skeleton by comparing the event's string form with the
    /// event constants; unmatched events do nothing.
    /// </summary>
    public void AnimEvent(TrackEntry trackEntry, Spine.Event e)
    {
        _strEvent = e.ToString();
        switch (_strEvent)
        {
            // Attack and skill keyframe events both call HitEnemy, which itself branches on
            // _isSkill, so the event number only sets when damage lands.
            case str_atk1:
            case str_atk2:
            case str_atk3:
            case str_atk4:
            case str_atk5:
            case str_atk6:
            case str_atk7:
            case str_atk8:
            case str_atk9:
            {
                HitEnemy();
                break;
            }
            case str_skill1:
            case str_skill2:
            case str_skill3:
            case str_skill4:
            {
                HitEnemy();
                break;
            }

            case str_playCompleted:
            {
                _isPlayAnimCompleted = true;
                break;
            }

            case str_startCompleted:
            {
                _isStartAnimCompleted = false;
                break;
            }

            case str_hitCompleted:
            {
                _isHitAnimCompleted = true;
                break;
            }

            case str_endCompleted:
            {
                _isEndAnimCompleted = true;
                break;
            }

            // stopMove and moveCompleted have the same effect: they end the move phase polled by
            // _MoveState.
            case str_stopMove:
            {
                _isMoveAnimCompleted = true;
                break;
            }

            case str_moveCompleted:
            {
                _isMoveAnimCompleted = true;
                break;
            }
        }
    }

    //초기상태 : Init State
    public IEnumerator<float> _InitState()
    {
        if (GetBulletType() == BulletType.Missile)
        {
            _fsmState = Bullet_FSM_State.StartMissileState;
            NextState();
        }
        else if (GetBulletType() == BulletType.TweenMissile)
        {
            _fsmState = Bullet_FSM_State.MoveState;
            NextState();
            ProcessTweenMissile();
        }
        else
        {
            _fsmState = _hasPlayAnim == true ? Bullet_FSM_State.PlayState : _hasStartAnim == true ? Bullet_FSM_State.StartState : Bullet_FSM_State.MoveState;
            NextState();
        }

        // The single wait makes this a valid MEC coroutine; the chosen state has already been
        // launched by NextState.
        yield return Timing.WaitForOneFrame;
    }

    //재생상태 : Play State
    public IEnumerator<float> _PlayState()
    {
        _fsmState = Bullet_FSM_State.PlayState;
        _skelAnim.state.SetAnimation(0, _str_play, true);

        while (_fsmState == Bullet_FSM_State.PlayState)
        {
            if (_isPlayAnimCompleted)
            {
                _isPlayAnimCompleted = false;
                DestroyMe();
            }
            yield return Timing.WaitForOneFrame;
        }

        NextState();
    }

    //시작상태 : Start State
    public IEnumerator<float> _StartState()
    {
        _fsmState = Bullet_FSM_State.StartState;
        _skelAnim.state.SetAnimation(0, str_start, true);

        while (_fsmState == Bullet_FSM_State.StartState)
        {
            yield return Timing.WaitForOneFrame;
        }

        NextState();
    }

    /// <summary>
    /// The move animation loops only for Arrow and TweenMissile; other types play it once so its
    /// completion event can end the move phase.
    /// </summary>
    public bool IsLoopMove()
    {
        if (GetBulletType() == BulletType.Arrow)
        {
            return true;
        }
        if(GetBulletType() == BulletType.TweenMissile)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for skills, except stealth teleport, whose first item targets self or allies; callers
    /// then search the sender's own side by passing !_isUnit. Needs at least one skill item.
    /// </summary>
    private bool IsSkillUsingTargetAlly()
    {
        if (_isSkill == false)
        {
            return false;
        }

        if (_su.IsStealthTeleportSkill(_currSkillInfo.SkillItemList[0].SkillType))
        {
            return false;
        }

        if (_currSkillInfo.SkillItemList[0].SkillTarget == TargetType.Me || _currSkillInfo.SkillItemList[0].SkillTarget == TargetType.Ally || _currSkillInfo.SkillItemList[0].SkillTarget == TargetType.AllyAll)
        {
            return true;
        }

        return false;
    }

    //이동상태 : Move State
    public IEnumerator<float> _MoveState()
    {
        _fsmState = Bullet_FSM_State.MoveState;
        _skelAnim.state.SetAnimation(0, _str_move, IsLoopMove());
        // Launch point used by the Bomb, SmartBomb and TweenMissile branches to limit travel.
        _originBulletPos = _tr.position;

        if (GetBulletType() == BulletType.Arrow)
        {
            _bulletArrowMoveRange = 0f;            
        }

        while (_fsmState == Bullet_FSM_State.MoveState)
        {
            // Arrow: stops to enter HitState once an opponent is within damage range and a hit
            // animation exists; with no hit animation it holds still while a target is in range.
            // Otherwise it advances, e.g. speed 200 over 0.02 s heading left moves -4 and adds 4
            // to the range counter, and it is destroyed past BulletRange.
            if (GetBulletType() == BulletType.Arrow)
            {
                CharBase currentTarget = _bm.GetNearestEnemyChar(IsSkillUsingTargetAlly() ? !_isUnit : _isUnit, _tr.position, GetDamageRange(), true);
                if (currentTarget)
                {
                    if (_hasHitAnim)
                    {
                        _fsmState = Bullet_FSM_State.HitState;
                        break;
                    }
                }
                else
                {
                    float pos = Time.deltaTime * GetBulletMoveSpeed() * CharDirection();
                    _bulletArrowMoveRange += Mathf.Abs(pos);
                    _tr.SetPositionAndRotation((_tr.position + new Vector3(pos, 0, 0)), Quaternion.Euler(0f, 0f, 0f));

                    if (_bulletArrowMoveRange > _charInfo.BulletRange)
                    {
                        DestroyMe();
                        break;
                    }
                }
            }
            else if (GetBulletType() == BulletType.Bomb)
            {
                // Bomb: while its move animation plays, it advances unless the next step would put
                // it farther from the launch point than AtkRange adjusted by height (-10 low, +30
                // high, +10 otherwise); then it creeps BattleSpeed units per frame instead. E.g.
                // AtkRange 50 with move_high allows 80.
                if (_isMoveAnimCompleted == false)
                {
                    float distance = _tr.position.x + Time.deltaTime * GetBulletMoveSpeed() * CharDirection();

                    float returnCondition = 0f;
                    if (_bulletAnimOpt == BulletAnimOpt.move_low)
                    {
                        returnCondition = _charInfo.AtkRange + (-10f);
                    }
                    else if (_bulletAnimOpt == BulletAnimOpt.move_high)
                    {
                        returnCondition = _charInfo.AtkRange + 30f;
                    }
                    else
                    {
                        returnCondition = _charInfo.AtkRange + 10f;
                    }

                    if (Mathf.Abs(_originBulletPos.x - distance) > returnCondition)
                    {
                        if (CharDirection() > 0f)
                        {
                            _tr.SetPositionAndRotation((_tr.position + new Vector3(_bm.BattleSpeed, 0, 0)), Quaternion.Euler(0f, 0f, 0f));
                        }
                        else
                        {
                            _tr.SetPositionAndRotation((_tr.position + new Vector3(-_bm.BattleSpeed, 0, 0)), Quaternion.Euler(0f, 0f, 0f));
                        }
                    }
                    else
                    {
                        _tr.SetPositionAndRotation(new Vector3(distance, _tr.position.y, _tr.position.z), Quaternion.Euler(0f, 0f, 0f));
                    }
                }
                else
                {
                    if (_hasHitAnim)
                    {
                        if(IsRepositionSkillChar(_charInfo.CharId))
                        {
                            _tr.position = new Vector3(_tr.position.x, _tr.position.y - 8f, _tr.position.z);
                        }
                        
                        _fsmState = Bullet_FSM_State.HitState;
                        break;
                    }
                    else
                    {
                        if (_isSkill)
                        {
                            HitEnemy();
                            Invoke("DestroyMe", 0.3f);
                        }
                        else
                        {
                            yield return Timing.WaitUntilDone(_StartHitEnemy());
                            DestroyMe();
                        }
                    }
                }
            }
            else if (GetBulletType() == BulletType.PassThroughArrow)
            {
                _targetCharBase = _bm.GetNearestEnemyChar(IsSkillUsingTargetAlly() ? !_isUnit : _isUnit, _tr.position, GetDamageRange(), true);
                if (_targetCharBase)
                {
                    if (_attackedCharBaseList.FindIndex(x => x == _targetCharBase) == -1)
                    {
                        _attackedCharBaseList.Add(_targetCharBase);
                        HitEnemy();
                    }
                }
                _tr.SetPositionAndRotation((_tr.position + new Vector3(Time.deltaTime * GetBulletMoveSpeed() * CharDirection(), 0, 0)), Quaternion.Euler(0f, 0f, 0f));

                if (_isMoveAnimCompleted)
                {
                    _isMoveAnimCompleted = false;
                    DestroyMe();
                }
            }
            else if (GetBulletType() == BulletType.SmartBomb)
            {
                if (_isMoveAnimCompleted == false)
                {
                    _targetCharBase = _bm.GetNearestEnemyChar(IsSkillUsingTargetAlly() ? !_isUnit : _isUnit, _tr.position, _charInfo.AtkRange, true);
                    if (_targetCharBase)
                    {
                        float targetXPosAbs = Mathf.Abs(_targetCharBase._tr.position.x - _tr.position.x);
                        float smartBombSpeed = targetXPosAbs * 5f * _bm.BattleSpeed;

                        if (targetXPosAbs > 6f)
                        {
                            float distance = _tr.position.x + Time.deltaTime * smartBombSpeed * CharDirection();

                            float returnCondition = _charInfo.AtkRange;
                            if (Mathf.Abs(_originBulletPos.x - distance) > returnCondition)
                            {
                                if (CharDirection() > 0f)
                                {
                                    _tr.SetPositionAndRotation(new Vector3(_originBulletPos.x + returnCondition, _tr.position.y, _tr.position.z), Quaternion.Euler(0f, 0f, 0f));
                                }
                                else
                                {
                                    _tr.SetPositionAndRotation(new Vector3(_originBulletPos.x - returnCondition, _tr.position.y, _tr.position.z), Quaternion.Euler(0f, 0f, 0f));
                                }
                            }
                            else
                            {
                                _tr.SetPositionAndRotation(new Vector3(distance, _tr.position.y, _tr.position.z), Quaternion.Euler(0f, 0f, 0f));
                            }
                        }
                    }
                    else
                    {
                        // With no target in range the gap is treated as a fixed 15 units, giving
                        // speed 75 times battle speed, still capped at AtkRange from the launch
                        // point.
                        float targetXPosAbs = 15f;
                        float smartBombSpeed = targetXPosAbs * 5f * _bm.BattleSpeed;

                        if (true)
                        {
                            float distance = _tr.position.x + Time.deltaTime * smartBombSpeed * CharDirection();

                            float returnCondition = _charInfo.AtkRange;
                            if (Mathf.Abs(_originBulletPos.x - distance) > returnCondition)
                            {
                                if (CharDirection() > 0f)
                                {
                                    _tr.SetPositionAndRotation(new Vector3(_originBulletPos.x + returnCondition, _tr.position.y, _tr.position.z), Quaternion.Euler(0f, 0f, 0f));
                                }
                                else
                                {
                                    _tr.SetPositionAndRotation(new Vector3(_originBulletPos.x - returnCondition, _tr.position.y, _tr.position.z), Quaternion.Euler(0f, 0f, 0f));
                                }
                            }
                            else
                            {
                                _tr.SetPositionAndRotation(new Vector3(distance, _tr.position.y, _tr.position.z), Quaternion.Euler(0f, 0f, 0f));
                            }
                        }
                    }
                }
                else
                {
                    // Flag consumed here so the branch below runs once per completion event.
                    _isMoveAnimCompleted = false;

                    if (_hasHitAnim)
                    {
                        _fsmState = Bullet_FSM_State.HitState;
                        break;
                    }
                    else
                    {
                        if (_isSkill)
                        {
                            HitEnemy();
                            Invoke("DestroyMe", 0.3f);
                        }
                        else
                        {
                            yield return Timing.WaitUntilDone(_StartHitEnemy());
                            DestroyMe();
                        }
                    }
                }
            }
            else if (GetBulletType() == BulletType.Attach)
            {
                // when using Attach Bullet, MoveState is only adjust checking time.
            }
            else if (GetBulletType() == BulletType.Spawn)
            {
                if (_isSkill)
                {
                    if (_animCharId.Contains("skunk"))
                    {
                        _targetCharBase = _bm.GetNearestEnemyChar(_isUnit, _tr.position, GetDamageRange(), true);
                        if (_targetCharBase)
                        {
                            if (_attackedCharBaseList.FindIndex(x => x == _targetCharBase) == -1)
                            {
                                _attackedCharBaseList.Add(_targetCharBase);
                                HitEnemy();
                            }
                        }
                        _tr.SetPositionAndRotation((_tr.position + new Vector3(Time.deltaTime * GetBulletMoveSpeed() * CharDirection(), 0, 0)), Quaternion.Euler(0f, 0f, 0f));

                        if (_isMoveAnimCompleted)
                        {
                            _isMoveAnimCompleted = false;
                            DestroyMe();
                        }
                    }
                }
            }
            else if (GetBulletType() == BulletType.Missile)
            {
                //Do not control move at MoveState
            }
            else if (GetBulletType() == BulletType.TweenMissile)
            {
                float distance = _tr.position.x + Time.deltaTime * GetBulletMoveSpeed() * CharDirection();
                float returnCondition = _targetCharBase._tr.position.x;

                if (Mathf.Abs(_originBulletPos.x - distance) > returnCondition)
                {                    
                    if (CharDirection() > 0f)
                    {
                        _tr.SetPositionAndRotation(new Vector3(_targetCharBase._tr.position.x, _targetCharBase._tr.position.y, _targetCharBase._tr.position.z), Quaternion.Euler(0f, 0f, 0f));
                    }
                    else
                    {
                        _tr.SetPositionAndRotation(new Vector3(_targetCharBase._tr.position.x, _targetCharBase._tr.position.y, _targetCharBase._tr.position.z), Quaternion.Euler(0f, 0f, 0f));
                    }
                }
                else
                {
                    _tr.SetPositionAndRotation(new Vector3(distance, _tr.position.y, _tr.position.z), Quaternion.Euler(0f, 0f, 0f));
                }
            }

            yield return Timing.WaitForOneFrame;
        }

        // Reached only when the loop exits through a state change; DestroyMe kills this coroutine
        // before it gets here.
        NextState();
    }

    //히트상태 : Hit State
    public IEnumerator<float> _HitState()
    {
        _fsmState = Bullet_FSM_State.HitState;
        _skelAnim.state.SetAnimation(0, str_hit, false);


        while (_fsmState == Bullet_FSM_State.HitState)
        {
            if (_isHitAnimCompleted)
            {
                _isHitAnimCompleted = false;

                if (_hasEndAnim)
                {
                    _fsmState = Bullet_FSM_State.EndState;
                }
                else
                {
                    DestroyMe();
                }
            }
            yield return Timing.WaitForOneFrame;
        }

        NextState();
    }

    //종료상태 : End State
    public IEnumerator<float> _EndState()
    {
        _fsmState = Bullet_FSM_State.EndState;
        _skelAnim.state.SetAnimation(0, str_end, false);

        while (_fsmState == Bullet_FSM_State.EndState)
        {
            if (_isEndAnimCompleted)
            {
                _isEndAnimCompleted = false;
                DestroyMe();
            }
            yield return Timing.WaitForOneFrame;
        }

        NextState();
    }

    /// <summary>
    /// Flies a Missile to the target center captured in Init; duration shrinks with battle speed,
    /// e.g. 0.5 / 2 = 0.25 s. The tween id is stored so DestroyMe can cancel it.
    /// </summary>
    public IEnumerator<float> _StartMissileState()
    {
        if (_targetCharBase)
        {
            float duration = 0.5f / _bm.BattleSpeed;
            _leanTweenId = LeanTween.move(gameObject, _targetCenterPos, duration).setOnComplete(MissileLeanTweenOnComplete).id;
        }
        yield return 0f;
    }

    /// <summary>
    /// Launches the coroutine for the current _fsmState; it does nothing on an inactive or disabled
    /// object, so a despawned bullet does not restart its FSM.
    /// </summary>
    public void NextState()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        switch (_fsmState)
        {
            case Bullet_FSM_State.StartState:
            {
                Timing.RunCoroutine(_StartState(), gameObject.GetInstanceID(), tag_FSM);
                break;
            }
            case Bullet_FSM_State.PlayState:
            {
                Timing.RunCoroutine(_PlayState(), gameObject.GetInstanceID(), tag_FSM);
                break;
            }
            case Bullet_FSM_State.StartMissileState:
            {
                Timing.RunCoroutine(_StartMissileState(), gameObject.GetInstanceID(), tag_FSM);
                break;
            }
            case Bullet_FSM_State.MoveState:
            {
                Timing.RunCoroutine(_MoveState(), gameObject.GetInstanceID(), tag_FSM);
                break;
            }
            case Bullet_FSM_State.HitState:
            {
                Timing.RunCoroutine(_HitState(), gameObject.GetInstanceID(), tag_FSM);
                break;
            }
            case Bullet_FSM_State.EndState:
            {
                Timing.RunCoroutine(_EndState(), gameObject.GetInstanceID(), tag_FSM);
                break;
            }

        }

    }

    /// <summary>
    /// On arrival a Missile enters HitState if it has a hit animation; otherwise it applies its hit
    /// directly.
    /// </summary>
    private void MissileLeanTweenOnComplete()
    {
        if(GetBulletType() == BulletType.Missile)
        {
            if (_hasHitAnim)
            {
                SetHit();
            }
            else
            {
                HitEnemy();
            }
        }
    }

    ////////
    private void HitEnemy()
    {
        if (_charInfo.IsCamp)
        {
            if (GetBulletType() == BulletType.TweenMissile)
            {
                SoundManager.instance.PlayBattleSFX(SfxType.sfx_userskill1_4);
                
                Vector3 explosionPos = new Vector3(_tr.localPosition.x, 25f, _tr.localPosition.z);
                _bm.SpawnExplosion_ef(explosionPos);
            }
        }

        // Skills run one _StartHitEnemySkill per item, skipping stealth teleport items; errors
        // from missing skill data are swallowed.
        if (_isSkill)
        {
            try
            {
                for (int i = 0; i < _currSkillInfo.SkillItemList.Count; i++)
                {
                    if (_su.IsStealthTeleportSkill(_currSkillInfo.SkillItemList[i].SkillType))
                    {
                        continue;
                    }
                    Timing.RunCoroutine(_StartHitEnemySkill(_currSkillInfo.SkillItemList[i], _currSkillInfo.AtkPosType, _currSkillInfo.SkillItemList[i].Range), gameObject);
                }
            }
            catch { }
        }
        else
        {
            Timing.RunCoroutine(_StartHitEnemy(), gameObject);

            // Unlike the skill branch above, every item runs here, stealth teleport included.
            if (_bm.BattleType == BattleType.Stage && _charInfo.IsCamp && !_isUnit)
            {//스테이지에서 아군이 몹한테 맞았을 때 몹이 걸고있는 스킬
                try
                {
                    for (int i = 0; i < _currSkillInfo.SkillItemList.Count; i++)
                    {
                        Timing.RunCoroutine(_StartHitEnemySkill(_currSkillInfo.SkillItemList[i], _currSkillInfo.AtkPosType, _currSkillInfo.SkillItemList[i].Range), gameObject);
                    }
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// Applies plain attack damage: a pass-through arrow hits the target MoveState found, Single
    /// retargets when the current target is out of range, and Range hits every opponent in range.
    /// Failures are swallowed.
    /// </summary>
    public IEnumerator<float> _StartHitEnemy()
    {
        if (GetBulletType() == BulletType.PassThroughArrow)
        {
            try
            {
                if (_targetCharBase)
                {
                    CharStat tempOrgCharStat = _currCharStat;

                    // Boss bonus applies before the target's damage reduction; e.g. Atk 100, bonus
                    // 20 and reduction 10 give 120, then 120 - 12 = 108.
                    if (_sender.IsHaveBuffBossAddDamage == true && _targetCharBase._charInfo.IsBoss == true)
                    {
                        tempOrgCharStat.Atk = tempOrgCharStat.Atk + (tempOrgCharStat.Atk * _sender.BuffBossAddDamageValue * 0.01);
                    }
                    if (_targetCharBase.IsHaveBuffDamageDecrease == true)
                    {
                        tempOrgCharStat.Atk = tempOrgCharStat.Atk - (tempOrgCharStat.Atk * _targetCharBase.BuffDamageDecreaseValue * 0.01);
                    }

                    // Senders under a curse skill pass SkillType.Curse so the target treats the
                    // hit as a curse hit.
                    if (_su.IsUsingCurseSkill(_sender._skillApplyInfoList))
                    {
                        _targetCharBase.OnHit(_charInfo, tempOrgCharStat, _tr.position, _senderTr, SkillType.Curse, 0, _su.IsCanUseCritical(_currCharStat.CriPercent), _gd_Char.objectId, _sender, false);
                    }
                    else
                    {
                        _targetCharBase.OnHit(_charInfo, tempOrgCharStat, _tr.position, _senderTr, SkillType.None, 0, _su.IsCanUseCritical(_currCharStat.CriPercent), _gd_Char.objectId, _sender, false);
                    }
                }
            }
            catch
            {
            }
        }
        else if (_charInfo.AtkRangeType == AtkRangeType.Single)
        {
            try
            {
                if (_bm.IsEnemyCharBaseInDamageRange(GetAtkPos(), _targetCharBase, GetDamageRange()) == false)
                {
                    _targetCharBase = _bm.GetNearestEnemyChar(_isUnit, GetAtkPos(), GetDamageRange(), true);
                }

                if (_targetCharBase != null)
                {
                    float bonusDamageRange = GetDamageRange();
                    // Extend-range ids get 2 extra units only for this final range check, not for
                    // the retarget search above.
                    if (IsExtendDamageRangeChar(_charInfo.CharId))
                    {
                        bonusDamageRange += 2.0f;
                    }
                    if (_bm.IsEnemyCharBaseInDamageRange(GetAtkPos(), _targetCharBase, bonusDamageRange) == true)
                    {
                        CharStat tempOrgCharStat = _currCharStat;

                        if (_sender.IsHaveBuffBossAddDamage == true && _targetCharBase._charInfo.IsBoss == true)
                        {
                            tempOrgCharStat.Atk = tempOrgCharStat.Atk + (tempOrgCharStat.Atk * _sender.BuffBossAddDamageValue * 0.01);
                        }

                        if (_targetCharBase.IsHaveBuffDamageDecrease == true)
                        {
                            tempOrgCharStat.Atk = tempOrgCharStat.Atk - (tempOrgCharStat.Atk * _targetCharBase.BuffDamageDecreaseValue * 0.01);
                        }

                        if (_su.IsUsingCurseSkill(_sender._skillApplyInfoList))
                        {
                            _targetCharBase.OnHit(_charInfo, tempOrgCharStat, _tr.position, _senderTr, SkillType.Curse, 0, _su.IsCanUseCritical(_currCharStat.CriPercent), _gd_Char.objectId, _sender, false);
                        }
                        else
                        {
                            _targetCharBase.OnHit(_charInfo, tempOrgCharStat, _tr.position, _senderTr, SkillType.None, 0, _su.IsCanUseCritical(_currCharStat.CriPercent), _gd_Char.objectId, _sender, false);
                        }
                    }
                }
            }
            catch { }
        }
        else if (_charInfo.AtkRangeType == AtkRangeType.Range)
        {
            try
            {
                List<CharBase> charBaseList = _bm.GetRangeEnemyCharList(_isUnit, _tr.position, GetDamageRange(), true, false);

                // Unit camp bullets measure range from their own position; all others measure from
                // the attack anchor.
                Vector3 atkPos = _isUnit == true && _charInfo.IsCamp == true ? _tr.position : GetAtkPos();
                
                for (int i = 0; i < charBaseList.Count; i++)
                {
                    if (_bm.IsEnemyCharBaseInDamageRange(atkPos, charBaseList[i], GetDamageRange()) == true)
                    {
                        CharStat tempOrgCharStat = _currCharStat;

                        if (_sender.IsHaveBuffBossAddDamage == true && charBaseList[i]._charInfo.IsBoss == true)
                        {
                            tempOrgCharStat.Atk = tempOrgCharStat.Atk + (tempOrgCharStat.Atk * _sender.BuffBossAddDamageValue * 0.01);
                        }

                        if (charBaseList[i].IsHaveBuffDamageDecrease == true)
                        {
                            tempOrgCharStat.Atk = tempOrgCharStat.Atk - (tempOrgCharStat.Atk * charBaseList[i].BuffDamageDecreaseValue * 0.01);
                        }

                        if (_su.IsUsingCurseSkill(_sender._skillApplyInfoList))
                        {
                            charBaseList[i].OnHit(_charInfo, tempOrgCharStat, GetAtkPos(), _senderTr, SkillType.Curse, 0, _su.IsCanUseCritical(_currCharStat.CriPercent), _gd_Char.objectId, _sender, false);
                        }
                        else
                        {
                            charBaseList[i].OnHit(_charInfo, tempOrgCharStat, GetAtkPos(), _senderTr, SkillType.None, 0, _su.IsCanUseCritical(_currCharStat.CriPercent), _gd_Char.objectId, _sender, false);
                        }
                    }
                }
            }
            catch { }
        }

        yield return 0f;
    }

    /// <summary>
    /// Returns the world attack anchor: skills prefer SkillPos then AtkPos, plain attacks AtkPos
    /// then CurrPos, else the transform. Bone coordinates are scaled and offset; e.g. WorldX 10
    /// with scale x -1 at x 100 gives 90.
    /// </summary>
    public Vector3 GetAtkPos()
    {
        Slot useSlot = null;
        if (_isSkill)
        {
            if (_skillPosSlot == null)
            {
                useSlot = _atkPosSlot;
            }
            else
            {
                useSlot = _skillPosSlot;
            }
        }
        else
        {
            if (_atkPosSlot == null)
            {
                useSlot = _currPosSlot;
            }
            else
            {
                useSlot = _atkPosSlot;
            }
        }

        if (useSlot == null)
        {
            return new Vector3(_tr.position.x, _tr.position.y, _tr.position.z - _posZOffset);
        }

        float xPos = useSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
        float yPos = useSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;
        return new Vector3(xPos, yPos, _tr.position.z - _posZOffset);
    }

    /// <summary>
    /// Re-reads the CurrPos slot each call and needs it to exist; the result uses the same scale,
    /// offset and z rule as GetAtkPos.
    /// </summary>
    public Vector3 GetCurrPos()
    {
        _currPosSlot = _skelAnim.skeleton.FindSlot(str_CurrPos);
        float xPos = _currPosSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
        float yPos = _currPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;
        return new Vector3(xPos, yPos, _tr.position.z - _posZOffset);
    }

    /// <summary>
    /// Uses CenterPos, or CurrPos when the skeleton has none; needs one of them to exist.
    /// </summary>
    public Vector3 GetCenterPos()
    {
        _centerPosSlot = _skelAnim.skeleton.FindSlot(str_CenterPos);
        if (_centerPosSlot == null)
        {
            _centerPosSlot = _skelAnim.skeleton.FindSlot(str_CurrPos);
        }

        float xPos = _centerPosSlot.bone.WorldX * _tr.localScale.x + _tr.position.x;
        float yPos = _centerPosSlot.bone.WorldY * _tr.localScale.y + _tr.position.y;
        return new Vector3(xPos, yPos, _tr.position.z - _posZOffset);
    }


    /// <summary>
    /// Travel sign on x: +1 for units and -1 for enemies, swapped when _isEnemyExistBack is set.
    /// </summary>
    float CharDirection()
    {
        return _isEnemyExistBack == true ? (_isUnit == true ? -1f : 1f) : (_isUnit == true ? 1f : -1f);
    }

    /// <summary>
    /// Facing combines side, the character's IsReverse and _isEnemyExistBack; e.g. a reversed unit
    /// with an enemy behind gives -1 * -1 = 1, so the skeleton is not flipped.
    /// </summary>
    void UpdateCharAnimDirection()
    {
        if (_isUnit)
        {
            _tempCharDir = _charInfo.IsReverse ? -1f : 1f;
        }
        else
        {
            _tempCharDir = _charInfo.IsReverse ? 1f : -1f;
        }

        _tempCharDir = _tempCharDir * (_isEnemyExistBack == true ? -1f : 1f);

        _skelAnim.skeleton.FlipX = _tempCharDir == 1f ? false : true;
    }

    /// <summary>
    /// Looks the name up in the skeleton data, so it reflects the animations the asset defines.
    /// </summary>
    private bool HasAnim(string anim)
    {
        if (_skelAnim.skeleton.data.FindAnimation(anim) == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Sets animation speed and rescales bullet speed from the original value, so repeated calls do
    /// not compound; e.g. original 100 at speed 3 gives 300.
    /// </summary>
    public void UpdateBattleSpeed(float newSpeed)
    {
        _skelAnim.timeScale = newSpeed;

        if (_isSkill)
        {
            _currSkillInfo.BulletMoveSpeed = _orgSkillInfo.BulletMoveSpeed * newSpeed;
        }
        else
        {
            _currCharStat.BulletMoveSpeed = _orgCharStat.BulletMoveSpeed * newSpeed;
        }
    }

    /// <summary>
    /// Skill bullets take their type from the current skill info, plain bullets from the character
    /// info.
    /// </summary>
    private BulletType GetBulletType()
    {
        BulletType bType = _isSkill == true ? _currSkillInfo.BulletType : _charInfo.BulletType;

        return bType;
    }

    /// <summary>
    /// Picks the per-frame bullet speed. On the default path, skill bullets with a height option
    /// get the scaled skill speed offset by _diffSpeed (300 with move_low gives 290), plain bullets
    /// with an option get the unscaled _charInfo speed, and the rest get the battle-speed-scaled
    /// current speed.
    /// </summary>
    private float GetBulletMoveSpeed(bool isBomb = false)
    {
        if (isBomb)
        {
            if (_bulletAnimOpt != BulletAnimOpt.None)
            {
                if (_bm.BattleSpeed >= _battleSpeedLimit)
                {
                    if (_bulletAnimOpt == BulletAnimOpt.move_low)
                    {
                        return _isSkill == true ? ((_currSkillInfo.BulletMoveSpeed / _bm.BattleSpeed) * _battleSpeedLimit) - _diffSpeed : ((_charInfo.BulletMoveSpeed / _bm.BattleSpeed) * _battleSpeedLimit);
                    }
                    else if (_bulletAnimOpt == BulletAnimOpt.move_mid)
                    {
                        return _isSkill == true ? ((_currSkillInfo.BulletMoveSpeed / _bm.BattleSpeed) * _battleSpeedLimit) : ((_charInfo.BulletMoveSpeed / _bm.BattleSpeed) * _battleSpeedLimit);
                    }
                    else if (_bulletAnimOpt == BulletAnimOpt.move_high)
                    {
                        return _isSkill == true ? ((_currSkillInfo.BulletMoveSpeed / _bm.BattleSpeed) * _battleSpeedLimit) + _diffSpeed : ((_charInfo.BulletMoveSpeed / _bm.BattleSpeed) * _battleSpeedLimit);
                    }
                }
                else
                {
                    if (_bulletAnimOpt == BulletAnimOpt.move_low)
                    {
                        return _isSkill == true ? _currSkillInfo.BulletMoveSpeed - _diffSpeed : _charInfo.BulletMoveSpeed;
                    }
                    else if (_bulletAnimOpt == BulletAnimOpt.move_mid)
                    {
                        return _isSkill == true ? _currSkillInfo.BulletMoveSpeed : _charInfo.BulletMoveSpeed;
                    }
                    else if (_bulletAnimOpt == BulletAnimOpt.move_high)
                    {
                        return _isSkill == true ? _currSkillInfo.BulletMoveSpeed + _diffSpeed : _charInfo.BulletMoveSpeed;
                    }
                }

                return _isSkill == true ? _currSkillInfo.BulletMoveSpeed : _charInfo.BulletMoveSpeed;
            }
            else
            {
                if (_bm.BattleSpeed >= _battleSpeedLimit)
                {
                    if (_isSkill)
                    {
                        float skillBulletMoveSpeed = _currSkillInfo.BulletMoveSpeed / _bm.BattleSpeed;
                        skillBulletMoveSpeed = skillBulletMoveSpeed * _battleSpeedLimit;
                        return skillBulletMoveSpeed;
                    }
                    else
                    {
                        float charBulletMoveSpeed = _currCharStat.BulletMoveSpeed / _bm.BattleSpeed;
                        charBulletMoveSpeed = charBulletMoveSpeed * _battleSpeedLimit;
                        return charBulletMoveSpeed;
                    }

                }
                else
                {
                    return _isSkill == true ? _currSkillInfo.BulletMoveSpeed : _currCharStat.BulletMoveSpeed;
                }
            }
        }
        else
        {
            if (_bulletAnimOpt != BulletAnimOpt.None)
            {
                if (_bulletAnimOpt == BulletAnimOpt.move_low)
                {
                    return _isSkill == true ? _currSkillInfo.BulletMoveSpeed - _diffSpeed : _charInfo.BulletMoveSpeed;
                }
                else if (_bulletAnimOpt == BulletAnimOpt.move_mid)
                {
                    return _isSkill == true ? _currSkillInfo.BulletMoveSpeed : _charInfo.BulletMoveSpeed;
                }
                else if (_bulletAnimOpt == BulletAnimOpt.move_high)
                {
                    return _isSkill == true ? _currSkillInfo.BulletMoveSpeed + _diffSpeed : _charInfo.BulletMoveSpeed;
                }
            }
        }

        return _isSkill == true ? _currSkillInfo.BulletMoveSpeed : _currCharStat.BulletMoveSpeed;
    }

    private float GetAtkRange()
    {
        return _isSkill == true ? _currSkillInfo.AtkRange : _sender._currCharStat.AtkRange;
    }

    /// <summary>
    /// Skill bullets use the first skill item's range, so they need at least one item.
    /// </summary>
    private float GetDamageRange()
    {
        return _isSkill == true ? _currSkillInfo.SkillItemList[0].Range : _charInfo.DamageRange;
    }

    /// <summary>
    /// Applies one skill item to the targets chosen by its target type. Skill targets within range
    /// get a stat, damage, one-pass or continuous effect. Nothing happens once the battle is over.
    /// </summary>
    public IEnumerator<float> _StartHitEnemySkill(SkillItem skillItem, AtkPosType atkPosType, float atkRange)
    {
        bool isDebuffIgnoreSkill = false;

        // Listed types are blocked by a magic shield: single-target casts show an immunity effect
        // instead, and range casts pass the flag into the range search.
        if (skillItem.SkillType == SkillType.Atk || skillItem.SkillType == SkillType.Hp || skillItem.SkillType == SkillType.MoveSpeed || skillItem.SkillType == SkillType.AtkSpeed ||
            skillItem.SkillType == SkillType.Evade || skillItem.SkillType == SkillType.CriPercent || skillItem.SkillType == SkillType.CriDamage || skillItem.SkillType == SkillType.Stun ||
            skillItem.SkillType == SkillType.Fear || skillItem.SkillType == SkillType.Curse || skillItem.SkillType == SkillType.Poison || skillItem.SkillType == SkillType.Hold ||
            skillItem.SkillType == SkillType.Silence || skillItem.SkillType == SkillType.Confusion || skillItem.SkillType == SkillType.Aggro)
        {
            isDebuffIgnoreSkill = true;
        }

        if (_bm.IsBattleDone == false)
        {
            bool isRangeSkillException = false;
            // HitEnemy passes the item's Range as atkRange, so the range used is twice Range; e.g.
            // Range 30 gives 60.
            atkRange = atkRange + skillItem.Range;
            Vector3 skillAtkPos = GetAtkPos();

            List<CharBase> targetCharBaseList = new List<CharBase>();
            try
            {
                if (skillItem.SkillTarget == TargetType.Me || skillItem.SkillTarget == TargetType.User)
                {
                    targetCharBaseList.Add(_sender);
                }
                else if (skillItem.SkillTarget == TargetType.Ally || skillItem.SkillTarget == TargetType.AllyAll)
                {
                    // Single ally skills take the nearest character on the sender's side plus the
                    // sender; _hitCharList keeps a stat skill from landing twice if both are the
                    // same character.
                    if (skillItem.RangeType == AtkRangeType.Single)
                    {
                        _tempCharBase = _bm.GetNearestEnemyChar(!_isUnit, _tr.position, atkRange, false);
                        if (_tempCharBase != null)
                        {
                            targetCharBaseList.Add(_tempCharBase);
                        }
                        targetCharBaseList.Add(_sender);
                    }
                    else
                    {
                        targetCharBaseList = _bm.GetRangeEnemyCharList(!_isUnit, _tr.position, atkRange, false, false);
                    }
                }
                else if (skillItem.SkillTarget == TargetType.Enemy || skillItem.SkillTarget == TargetType.EnemyAll)
                {
                    if (skillItem.RangeType == AtkRangeType.Single)
                    {
                        _tempCharBase = _bm.GetNearestEnemyChar(_isUnit, _tr.position, atkRange, true);
                        if (_tempCharBase != null)
                        {
                            if (isDebuffIgnoreSkill && _su.IsUsingMagShieldSkill(_tempCharBase._skillApplyInfoList))
                            {
                                _bm.SpawnFontEffect("immunity_ef", _tempCharBase.GetBuffPos());
                            }
                            else
                            {
                                targetCharBaseList.Add(_tempCharBase);
                            }
                        }
                    }
                    else
                    {
                        targetCharBaseList = _bm.GetRangeEnemyCharList(_isUnit, _tr.position, atkRange, true, isDebuffIgnoreSkill);
                    }
                }
            }
            catch
            {
                // A failed target search skips all application for this item instead of applying
                // to a partial list.
                isRangeSkillException = true;
            }

            try
            {
                if (!isRangeSkillException)
                {
                    for (int i = 0; i < targetCharBaseList.Count; i++)
                    {
                        CharBase targetCharBase = targetCharBaseList[i];

                        // The sender always qualifies; other targets must be within range of the
                        // attack anchor.
                        if (targetCharBase == _sender || _bm.IsEnemyCharBaseInDamageRange(skillAtkPos, targetCharBase, atkRange))
                        {
                            if (_su.IsStatSkill(skillItem.SkillType))
                            {
                                if (!_hitCharList.Exists(x => x.uniqueNum == targetCharBase.stageUniqueNum && x.type == skillItem.SkillType))
                                {
                                    targetCharBaseList[i].OnStatSkill(skillItem);
                                    HitChar hc = new HitChar();
                                    hc.uniqueNum = targetCharBase.stageUniqueNum;
                                    hc.type = skillItem.SkillType;
                                    _hitCharList.Add(hc);
                                }
                            }
                            else if (_su.IsDamageSkill(skillItem.SkillType))
                            {
                                // Damage skills hit only characters on the other side, even when
                                // the target search included allies.
                                if (_isUnit != targetCharBaseList[i].IsUnit)
                                {
                                    targetCharBaseList[i].OnHit(_charInfo, _currCharStat, _tr.position, _senderTr, skillItem.SkillType, skillItem.SkillValue, _su.IsCanUseCritical(_sender._currCharStat.CriPercent), _gd_Char.objectId, _sender, false);
                                }
                            }
                            else if (_su.IsOnePassSkill(skillItem.SkillType))
                            {
                                if (skillItem.SkillType == SkillType.PerfectHit || skillItem.SkillType == SkillType.OneKill)
                                {
                                    targetCharBaseList[i].OnHit(_charInfo, _currCharStat, _tr.position, _senderTr, skillItem.SkillType, skillItem.SkillValue, _su.IsCanUseCritical(_sender._currCharStat.CriPercent), _gd_Char.objectId, _sender, false);
                                }
                                else if (skillItem.SkillType == SkillType.Blood)
                                {
                                    targetCharBaseList[i].OnHit(_charInfo, _currCharStat, _tr.position, _senderTr, skillItem.SkillType, skillItem.SkillValue, _su.IsCanUseCritical(_sender._currCharStat.CriPercent), _gd_Char.objectId, _sender, false);
                                    targetCharBaseList[i].OnOnePassSkill(_charInfo, _currCharStat, _tr.position, skillItem, _gd_Char.objectId);
                                }
                                else if(skillItem.SkillType == SkillType.AtkCopy)
                                {
                                    targetCharBaseList[i].OnHit(_charInfo, _currCharStat, _tr.position, _senderTr, skillItem.SkillType, skillItem.SkillValue, _su.IsCanUseCritical(_sender._currCharStat.CriPercent), _gd_Char.objectId, _sender, false);

                                    // Delay is the skill duration divided by the animation speed;
                                    // e.g. duration 4 at timeScale 2 calls back after 2 s.
                                    float delayedTime = ((float)skillItem.SkillDuration) / _skelAnim.timeScale;
                                    Invoke("DelayedOnAtkCopy", delayedTime);
                                }
                                else
                                {
                                    targetCharBaseList[i].OnOnePassSkill(_charInfo, _currCharStat, _tr.position, skillItem, _gd_Char.objectId);
                                }
                            }
                            else
                            {
                                // Continuous skills use the sender's position as their origin, not
                                // the bullet's.
                                targetCharBaseList[i].OnContinueSkill(_sender, _charInfo, _currCharStat, _senderTr.position, skillItem, false);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        yield return 0f;
    }

    /// <summary>
    /// Invoke target for AtkCopy; CancelInvoke in DestroyMe and OnDisable drops it if the bullet is
    /// removed first, and a failing sender call is swallowed.
    /// </summary>
    private void DelayedOnAtkCopy()
    {
        try
        {
            _sender.DelayedOnAtkCopy();
        }
        catch { }
    }

    #region TweenMissile
    /// <summary>
    /// Sets up the tween missile arc toward the target, landing at y 15. Battle speed above 3 is
    /// capped at 3, scaling gravity and progress speed. Peak height is the start y plus a tenth of
    /// the x gap, at most 20; e.g. a 150-unit gap adds 15, a 300-unit gap adds 20. With no target
    /// the bullet despawns.
    /// </summary>
    private void ProcessTweenMissile()
    {
        _skelAnim.skeleton.A = 1f;

        if (_targetCharBase != null)
        {
            float targetXPosAbs = Mathf.Abs(_targetCharBase.transform.position.x - _tr.position.x);

            _isMoveAnimCompleted = false;

            tmArc.startPos = _tr.position;
            tmArc.endPos = _targetCharBase.transform.position;
            tmArc.endPos.y = 15;

            float temp_speedMultiply = (float)_bm.BattleSpeed;
            if (temp_speedMultiply >= 3.0f)
            {
                temp_speedMultiply = 3.0f;
            }
            float temp_g = 100.0f * temp_speedMultiply;
            float temp_moveSpeed = 1.5f * temp_speedMultiply;
            float temp_minMax = _tr.position.y + (targetXPosAbs * 0.1f);
            float temp_maxHeight = Mathf.Clamp(temp_minMax, temp_minMax, _tr.position.y + 20);

            // On landing it hits, hides the skeleton and despawns one second later.
            ShootTweenMissile(tmArc.startPos, tmArc.endPos, temp_g, temp_moveSpeed, temp_maxHeight, delegate ()
            {
                HitEnemy();

                _skelAnim.skeleton.A = 0f;

                Invoke("DestroyMe", 1f);
            });
        }
        else
        {
            DestroyMe();
        }
    }

    /// <summary>
    /// Stores launch parameters in tmArc, derives rise speed and flight time, and starts the arc
    /// coroutine that calls onComplete on arrival; peak height is capped at 65.
    /// </summary>
    public void ShootTweenMissile(Vector3 startPos, Vector3 endPos, float g, float moveSpeed, float maxHeight, Action onComplete)
    {
        tmArc.startPos = startPos;
        tmArc.endPos = endPos;
        tmArc.g = g;
        tmArc.speed = moveSpeed;
        if (maxHeight >= 65f)
        {
            maxHeight = 65f;
        }
        tmArc.maxHeight = maxHeight;

        tmArc.prevPos = tmArc.startPos;
        float endHeight = endPos.y - startPos.y;
        float apexHeight = tmArc.maxHeight - startPos.y;
        // Launch vertical speed needed to climb apexHeight under gravity g, from v² = 2·g·h.
        tmArc.ty = Mathf.Sqrt(2f * tmArc.g * apexHeight);
        float a = tmArc.g;
        float b = -2f * tmArc.ty;
        float c = 2f * endHeight;
        // Larger root of g·t² − 2·ty·t + 2·endHeight = 0, i.e. the later time at which
        // ty·t − g·t²/2 equals the end height. With g = 100, apexHeight = 20 and endHeight = 0:
        // ty = √4000 ≈ 63.2, c = 0, so reachTime = (126.5 + 126.5) / 200 ≈ 1.26.
        tmArc.reachTime = (-b + Mathf.Sqrt(b * b - 4f * a * c)) / (2f * a);
        // The square roots give NaN when the peak lies below the start or the end is higher than
        // the arc can reach; flight time then falls back to 0.3.
        if (Single.IsNaN(tmArc.reachTime))
        {
            tmArc.reachTime = 0.3f;
        }
        tmArc.tx = -(startPos.x - endPos.x) / tmArc.reachTime;
        tmArc.elapsedTime = 0f;

        Timing.RunCoroutine(_StartTweenMissile(onComplete), gameObject);
    }

    /// <summary>
    /// Each frame, progress grows by deltaTime times tmArc.speed. x lerps from the start toward 5
    /// units left of the target's current x, and y follows the rise and gravity terms. Speed 1.5
    /// with reachTime 1.26 takes about 0.84 s.
    /// </summary>
    private IEnumerator<float> _StartTweenMissile(Action onComplete)
    {
        while (true)
        {
            tmArc.elapsedTime += Time.deltaTime * tmArc.speed;
            float tx = Mathf.Lerp(tmArc.startPos.x, _targetCharBase._tr.position.x - 5, tmArc.elapsedTime);
            float ty = tmArc.startPos.y + tmArc.ty * tmArc.elapsedTime - 0.4f * tmArc.g * tmArc.elapsedTime * tmArc.elapsedTime;
            float tz = 0f;
            Vector3 tpos = new Vector3(tx, ty, tz);
            _tr.SetPositionAndRotation(tpos, Quaternion.Euler(0f, 0f, 0f));

            Vector3 deltaPos = _tr.position - tmArc.prevPos;
            float angle = Mathf.Atan2(deltaPos.y, deltaPos.x) * Mathf.Rad2Deg;
            // Non-unit senders' sprites get an extra 180 degrees so they face the way they travel.
            if (!_sender.IsUnit)
            {
                angle += 180f;
            }

            // prevPos advances only when the angle is nonzero; the rotation eases toward the
            // travel direction.
            if (angle != 0)
            {
                _tr.rotation = Quaternion.Slerp(_tr.rotation, Quaternion.Euler(0f, 0f, angle), 10f * Time.deltaTime);
                tmArc.prevPos = _tr.position;
            }
            if (tmArc.elapsedTime >= tmArc.reachTime)
            {
                break;
            }
            yield return Timing.WaitForOneFrame;
        }

        onComplete();
    }

    #endregion


    //! ===========================
    //! Destroy
    //! ===========================

    private void KillAllCoroutineAndTimer()
    {
        StopAllFSMCoroutine();

        Timing.KillCoroutines(gameObject);

        CancelInvoke();
    }

    /// <summary>
    /// Can be reached from several paths; the activeInHierarchy check keeps an already despawned
    /// bullet from being returned to the pool twice.
    /// </summary>
    public void DestroyMe()
    {
        KillAllCoroutineAndTimer();
        if (_leanTweenId != int.MinValue)
        {
            LeanTween.cancel(_leanTweenId);
        }
        if (gameObject.activeInHierarchy)
        {
            PoolManager.Pools["Char"].Despawn(_tr, Pool_Char.instance.transform);
        }
    }

    /// <summary>
    /// Ids containing these substrings get 2 extra units in the single-target range check of
    /// _StartHitEnemy.
    /// </summary>
    public bool IsExtendDamageRangeChar(string charId)
    {
        if (charId.Contains("E_appletree"))
        {
            return true;
        }
        if (charId.Contains("E_cactus"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ids containing these substrings are lowered 8 units before a Bomb enters HitState.
    /// </summary>
    public bool IsRepositionSkillChar(string charId)
    {
        if (charId.Contains("cheondung"))
        {
            return true;
        }
        if (charId.Contains("venus"))
        {
            return true;
        }
        return false;
    }
}
