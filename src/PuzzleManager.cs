using System.Collections.Generic;
using System.Text;
using MEC;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The stage screen: the match-3 board whose points charge the battle (MP summons the deck's heroes
/// in turn, AP pays unit skills, gold goes to the player), the stage clock and auto play, pause,
/// capsules, and the ways out of a stage (results, menu, another try).
/// </summary>
public class PuzzleManager : MonoBehaviour
{
    public static PuzzleManager instance;

    public enum Direction
    {
        NONE,
        UP,
        DOWN,
        LEFT,
        RIGHT
    }

    // Swipe, written by PuzzleBlock: the touch that pressed a block, where it started, where it is
    // and the one direction it made.
    public int selectBlockTouchId;
    public Vector2 firstPressPos;
    public Vector2 secondPressPos;
    public Vector2 currentSwipe;
    public Direction direction = Direction.NONE;

    /// <summary>
    /// The board takes touches only while this is set: from the end of loading to the result.
    /// </summary>
    public bool isReady = false;

    // Scene
    public GameObject autoButton;
    public GameObject stagePauseObj;
    public GameObject stageClearInfoObj;
    public GameObject stageFailInfoObj;
    public GameObject stageFirstFailInfoObj;
    public StageStartEffect stageStartEffect;
    public Transform boardTr;
    public UIGrid deckGrid;
    public UISlider mpSlider;
    public UILabel mpLabel;
    public UILabel apLabel;
    public Transform pointGetEffPivotTr;

    // Board
    public int boardWidth = 5;
    public int boardHeight = 5;
    public float blockSize = 110f;

    /// <summary>
    /// Points a matched block pays, so a row of three pays 30.
    /// </summary>
    public int blockPoint = 10;

    /// <summary>
    /// Seconds without a move before a possible move is hinted.
    /// </summary>
    public float hintDelay = 5f;

    /// <summary>
    /// Seconds between two moves of the auto play.
    /// </summary>
    public float autoMoveInterval = 1f;

    private readonly PuzzlePointType[] _blockTypes = { PuzzlePointType.MP, PuzzlePointType.AP, PuzzlePointType.Gold };

    private PuzzleBlock[,] _blocks;
    private PuzzleBlock _selectBlock;
    private readonly List<PuzzleBlock> _hintBlockList = new List<PuzzleBlock>();
    private float _idleTime = 0f;

    private StageInfo _stageInfo;
    private int _stageStartGoldValue;
    private int _currMp;
    private int _summonIndex;
    private readonly List<CharMiniItem> _deckItemList = new List<CharMiniItem>();

    private readonly StringBuilder _sb = new StringBuilder();

    private string _charMiniItemName = "CharMiniItem";
    private string _pointGetEffName = "PointGetEff";
    private string _puzzleTrailEffName = "PuzzleTrailEff";

    public CoroutineHandle StageTimeCoroutine;
    public CoroutineHandle AutoBattleCoroutine;
    private CoroutineHandle _startStageCoroutine;

    private bool _isActive;
    public bool IsActive { get { return _isActive; } set { _isActive = value; } }

    private bool _isLoading;
    public bool IsLoading { get { return _isLoading; } set { _isLoading = value; } }

    private bool _isPause;
    public bool IsPause { get { return _isPause; } set { _isPause = value; } }

    private bool _isNoMoreMoves;
    public bool IsNoMoreMoves { get { return _isNoMoreMoves; } set { _isNoMoreMoves = value; } }

    private bool _isCameraSlowMotion;
    public bool IsCameraSlowMotion { get { return _isCameraSlowMotion; } set { _isCameraSlowMotion = value; } }

    private bool _isStopUpdateGameMoney;
    public bool IsStopUpdateGameMoney { get { return _isStopUpdateGameMoney; } set { _isStopUpdateGameMoney = value; } }

    private bool _isNewEnemyInfoPause;
    public bool IsNewEnemyInfoPause { get { return _isNewEnemyInfoPause; } set { _isNewEnemyInfoPause = value; } }

    private bool _isAutoBattle;
    public bool IsAutoBattle { get { return _isAutoBattle; } set { _isAutoBattle = value; } }

    /// <summary>
    /// Game speed: the battle runs at it and the cooldown gauges fill with it.
    /// </summary>
    private float _speed = 1f;
    public float Speed { get { return _speed; } set { _speed = value; } }

    public int GetStageStartGoldValue { get { return _stageStartGoldValue; } }

    /// <summary>
    /// Gold won in this stage so far: the gold held now minus the gold held at its start.
    /// </summary>
    public int RealGetStageGoldValue { get { return GameData.instance.userInfo.Gold - _stageStartGoldValue; } }

    /// <summary>
    /// The MP cap: the gauge at its first level, with the lab's MP buff.
    /// </summary>
    public int MaxMp { get { return PuzzleUtils.GetCurrentMaxMP(0); } }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// A possible move is hinted after hintDelay seconds without one.
    /// </summary>
    void Update()
    {
        if (!isReady || IsNoMoreMoves || IsPause || !IsActive)
        {
            return;
        }

        if (_hintBlockList.Count > 0)
        {
            return;
        }

        _idleTime += Time.deltaTime;
        if (_idleTime >= hintDelay)
        {
            ShowHint();
        }
    }

    #region Stage
    /// <summary>
    /// Starts the stage's puzzle side: a fresh board, the deck to summon from, empty gauges, the
    /// spells, cannon and user skills reset; the stage runs once the battle has its camps.
    /// </summary>
    public void InitPuzzle()
    {
        Timing.KillCoroutines(_startStageCoroutine);
        Timing.KillCoroutines(StageTimeCoroutine);
        Timing.KillCoroutines(AutoBattleCoroutine);

        IsLoading = true;
        isReady = false;
        IsPause = false;
        IsNoMoreMoves = false;
        IsCameraSlowMotion = false;
        IsStopUpdateGameMoney = false;
        IsNewEnemyInfoPause = false;
        direction = Direction.NONE;
        _selectBlock = null;
        _idleTime = 0f;

        _stageInfo = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.CurrStage);
        _stageStartGoldValue = GameData.instance.userInfo.Gold;
        _currMp = 0;
        _summonIndex = 0;
        GameData.instance.userInfo.HaveCapsuleCnt = new HaveCapsuleCnt();

        ResetStageStartEffect();
        stagePauseObj.SetActive(false);

        SameCharViewer.instance.ClearSameChar();
        ShowPuzzleContents();

        ShowDeck();
        MakeBoard();

        PuzzleTopMenuInfo.instance.LabelStageNum.text = GetStageNumText();
        UpdateCapsuleLabel();
        UpdateGameMoneyLabel();

        _startStageCoroutine = Timing.RunCoroutine(_StartStage());

        UseSkillManager.instance.InitUseSkill();
        CampAtkManager.instance.Init();
        BattleUserSkill.instance.UpdateUserSkill();
    }

    /// <summary>
    /// Waits for the battle to stand (the player's camp spawned), then lifts the loading screen,
    /// shows the stage banner and starts the clock and the auto play.
    /// </summary>
    IEnumerator<float> _StartStage()
    {
        while (BattleManager.instance.GetMyCamp(true) == null)
        {
            yield return Timing.WaitForOneFrame;
        }

        BattleSceneWarp.instance.Stop();

        stageStartEffect.gameObject.SetActive(true);
        stageStartEffect.SetStageStartEffect(GetStageNumText());

        IsLoading = false;
        isReady = true;

        StageTimeCoroutine = Timing.RunCoroutine(_StageTime());
        AutoBattleCoroutine = Timing.RunCoroutine(_AutoBattle());

        CheckSummonChar();

        yield return Timing.WaitForSeconds(2f);

        ResetStageStartEffect();
    }

    /// <summary>
    /// The stage clock: keeps the money labels current, once a second, until the battle's end
    /// stops it.
    /// </summary>
    IEnumerator<float> _StageTime()
    {
        while (true)
        {
            yield return Timing.WaitForSeconds(1f);

            if (!IsStopUpdateGameMoney)
            {
                UpdateGameMoneyLabel();
            }
        }
    }

    /// <summary>
    /// While auto play is on, makes one possible move every autoMoveInterval seconds.
    /// </summary>
    IEnumerator<float> _AutoBattle()
    {
        while (true)
        {
            yield return Timing.WaitForSeconds(autoMoveInterval);

            if (!IsAutoBattle || !isReady || IsNoMoreMoves || IsPause || BattleManager.instance.IsBattleDone)
            {
                continue;
            }

            int x, y;
            Direction dir;
            if (FindPossibleMove(out x, out y, out dir))
            {
                MoveBlock(_blocks[x, y], dir);
            }
        }
    }

    public void OnAutoButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        IsAutoBattle = !IsAutoBattle;
    }

    public void OnPauseButtonClick()
    {
        if (IsLoading || IsPause || BattleManager.instance.IsBattleDone)
        {
            return;
        }

        StagePause();
    }

    /// <summary>
    /// Stops the game clock and opens the pause panel.
    /// </summary>
    public void StagePause()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        IsPause = true;
        Time.timeScale = 0;

        stagePauseObj.SetActive(true);
        stagePauseObj.GetComponent<StagePause>().InitStagePause();
    }

    public void ReleaseStagePause()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        IsPause = false;
        Time.timeScale = 1;

        stagePauseObj.SetActive(false);
    }

    public void ResetStageStartEffect()
    {
        stageStartEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the board, or the unit skill buttons in its place.
    /// </summary>
    public void OnChangeContentsButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        if (IsActive)
        {
            IsActive = false;
            HideHint();
            PuzzleContents.instance.AppearState = PuzzleContents.AppearStateEnum.HIDE;
            PuzzleContents.instance.ArrowDirection();
            SameCharViewer.instance.ShowSameCharViewer();
        }
        else
        {
            ShowPuzzleContents();
        }
    }

    void ShowPuzzleContents()
    {
        IsActive = true;
        PuzzleContents.instance.AppearState = PuzzleContents.AppearStateEnum.APPEAR;
        PuzzleContents.instance.ArrowDirection();
        SameCharViewer.instance.HideSameCharViewer();
    }

    string GetStageNumText()
    {
        string text = _sb.AppendFormat("{0}-{1}", _stageInfo.Chapter, _stageInfo.ChapterStageNum).ToString();
        _sb.Length = 0;
        return text;
    }

    /// <summary>
    /// Called by a character on its death: a fallen hero loses its skill button.
    /// </summary>
    public void DieUnitInfo(bool isUnit, CharBase charBase)
    {
        if (isUnit && !charBase.IsCamp)
        {
            SameCharViewer.instance.RemoveSameChar(charBase);
        }
    }

    /// <summary>
    /// The battle is won: the board stops and the clear screen pays the stage.
    /// </summary>
    public void ShowStageClear()
    {
        StopStage();

        stageClearInfoObj.SetActive(true);
        stageClearInfoObj.GetComponent<StageClearInfo>().InitStageClearInfo();
    }

    /// <summary>
    /// The battle is lost: a player who has cleared no stage yet gets the first-fail screen.
    /// </summary>
    public void ShowStageFail()
    {
        StopStage();

        if (GameData.instance.userInfo.ClearStageInfoList.Count == 0)
        {
            stageFirstFailInfoObj.SetActive(true);
            stageFirstFailInfoObj.GetComponent<StageFirstFailInfo>().InitStageFirstFailInfo();
        }
        else
        {
            stageFailInfoObj.SetActive(true);
            stageFailInfoObj.GetComponent<StageFailInfo>().InitStageFailInfo();
        }
    }

    void StopStage()
    {
        Timing.KillCoroutines(_startStageCoroutine);
        Timing.KillCoroutines(StageTimeCoroutine);
        Timing.KillCoroutines(AutoBattleCoroutine);

        isReady = false;
        HideHint();
        UpdateGameMoneyLabel();
    }

    /// <summary>
    /// Leaves the stage for the lobby, as the pause panel's way out does once the battle is over.
    /// </summary>
    public void GoMenuFromStage()
    {
        BattleSceneWarp.instance.Init();

        Timing.KillCoroutines(_startStageCoroutine);
        Timing.KillCoroutines(StageTimeCoroutine);
        Timing.KillCoroutines(AutoBattleCoroutine);

        Time.timeScale = 1;

        BattleManager.instance.RemoveAllCharFromTeam();

        PoolManager.Pools["Char"].DespawnAll();
        Singleton<SkillUtils>.Instance.ClearSkillEff();

        ClearPuzzle();

        MenuManager.instance.bgMenuSprite.enabled = true;
        MenuManager.instance.ShowMenuManager(gameObject);

        LobbyCharManager.instance.ReSpawnLobbyChars();
        AdCashManager.instance.Init();

        IsPause = false;

        BattleManager.instance.ChangeBattleSpeed(Speed);

        ResetStageStartEffect();

        Timing.RunCoroutine(SoundManager.instance._DelayedPlayBgm(BgmType.Lobby, 0.3f));
    }

    /// <summary>
    /// Plays the current stage again from a result screen, as the pause panel's retry does.
    /// </summary>
    public void RestartStage()
    {
        Time.timeScale = 1;

        BattleSceneWarp.instance.Init();

        Timing.KillCoroutines(StageTimeCoroutine);
        Timing.KillCoroutines(AutoBattleCoroutine);

        CampAtkManager.instance.IsCoolTime = false;

        MyUtils.WaitOneFrame(() =>
        {
            BattleManager.instance.RemoveAllCharFromTeam();
            PoolManager.Pools["Char"].DespawnAll();
            Singleton<SkillUtils>.Instance.ClearSkillEff();

            BuffCacheManager.instance.StatUtils_Clear_GetTotalStat();

            BattleManager.instance.isReady = true;
            BattleManager.instance.IsBattleDone = false;
            BattleManager.instance.LoadStage();

            IsActive = true;
            InitPuzzle();

            BattleManager.instance.ChangeBattleSpeed(Speed);

            Timing.RunCoroutine(SoundManager.instance._DelayedPlayBgm(BgmType.Stage, 0.7f));
        }, 0.5f);
    }

    void ClearPuzzle()
    {
        isReady = false;
        IsActive = false;
        HideHint();
        SameCharViewer.instance.ClearSameChar();
        DestroyDeck();
    }
    #endregion

    #region Points
    /// <summary>
    /// Pays a point: MP fills the gauge up to its cap (and may summon), AP goes to the player.
    /// Gold is credited by the caller (GameMoneyInfo.IncreaseGold); here it is only shown. Every
    /// point pops its amount and refreshes the labels.
    /// </summary>
    public void AddBlockPoint(PuzzlePointInfo info)
    {
        switch (info.puzzleBlockType)
        {
            case PuzzlePointType.MP:
                _currMp = Mathf.Min(_currMp + info.value, MaxMp);
                UpdateMpGauge();
                break;
            case PuzzlePointType.AP:
                GameData.instance.userInfo.AP += info.value;
                break;
        }

        if (info.isIconPop)
        {
            TweenScale tweenScale = PuzzleTopMenuInfo.instance.LabelGoldValue.GetComponent<TweenScale>();
            if (tweenScale != null)
            {
                tweenScale.ResetToBeginning();
                tweenScale.enabled = true;
            }
        }

        UpdateGameMoneyLabel();

        if (info.puzzleBlockType == PuzzlePointType.MP)
        {
            CheckSummonChar();
        }

        ShowPointGetEff(info.puzzleBlockType, info.value);
    }

    void ShowPointGetEff(PuzzlePointType type, int value)
    {
        if (Pool_UI.instance == null)
        {
            return;
        }

        Transform effTr = PoolManager.Pools["UI"].Spawn(_pointGetEffName, pointGetEffPivotTr);
        effTr.localScale = Vector3.one;
        effTr.GetComponent<PointGetEff>().SetText(type, value);
    }

    /// <summary>
    /// Gold held, gold won in the stage, gems, AP and MP as they are now.
    /// </summary>
    public void UpdateGameMoneyLabel()
    {
        if (!IsStopUpdateGameMoney)
        {
            PuzzleTopMenuInfo.instance.LabelGoldValue.text = RealGetStageGoldValue.ToString();
        }
        PuzzleTopMenuInfo.instance.LabelCashValue.text = GameData.instance.GetTotalCash().ToString();

        apLabel.text = GameData.instance.userInfo.AP.ToString();
        UpdateMpGauge();
    }

    void UpdateMpGauge()
    {
        int maxMp = MaxMp;
        mpLabel.text = _sb.AppendFormat("{0}/{1}", _currMp, maxMp).ToString();
        _sb.Length = 0;
        mpSlider.value = maxMp > 0 ? (float)_currMp / maxMp : 0f;
    }
    #endregion

    #region Summon
    /// <summary>
    /// One item per hero of the current team, in team order; each shows and knows its MP cost.
    /// </summary>
    void ShowDeck()
    {
        DestroyDeck();

        List<string> teamObjectIdList = GameData.instance.GetCurrentTeamExceptNone();
        for (int i = 0; i < teamObjectIdList.Count; i++)
        {
            Transform itemTr = PoolManager.Pools["UI"].Spawn(_charMiniItemName, deckGrid.transform);
            itemTr.localScale = Vector3.one;
            itemTr.localPosition = new Vector3(0f, 0f, -10f);

            CharMiniItem item = itemTr.GetComponent<CharMiniItem>();
            item.SetCharMiniItem(GameData.instance.GetGDCharFromObjectId(teamObjectIdList[i]));
            _deckItemList.Add(item);
        }

        deckGrid.Reposition();
    }

    void DestroyDeck()
    {
        for (int i = 0; i < _deckItemList.Count; i++)
        {
            PoolManager.Pools["UI"].Despawn(_deckItemList[i].transform, Pool_UI.instance.transform);
        }
        _deckItemList.Clear();
    }

    /// <summary>
    /// The deck's heroes come out in turn: the next one is summoned at the player's camp as soon
    /// as the gauge holds its cost. At most one round of the deck per call.
    /// </summary>
    void CheckSummonChar()
    {
        if (!isReady || IsLoading || BattleManager.instance.IsBattleDone)
        {
            return;
        }

        for (int i = 0; i < _deckItemList.Count; i++)
        {
            CharMiniItem item = _deckItemList[_summonIndex];
            if (_currMp < item.NeedMp)
            {
                break;
            }

            _currMp -= item.NeedMp;
            SummonChar(item);

            _summonIndex = (_summonIndex + 1) % _deckItemList.Count;
        }

        UpdateMpGauge();
    }

    void SummonChar(CharMiniItem item)
    {
        CharBase campCharBase = BattleManager.instance.GetMyCamp(true);

        CharBase charBase = BattleManager.instance.SpawnChar(true, item.GD_Char, item.charInfo, campCharBase.transform.position,
            false, 0d, 0d, 1f, GameData.instance.userInfo.UserId);

        SameCharViewer.instance.AddSameChar(charBase);
    }
    #endregion

    #region Capsule
    /// <summary>
    /// Counts a capsule that arrived; the clear screen pays them, a lost stage loses them.
    /// </summary>
    public void AddCapsule(CapsuleType_P type)
    {
        HaveCapsuleCnt capsuleCnt = GameData.instance.userInfo.HaveCapsuleCnt;
        switch (type)
        {
            case CapsuleType_P.Normal:
                capsuleCnt.NormalCapsuleCnt++;
                break;
            case CapsuleType_P.Rare:
                capsuleCnt.RareCapsuleCnt++;
                break;
            case CapsuleType_P.SRare:
                capsuleCnt.SRareCapsuleCnt++;
                break;
            case CapsuleType_P.URare:
                capsuleCnt.URareCapsuleCnt++;
                break;
        }

        UpdateCapsuleLabel();
    }

    void UpdateCapsuleLabel()
    {
        HaveCapsuleCnt capsuleCnt = GameData.instance.userInfo.HaveCapsuleCnt;
        PuzzleTopMenuInfo.instance.LabelGetItem1.text = capsuleCnt.NormalCapsuleCnt.ToString();
        PuzzleTopMenuInfo.instance.LabelGetItem2.text = capsuleCnt.RareCapsuleCnt.ToString();
        PuzzleTopMenuInfo.instance.LabelGetItem3.text = capsuleCnt.SRareCapsuleCnt.ToString();
        PuzzleTopMenuInfo.instance.LabelGetItem4.text = capsuleCnt.URareCapsuleCnt.ToString();
    }
    #endregion

    #region Board
    /// <summary>
    /// The blocks are made once and then only change type. The board starts without a row of
    /// three and with at least one move.
    /// </summary>
    void MakeBoard()
    {
        if (_blocks == null)
        {
            _blocks = new PuzzleBlock[boardWidth, boardHeight];
            for (int x = 0; x < boardWidth; x++)
            {
                for (int y = 0; y < boardHeight; y++)
                {
                    GameObject blockObj = new GameObject(_sb.AppendFormat("PuzzleBlock_{0}_{1}", x, y).ToString());
                    _sb.Length = 0;
                    blockObj.transform.parent = boardTr;
                    blockObj.transform.localScale = Vector3.one;
                    blockObj.transform.localPosition = new Vector3((x - (boardWidth - 1) * 0.5f) * blockSize, (y - (boardHeight - 1) * 0.5f) * blockSize, 0f);
                    blockObj.AddComponent<UISprite>();
                    blockObj.AddComponent<BoxCollider>();
                    _blocks[x, y] = blockObj.AddComponent<PuzzleBlock>();

                    // The listener follows PuzzleBlock on the object, so it hears a press or a drag
                    // after PuzzleBlock has handled it.
                    UIEventListener listener = UIEventListener.Get(blockObj);
                    listener.onPress = OnBlockPress;
                    listener.onDrag = OnBlockDrag;
                }
            }
        }

        HideHint();
        FillBoard();
    }

    void FillBoard()
    {
        do
        {
            for (int x = 0; x < boardWidth; x++)
            {
                for (int y = 0; y < boardHeight; y++)
                {
                    PuzzlePointType type;
                    do
                    {
                        type = GetRandomBlockType();
                    }
                    while ((x >= 2 && GetBlockType(x - 1, y) == type && GetBlockType(x - 2, y) == type)
                        || (y >= 2 && GetBlockType(x, y - 1) == type && GetBlockType(x, y - 2) == type));

                    SetType(x, y, type);
                }
            }
        }
        while (!HasPossibleMove());

        IsNoMoreMoves = false;
    }

    void OnBlockPress(GameObject go, bool isPressed)
    {
        if (!isReady || IsNoMoreMoves)
        {
            return;
        }

        _selectBlock = isPressed ? go.GetComponent<PuzzleBlock>() : null;
        _idleTime = 0f;
        HideHint();
    }

    /// <summary>
    /// PuzzleBlock sets a direction on the drag event that makes a swipe; that swipe moves the
    /// pressed block.
    /// </summary>
    void OnBlockDrag(GameObject go, Vector2 delta)
    {
        if (!isReady || IsNoMoreMoves || direction == Direction.NONE)
        {
            return;
        }

        PuzzleBlock block = _selectBlock != null ? _selectBlock : go.GetComponent<PuzzleBlock>();
        MoveBlock(block, direction);
    }

    /// <summary>
    /// Swaps a block with its neighbour that way. A swap that makes no row of three is taken back;
    /// one that does pays its rows, lets the board fall and refill until nothing more matches,
    /// then checks that a move is left.
    /// </summary>
    public bool MoveBlock(PuzzleBlock block, Direction dir)
    {
        int x, y;
        if (!FindBlock(block, out x, out y))
        {
            return false;
        }

        int nx = x, ny = y;
        switch (dir)
        {
            case Direction.UP: ny++; break;
            case Direction.DOWN: ny--; break;
            case Direction.LEFT: nx--; break;
            case Direction.RIGHT: nx++; break;
            default: return false;
        }

        if (nx < 0 || nx >= boardWidth || ny < 0 || ny >= boardHeight)
        {
            return false;
        }

        _idleTime = 0f;
        HideHint();

        SwapType(x, y, nx, ny);
        if (!IsMatchAt(x, y) && !IsMatchAt(nx, ny))
        {
            SwapType(x, y, nx, ny);
            SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
            return false;
        }

        ResolveMatches();

        if (!HasPossibleMove())
        {
            IsNoMoreMoves = true;
            Timing.RunCoroutine(_ShuffleBoard());
        }

        return true;
    }

    /// <summary>
    /// With no move left the board stays still a moment, then is dealt again.
    /// </summary>
    IEnumerator<float> _ShuffleBoard()
    {
        yield return Timing.WaitForSeconds(1f);

        if (!isReady)
        {
            yield break;
        }

        FillBoard();
    }

    void ResolveMatches()
    {
        bool[,] matched = new bool[boardWidth, boardHeight];

        while (FindMatches(matched))
        {
            for (int x = 0; x < boardWidth; x++)
            {
                for (int y = 0; y < boardHeight; y++)
                {
                    if (matched[x, y])
                    {
                        SetType(x, y, PuzzlePointType.Empty);
                        matched[x, y] = false;
                    }
                }
            }

            DropAndRefill();
        }
    }

    /// <summary>
    /// Marks every row and column of three or more of one type and pays each run.
    /// </summary>
    bool FindMatches(bool[,] matched)
    {
        bool isFound = false;

        for (int y = 0; y < boardHeight; y++)
        {
            int x = 0;
            while (x < boardWidth)
            {
                PuzzlePointType type = GetBlockType(x, y);
                int length = 1;
                while (x + length < boardWidth && GetBlockType(x + length, y) == type)
                {
                    length++;
                }

                if (length >= 3 && type != PuzzlePointType.Empty)
                {
                    for (int i = 0; i < length; i++)
                    {
                        matched[x + i, y] = true;
                    }
                    PayRun(type, length, _blocks[x + length / 2, y].transform.localPosition);
                    isFound = true;
                }
                x += length;
            }
        }

        for (int x = 0; x < boardWidth; x++)
        {
            int y = 0;
            while (y < boardHeight)
            {
                PuzzlePointType type = GetBlockType(x, y);
                int length = 1;
                while (y + length < boardHeight && GetBlockType(x, y + length) == type)
                {
                    length++;
                }

                if (length >= 3 && type != PuzzlePointType.Empty)
                {
                    for (int i = 0; i < length; i++)
                    {
                        matched[x, y + i] = true;
                    }
                    PayRun(type, length, _blocks[x, y + length / 2].transform.localPosition);
                    isFound = true;
                }
                y += length;
            }
        }

        return isFound;
    }

    void PayRun(PuzzlePointType type, int length, Vector3 localPos)
    {
        MatchEffParam effParam = new MatchEffParam();
        effParam.pos = localPos;
        effParam.type = type;
        ShowMatchEff(effParam);

        int value = length * blockPoint;

        if (type == PuzzlePointType.Gold)
        {
            GameMoneyInfo.instance.IncreaseGold(GameMaster.instance.buffUtils.GetStageGoldWithBuff(value));
            return;
        }

        PuzzlePointInfo pointInfo = new PuzzlePointInfo();
        pointInfo.puzzleBlockType = type;
        pointInfo.value = value;
        pointInfo.isIconPop = false;
        AddBlockPoint(pointInfo);
    }

    /// <summary>
    /// A trail of the run's colour, leaving ghosts on the board, flies from the run to the gauges;
    /// then it and its ghosts go back to the pool.
    /// </summary>
    void ShowMatchEff(MatchEffParam effParam)
    {
        if (Pool_UI.instance == null)
        {
            return;
        }

        Transform effTr = PoolManager.Pools["UI"].Spawn(_puzzleTrailEffName, boardTr);
        effTr.localScale = Vector3.one;
        effTr.localPosition = effParam.pos;
        effTr.GetComponent<PuzzleTrailEff>().UpdateSprite(effParam.type);

        PuzzleGhostTrailRenderer ghost = effTr.GetComponent<PuzzleGhostTrailRenderer>();
        ghost.gridTransform = boardTr;
        ghost.InitGhost(effParam.type);

        LeanTween.move(effTr.gameObject, pointGetEffPivotTr.position, 0.5f).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            ghost.IsEnd = true;
            ghost.DestroyGhost();
            PoolManager.Pools["UI"].Despawn(effTr, Pool_UI.instance.transform);
        });
    }

    /// <summary>
    /// Blocks fall into the emptied cells; new ones come in from the top.
    /// </summary>
    void DropAndRefill()
    {
        for (int x = 0; x < boardWidth; x++)
        {
            int writeY = 0;
            for (int y = 0; y < boardHeight; y++)
            {
                PuzzlePointType type = GetBlockType(x, y);
                if (type == PuzzlePointType.Empty)
                {
                    continue;
                }

                if (writeY != y)
                {
                    SetType(x, writeY, type);
                }
                writeY++;
            }

            for (int y = writeY; y < boardHeight; y++)
            {
                SetType(x, y, GetRandomBlockType());
            }
        }
    }

    bool IsMatchAt(int x, int y)
    {
        PuzzlePointType type = GetBlockType(x, y);
        if (type == PuzzlePointType.Empty)
        {
            return false;
        }

        int count = 1;
        for (int i = x - 1; i >= 0 && GetBlockType(i, y) == type; i--) count++;
        for (int i = x + 1; i < boardWidth && GetBlockType(i, y) == type; i++) count++;
        if (count >= 3)
        {
            return true;
        }

        count = 1;
        for (int i = y - 1; i >= 0 && GetBlockType(x, i) == type; i--) count++;
        for (int i = y + 1; i < boardHeight && GetBlockType(x, i) == type; i++) count++;
        return count >= 3;
    }

    bool HasPossibleMove()
    {
        int x, y;
        Direction dir;
        return FindPossibleMove(out x, out y, out dir);
    }

    /// <summary>
    /// The first swap, scanning from the bottom left, that would make a row of three.
    /// </summary>
    bool FindPossibleMove(out int moveX, out int moveY, out Direction moveDir)
    {
        for (int x = 0; x < boardWidth; x++)
        {
            for (int y = 0; y < boardHeight; y++)
            {
                if (x + 1 < boardWidth && IsMatchAfterSwap(x, y, x + 1, y))
                {
                    moveX = x; moveY = y; moveDir = Direction.RIGHT;
                    return true;
                }

                if (y + 1 < boardHeight && IsMatchAfterSwap(x, y, x, y + 1))
                {
                    moveX = x; moveY = y; moveDir = Direction.UP;
                    return true;
                }
            }
        }

        moveX = -1; moveY = -1; moveDir = Direction.NONE;
        return false;
    }

    bool IsMatchAfterSwap(int x1, int y1, int x2, int y2)
    {
        if (GetBlockType(x1, y1) == GetBlockType(x2, y2))
        {
            return false;
        }

        SwapType(x1, y1, x2, y2, false);
        bool isMatch = IsMatchAt(x1, y1) || IsMatchAt(x2, y2);
        SwapType(x1, y1, x2, y2, false);
        return isMatch;
    }

    void ShowHint()
    {
        int x, y;
        Direction dir;
        if (!FindPossibleMove(out x, out y, out dir))
        {
            return;
        }

        _hintBlockList.Add(_blocks[x, y]);
        _hintBlockList.Add(dir == Direction.RIGHT ? _blocks[x + 1, y] : _blocks[x, y + 1]);

        for (int i = 0; i < _hintBlockList.Count; i++)
        {
            _hintBlockList[i].ShowHintEff();
        }
    }

    void HideHint()
    {
        for (int i = 0; i < _hintBlockList.Count; i++)
        {
            _hintBlockList[i].HideHintEff();
        }
        _hintBlockList.Clear();
        _idleTime = 0f;
    }

    bool FindBlock(PuzzleBlock block, out int blockX, out int blockY)
    {
        for (int x = 0; x < boardWidth; x++)
        {
            for (int y = 0; y < boardHeight; y++)
            {
                if (_blocks[x, y] == block)
                {
                    blockX = x;
                    blockY = y;
                    return true;
                }
            }
        }

        blockX = -1;
        blockY = -1;
        return false;
    }

    PuzzlePointType GetRandomBlockType()
    {
        return _blockTypes[Random.Range(0, _blockTypes.Length)];
    }

    PuzzlePointType GetBlockType(int x, int y)
    {
        return _blocks[x, y].puzzlePointType;
    }

    void SetType(int x, int y, PuzzlePointType type, bool isUpdateSprite = true)
    {
        _blocks[x, y].puzzlePointType = type;

        if (isUpdateSprite)
        {
            _blocks[x, y].GetComponent<UISprite>().spriteName = GetBlockSpriteName(type);
        }
    }

    void SwapType(int x1, int y1, int x2, int y2, bool isUpdateSprite = true)
    {
        PuzzlePointType type = GetBlockType(x1, y1);
        SetType(x1, y1, GetBlockType(x2, y2), isUpdateSprite);
        SetType(x2, y2, type, isUpdateSprite);
    }

    /// <summary>
    /// The same sprites the trails and ghosts of a point type use.
    /// </summary>
    string GetBlockSpriteName(PuzzlePointType type)
    {
        switch (type)
        {
            case PuzzlePointType.MP: return "img_puzzle_01";
            case PuzzlePointType.SP: return "img_puzzle_02";
            case PuzzlePointType.AP: return "img_puzzle_03";
            case PuzzlePointType.Atk: return "img_puzzle_04";
            case PuzzlePointType.Gold: return "img_puzzle_05";
        }
        return string.Empty;
    }
    #endregion
}
