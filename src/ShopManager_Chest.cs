using System;
using UnityEngine;

/// <summary>
/// The chest shop window: the hero chests of ChestShopTable through ChestShopManager, opened with
/// held chests or bought with gems.
/// </summary>
public class ShopManager_Chest : MonoBehaviour
{
    public static ShopManager_Chest instance;

    private Action<bool> _callbackFunc;

    // Show Tab
    // The chest shop manager is the scene's one ChestShopManager, shared with ShopManager; the
    // window showing it takes it under its own object.
    public ChestShopManager chestShopManager;

    // TabMenu
    public UILabel shopNameLabel;
    public UISprite shopIconSprite;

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

        switch (type)
        {
            case ShopTabType.ChestShop:
                ShowChestShop();
                break;
        }
    }

    void ShowChestShop()
    {
        shopNameLabel.text = Language.Get("SHOP_TAB_ChestShop", "UIShop");
        shopIconSprite.spriteName = "ico_treasure_n";

        chestShopManager.DestroyChestShop();
        chestShopManager.transform.SetParent(transform, false);
        chestShopManager.gameObject.SetActive(true);
        chestShopManager.InitChestShop();
    }

    public void RemoveShop()
    {
        // The shared chest shop is emptied only while this window holds it.
        if (chestShopManager.transform.parent == transform)
        {
            chestShopManager.RemoveChestShop();
        }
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
