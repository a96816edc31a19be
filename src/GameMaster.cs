using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The scene's root: builds what the scene holds (data, tables, pools, managers and windows),
/// starts the services, restores the saved game and shows the menu.
/// </summary>
public class GameMaster : MonoBehaviour
{
    public static GameMaster instance;

    public bool isReady = false;
    public bool IsIdleMode = false;

    public GameData gameData;
    public CommonTable commonTable;
    public SkillTable skillTable;
    public StatUtils statUtils;
    public BuffUtils buffUtils;

    List<AllyBuffInfo> _allyBuffInfoList = new List<AllyBuffInfo>();

    void Awake()
    {
        instance = this;
        Language.SwitchLanguage(PPManager.GetOptionLanguage());
        statUtils = new StatUtils();
        buffUtils = new BuffUtils();
        BuildScene();
    }

    /// <summary>
    /// What the scene holds besides the fields above (which the scene fills before Awake): each
    /// object carries its component; a component's own parts are filled as it wakes. The windows
    /// wake once, then wait hidden until they are shown.
    /// </summary>
    void BuildScene()
    {
        foreach (System.Type table in new[] { typeof(CharTable), typeof(LabBuffTable), typeof(StageTable), typeof(AchieveTable),
            typeof(DailyMissionTable_P), typeof(GiftTable), typeof(GoldShopTable), typeof(CashShopTable), typeof(CampUpgradeTable),
            typeof(ChestShopTable), typeof(DailyShopTable), typeof(ChapterRewardTable), typeof(DailyRewardTable) })
        {
            Make(table, transform);
        }

        Make<SpawnPool>("Char", transform).gameObject.AddComponent<Pool_Char>();
        Make<SpawnPool>("Eff", transform).gameObject.AddComponent<Pool_Eff>();
        Make<SpawnPool>("UI", transform).gameObject.AddComponent<Pool_UI>();
        Make<SpawnPool>("Battle", transform).gameObject.AddComponent<Pool_Battle>();
        Make<SpawnPool>("CharUI", transform).gameObject.AddComponent<Pool_CharUI>();
        Make<SpawnPool>("Sfx", transform);

        Make<MyIAPManager>(transform);
        Make<MyCloudSaveManager>(transform);
        Make<SoundManager>(transform).pool_audio = PoolManager.Pools["Sfx"];

        // The cameras: the battle camera inside the shake rig.
        Camera mainCamera = Make<Camera>("Main Camera", Make<MyCameraShake>(transform).transform);
        mainCamera.tag = "MainCamera";
        mainCamera.gameObject.AddComponent<BattleCamera>();
        mainCamera.gameObject.AddComponent<BattleFollowCamera>();

        // The message boxes, found by their tags; each box's panel is hidden until a caller opens it.
        Make<PopupMsgBox>("MsgBox", transform).tag = "MsgBox";
        Make<PopupMsgBox>("ErrMsgBox", transform).tag = "ErrMsgBox";
        Make<PopupMsgBoxRedButton>("MsgBoxRedButton", transform).tag = "MsgBoxRedButton";
        Make<PopupNetworkMsgBox>("NetworkMsgBox", transform).tag = "NetworkMsgBox";
        foreach (string box in new[] { "MsgBox", "ErrMsgBox", "MsgBoxRedButton", "NetworkMsgBox" })
        {
            transform.Find(box).GetComponentInChildren<UIPanel>().gameObject.SetActive(false);
        }
        Make<SimpleNotice>(transform).gameObject.AddComponent<HUDText>();

        // The windows PopupManager opens.
        PopupManager popup = Make<PopupManager>(transform);
        List<GameObject> windows = new List<GameObject>();
        Window<SettingManager>(popup.settingManagerObj, windows);
        CharSettingManager charSetting = Window<CharSettingManager>(popup.charSettingManagerObj, windows);
        CharInfoManager charInfo = Window<CharInfoManager>(popup.charInfoManagerObj, windows);
        Window<PopupNewChar>(popup.popupNewCharObj, windows);
        Window<ShopManager>(popup.shopManagerObj, windows);
        Window<ShopManager_Money>(popup.shopManager_MoneyObj, windows);
        ShopManager_Package package = Window<ShopManager_Package>(popup.shopManager_PackageObj, windows);
        Window<ShopManager_Chest>(popup.shopManager_ChestObj, windows);
        Window<DailyRewardManager>(popup.dailyRewardManagerObj, windows);
        Window<MissionManager_P>(popup.missionManagerObj, windows);
        LaboratoryManager lab = Window<LaboratoryManager>(popup.laboratoryManagerObj, windows);
        StageInfoManager stageInfo = Window<StageInfoManager>(popup.stageInfoManager, windows);
        StageCharInfoManager stageCharInfo = Window<StageCharInfoManager>(popup.stageCharInfoManager, windows);
        GetChestChars getChestChars = Window<GetChestChars>(popup.getChestCharsObj, windows);
        Window<PopupAdLabBuffLevelUp>(popup.popupAdLabBuffLevelUpObj, windows);
        Window<PopupCampLevelUpDesc>(popup.popupCampLevelUpDescObj, windows);
        Window<PopupCharGetInfo>(popup.popupCharGetInfoObj, windows);
        Window<PopupStarInfo>(popup.popupStarInfoObj, windows);
        Window<PopupCrossPromotion>(popup.popupCrossPromotionObj, windows);
        PopupChestBoxDesc chestBoxDesc = Window<PopupChestBoxDesc>(popup.popupCestBoxDescObj, windows);
        MeltatixMoreGames moreGames = Window<MeltatixMoreGames>(popup.velrovoMoreGamesObj, windows);
        Window<VelrovoCrossPromotion>(popup.velrovoCrossPromotionObj, windows);
        Window<PopupGDPR_velrovo>(popup.popupGDPR_velrovoObj, windows);
        Window<PopupInquire>(popup.popupInquire, windows);
        Window<PopupLanguage>(popup.popupLanguage, windows);
        Window<PopupHelp>(popup.popupHelp, windows);
        Window<PopupAdmin>(popup.popupAdminModePrefab, windows);

        // Parts of the windows that the scene wires and their types can't tell.
        CharDetail charDetail = Window<CharDetail>(charInfo.charDetailObj, windows);
        // The hero's attack-type icon explains its stat while pressed.
        charDetail.atkTypeSprite.gameObject.AddComponent<HelpIconItem>();
        charDetail.levelLabel.gameObject.AddComponent<TweenScale>();
        charDetail.enhanceLabel.gameObject.AddComponent<TweenScale>();
        Window<CharUpgrade>(charInfo.charUpgradeObj, windows);
        Window<CharLevelSkill>(charInfo.charLevelSkillObj, windows);
        charInfo.TabBtns = Items<TabBtn>(charInfo, 3);
        // The upgrade tab's row prefab holds three buff lines.
        GameObject upgradeRow = new GameObject("CharUpgradeItem");
        upgradeRow.SetActive(false);
        upgradeRow.transform.SetParent(transform, false);
        upgradeRow.AddComponent<CharUpgradeItem>().buffLabel = Items<UILabel>(upgradeRow.transform, 3);
        PoolManager.Pools["UI"].CreatePrefabPool(new PrefabPool(upgradeRow.transform));
        charInfo.PrevCharBtnObj.AddComponent<UIButton>();
        charInfo.NextCharBtnObj.AddComponent<UIButton>();
        charSetting.InDeckCharBgObj.AddComponent<InDeckCharBg>();
        charSetting.charSortBtns = Items<CharSortBtn>(charSetting, 4);
        SortType[] sortTypes = { SortType.Grade, SortType.Enhance, SortType.Atk, SortType.Hp };
        for (int i = 0; i < sortTypes.Length; i++)
        {
            charSetting.charSortBtns[i].type = sortTypes[i];
        }
        TestSortBtn[] testSortBtns = Items<TestSortBtn>(charSetting, 2);
        testSortBtns[0].type = SortType.Atk;
        testSortBtns[1].type = SortType.Hp;
        // The laboratory's category tabs: Battle and Camp (as PopupLaboratoryType opens them), then Puzzle.
        lab.tabBtns = Items<TabBtn>(lab, 3);
        BuffCat[] labCats = { BuffCat.Battle, BuffCat.Camp, BuffCat.Puzzle };
        for (int i = 0; i < labCats.Length; i++)
        {
            lab.tabBtns[i].gameObject.AddComponent<LabCatButton>().buffCat = labCats[i];
        }
        package.packageShopManagerObj.AddComponent<PackageShopManager_New>();
        package.dailyShopManagerObj.AddComponent<DailyShopManager_New>();
        package.tabBtns = Items<TabBtn>(package, 2);
        ChestShopManager.instance.getChestCharsObj = popup.getChestCharsObj;
        // The loading overlay: hidden, over its spinner.
        Make<UISprite>("loadingSprite", popup.popupLoading.transform);
        popup.popupLoading.SetActive(false);
        // A chest gives at most four heroes and lists at most three hero tickets.
        getChestChars.chestRewards = Items<ChestReward>(getChestChars, 4);
        chestBoxDesc.chestBoxDescItem.charTickets = Items<CharTicket>(chestBoxDesc.chestBoxDescItem, 3);
        // The more-games panel holds four game slots.
        Items<VelrovoGameItem>(moreGames.moreGameGrid, 4);
        stageInfo.starRewards = Items<StarRewardItem>(stageInfo, 3);
        stageInfo.stageEnemyChars = Items<CharMiniEnemyItem>(stageInfo, 6);
        stageInfo.difficultyTabButtons = Items<ColorTabBtn>(stageInfo, 3);
        for (int i = 0; i < stageInfo.difficultyTabButtons.Length; i++)
        {
            stageInfo.difficultyTabButtons[i].difficultyType = (DifficultyType)i;
        }
        stageInfo.prevSprite.gameObject.AddComponent<ChapterMoveBtn>().type = MoveChapterType.Prev;
        stageInfo.nextSprite.gameObject.AddComponent<ChapterMoveBtn>().type = MoveChapterType.Next;

        // The lobby menu and the battle screen.
        MenuManager menu = Make<MenuManager>(transform);
        menu.SettingManagerObj = popup.settingManagerObj;
        menu.stageInfoManager = stageInfo;
        menu.stageCharInfoManagerObj = popup.stageCharInfoManager;
        menu.stageCharInfoManager = stageCharInfo;
        menu.tutorialManagerObj.AddComponent<TutorialManager>();
        menu.tutorialManagerObj.SetActive(false);

        PuzzleManager puzzle = Make<PuzzleManager>(transform);
        menu.PuzzleManagerObj = puzzle.gameObject;
        Window<StagePause>(puzzle.stagePauseObj, windows);
        Window<StageClearInfo>(puzzle.stageClearInfoObj, windows);
        Window<StageFailInfo>(puzzle.stageFailInfoObj, windows);
        Window<StageFirstFailInfo>(puzzle.stageFirstFailInfoObj, windows);
        UseSkillManager useSkill = Make<UseSkillManager>(puzzle.transform);
        useSkill.listSkillButton = Items<UseSkillButton>(useSkill, 4);
        UserSkillType[] spells = { UserSkillType.Meteo, UserSkillType.Invincible, UserSkillType.Fear, UserSkillType.Heal };
        for (int i = 0; i < spells.Length; i++)
        {
            useSkill.listSkillButton[i].skillButtonType = spells[i];
        }
        CampAtkManager campAtk = Make<CampAtkManager>(puzzle.transform);
        campAtk.missaileSprite.gameObject.AddComponent<TweenColor>();
        campAtk.effGlowSprite.gameObject.AddComponent<TweenColor>();
        campAtk.shotLabel.gameObject.AddComponent<TweenColor>();
        campAtk.shotLabel.gameObject.AddComponent<TweenScale>();
        foreach (System.Type part in new[] { typeof(BattleManager), typeof(StageBossAppear), typeof(MiniMapManager), typeof(BuffCacheManager),
            typeof(SameCharViewer), typeof(PuzzleContents), typeof(PuzzleTopMenuInfo), typeof(BattleUserSkill), typeof(GameMoneyInfo),
            typeof(GameMoneyGetEff), typeof(BattleSceneWarp), typeof(MoneyManager), typeof(LobbyCharManager), typeof(GiftManager), typeof(MenuContents),
            typeof(AdCashManager), typeof(DailyShopManager), typeof(HelpNotice) })
        {
            Make(part, transform);
        }
        // The full-screen daily shop waits out of view until the menu shows it.
        MyUtils.MoveToHidePosX(DailyShopManager.instance.transform);
        // The battle bar's user skill slots: one per skill, so every equipped skill has its button.
        BattleUserSkill.instance.userSkillButtonArray = Items<UserSkillButton>(BattleUserSkill.instance, 5);

        // The help tip waits hidden until a help icon is pressed.
        windows.Add(HelpNotice.instance.pivot);

        // The battle field: the background's corners, layers and two tile prefabs, the castle's
        // three lanes, the minimap strip and its camera frame.
        GameObject bg = new GameObject("BattleBg");
        bg.SetActive(false);
        bg.transform.SetParent(transform, false);
        foreach (string part in new[] { "bottomLeftTr", "topRightTr", "bgPivotTr", "bgTopPivotTr", "bgBottomPivotTr", "bgObjStuffPivotTr" })
        {
            new GameObject(part).transform.SetParent(bg.transform, false);
        }
        BattleBg battleBg = bg.AddComponent<BattleBg>();
        battleBg.bgTiledPrefab = Resources.Load<GameObject>("BattleBgTiled");
        battleBg.bgObjectPrefab = Resources.Load<GameObject>("BattleBgObject");
        bg.SetActive(true);
        GameObject castle = new GameObject("StageCastle");
        castle.SetActive(false);
        castle.transform.SetParent(transform, false);
        Transform[] lanes = new Transform[3];
        for (int i = 0; i < lanes.Length; i++)
        {
            lanes[i] = new GameObject("Lane" + i).transform;
            lanes[i].SetParent(castle.transform, false);
        }
        castle.AddComponent<StageCastle>().laneTrArray = lanes;
        castle.SetActive(true);
        MiniMapManager.instance.miniMapSprite.gameObject.AddComponent<MiniMap>().name = "MiniMap";
        MiniMapManager.instance.miniMapCameraSprite.gameObject.AddComponent<MiniMapBox>().name = "MiniMapBox";

        foreach (GameObject window in windows)
        {
            window.SetActive(false);
        }
    }

    T Make<T>(Transform parent) where T : Component
    {
        return Make<T>(typeof(T).Name, parent);
    }

    T Make<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    Component Make(System.Type type, Transform parent)
    {
        GameObject go = new GameObject(type.Name);
        go.transform.SetParent(parent, false);
        return go.AddComponent(type);
    }

    /// <summary>
    /// A window object takes its component's name and the component.
    /// </summary>
    T Window<T>(GameObject go, List<GameObject> windows) where T : Component
    {
        go.name = typeof(T).Name;
        windows.Add(go);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// An array the scene would fill: count children carrying T.
    /// </summary>
    T[] Items<T>(Component owner, int count) where T : Component
    {
        T[] items = new T[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = Make<T>(typeof(T).Name + i, owner.transform);
        }
        return items;
    }

    IEnumerator Start()
    {
        Singleton<MyDeviceTime>.Instance.Init();
        Singleton<MyAssetBundleManager>.Instance.Init();
        Singleton<MyAnalytics>.Instance.Init();
        Singleton<MyAdsManager>.Instance.Init();
        Singleton<VelrovoDownloader>.Instance.Init();
        // MyDeviceTime reads the clock pair after its first wait.
        yield return new WaitForSeconds(0.2f);

        if (!Singleton<MyLocalDataManager>.Instance.LoadFromLocalDB())
        {
            StartNewPlayer();
        }
        gameData.GetCharLv();
        UpdateAllyBuffInfoList();

        gameData.isReady = true;
        MenuManager.instance.InitMenu();
        // The first loading screen lifts off the menu; then the player can play.
        BattleSceneWarp.instance.Stop();
        while (BattleSceneWarp.instance.gameObject.activeSelf)
        {
            yield return null;
        }
        isReady = true;
    }

    /// <summary>
    /// A new player's team: the first three heroes of the lowest grade.
    /// </summary>
    void StartNewPlayer()
    {
        List<CharInfo> starters = CharTable.instance.GetCharListFromGrade(1);
        for (int i = 0; i < starters.Count && i < 3; i++)
        {
            GD_Char gd_char = CharSettingManager.instance.DefaultSetGDChar(starters[i], 0);
            gameData.charList.Add(gd_char);
            gameData.userInfo.Team1.Add(gd_char.objectId);
        }
        CommonData.SaveUserInfoInLocal();
    }

    /// <summary>
    /// The album buffs of a team: what the owned evolved and transcended heroes give their whole
    /// team (the buffs aimed at the hero itself are applied by the hero).
    /// </summary>
    public void UpdateAllyBuffInfoList()
    {
        AllyBuffInfo info = EmptyAllyBuffInfo(gameData.userInfo.UserId, BuffTeamType.StageTeam);
        foreach (GD_Char gd_char in gameData.charList)
        {
            if (!gd_char.IsEvolve)
            {
                continue;
            }
            CharInfo charInfo = CharTable.instance.GetCharInfo(gd_char.CharId);
            info.evolveBuffInfoList.AddRange(charInfo.AbilityBuffInfoList.FindAll(x => x.BuffTarget != TargetType.Me));
            for (int i = 0; i < charInfo.TranscendBuffInfoList.Count && i < gd_char.Transcend; i++)
            {
                info.transcendBuffInfoList.AddRange(charInfo.TranscendBuffInfoList[i].BuffInfoList.FindAll(x => x.BuffTarget != TargetType.Me));
            }
        }
        _allyBuffInfoList.Clear();
        _allyBuffInfoList.Add(info);
    }

    /// <summary>
    /// An unknown user or team gets empty lists.
    /// </summary>
    public AllyBuffInfo GetAllyBuffInfo(string userId, BuffTeamType type)
    {
        int idx = _allyBuffInfoList.FindIndex(x => x.userId == userId && x.buffTeamType == type);
        if (idx != -1)
        {
            return _allyBuffInfoList[idx];
        }
        return EmptyAllyBuffInfo(userId, type);
    }

    static AllyBuffInfo EmptyAllyBuffInfo(string userId, BuffTeamType type)
    {
        return new AllyBuffInfo
        {
            userId = userId,
            buffTeamType = type,
            lvSkillBuffInfoList = new List<BuffInfo>(),
            evolveBuffInfoList = new List<BuffInfo>(),
            transcendBuffInfoList = new List<BuffInfo>(),
            equipSetBuffInfoList = new List<BuffInfo>(),
            teamBuffInfoList = new List<BuffInfo>()
        };
    }

    /// <summary>
    /// The hero list in the order of the hero screen's sort buttons; other sort types keep the
    /// list's order.
    /// </summary>
    public List<GD_Char> GetSortedGD_Char(List<GD_Char> list, SortType type, bool isDescend)
    {
        System.Func<GD_Char, double> key;
        switch (type)
        {
            case SortType.Grade: key = x => CharTable.instance.GetCharInfo(x.CharId).Grade; break;
            case SortType.Level: key = x => x.Level; break;
            case SortType.Enhance: key = x => x.Enhance; break;
            case SortType.Atk: key = x => Stat(x).Atk; break;
            case SortType.Hp: key = x => Stat(x).Hp; break;
            default: return list;
        }
        return isDescend ? list.OrderByDescending(key).ToList() : list.OrderBy(key).ToList();
    }

    CharStat Stat(GD_Char gd_char)
    {
        return statUtils.GetBattleCharStat(StatUseType.CharDetails, gameData.userInfo.UserId, CharTable.instance.GetCharInfo(gd_char.CharId), gd_char);
    }
}
