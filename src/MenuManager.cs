using UnityEngine;

/// <summary>
/// The lobby menu: its buttons open the windows of PopupManager, its red dots mark what waits to
/// be claimed or upgraded, and it is hidden while a battle runs. GameMaster starts it with
/// InitMenu once the game data is ready.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager instance;

    // The lobby's own UI, hidden during a battle.
    public GameObject menuUIObj;
    public UISprite bgMenuSprite;
    public GameObject MenuTestButtonsParentObj;

    public UIAtlas uiCommonAtlas;
    public UIAtlas uiLargeCommonAtlas;

    // Scene objects other screens reach through the menu.
    public GameObject tutorialManagerObj;
    public GameObject PuzzleManagerObj;
    public GameObject SettingManagerObj;
    public StageInfoManager stageInfoManager;
    public GameObject stageCharInfoManagerObj;
    public StageCharInfoManager stageCharInfoManager;

    // Red dots
    public GameObject charUpgradeableTickerObj;
    public GameObject charUpgradeableTicker2Obj;
    public GameObject dailyRewardTickerObj;
    public GameObject packageShopFreeTickerObj;
    public GameObject chestShopFreeTickerObj;
    public GameObject missionTickerObj;

    // True while the lobby is the screen shown (no battle).
    public bool IsMenu = false;

    // Admin mode: stages past the best one can be chosen and the test buttons show.
    public bool IsAdmin = false;

    // The cross promotion follows the more-games panel once a run.
    public bool IsAbleShowCrossPromotion = true;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The first showing of the menu at the start: the lobby and its heroes.
    /// </summary>
    public void InitMenu()
    {
        ShowMenuManager(null);
        LobbyCharManager.instance.ReSpawnLobbyChars();
    }

    /// <summary>
    /// Shows the lobby over the screen being left, which moves out of view (as the battle start
    /// moves the puzzle into view). A new day opens its attendance reward and the daily shop's next
    /// day; the money and the red dots are brought up to date.
    /// </summary>
    public void ShowMenuManager(GameObject hideObj)
    {
        if (hideObj != null)
        {
            MyUtils.MoveToHidePosX(hideObj.transform);
        }

        IsMenu = true;
        menuUIObj.SetActive(true);
        MenuTestButtonsParentObj.SetActive(IsAdmin);

        MoneyManager.instance.UpdateMoney();

        // Both move on once a calendar day; the attendance check saves.
        DailyShopManager_New.instance.CalcDay();
        DailyRewardManager.instance.CheckAttendance();

        CommonData.CheckCharUpgradeable();
        CommonData.CheckDailyReward();
        CommonData.CheckFreeProducts();
        MissionCheck();
    }

    public void HideMenuManager()
    {
        menuUIObj.SetActive(false);
    }

    /// <summary>
    /// The missions button's red dot: a daily mission or an achievement step ready to claim.
    /// </summary>
    public void MissionCheck()
    {
        missionTickerObj.SetActive(MissionManager_P.IsDailyMissionGetAble() || MissionManager_P.IsAchieveGetAble());
    }

    //---------------------------------------------------------------------------------------------
    //Menu Button Actions (the shop windows play the button sound themselves)

    public void ShowCharSettingManager()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowCharSettingManager(bRc =>
        {
        });
    }

    public void ShowLaboratoryManager()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowLaboratoryManager(bRc =>
        {
        });
    }

    public void ShowpopupCampLevelUpDescObj()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowpopupCampLevelUpDescObj(bRc =>
        {
        });
    }

    public void ShowShopManager()
    {
        PopupManager.instance.ShowShopManager(ShopTabType.ChestShop, bRc =>
        {
            MoneyManager.instance.UpdateMoney();
        });
    }

    public void ShowShopManager_Money()
    {
        PopupManager.instance.ShowShopManager_Money(ShopTabType.CashShop, bRc =>
        {
            MoneyManager.instance.UpdateMoney();
        });
    }

    public void ShowShopManager_Package()
    {
        PopupManager.instance.ShowShopManager_Package(ShopTabType.PackageShop, bRc =>
        {
            MoneyManager.instance.UpdateMoney();
        });
    }

    public void ShowShopManager_Chest()
    {
        PopupManager.instance.ShowShopManager_Chest(ShopTabType.ChestShop, bRc =>
        {
            MoneyManager.instance.UpdateMoney();
        });
    }

    /// <summary>
    /// The full-screen daily shop (DailyShopManager) in the lobby's place; its GoMenu brings the
    /// lobby back.
    /// </summary>
    public void ShowDailyShopManager()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        HideMenuManager();
        MyUtils.MoveToShowPosX(DailyShopManager.instance.transform);
        DailyShopManager.instance.InitDailyShop();
    }

    public void ShowMissionManager()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowMissionManager(bRc =>
        {
        });
    }

    public void ShowDailyRewardManager()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowDailyRewardManager(bRc =>
        {
        });
    }

    public void ShowSettingManager()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowSettingManager(bRc =>
        {
        });
    }

    /// <summary>
    /// The stage select: the menu's battle button, and where a stage result returns to.
    /// </summary>
    public void ShowStageInfo()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowStageInfoManager(bRc =>
        {
        });
    }

    public void ShowVelrovoMoreGames()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        if (Singleton<VelrovoDownloader>.Instance.IsReadyMoreGame(true) == false)
        {
            Singleton<MyVelrovoUtils>.Instance.OpenMoreGameURL();
            return;
        }
        PopupManager.instance.ShowMeltatixMoreGames(bRc =>
        {
        });
    }

    public void ShowPopupCrossPromotion()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowPopupCrossPromotion(bRc =>
        {
        });
    }

    /// <summary>
    /// Admin mode only: the admin window (PopupManager's popupAdminModePrefab).
    /// </summary>
    public void ShowPopupAdmin()
    {
        if (!IsAdmin)
            return;

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        GameObject popupAdminObj = PopupManager.instance.popupAdminModePrefab;
        popupAdminObj.SetActive(true);

        StackPopupItem item = new StackPopupItem
        {
            go = popupAdminObj,
            isRoot = false
        };
        PopupManager.instance.PushPopupStack(item);

        popupAdminObj.GetComponent<PopupAdmin>().Init(bRc =>
        {
            PopupManager.instance.PopPopupStack();
        });
    }
}
