using System;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The money shop, opened from the money header's plus buttons: a gold tab (GoldShopManager: gold
/// for gems) and a gem tab (CashShopItem rows of CashShopTable, bought with real money). Only one
/// tab's contents are shown at a time. ShopManager is this window with a chest tab more.
/// </summary>
public class ShopManager_Money : MonoBehaviour
{
    public static ShopManager_Money instance;

    private Action<bool> _callbackFunc;

    // Show Tab
    // The gold shop manager is the scene's one GoldShopManager, shared by both money windows; the
    // window showing it takes it under its own object.
    public GoldShopManager goldShopManager;
    public GameObject cashShopObj;
    public UIGrid cashShopGrid;
    public UIPanel cashScrollViewPanel;
    public UIScrollView cashScrollView;

    // TabMenu
    public UILabel shopNameLabel;
    public UISprite shopIconSprite;
    public TabBtn goldShopTabBtn;
    public TabBtn cashShopTabBtn;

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

    public virtual void InitShop(ShopTabType type, Action<bool> callback)
    {
        _callbackFunc = callback;

        // Both tabs are closed first so the activeSelf checks of the Show methods can't skip the
        // tab asked for.
        HideGoldShop();
        HideCashShop();

        switch (type)
        {
            case ShopTabType.GoldShop:
                ShowGoldShop(false);
                break;
            case ShopTabType.CashShop:
                ShowCashShop(false);
                break;
        }
    }

    //---------------------------------------------------------------------------------------------
    //Tab Menu Button Actions

    public void OnGoldShopButtonClick()
    {
        ShowGoldShop();
    }

    public virtual void ShowGoldShop(bool isButtonSound = true)
    {
        if (goldShopManager.gameObject.activeSelf && goldShopManager.transform.parent == transform)
            return;

        if (isButtonSound)
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        shopNameLabel.text = Language.Get("SHOP_TAB_GoldShop", "UIShop");
        shopIconSprite.spriteName = "ico_gold_02_n";
        goldShopTabBtn.SelectTab();

        HideCashShop();

        goldShopManager.RemoveGoldShop();
        goldShopManager.transform.SetParent(transform, false);
        goldShopManager.gameObject.SetActive(true);
        goldShopManager.InitGoldShop();
    }

    public void OnCashShopButtonClick()
    {
        ShowCashShop();
    }

    public virtual void ShowCashShop(bool isButtonSound = true)
    {
        if (cashShopObj.activeSelf)
            return;

        if (isButtonSound)
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        shopNameLabel.text = Language.Get("SHOP_TAB_CashShop", "UIShop");
        shopIconSprite.spriteName = "ico_shop_cash_n";
        cashShopTabBtn.SelectTab();

        HideGoldShop();

        cashShopObj.SetActive(true);
        ShowCashShopItems();
    }

    protected void HideGoldShop()
    {
        if (goldShopManager.transform.parent == transform)
        {
            goldShopManager.RemoveGoldShop();
            goldShopManager.gameObject.SetActive(false);
        }
    }

    protected void HideCashShop()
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

    public virtual void RemoveShop()
    {
        // The shared gold shop is emptied only while this window holds it.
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
