using System;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The shop with every money tab: hero chests (ChestShopManager), gems for real money (CashShopItem
/// rows of CashShopTable) and gold for gems (GoldShopManager). Only one tab's contents are shown at
/// a time. The package and daily tabs are ShopManager_Package's.
/// </summary>
public class ShopManager : MonoBehaviour
{
    public static ShopManager instance;

    private Action<bool> _callbackFunc;

    // Show Tab
    // The chest and gold shop managers are the scene's only ones, shared with ShopManager_Chest and
    // ShopManager_Money; the window showing one takes it under its own object.
    public ChestShopManager chestShopManager;
    public GoldShopManager goldShopManager;
    public GameObject cashShopObj;
    public UIGrid cashShopGrid;
    public UIPanel cashScrollViewPanel;
    public UIScrollView cashScrollView;

    // TabMenu
    public UILabel shopNameLabel;
    public UISprite shopIconSprite;
    public TabBtn chestShopTabBtn;
    public TabBtn cashShopTabBtn;
    public TabBtn goldShopTabBtn;

    private string _cashShopItemName = "CashShopItem";
    private float _startCashScrollViewPos;
    private float _startCashScrollViewOffsetPos;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
    }

    public void InitShop(ShopTabType type, Action<bool> callback)
    {
        _callbackFunc = callback;

        // Every tab is closed first so the activeSelf checks of the Show methods can't skip the
        // tab asked for.
        HideChestShop();
        HideGoldShop();
        HideCashShop();

        switch (type)
        {
            case ShopTabType.ChestShop:
                ShowChestShop(false);
                break;
            case ShopTabType.CashShop:
                ShowCashShop(false);
                break;
            case ShopTabType.GoldShop:
                ShowGoldShop(false);
                break;
        }
    }

    //---------------------------------------------------------------------------------------------
    //Tab Menu Button Actions

    public void OnChestShopButtonClick()
    {
        ShowChestShop();
    }

    public void ShowChestShop(bool isButtonSound = true)
    {
        if (chestShopManager.gameObject.activeSelf && chestShopManager.transform.parent == transform)
            return;

        if (isButtonSound)
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        shopNameLabel.text = Language.Get("SHOP_TAB_ChestShop", "UIShop");
        shopIconSprite.spriteName = "ico_treasure_n";
        chestShopTabBtn.SelectTab();

        HideGoldShop();
        HideCashShop();

        chestShopManager.DestroyChestShop();
        chestShopManager.transform.SetParent(transform, false);
        chestShopManager.gameObject.SetActive(true);
        chestShopManager.InitChestShop();
    }

    public void OnCashShopButtonClick()
    {
        ShowCashShop();
    }

    public void ShowCashShop(bool isButtonSound = true)
    {
        if (cashShopObj.activeSelf)
            return;

        if (isButtonSound)
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        shopNameLabel.text = Language.Get("SHOP_TAB_CashShop", "UIShop");
        shopIconSprite.spriteName = "ico_shop_cash_n";
        cashShopTabBtn.SelectTab();

        HideChestShop();
        HideGoldShop();

        cashShopObj.SetActive(true);
        ShowCashShopItems();
    }

    public void OnGoldShopButtonClick()
    {
        ShowGoldShop();
    }

    public void ShowGoldShop(bool isButtonSound = true)
    {
        if (goldShopManager.gameObject.activeSelf && goldShopManager.transform.parent == transform)
            return;

        if (isButtonSound)
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        shopNameLabel.text = Language.Get("SHOP_TAB_GoldShop", "UIShop");
        shopIconSprite.spriteName = "ico_gold_02_n";
        goldShopTabBtn.SelectTab();

        HideChestShop();
        HideCashShop();

        goldShopManager.RemoveGoldShop();
        goldShopManager.transform.SetParent(transform, false);
        goldShopManager.gameObject.SetActive(true);
        goldShopManager.InitGoldShop();
    }

    void HideChestShop()
    {
        if (chestShopManager.transform.parent == transform)
        {
            chestShopManager.RemoveChestShop();
            chestShopManager.gameObject.SetActive(false);
        }
    }

    void HideGoldShop()
    {
        if (goldShopManager.transform.parent == transform)
        {
            goldShopManager.RemoveGoldShop();
            goldShopManager.gameObject.SetActive(false);
        }
    }

    void HideCashShop()
    {
        DestroyCashShop();
        cashShopObj.SetActive(false);
    }

    /// <summary>
    /// One pooled CashShopItem a row of CashShopTable; each shows its price from the store.
    /// </summary>
    void ShowCashShopItems()
    {
        Vector3 pos = cashScrollViewPanel.transform.localPosition;
        pos.x = _startCashScrollViewPos;
        cashScrollViewPanel.transform.localPosition = pos;

        Vector2 offset = cashScrollViewPanel.clipOffset;
        offset.x = _startCashScrollViewOffsetPos;
        cashScrollViewPanel.clipOffset = offset;

        for (int i = 0; i < CashShopTable.instance.cashShopList.Count; i++)
        {
            Transform itemTrans = PoolManager.Pools["UI"].Spawn(_cashShopItemName, cashShopGrid.transform);
            itemTrans.localScale = Vector3.one;
            itemTrans.localPosition = new Vector3(0f, 0f, -50f);
            itemTrans.gameObject.GetComponent<CashShopItem>().SetCashShopItem(CashShopTable.instance.cashShopList[i]);

            // Toggled so a reused pool item runs its enable logic with the new data.
            itemTrans.gameObject.SetActive(false);
            itemTrans.gameObject.SetActive(true);
        }

        cashShopGrid.onReposition = OnCashGridReposition;
        cashShopGrid.repositionNow = true;
    }

    public void OnCashGridReposition()
    {
        cashScrollView.restrictWithinPanel = true;
    }

    void DestroyCashShop()
    {
        if (cashScrollViewPanel.gameObject.GetComponent<SpringPanel>() != null)
        {
            Destroy(cashScrollViewPanel.gameObject.GetComponent<SpringPanel>());
        }
        cashScrollView.restrictWithinPanel = false;

        // Each despawn moves child 0 out of the grid, so the count is taken once.
        int childCount = cashShopGrid.GetChildList().Count;
        for (int i = 0; i < childCount; i++)
        {
            PoolManager.Pools["UI"].Despawn(cashShopGrid.transform.GetChild(0), Pool_UI.instance.gameObject.transform);
        }
    }

    public void RemoveShop()
    {
        // The shared managers are emptied only while this window holds them.
        if (chestShopManager.transform.parent == transform)
        {
            chestShopManager.RemoveChestShop();
        }
        if (goldShopManager.transform.parent == transform)
        {
            goldShopManager.RemoveGoldShop();
        }
        DestroyCashShop();
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    private void DestroyMe()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        RemoveShop();

        CommonData.CheckFreeProducts();
        CommonData.CheckCharUpgradeable();

        CommonData.SaveUserInfoInLocal();

        if (_callbackFunc != null)
            _callbackFunc(true);

        MenuManager.instance.MissionCheck();

        gameObject.SetActive(false);
    }
}
