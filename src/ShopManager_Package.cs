/*
 * Controls the shop window and switches between the package tab and the daily tab. InitShop first
 * advances the daily-shop day, then sets the free ticker and opens the requested tab. Each Show
 * method does nothing if its tab is already open; otherwise it empties and hides the other tab and
 * initializes its own. Closing empties both tabs, runs the shared checks, saves user info, calls
 * the callback given to InitShop and hides the window.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PathologicalGames;
using UnityEngine;

public class ShopManager_Package : MonoBehaviour
{
    public static ShopManager_Package instance;

    private Action<bool> _callbackFunc;

    // Show Tab
    public GameObject packageShopManagerObj;
    public GameObject dailyShopManagerObj;

    // TabMenu
    public UILabel shopNameLabel;
    public UISprite shopIconSprite;
    public TabBtn[] tabBtns;

    public UILabel withdrawalLabel;
    public GameObject withrawalObj;

    public GameObject packageFreeTickerObj;

    public GameObject DailyShopDescObj;

    private StringBuilder _sb = new StringBuilder();

    void Awake()
    {
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
    }

    public void InitShop(ShopTabType type, Action<bool> callback)
    {
        DailyShopManager_New.instance.CalcDay();
        withdrawalLabel.text = Language.Get("SHOP_CASH_LBL_ShopDesc", "UIShop");

        // Called with true when the window closes.
        _callbackFunc = callback;
        CheckFree();
        UpdateTabMenu(type);
    }

    private void UpdateTabMenu(ShopTabType type)
    {
        // Both tabs are hidden first, so the activeSelf check in the Show methods can't skip
        // opening the tab.
        packageShopManagerObj.SetActive(false);
        dailyShopManagerObj.SetActive(false);

        switch (type)
        {
            case ShopTabType.PackageShop:
                ShowPackageShop(false);
                // Index 1 is the package tab button and index 0 the daily one.
                tabBtns[1].SelectTab();
                break;
            case ShopTabType.DailyShop:
                ShowDailyShop(false);
                tabBtns[0].SelectTab();
                break;
        }
    }

    //---------------------------------------------------------------------------------------------
    //Tab Menu Button Actions

    public void OnPackageShopButtonClick()
    {
        ShowPackageShop();
    }

    public void ShowPackageShop(bool isButtonSound = true)
    {
        // Repeated clicks on the open tab do nothing, so no sound plays and nothing is rebuilt.
        if (packageShopManagerObj.activeSelf)
            return;
        
        DailyShopDescObj.SetActive(false);
        // The withdrawal notice shows only on the package tab and only for Korean language.
        if (MyUtils.IsKoreaLanguage())
            withrawalObj.SetActive(true);
        else
            withrawalObj.SetActive(false);

        if (isButtonSound)
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        shopNameLabel.text = Language.Get("SHOP_TAB_PackageShop", "UIShop");
        shopIconSprite.spriteName = "ico_gift_n";

        // The pooled daily items are returned before their container is hidden.
        dailyShopManagerObj.GetComponent<DailyShopManager_New>().RemoveDailyShop();
        dailyShopManagerObj.SetActive(false);

        packageShopManagerObj.SetActive(true);
        packageShopManagerObj.GetComponent<PackageShopManager_New>().InitPackageShop();
    }

    public void OnDailyShopButtonClick()
    {
        ShowDailyShop();
    }

    public void ShowDailyShop(bool isButtonSound = true)
    {
        if (dailyShopManagerObj.activeSelf)
            return;

        DailyShopDescObj.SetActive(true);

        withrawalObj.SetActive(false);

        if (isButtonSound)
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        shopNameLabel.text = Language.Get("SHOP_TAB_DailyShop", "UIShop");
        shopIconSprite.spriteName = "ico_gift_n";

        packageShopManagerObj.GetComponent<PackageShopManager_New>().RemovePackageShop();
        packageShopManagerObj.SetActive(false);

        dailyShopManagerObj.SetActive(true);
        dailyShopManagerObj.GetComponent<DailyShopManager_New>().InitDailyShop();
    }

    public void CheckFree()
    {
        packageFreeTickerObj.SetActive(false);

        // The ticker turns on if any free offer today still has claims left. Free offers with
        // limits 1 and 2, claimed 1 and 1, give true because of the second.
        List<DailyShopInfo> dailyShopInfoList = DailyShopTable.instance.GetDailyShopInfoByDay(GameData.instance.userInfo.CurrentDay);
        for (int i = 0; i < dailyShopInfoList.Count; i++)
        {
            if (dailyShopInfoList[i].PurchaseType == PurchaseType.None)
            {
                int count = 0;
                for (int j = 0; j < GameData.instance.userInfo.BuyDailyShopItemList.Count; j++)
                {
                    if (GameData.instance.userInfo.BuyDailyShopItemList[j] == dailyShopInfoList[i].DailyShopId)
                        count++;
                }
                if (count < dailyShopInfoList[i].LimitedCount)
                {
                    packageFreeTickerObj.SetActive(true);
                }
            }
        }
    }

    public void RemoveShop()
    {
        packageShopManagerObj.GetComponent<PackageShopManager_New>().RemovePackageShop();
        dailyShopManagerObj.GetComponent<DailyShopManager_New>().RemoveDailyShop();
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    private void DestroyMe()
    {
        RemoveShop();

        // These checks run after the shop's purchases, and user info is saved afterwards, so it
        // includes them.
        CommonData.CheckFreeProducts();
        CommonData.CheckCharUpgradeable();

        CommonData.SaveUserInfoInLocal();

        if (_callbackFunc != null)
            _callbackFunc(true);

        MenuManager.instance.MissionCheck();

        // The window is only deactivated, so the same instance is reused by the next InitShop.
        gameObject.SetActive(false);
    }

    public void OnWithdrawalButtonClick()
    {
        Singleton<MyVelrovoUtils>.Instance.OpenShopRefundPolicyPage();
    }
}
