/*
 * Runs the stage selection screen. InitStageInfo stores a close callback, selects the tab of the
 * current difficulty and sets the tab locks. Paging chapters and changing difficulty despawn and
 * rebuild the grid of pooled ChapterItem objects from StageTable. Each rebuild refreshes the star
 * reward panel and the arrow sprites, and flags claimable rewards in other chapters. _currChapter
 * and CurrDifficultyType are the shared state all of these read. Closing goes through DestroyMe.
 * BattleStart stops lobby activity and, after half a second, switches to the battle and puzzle,
 * then also calls DestroyMe.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MEC;
using UnityEngine;
using PathologicalGames;
using CodeStage.AntiCheat.ObscuredTypes;

public class StageInfoManager : MonoBehaviour {
    public static StageInfoManager instance;

    /// <summary>
    /// Stored by InitStageInfo; DestroyMe calls it with true.
    /// </summary>
    private Action<bool> _callbackFunc;

    private string _chapterItemName = "ChapterItem";
    public UIGrid chapterGrid;
    public UILabel chapterLabel;
    /// <summary>
    /// Shared buffer; every use sets Length to 0 after ToString, so the next format starts empty.
    /// </summary>
    private StringBuilder _sb = new StringBuilder();
    private GameObject _currentSeletChapterItem;
    public GameObject CurrentSeletChapterItem
    {
        get
        {
            return _currentSeletChapterItem;
        }
        set
        {
            _currentSeletChapterItem = value;
        }
    }

    private int _currChapter;
    public int CurrChapter
    {
        get
        {
            return _currChapter;
        }
        set
        {
            _currChapter = value;
        }
    }

    private DifficultyType _currDifficultyType = DifficultyType.Easy;
    public DifficultyType CurrDifficultyType
    {
        get
        {
            return _currDifficultyType;
        }
        set
        {
            _currDifficultyType = value;
        }
    }

    public CharMiniItem[] unlockChars;
    public CharMiniEnemyItem[] stageEnemyChars;
    public StarRewardItem[] starRewards;

    public ColorTabBtn[] difficultyTabButtons;

    public UILabel currentStarLabel;

    public UISprite prevSprite;
    public UISprite nextSprite;

    public UISprite prevRewardNoticeSprite;
    public UISprite nextRewardNoticeSprite;

    private List<EnemySpawnInfo> _newStageEnemyList = new List<EnemySpawnInfo>();
    public List<EnemySpawnInfo> NewStageEnemyList
    {
        get
        {
            return _newStageEnemyList;
        }
        set
        {
            _newStageEnemyList = value;
        }
    }

    void Awake()
    {
        if (instance == null) 
        {
            instance = this;
        }
    }

    public void InitStageInfo(Action<bool> callback)
    {
        _callbackFunc = callback;

        CurrentSeletChapterItem = null;

        switch(CurrDifficultyType)
        {
            case DifficultyType.Easy:
                // Only the tab for the current difficulty is selected here. The Easy tab is always
                // unlocked, and CheckDifficultyUnlock sets the other two. The grid is not built
                // here.
                difficultyTabButtons[0].SelectTab(true, false);
                break;
            case DifficultyType.Hard:
                difficultyTabButtons[1].SelectTab(true, false);
                break;
            case DifficultyType.Hell:
                difficultyTabButtons[2].SelectTab(true, false);
                break;
        }

        difficultyTabButtons[0].IsLock = false;
        difficultyTabButtons[0].lockSprite.enabled = false;

        CheckDifficultyUnlock();
    }

    public void ShowChapterItem(int chapter)
    {
        List<CharInfo> unlockChars = CharTable.instance.GetCharListFromChapter(chapter);
        unlockChars.Sort(delegate(CharInfo a, CharInfo b) 
        { 
            if (a.Grade > b.Grade) 
            {
                return 1;
            } 
            else if (a.Grade < b.Grade) 
            {
                return -1;
            } 
            else 
            {
                return 0; 
            }
        });

        // Items are appended to the grid without clearing it, so callers run DestroyChapterItem
        // first. One pooled item is spawned for each stage of the chapter at the current
        // difficulty.
        ShowStageStarReward(chapter, CurrDifficultyType);

        List<StageInfo> stageInfoList = StageTable.instance.GetChapterStageList(chapter, CurrDifficultyType);
        for (int i = 0; i < stageInfoList.Count; i++)
        {
            Transform itemTrans = PoolManager.Pools["UI"].Spawn(_chapterItemName, chapterGrid.transform);
            // Turning the object off and on runs its OnDisable and OnEnable handlers again. The
            // second toggle, after SetChapterItem, lets OnEnable see the new stage data.
            itemTrans.gameObject.SetActive(false);
            itemTrans.gameObject.SetActive(true);
            itemTrans.localScale = Vector3.one;
            itemTrans.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
            itemTrans.gameObject.GetComponent<ChapterItem>().SetChapterItem(stageInfoList[i]);

            itemTrans.gameObject.SetActive(false);
            itemTrans.gameObject.SetActive(true);
        }

        // Lays out the new items only after all of them are spawned.
        chapterGrid.Reposition();
    }

    public void DestroyChapterItem()
    {
        // The count is taken before the loop because despawning shrinks the child list. The loop
        // always takes child 0, because each despawn moves that item under the Pool_UI object.
        int itemCount = chapterGrid.GetChildList().Count;
        for (int i = 0; i < itemCount; i++)
        {
            PoolManager.Pools["UI"].Despawn(chapterGrid.transform.GetChild(0), Pool_UI.instance.gameObject.transform);
        }
    }

    /// <summary>
    /// Prev stops at chapter 1 and Next at GetMaxChapter. At a limit, only the cancel sound plays.
    /// Any move in one direction turns the opposite arrow back to normal. For example, Prev from
    /// chapter 2 reaches 1, and the prev arrow gets the "_d" sprite.
    /// </summary>
    public void MoveChapter(MoveChapterType type)
    {
        if (type == MoveChapterType.Prev)
        {
            nextSprite.spriteName = "btn_page_arrow_n";

            if (_currChapter != 1)
            {
                _currChapter--;

                // Builds the chapter title from the localized format with the new chapter number.
                chapterLabel.text = _sb.AppendFormat(Language.Get("STAGE_LBL_Chapter", "UIStage"), _currChapter).ToString();
                _sb.Length = 0;

                DestroyChapterItem();
                ShowChapterItem(_currChapter);
                CheckDifficultyUnlock();
                FindChapterRewardInOtherStage();

                SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

                if (_currChapter != 1)
                {
                    prevSprite.spriteName = "btn_page_arrow_n";
                }
                else
                {
                    prevSprite.spriteName = "btn_page_arrow_d";
                }
            }
            else
            {
                SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
            }
        }
        else
        {
            prevSprite.spriteName = "btn_page_arrow_n";

            if (_currChapter < StageTable.instance.GetMaxChapter())
            {
                _currChapter++;

                chapterLabel.text = _sb.AppendFormat(Language.Get("STAGE_LBL_Chapter", "UIStage"), _currChapter).ToString();
                _sb.Length = 0;

                DestroyChapterItem();
                ShowChapterItem(_currChapter);
                CheckDifficultyUnlock();
                FindChapterRewardInOtherStage();

                SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

                if (_currChapter < StageTable.instance.GetMaxChapter())
                {
                    nextSprite.spriteName = "btn_page_arrow_n";
                }
                else
                {
                    nextSprite.spriteName = "btn_page_arrow_d";
                }
            }
            else
            {
                SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
            }
        }
    }

    public void ChangeStageDifficuity(DifficultyType type)
    {
        // CurrStage is copied from the saved stage of the chosen difficulty, and the shown chapter
        // is taken from that stage. A value outside the three cases leaves CurrStage as it was.
        CurrDifficultyType = type;

        DestroyChapterItem();

        switch (type)
        {
            case DifficultyType.Easy:
                GameData.instance.userInfo.CurrStage = GameData.instance.userInfo.CurrStage_Easy;
                break;
            case DifficultyType.Hard:
                GameData.instance.userInfo.CurrStage = GameData.instance.userInfo.CurrStage_Hard;
                break;
            case DifficultyType.Hell:
                GameData.instance.userInfo.CurrStage = GameData.instance.userInfo.CurrStage_Hell;
                break;
        }

        StageInfo stageInfo = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.CurrStage);
        _currChapter = stageInfo.Chapter;

        prevSprite.spriteName = "btn_page_arrow_n";
        nextSprite.spriteName = "btn_page_arrow_n";
        // The checks are exclusive, so at most one arrow is dimmed here.
        if (_currChapter == 1)
        {
            prevSprite.spriteName = "btn_page_arrow_d";
        }
        else if (_currChapter >= StageTable.instance.GetMaxChapter())
        {
            nextSprite.spriteName = "btn_page_arrow_d";
        }

        // The difficulty is reset from the stage record, so the grid follows the stage's own
        // difficulty.
        CurrDifficultyType = stageInfo.DifficultyType;

        chapterLabel.text = _sb.AppendFormat(Language.Get("STAGE_LBL_Chapter", "UIStage"), _currChapter).ToString();
        _sb.Length = 0;

        ShowChapterItem(_currChapter);
        FindChapterRewardInOtherStage();
    }

    public void BattleStart()
    {
        // Stops lobby coroutines by tag and removes the lobby characters before anything else.
        Timing.KillCoroutines("ShowLobbyChars");
        Timing.KillCoroutines("CharTalkCycle");
        Timing.KillCoroutines("AdCashCoroutine");

        LobbyCharManager.instance.DespwanLobbyChars();

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        // If an ActiveButtonImg call is pending on this component, it is cancelled and
        // AdCashManager's version runs at once.
        if (IsInvoking("ActiveButtonImg"))
        {
            CancelInvoke("ActiveButtonImg");
            AdCashManager.instance.ActiveButtonImg();
        }

        Timing.RunCoroutine(_DelayedBattleStart());
    }

    public void BattleReady()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        PopupManager.instance.ShowStageCharInfoManager(delegate(bool bRc){});
    }

    IEnumerator<float> _DelayedBattleStart()
    {
        // The warp is set up and an interstitial ad is requested before the half-second wait.
        // Everything after the wait switches scenes.
        BattleSceneWarp.instance.Init();

        Singleton<MyAdsManager>.Instance.RequestIntersititial();

        yield return Timing.WaitForSeconds(0.5f);

        // Only x is zeroed, so the puzzle object keeps its y and z.
        Vector3 temp = MenuManager.instance.PuzzleManagerObj.transform.localPosition;;
        temp.x = 0.0f;
        MenuManager.instance.PuzzleManagerObj.transform.localPosition = temp;

        MenuManager.instance.IsMenu = false;

        MenuManager.instance.HideMenuManager();
        MenuManager.instance.bgMenuSprite.enabled = false;
        MenuManager.instance.MenuTestButtonsParentObj.SetActive(false);
        MenuContents.instance.testLabel.enabled = false;

        // Cached stat totals are cleared before the stage loads.
        BuffCacheManager.instance.StatUtils_Clear_GetTotalStat();

        // The battle flags are set before LoadStage and InitPuzzle run.
        BattleManager.instance.isReady = true;
        BattleManager.instance.IsBattleDone = false;
        BattleManager.instance.LoadStage();

        PuzzleManager.instance.IsActive = true;
        PuzzleManager.instance.InitPuzzle();

        DestroyChapterItem();

        // DestroyMe runs the close callback and deactivates this object. The stage music is
        // started after that.
        DestroyMe();

        SoundManager.instance.PlayBgm(BgmType.Stage);

        yield return 0.0f;
    }

    public void CheckDifficultyUnlock()
    {
        // The admin flag unlocks Hard and Hell. Otherwise Hard opens only when BestStage_Easy is
        // strictly greater than StageDifficultyOpen[0]. With a threshold of 20, a best of 20 stays
        // locked and 21 unlocks. Hell follows the same rule with BestStage_Hard and index 1. The
        // Easy tab is not touched.
        if (PopupAdmin.IsAllStageOpen)
        {
            difficultyTabButtons[1].IsLock = false;
            difficultyTabButtons[1].lockSprite.enabled = false;

            difficultyTabButtons[2].IsLock = false;
            difficultyTabButtons[2].lockSprite.enabled = false;
        }
        else
        {
            if (GameData.instance.userInfo.BestStage_Easy > CommonTable.instance.StageDifficultyOpen[0])
            {
                difficultyTabButtons[1].IsLock = false;
                difficultyTabButtons[1].lockSprite.enabled = false;
            }
            else
            {
                difficultyTabButtons[1].IsLock = true;
                difficultyTabButtons[1].lockSprite.enabled = true;
            }

            if (GameData.instance.userInfo.BestStage_Hard > CommonTable.instance.StageDifficultyOpen[1])
            {
                difficultyTabButtons[2].IsLock = false;
                difficultyTabButtons[2].lockSprite.enabled = false;
            }
            else
            {
                difficultyTabButtons[2].IsLock = true;
                difficultyTabButtons[2].lockSprite.enabled = true;
            }
        }
    }

    public void ShowStageEnemy(List<EnemySpawnInfo> list)
    {
        // Every slot is hidden first, then the first list.Count slots are filled in order.
        for (int i = 0; i < stageEnemyChars.Length; i++)
        {
            stageEnemyChars[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < list.Count; i++)
        {
            stageEnemyChars[i].gameObject.SetActive(true);
            // Each enemy is built from the table defaults, then its level is replaced with the
            // spawn entry's level.
            var charInfo = CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(list[i].E_CharId), 0, true);
            charInfo.Level = list[i].E_Lv;
            stageEnemyChars[i].SetCharMiniItem(charInfo);
        }
    }

    /// <summary>
    /// Sums the stars the same way as the chapter overload but leaves currentStarLabel unchanged.
    /// </summary>
    public void ShowStageStarReward(StageInfo info)
    {
        int clearStar = 0;

        for (int i = 0; i < GameData.instance.userInfo.ClearStageInfoList.Count; i++)
        {
            if (GameData.instance.userInfo.ClearStageInfoList[i].Chapter == info.Chapter)
            {
                if (GameData.instance.userInfo.ClearStageInfoList[i].Difficulty == info.DifficultyType)
                {
                    clearStar = clearStar + GameData.instance.userInfo.ClearStageInfoList[i].Star;
                }
            }
        }

        List<ChapterRewardInfo> list = ChapterRewardTable.instance.GetChapterRewardInfoByChapter(info.Chapter, info.DifficultyType);

        for (int i = 0; i < starRewards.Length; i++)
        {
            // Slot i shows the i-th reward entry, with the star total used to decide its state.
            starRewards[i].SetStarReward(list[i], clearStar);
        }
    }

    public void ShowStageStarReward(int chapter, DifficultyType type)
    {
        int clearStar = 0;

        // Adds Star over clear records that match both chapter and difficulty. For example, three
        // cleared stages with 3, 2 and 3 stars give 8, and the label reads "8/60".
        for (int i = 0; i < GameData.instance.userInfo.ClearStageInfoList.Count; i++)
        {
            if (GameData.instance.userInfo.ClearStageInfoList[i].Chapter == chapter)
            {
                if (GameData.instance.userInfo.ClearStageInfoList[i].Difficulty == type)
                {
                    clearStar = clearStar + GameData.instance.userInfo.ClearStageInfoList[i].Star;
                }
            }
        }

        currentStarLabel.text = _sb.AppendFormat("{0}/60", clearStar).ToString();
        _sb.Length = 0;

        List<ChapterRewardInfo> list = ChapterRewardTable.instance.GetChapterRewardInfoByChapter(chapter, type);

        for (int i = 0; i < starRewards.Length; i++)
        {
            starRewards[i].SetStarReward(list[i], clearStar);
        }
    }

    public void SetNewStageEnemyList()
    {
        // Both lists gain each enemy id of the current stage the first time it is seen. Enemies
        // still in NewEnemyList are appended to NewStageEnemyList, which is not cleared first.
        StageInfo stageInfo = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.CurrStage);

        // With an empty registry, the stage's first enemy is added directly. The loop's Exists
        // check then finds it and does not add it twice.
        if (GameData.instance.userInfo.RegistNewEnemyList.Count <= 0)
        {
            GameData.instance.userInfo.RegistNewEnemyList.Add(stageInfo.EnemySpawnInfoList[0].E_CharId);
            GameData.instance.userInfo.NewEnemyList.Add(stageInfo.EnemySpawnInfoList[0].E_CharId);
        }

        for (int i = 0; i < stageInfo.EnemySpawnInfoList.Count; i++)
        {
            // Each stored id is cast to ObscuredString before it is compared with the spawn
            // entry's id.
            if (!GameData.instance.userInfo.RegistNewEnemyList.Exists(x => (ObscuredString)x == stageInfo.EnemySpawnInfoList[i].E_CharId))
            {
                GameData.instance.userInfo.RegistNewEnemyList.Add(stageInfo.EnemySpawnInfoList[i].E_CharId);
                GameData.instance.userInfo.NewEnemyList.Add(stageInfo.EnemySpawnInfoList[i].E_CharId);
            }

            if (GameData.instance.userInfo.NewEnemyList.Exists(x => (ObscuredString)x == stageInfo.EnemySpawnInfoList[i].E_CharId))
            {
                NewStageEnemyList.Add(stageInfo.EnemySpawnInfoList[i]);
            }
        }
    }

    public void OnStarInfoButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowpopupStarInfoObj(delegate(bool bRc){});
    }

    //최고 스테이지 구하기
    public StageInfo GetBestStage()
    {
        // One entry each for Easy, Hard and Hell, in that order.
        StageInfo[] bestStages = new StageInfo[3];
        bestStages[0] = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.BestStage_Easy);
        bestStages[1] = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.BestStage_Hard);
        bestStages[2] = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.BestStage_Hell);

        StageInfo bestStage = bestStages[0];
        // A difficulty replaces the current best if its chapter is greater, or if its chapter is
        // equal and its stage number is greater than or equal. Ties go to the later difficulty,
        // so Hell wins over Hard, and Hard over Easy.
        for (int i = 1; i < bestStages.Length; i++)
        {
            if (bestStages[i].Chapter > bestStage.Chapter || (bestStages[i].Chapter == bestStage.Chapter && bestStages[i].ChapterStageNum >= bestStage.ChapterStageNum))
            {
                bestStage = bestStages[i];
            }
        }

        return bestStage;
    }

    public void FindChapterRewardInOtherStage()
    {
        //현재 챕터 앞뒤로 챕터의 별보상을 가지고 있는지...현재 챕터는 체크하지 않는다 
        prevRewardNoticeSprite.enabled = false;
        nextRewardNoticeSprite.enabled = false;

        // The downward scan runs from the chapter below the current one to chapter 1. A reward
        // counts when its StarCount is reached and its id is not in GetChapterRewardList. The
        // return ends the whole method, so the next notice stays off once a previous chapter
        // qualifies.
        int startChapter = _currChapter;
        for (int i = startChapter - 1; i > 0; i--)
        {
            int clearStar = 0;
            for (int j = 0; j < GameData.instance.userInfo.ClearStageInfoList.Count; j++)
            {
                ClearStageInfo con = GameData.instance.userInfo.ClearStageInfoList[j];
                if (con.Chapter == i && con.Difficulty == CurrDifficultyType)
                {
                    clearStar += con.Star;
                }
            }

            List<ChapterRewardInfo> chapterRewardList = ChapterRewardTable.instance.GetChapterRewardInfoByChapter(i, CurrDifficultyType);
            for (int j = 0; j < chapterRewardList.Count; j++)
            {
                // For example, 9 stars against rewards at 5 and 10 qualifies the 5-star reward if
                // its id is unclaimed.
                if (clearStar >= chapterRewardList[j].StarCount)
                {
                    if (!GameData.instance.userInfo.GetChapterRewardList.Exists(x => x == chapterRewardList[j].ChapterRewardId))
                    {
                        prevRewardNoticeSprite.enabled = true;
                        return;
                    }
                }
            }
        }

        // The upward scan runs to chapter 20, not to GetMaxChapter, using the same star and claim
        // test.
        for (int i = startChapter + 1; i <= 20; i++)
        {
            int clearStar = 0;
            for (int j = 0; j < GameData.instance.userInfo.ClearStageInfoList.Count; j++)
            {
                ClearStageInfo con = GameData.instance.userInfo.ClearStageInfoList[j];
                if (con.Chapter == i && con.Difficulty == CurrDifficultyType)
                {
                    clearStar += con.Star;
                }
            }

            List<ChapterRewardInfo> chapterRewardList = ChapterRewardTable.instance.GetChapterRewardInfoByChapter(i, CurrDifficultyType);
            for (int j = 0; j < chapterRewardList.Count; j++)
            {
                if (clearStar >= chapterRewardList[j].StarCount)
                {
                    if (!GameData.instance.userInfo.GetChapterRewardList.Exists(x => x == chapterRewardList[j].ChapterRewardId))
                    {
                        nextRewardNoticeSprite.enabled = true;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both close paths share DestroyMe.
    /// </summary>
    public void CloseStageInfoManager()
    {
        DestroyMe();
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    /// <summary>
    /// Despawns the items, rechecks character upgrades, respawns the lobby characters and saves
    /// locally. It then calls the callback with true and deactivates the screen.
    /// </summary>
    void DestroyMe()
    {
        DestroyChapterItem();
        CommonData.CheckCharUpgradeable();
        LobbyCharManager.instance.ReSpawnLobbyChars();
        CommonData.SaveUserInfoInLocal();

        if (_callbackFunc != null)
        {
            _callbackFunc(true);
        }

        gameObject.SetActive(false);
    }
}
