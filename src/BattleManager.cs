using System.Collections.Generic;
using UnityEngine;
using MEC;
using PathologicalGames;

/// <summary>
/// The stage battle: loads a stage and spawns its camps, boss and enemies, and the player's heroes as
/// the puzzle's MP pays; keeps the two teams, their targets, bullets, effects and the player's spells,
/// and ends the stage when a camp falls.
/// </summary>
public class BattleManager : MonoBehaviour
{
    public static BattleManager instance;

    public bool isReady = false;

    #region const
    public const string str_StageTag = "BattleManager_Stage";
    public const string str_UserSkillTag = "BattleManager_UserSkill";
    public const string str_None = "None";
    public const string str_DamageText = "DamageText";
    public const string str_ice_hard_ef = "ice_hard_ef";
    public const string str_explosion_ef = "explosion_ef";
    public const string str_meteo_ef = "meteo_ef";
    public const string str_healing_ef = "healing_ef";
    public const string str_invincible_ef = "invincible_ef";
    public const string str_fear_ef = "fear_ef";
    public const string str_Eff = "Eff";
    public const string str_Battle = "Battle";

    private const int _defaultBattleTextLayer = 7000;
    // Camps stand this far inside the two ends of the stage; enemies appear this far in front of
    // their camp (heroes appear at theirs); the boss waits just inside the distance CharBase keeps
    // it from its camp.
    private const float _campMarginX = 3f;
    private const float _spawnOffsetX = 5f;
    private const float _bossOffsetX = 16f;
    // Copies of a hero's or an enemy's prefab made ready before the stage.
    private const int _preloadUnitCount = 3;
    private static readonly float[] _defaultLaneYArray = { 0f, 1f, 2f };
    #endregion

    #region Property
    private bool _isBattleDone = true;
    public bool IsBattleDone
    {
        get { return _isBattleDone; }
        set { _isBattleDone = value; }
    }

    private BattleType _battleType = BattleType.Stage;
    public BattleType BattleType
    {
        get { return _battleType; }
        set { _battleType = value; }
    }

    private float _battleSpeed = 1f;
    public float BattleSpeed
    {
        get { return _battleSpeed; }
    }

    private int _battleTextLayer = _defaultBattleTextLayer;
    public int BattleTextLayer
    {
        get { return _battleTextLayer; }
        set { _battleTextLayer = value; }
    }

    /// <summary>
    /// The player's heroes (and camp) hit twice as hard; nothing in a stage turns it on.
    /// </summary>
    private bool _isUnitAtkPower2X = false;
    public bool IsUnitAtkPower2X
    {
        get { return _isUnitAtkPower2X; }
        set { _isUnitAtkPower2X = value; }
    }

    private bool _isInFreeze = false;
    public bool IsInFreeze { get { return _isInFreeze; } }
    private bool _isInHeal = false;
    public bool IsInHeal { get { return _isInHeal; } }
    private bool _isInInvincible = false;
    public bool IsInInvincible { get { return _isInInvincible; } }
    private bool _isInFear = false;
    public bool IsInFear { get { return _isInFear; } }

    /// <summary>
    /// The ground line: where "Spawn" bullets land.
    /// </summary>
    public float MinBottomLanePosY
    {
        get
        {
            float minY = float.MaxValue;
            for (int i = 0; i < _laneYList.Count; i++)
            {
                minY = Mathf.Min(minY, _laneYList[i]);
            }
            return _laneYList.Count > 0 ? minY : 0f;
        }
    }

    public CharBase UserCamp { get { return _userCamp; } }
    public CharBase EnemyCamp { get { return _enemyCamp; } }
    public StageInfo CurrStageInfo { get { return _stageInfo; } }
    #endregion

    /// <summary>
    /// Characters a confusion has moved to the other team.
    /// </summary>
    public List<CharBase> confusedCharList = new List<CharBase>();

    /// <summary>
    /// The battle stats of the player's heroes in this stage, one entry per hero (objectId).
    /// </summary>
    public List<BattleStasInfo> battleStasInfoList = new List<BattleStasInfo>();

    private List<CharBase> _unitList = new List<CharBase>();
    private List<CharBase> _enemyList = new List<CharBase>();
    private CharBase _userCamp;
    private CharBase _enemyCamp;

    private StageInfo _stageInfo;
    private List<float> _laneYList = new List<float>();
    private float _stageLeftX = 0f;
    private float _userCampX = 0f;
    private float _enemyCampX = 0f;

    private List<CharInfo> _deckInfoList = new List<CharInfo>();

    private int _stageUniqueNum = 0;
    private int _enemyObjectNum = 0;
    private bool _isUserCampDestroyed = false;
    private bool _isStageResult = false;

    private List<Transform> _iceEffList = new List<Transform>();
    private SkillUtils _su;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private SkillUtils GetSkillUtils()
    {
        if (_su == null)
        {
            _su = Singleton<SkillUtils>.Instance;
        }
        return _su;
    }

    #region Load Stage
    /// <summary>
    /// Starts the stage GameData.userInfo.CurrStage; the caller has set isReady and IsBattleDone.
    /// Whatever is left of a previous stage is cleared first, so a retry or the next stage starts
    /// clean.
    /// </summary>
    public void LoadStage()
    {
        Timing.KillCoroutines(str_StageTag);
        Timing.KillCoroutines(str_UserSkillTag);

        ClearBattleField();

        _isUserCampDestroyed = false;
        _isStageResult = false;
        _isInFreeze = false;
        _isInHeal = false;
        _isInInvincible = false;
        _isInFear = false;
        _battleTextLayer = _defaultBattleTextLayer;
        _stageUniqueNum = 0;
        _enemyObjectNum = 0;
        battleStasInfoList.Clear();

        _battleType = BattleType.Stage;
        _stageInfo = StageTable.instance.GetStageInfo(GameData.instance.userInfo.CurrStage);

        Timing.RunCoroutine(_LoadStage(), str_StageTag);
    }

    /// <summary>
    /// Empties the field: effects back to their pools, both teams, every character, HP bar and
    /// bullet back to the "Char" pool, the boss display hidden.
    /// </summary>
    private void ClearBattleField()
    {
        GetSkillUtils().ClearSkillEff();

        for (int i = 0; i < _iceEffList.Count; i++)
        {
            DespawnEffTr(_iceEffList[i]);
        }
        _iceEffList.Clear();

        RemoveAllCharFromTeam();
        _userCamp = null;
        _enemyCamp = null;

        PoolManager.Pools[PoolName.Char.ToString()].DespawnAll();

        if (StageBossAppear.instance != null)
        {
            StageBossAppear.instance.DestroyMe();
        }
    }

    private IEnumerator<float> _LoadStage()
    {
        while (Pool_Char.instance == null || Pool_Eff.instance == null || !Pool_Eff.instance.isReady)
        {
            yield return Timing.WaitForOneFrame;
        }

        GameMaster.instance.buffUtils.ResetStageReward();

        UpdateLaneY();

        float stageLength = (float)_stageInfo.StageLength;
        _stageLeftX = BattleBg.instance != null ? BattleBg.instance.bottomLeftTr.position.x : 0f;
        _userCampX = _stageLeftX + _campMarginX;
        _enemyCampX = _stageLeftX + stageLength - _campMarginX;

        CharInfo userCampInfo = CharTable.instance.GetCharInfo(DataKey.camp.ToString());
        CharInfo enemyCampInfo = CharTable.instance.GetCharInfo((string)_stageInfo.CampSpawnInfo.Camp_CharId);
        string bossCharId = _stageInfo.BossSpawnInfo.Boss_CharId;
        bool hasBoss = !string.IsNullOrEmpty(bossCharId) && !bossCharId.Equals(str_None);

        PrepareDeck();

        // Every prefab of the stage into the "Char" pool: camps, boss, enemies, the deck's heroes.
        Pool_Char.instance.PrepareBattle(null);
        yield return Timing.WaitUntilDone(Pool_Char.instance._PrepareBattleCharAllPrefab(userCampInfo, 1));
        yield return Timing.WaitUntilDone(Pool_Char.instance._PrepareBattleCharAllPrefab(enemyCampInfo, 1));
        if (hasBoss)
        {
            yield return Timing.WaitUntilDone(Pool_Char.instance._PrepareBattleCharAllPrefab(CharTable.instance.GetCharInfo(bossCharId), 1));
        }
        for (int i = 0; i < _stageInfo.EnemySpawnInfoList.Count; i++)
        {
            EnemySpawnInfo spawnInfo = _stageInfo.EnemySpawnInfoList[i];
            yield return Timing.WaitUntilDone(Pool_Char.instance._PrepareBattleCharAllPrefab(CharTable.instance.GetCharInfo((string)spawnInfo.E_CharId), Mathf.Min((int)spawnInfo.E_Count, _preloadUnitCount)));
        }
        for (int i = 0; i < _deckInfoList.Count; i++)
        {
            yield return Timing.WaitUntilDone(Pool_Char.instance._PrepareBattleCharAllPrefab(_deckInfoList[i], _preloadUnitCount));
        }

        if (BattleBg.instance != null)
        {
            Timing.RunCoroutine(BattleBg.instance._StartUpdateBattleBg(stageLength));
        }

        BattleCamera.instance.InitBattleCamera(_stageLeftX, _stageLeftX + stageLength, _userCampX);

        if (MiniMapManager.instance != null)
        {
            MiniMapManager.instance.InitMiniMap(_stageLeftX, stageLength, BattleCamera.instance.GetHalfViewWidth() * 2f);
        }

        // The camps
        float campY = GetMiddleLaneY();
        GD_Char userCampGDChar = new GD_Char();
        userCampGDChar.objectId = DataKey.camp.ToString();
        userCampGDChar.CharId = DataKey.camp.ToString();
        userCampGDChar.Level = 1;
        _userCamp = SpawnChar(true, userCampGDChar, userCampInfo, new Vector3(_userCampX, campY, 0f), false, 0d, 0d, 1f, GameData.instance.userInfo.UserId);

        GD_Char enemyCampGDChar = MakeEnemyGDChar(enemyCampInfo.CharId, (int)_stageInfo.CampSpawnInfo.Camp_Lv);
        _enemyCamp = SpawnChar(false, enemyCampGDChar, enemyCampInfo, new Vector3(_enemyCampX, campY, 0f), false, (int)_stageInfo.Camp_HpAddBuff, (int)_stageInfo.Camp_AtkAddBuff, 1f, str_None);

        // The boss guards the enemy camp from the start: the camp takes no damage while it lives.
        if (hasBoss)
        {
            SpawnBoss(bossCharId);
        }

        StageStartEffect stageStartEffect = FindObjectOfType<StageStartEffect>();
        if (stageStartEffect != null)
        {
            stageStartEffect.SetStageStartEffect(string.Format("{0}-{1}", (int)_stageInfo.Chapter, (int)_stageInfo.ChapterStageNum));
        }

        if (BattleSceneWarp.instance != null)
        {
            BattleSceneWarp.instance.Stop();
        }

        if (CampAtkManager.instance != null)
        {
            CampAtkManager.instance.Init();
        }

        Timing.RunCoroutine(_StageLoop(), str_StageTag);
    }

    /// <summary>
    /// The lanes are the StageCastle's; without one, three lanes one unit apart from y 0.
    /// </summary>
    private void UpdateLaneY()
    {
        _laneYList.Clear();

        StageCastle stageCastle = FindObjectOfType<StageCastle>();
        if (stageCastle != null && stageCastle.laneTrArray != null)
        {
            for (int i = 0; i < stageCastle.laneTrArray.Length; i++)
            {
                if (stageCastle.laneTrArray[i] != null)
                {
                    _laneYList.Add(stageCastle.laneTrArray[i].position.y);
                }
            }
        }

        if (_laneYList.Count == 0)
        {
            _laneYList.AddRange(_defaultLaneYArray);
        }
    }

    private float GetRandomLaneY()
    {
        return _laneYList[UnityEngine.Random.Range(0, _laneYList.Count)];
    }

    private float GetMiddleLaneY()
    {
        float minY = float.MaxValue;
        float maxY = float.MinValue;
        for (int i = 0; i < _laneYList.Count; i++)
        {
            minY = Mathf.Min(minY, _laneYList[i]);
            maxY = Mathf.Max(maxY, _laneYList[i]);
        }
        return (minY + maxY) * 0.5f;
    }

    /// <summary>
    /// The current team's heroes in deck order, for their prefabs to be made ready.
    /// </summary>
    private void PrepareDeck()
    {
        _deckInfoList.Clear();

        List<string> team = GameData.instance.GetCurrentTeamExceptNone();
        for (int i = 0; i < team.Count; i++)
        {
            GD_Char gd_char = GameData.instance.GetGDCharFromObjectId(team[i]);
            if (gd_char.objectId == null)
            {
                continue;
            }

            CharInfo charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);
            _deckInfoList.Add(charInfo);
        }
    }

    private GD_Char MakeEnemyGDChar(string charId, int level)
    {
        GD_Char gd_char = new GD_Char();
        _enemyObjectNum++;
        gd_char.objectId = string.Format("Enemy_{0}_{1}", charId, _enemyObjectNum);
        gd_char.CharId = charId;
        gd_char.Level = level;
        gd_char.IsEvolve = charId.StartsWith(MyStrings.EvolvePrefix);
        return gd_char;
    }
    #endregion

    #region Stage Loop
    /// <summary>
    /// The stage clock runs with the battle speed (and stops while paused): each enemy row of the
    /// stage spawns E_Count times, at E_Start and every E_Interval after (the puzzle summons the
    /// player's heroes).
    /// Ends when a camp falls.
    /// </summary>
    private IEnumerator<float> _StageLoop()
    {
        float stageTime = 0f;
        List<EnemySpawnInfo> spawnInfoList = _stageInfo.EnemySpawnInfoList;
        int[] spawnedCount = new int[spawnInfoList.Count];

        while (!_isBattleDone)
        {
            for (int i = 0; i < spawnInfoList.Count; i++)
            {
                EnemySpawnInfo spawnInfo = spawnInfoList[i];
                if (spawnedCount[i] < (int)spawnInfo.E_Count
                    && stageTime >= (float)spawnInfo.E_Start + (float)spawnInfo.E_Interval * spawnedCount[i])
                {
                    spawnedCount[i]++;
                    SpawnEnemy(spawnInfo);
                }
            }

            yield return Timing.WaitForOneFrame;
            stageTime += Time.deltaTime * _battleSpeed;
        }
    }

    private CharBase SpawnEnemy(EnemySpawnInfo spawnInfo)
    {
        string charId = spawnInfo.E_CharId;
        CharInfo charInfo = CharTable.instance.GetCharInfo(charId);
        GD_Char gd_char = MakeEnemyGDChar(charId, (int)spawnInfo.E_Lv);
        Vector3 pos = new Vector3(_enemyCampX - _spawnOffsetX, GetRandomLaneY(), 0f);

        CharBase charBase = SpawnChar(false, gd_char, charInfo, pos, false, (int)_stageInfo.E_HpAddBuff, (int)_stageInfo.E_AtkAddBuff, 1f, str_None);
        charBase.DoCharMakeShieldToMe(spawnInfo.E_Shield);
        return charBase;
    }

    /// <summary>
    /// The boss stands in front of the enemy camp and waits until hit or until Boss_Move seconds
    /// have passed; its HP shows in StageBossAppear.
    /// </summary>
    private CharBase SpawnBoss(string bossCharId)
    {
        BossSpawnInfo bossSpawnInfo = _stageInfo.BossSpawnInfo;
        CharInfo charInfo = CharTable.instance.GetCharInfo(bossCharId);
        GD_Char gd_char = MakeEnemyGDChar(bossCharId, (int)bossSpawnInfo.Boss_Lv);
        float scale = (float)bossSpawnInfo.Boss_Scale > 0f ? (float)bossSpawnInfo.Boss_Scale : 1f;
        Vector3 pos = new Vector3(_enemyCampX - _bossOffsetX, GetMiddleLaneY(), 0f);

        StageBossAppear.instance.ShowStageBossAppear(charInfo);

        CharBase charBase = SpawnChar(false, gd_char, charInfo, pos, false, (int)_stageInfo.Boss_HpAddBuff, (int)_stageInfo.Boss_AtkAddBuff, scale, str_None);
        charBase.SetBossInfo((float)bossSpawnInfo.Boss_Move, bossSpawnInfo.BossCharShield);
        charBase.SetBossMoveTime((float)bossSpawnInfo.Boss_Move);
        charBase.DoCharMakeShieldToMe(bossSpawnInfo.BossCharShield, true);
        return charBase;
    }
    #endregion

    #region Team
    private List<CharBase> GetMyTeam(bool isUnit)
    {
        return isUnit ? _unitList : _enemyList;
    }

    private List<CharBase> GetEnemyTeam(bool isUnit)
    {
        return isUnit ? _enemyList : _unitList;
    }

    public List<CharBase> GetUnitFriend()
    {
        return _unitList;
    }

    public List<CharBase> GetUnitEnemy()
    {
        return _enemyList;
    }

    public void AddCharToTeam(bool isUnit, CharBase charBase)
    {
        List<CharBase> team = GetMyTeam(isUnit);
        if (!team.Contains(charBase))
        {
            team.Add(charBase);
        }
    }

    /// <summary>
    /// A camp leaving its team dead ends the fighting: nothing spawns any more and every character
    /// stops. The result follows when the camp's die animation completes.
    /// </summary>
    public void RemoveCharFromTeam(bool isUnit, CharBase charBase, bool isConfusion)
    {
        bool isRemoved = GetMyTeam(isUnit).Remove(charBase);

        if (isRemoved && !isConfusion && charBase.IsCamp && charBase.IsDie() && !_isBattleDone)
        {
            _isUserCampDestroyed = isUnit;
            _isBattleDone = true;
            Timing.KillCoroutines(str_StageTag);
        }
    }

    public void RemoveAllCharFromTeam()
    {
        _unitList.Clear();
        _enemyList.Clear();
        confusedCharList.Clear();
    }

    public CharBase GetMyCamp(bool isUnit)
    {
        return GetMyTeam(isUnit).Find(x => x.IsCamp && !x.IsDie());
    }

    public CharBase GetEnemyCamp(bool isUnit)
    {
        return GetEnemyTeam(isUnit).Find(x => x.IsCamp && !x.IsDie());
    }

    /// <summary>
    /// The player's hero furthest ahead, else the player's camp: what the battle camera follows.
    /// </summary>
    public CharBase GetLeadingUnit()
    {
        CharBase leading = null;
        for (int i = 0; i < _unitList.Count; i++)
        {
            CharBase charBase = _unitList[i];
            if (charBase.IsCamp || !IsTargetable(charBase))
            {
                continue;
            }

            if (leading == null || charBase._tr.position.x > leading._tr.position.x)
            {
                leading = charBase;
            }
        }

        if (leading == null)
        {
            leading = GetMyCamp(true);
        }
        return leading;
    }
    #endregion

    #region Query
    private bool IsTargetable(CharBase charBase)
    {
        return charBase != null && charBase.isActiveAndEnabled && !charBase.IsDie() && !charBase.IsStealth;
    }

    private float GetDistX(CharBase charBase, Vector3 pos)
    {
        return Mathf.Abs(charBase._tr.position.x - pos.x);
    }

    /// <summary>
    /// The nearest (along x) living, visible character of the other side of isUnit within range of
    /// pos; called with !isUnit it searches the caller's own side.
    /// </summary>
    public CharBase GetNearestEnemyChar(bool isUnit, Vector3 pos, float range, bool isIncludeCamp = true)
    {
        CharBase nearest = null;
        float nearestDist = float.MaxValue;

        List<CharBase> team = GetEnemyTeam(isUnit);
        for (int i = 0; i < team.Count; i++)
        {
            CharBase charBase = team[i];
            if (!IsTargetable(charBase) || (charBase.IsCamp && !isIncludeCamp))
            {
                continue;
            }

            float dist = GetDistX(charBase, pos);
            if (dist <= range && dist < nearestDist)
            {
                nearest = charBase;
                nearestDist = dist;
            }
        }

        return nearest;
    }

    /// <summary>
    /// Every living, visible character of the other side of isUnit within range of pos. With
    /// isDebuffIgnore (a debuff skill), those under a magic shield are left out and show immunity.
    /// </summary>
    public List<CharBase> GetRangeEnemyCharList(bool isUnit, Vector3 pos, float range, bool isIncludeCamp = true, bool isDebuffIgnore = false)
    {
        List<CharBase> rangeList = new List<CharBase>();

        List<CharBase> team = GetEnemyTeam(isUnit);
        for (int i = 0; i < team.Count; i++)
        {
            CharBase charBase = team[i];
            if (!IsTargetable(charBase) || (charBase.IsCamp && !isIncludeCamp))
            {
                continue;
            }

            if (GetDistX(charBase, pos) > range)
            {
                continue;
            }

            if (isDebuffIgnore && GetSkillUtils().IsUsingMagShieldSkill(charBase._skillApplyInfoList))
            {
                SpawnFontEffect(DataKey.immunity_ef.ToString(), charBase.GetBuffPos());
                continue;
            }

            rangeList.Add(charBase);
        }

        return rangeList;
    }

    /// <summary>
    /// target, when it is a living character of the other side of isUnit within range of pos.
    /// </summary>
    public CharBase GetSpecificEnemyInRange(bool isUnit, CharBase target, Vector3 pos, float range)
    {
        if (IsTargetable(target) && GetEnemyTeam(isUnit).Contains(target) && GetDistX(target, pos) <= range)
        {
            return target;
        }
        return null;
    }

    public bool IsEnemyCharBaseInDamageRange(Vector3 atkPos, CharBase target, float range)
    {
        return IsTargetable(target) && GetDistX(target, atkPos) <= range;
    }

    public bool IsEnemyCampInAtkRange(bool isUnit, Vector3 pos, float range)
    {
        CharBase enemyCamp = GetEnemyCamp(isUnit);
        return enemyCamp != null && GetDistX(enemyCamp, pos) <= range;
    }

    /// <summary>
    /// Whether a taunter still lives on the other side of isUnit: a living character whose skill
    /// holds Aggro.
    /// </summary>
    public bool IsAliveAggroChar(bool isUnit, CharBase charBase)
    {
        List<CharBase> team = GetEnemyTeam(isUnit);
        for (int i = 0; i < team.Count; i++)
        {
            CharBase enemy = team[i];
            if (enemy == null || enemy.IsDie() || enemy._currSkillInfo.SkillItemList == null)
            {
                continue;
            }

            if (enemy._currSkillInfo.SkillItemList.Exists(x => x.SkillType == SkillType.Aggro))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Whether a boss of isUnit's own side still lives.
    /// </summary>
    public bool IsExistBossChar(bool isUnit)
    {
        return GetMyTeam(isUnit).Exists(x => x._charInfo.IsBoss && !x.IsCamp && !x.IsDie());
    }

    /// <summary>
    /// Detect: the other side's stealthed characters show again.
    /// </summary>
    public void CancelStealth(bool isUnit)
    {
        List<CharBase> team = GetEnemyTeam(isUnit);
        for (int i = 0; i < team.Count; i++)
        {
            team[i].OnCancelStealth();
        }
    }
    #endregion

    #region Spawn
    /// <summary>
    /// A character from the "Char" pool (its prefab is named after its anim id), scaled and set up
    /// through CharBase.Init with these arguments.
    /// </summary>
    public CharBase SpawnChar(bool isUnit, GD_Char gd_char, CharInfo charInfo, Vector3 pos, bool isClone, double enemyHpAddBuff, double enemyAtkAddBuff, float newScale, string userId)
    {
        string animCharId = MyStrings.GetAnimCharId(charInfo.CharId);
        Transform tr = PoolManager.Pools[PoolName.Char.ToString()].Spawn(animCharId, pos, Quaternion.identity);
        tr.localScale = new Vector3(newScale, newScale, newScale);

        CharBase charBase = tr.GetComponent<CharBase>();
        _stageUniqueNum++;
        charBase.stageUniqueNum = _stageUniqueNum;
        charBase.Init(isUnit, charInfo, gd_char, isClone, enemyHpAddBuff, enemyAtkAddBuff, newScale, userId);
        return charBase;
    }

    /// <summary>
    /// A bullet from the "Char" pool: "{animId}_bullet", or "{animId}_skillbullet" for a skill
    /// (camps have only their bullet, Pool_Char loads no skill bullet for them).
    /// </summary>
    public BulletBase SpawnBullet(CharBase sender, CharBase target, Vector3 pos, bool isSkill, BulletAnimOpt bulletAnimOpt, float newScale)
    {
        string bulletName = isSkill && !sender.IsCamp ? MyStrings.GetSkillBulletName(sender.AnimCharId) : MyStrings.GetBulletName(sender.AnimCharId);
        Transform tr = PoolManager.Pools[PoolName.Char.ToString()].Spawn(bulletName, pos, Quaternion.identity);
        tr.localScale = new Vector3(newScale, newScale, newScale);

        BulletBase bulletBase = tr.GetComponent<BulletBase>();
        bulletBase.Init(sender, target, isSkill, bulletAnimOpt);
        return bulletBase;
    }

    /// <summary>
    /// A skill effect from the "Eff" pool, under parent (kept at its own scale there) or loose at
    /// the character's scale.
    /// </summary>
    public Transform SpawnSkillTypeEff(Vector3 pos, Transform parent, float scale, CharSize charSize, string effName, int sortingOrder, bool isAutoDestroy)
    {
        Transform tr = PoolManager.Pools[str_Eff].Spawn(effName, pos, Quaternion.identity);
        if (parent != null)
        {
            tr.SetParent(parent);
            tr.position = pos;
            tr.localScale = Vector3.one;
        }
        else
        {
            float absScale = Mathf.Abs(scale);
            tr.localScale = new Vector3(absScale, absScale, absScale);
        }

        SkillEffBase skillEffBase = tr.GetComponent<SkillEffBase>();
        if (skillEffBase != null)
        {
            skillEffBase.Init(charSize, isAutoDestroy);
        }
        SpineUtils.SetSpineLayer(tr, LayerMask.NameToLayer("Default"), sortingOrder);
        return tr;
    }

    public void DespawnSkillTypeEff(Transform tr)
    {
        DespawnEffTr(tr);
    }

    /// <summary>
    /// The ice block of the freeze spell, on a frozen enemy until it thaws.
    /// </summary>
    public Transform SpawnIceHardEfItem(Vector3 pos, Transform parent, float scale, CharSize charSize, int sortingOrder)
    {
        Transform tr = SpawnSkillTypeEff(pos, parent, scale, charSize, str_ice_hard_ef, sortingOrder, false);
        _iceEffList.Add(tr);
        return tr;
    }

    public void DespawnIceHardEfItem(Transform tr)
    {
        _iceEffList.Remove(tr);
        DespawnEffTr(tr);
    }

    private void DespawnEffTr(Transform tr)
    {
        if (tr == null || !tr.gameObject.activeSelf)
        {
            return;
        }

        SkillEffBase skillEffBase = tr.GetComponent<SkillEffBase>();
        if (skillEffBase != null)
        {
            skillEffBase.DestroyMe();
        }
        else
        {
            PoolManager.Pools[str_Eff].Despawn(tr, Pool_Eff.instance.transform);
        }
    }

    /// <summary>
    /// A hit spark from the "Eff" pool: hit_boom_ef, hit_fire_ef, hit_thunder_ef, hit_water_ef, and
    /// hit_short_ef for a plain hit.
    /// </summary>
    public void SpawnHitEffect(HitEffType hitEffType, CharSize charSize, Vector3 pos)
    {
        string effName = hitEffType == HitEffType.None ? "hit_short_ef" : string.Format("hit_{0}_ef", hitEffType.ToString().ToLower());
        SpawnHitEff(effName, charSize, pos);
    }

    public void SpawnExplosion_ef(Vector3 pos)
    {
        SpawnHitEff(str_explosion_ef, CharSize.Mid, pos);
    }

    private void SpawnHitEff(string effName, CharSize charSize, Vector3 pos)
    {
        Transform tr = PoolManager.Pools[str_Eff].Spawn(effName, pos, Quaternion.identity);
        HitEffBase hitEffBase = tr.GetComponent<HitEffBase>();
        if (hitEffBase != null)
        {
            SpineUtils.SetSpineLayer(tr, LayerMask.NameToLayer("Default"), BattleUtils._defaultEffSpineLayer);
            hitEffBase.Init(charSize, false);
        }
    }

    /// <summary>
    /// A word over a character (evade_ef, critical_ef, immunity_ef) from the "Eff" pool.
    /// </summary>
    public void SpawnFontEffect(string effName, Vector3 pos)
    {
        Transform tr = PoolManager.Pools[str_Eff].Spawn(effName, pos, Quaternion.identity);
        FontEffBase fontEffBase = tr.GetComponent<FontEffBase>();
        if (fontEffBase != null)
        {
            fontEffBase.Init(false);
        }
    }

    /// <summary>
    /// The number a hit takes off, rising from pos ("DamageText" of the "Battle" pool); a critical
    /// one is larger.
    /// </summary>
    public void SpawnDamageText(bool isUnit, bool isCritical, Vector3 pos, double value)
    {
        Transform tr = PoolManager.Pools[str_Battle].Spawn(str_DamageText, pos, Quaternion.identity);
        float scale = isCritical ? 1.3f : 1f;
        tr.localScale = new Vector3(scale, scale, 1f);
        tr.GetComponent<DamageText>().ShowText(value);
    }

    public void SpawnHealText(bool isUnit, Vector3 pos, double value)
    {
        if (value <= 0d)
        {
            return;
        }

        Transform tr = PoolManager.Pools[str_Battle].Spawn(str_DamageText, pos, Quaternion.identity);
        tr.localScale = Vector3.one;
        tr.GetComponent<DamageText>().ShowText(value);
    }
    #endregion

    #region Result
    /// <summary>
    /// The enemy camp has fallen (its die animation done): the puzzle stops and the clear screen
    /// (StageClearInfo) takes over the rewards, saving and analytics.
    /// </summary>
    public void OnStageClear()
    {
        if (_isStageResult)
        {
            return;
        }
        _isStageResult = true;

        EndBattle();

        PuzzleManager.instance.ShowStageClear();
    }

    /// <summary>
    /// Ends the stage. After the player's camp has fallen the puzzle stops and the fail screen
    /// shows (the beginner's one while no stage has been cleared yet); called from the pause menu
    /// (going back to the lobby, retrying) it only stops the battle.
    /// </summary>
    public void OnStageFail()
    {
        bool isLost = _isUserCampDestroyed && !_isStageResult;

        EndBattle();

        if (!isLost)
        {
            return;
        }
        _isStageResult = true;

        PuzzleManager.instance.ShowStageFail();
    }

    private void EndBattle()
    {
        _isBattleDone = true;
        Timing.KillCoroutines(str_StageTag);
        Timing.KillCoroutines(str_UserSkillTag);

        _isInFreeze = false;
        _isInHeal = false;
        _isInInvincible = false;
        _isInFear = false;

        if (StageBossAppear.instance != null)
        {
            StageBossAppear.instance.DestroyMe();
        }
    }

    /// <summary>
    /// Adds a hero's stats of one life to its entry for the stage.
    /// </summary>
    public void UpdateBattleStas(BattleType battleType, BattleStasInfo battleStasInfo)
    {
        int index = battleStasInfoList.FindIndex(x => x.objectId == battleStasInfo.objectId);
        if (index == -1)
        {
            battleStasInfoList.Add(battleStasInfo);
            return;
        }

        BattleStasInfo info = battleStasInfoList[index];
        info.deal += battleStasInfo.deal;
        info.heal += battleStasInfo.heal;
        info.damage += battleStasInfo.damage;
        info.unitKill += battleStasInfo.unitKill;
        info.campKill += battleStasInfo.campKill;
        info.dieCount += battleStasInfo.dieCount;
        info.skillCount += battleStasInfo.skillCount;
        info.criticalCount += battleStasInfo.criticalCount;
        info.evadeCount += battleStasInfo.evadeCount;
        info.moveDist += battleStasInfo.moveDist;
        battleStasInfoList[index] = info;
    }
    #endregion

    #region Battle Speed
    /// <summary>
    /// Everything on the field moves and animates at the new speed.
    /// </summary>
    public void ChangeBattleSpeed(float newSpeed)
    {
        _battleSpeed = newSpeed > 0f ? newSpeed : 1f;

        for (int i = 0; i < _unitList.Count; i++)
        {
            _unitList[i].UpdateBattleSpeed(_battleSpeed);
        }
        for (int i = 0; i < _enemyList.Count; i++)
        {
            _enemyList[i].UpdateBattleSpeed(_battleSpeed);
        }

        BulletBase[] bulletArray = FindObjectsOfType<BulletBase>();
        for (int i = 0; i < bulletArray.Length; i++)
        {
            bulletArray[i].UpdateBattleSpeed(_battleSpeed);
        }

        ItemBase[] itemArray = FindObjectsOfType<ItemBase>();
        for (int i = 0; i < itemArray.Length; i++)
        {
            itemArray[i].UpdateBattleSpeed(_battleSpeed);
        }
    }

    /// <summary>
    /// A duration shortened by the battle speed, at most halved.
    /// </summary>
    public float GetTimeWithBattleSpeedLimit2x(float time)
    {
        return time / Mathf.Clamp(_battleSpeed, 1f, 2f);
    }
    #endregion

    #region User Skill
    /// <summary>
    /// The player's spell. Meteor, heal, invincible and fear play their effect (ItemBase, "Eff"
    /// pool) whose animation events call HitMeteoSkill, HealSkill, InvincibleSkill or FearSkill;
    /// freeze acts at once. Without the effect's ItemBase the spell acts at once too.
    /// </summary>
    public void _StartUserSkillItem(UserSkillType skillType)
    {
        if (_isBattleDone)
        {
            return;
        }

        if (skillType == UserSkillType.Meteo)
        {
            Vector3 pos = new Vector3(BattleCamera.instance.CameraTr.position.x, MinBottomLanePosY, 0f);
            if (!SpawnUserSkillItem(skillType, str_meteo_ef, pos, null))
            {
                HitMeteoSkill(pos);
            }
        }
        else if (skillType == UserSkillType.Freeze)
        {
            Timing.RunCoroutine(_StartFreezeSkill(), str_UserSkillTag);
        }
        else if (skillType == UserSkillType.Heal)
        {
            _isInHeal = true;
            if (!SpawnUserSkillItem(skillType, str_healing_ef, Vector3.zero, GetUserSkillEffPivotTr()))
            {
                HealSkill();
            }
        }
        else if (skillType == UserSkillType.Invincible)
        {
            _isInInvincible = true;
            if (!SpawnUserSkillItem(skillType, str_invincible_ef, Vector3.zero, GetUserSkillEffPivotTr()))
            {
                InvincibleSkill();
            }
        }
        else if (skillType == UserSkillType.Fear)
        {
            _isInFear = true;
            if (!SpawnUserSkillItem(skillType, str_fear_ef, Vector3.zero, GetUserSkillEffPivotTr()))
            {
                FearSkill();
            }
        }
    }

    private Transform GetUserSkillEffPivotTr()
    {
        return BattleUserSkill.instance != null ? BattleUserSkill.instance.userSkillEffPivotTr : null;
    }

    private bool SpawnUserSkillItem(UserSkillType skillType, string effName, Vector3 pos, Transform parent)
    {
        Transform tr = PoolManager.Pools[str_Eff].Spawn(effName, pos, Quaternion.identity);
        if (parent != null)
        {
            tr.SetParent(parent);
            tr.localPosition = Vector3.zero;
            tr.localScale = Vector3.one;
        }

        ItemBase itemBase = tr.GetComponent<ItemBase>();
        if (itemBase == null)
        {
            PoolManager.Pools[str_Eff].Despawn(tr, Pool_Eff.instance.transform);
            return false;
        }

        itemBase.Init(skillType);
        return true;
    }

    /// <summary>
    /// A meteor's impact hits every enemy (not the camp) in view around atkPos.
    /// </summary>
    public void HitMeteoSkill(Vector3 atkPos)
    {
        List<CharBase> targetList = GetRangeEnemyCharList(true, atkPos, BattleCamera.instance.GetHalfViewWidth(), false);
        for (int i = 0; i < targetList.Count; i++)
        {
            targetList[i].StartMeteo();
        }
    }

    public void HealSkill()
    {
        List<CharBase> targetList = new List<CharBase>(_unitList);
        for (int i = 0; i < targetList.Count; i++)
        {
            targetList[i].StartHeal();
        }
        _isInHeal = false;
    }

    public void InvincibleSkill()
    {
        List<CharBase> targetList = new List<CharBase>(_unitList);
        for (int i = 0; i < targetList.Count; i++)
        {
            targetList[i].StartInvincible();
        }

        float duration = (float)(double)LabBuffTable.instance.SpellBuffValue(UserLabBuffKey.spell_invincible_enhance.ToString(), BuffType.Invincible);
        Timing.RunCoroutine(_StartUserSkillTimer(UserSkillType.Invincible, duration), str_UserSkillTag);
    }

    public void FearSkill()
    {
        List<CharBase> targetList = new List<CharBase>(_enemyList);
        for (int i = 0; i < targetList.Count; i++)
        {
            targetList[i].StartFear();
        }

        float duration = (float)(double)LabBuffTable.instance.SpellBuffValue(UserLabBuffKey.spell_fear_enhance.ToString(), BuffType.Fear);
        Timing.RunCoroutine(_StartUserSkillTimer(UserSkillType.Fear, duration), str_UserSkillTag);
    }

    /// <summary>
    /// Every enemy freezes (and those arriving meanwhile, CharBase.Init) for the lab's freeze time,
    /// then thaws and walks on.
    /// </summary>
    private IEnumerator<float> _StartFreezeSkill()
    {
        _isInFreeze = true;

        List<CharBase> targetList = new List<CharBase>(_enemyList);
        for (int i = 0; i < targetList.Count; i++)
        {
            targetList[i].StartFreeze();
        }

        float duration = (float)(double)LabBuffTable.instance.SpellBuffValue(UserLabBuffKey.spell_freeze_enhance.ToString(), BuffType.Freeze);
        yield return Timing.WaitForSeconds(duration / _battleSpeed);

        _isInFreeze = false;

        targetList = new List<CharBase>(_enemyList);
        for (int i = 0; i < targetList.Count; i++)
        {
            if (!targetList[i].IsDie())
            {
                targetList[i].StopFreeze();
            }
        }
    }

    /// <summary>
    /// The spell counts as running for its duration (as the characters count it, at battle speed).
    /// </summary>
    private IEnumerator<float> _StartUserSkillTimer(UserSkillType skillType, float duration)
    {
        yield return Timing.WaitForSeconds(duration / _battleSpeed);

        if (skillType == UserSkillType.Invincible)
        {
            _isInInvincible = false;
        }
        else if (skillType == UserSkillType.Fear)
        {
            _isInFear = false;
        }
    }
    #endregion
}
