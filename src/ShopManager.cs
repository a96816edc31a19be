using System;

/// <summary>
/// The shop with every money tab: the hero chests (ChestShopManager) and ShopManager_Money's gem
/// and gold tabs. Only one tab's contents are shown at a time. The package and daily tabs are
/// ShopManager_Package's.
/// </summary>
public class ShopManager : ShopManager_Money
{
    public static new ShopManager instance;

    // The chest shop manager is the scene's only one, shared with ShopManager_Chest; the window
    // showing it takes it under its own object.
    public ChestShopManager chestShopManager;

    public TabBtn chestShopTabBtn;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
    }

    public override void InitShop(ShopTabType type, Action<bool> callback)
    {
        // Every tab is closed first so the activeSelf checks of the Show methods can't skip the
        // tab asked for.
        HideChestShop();
        base.InitShop(type, callback);

        if (type == ShopTabType.ChestShop)
            ShowChestShop(false);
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

    public override void ShowCashShop(bool isButtonSound = true)
    {
        if (!cashShopObj.activeSelf)
            HideChestShop();
        base.ShowCashShop(isButtonSound);
    }

    public override void ShowGoldShop(bool isButtonSound = true)
    {
        if (!goldShopManager.gameObject.activeSelf || goldShopManager.transform.parent != transform)
            HideChestShop();
        base.ShowGoldShop(isButtonSound);
    }

    void HideChestShop()
    {
        if (chestShopManager.transform.parent == transform)
        {
            chestShopManager.RemoveChestShop();
            chestShopManager.gameObject.SetActive(false);
        }
    }

    public override void RemoveShop()
    {
        // The shared managers are emptied only while this window holds them.
        if (chestShopManager.transform.parent == transform)
        {
            chestShopManager.RemoveChestShop();
        }
        base.RemoveShop();
    }
}
