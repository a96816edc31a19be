using System;
using UnityEngine;

/// <summary>
/// In-app purchases of gem packs through the platform store: the store's price for a pack, and
/// a purchase that, once paid, credits the pack's gems (CashShopTable) and saves.
/// </summary>
public class MyIAPManager : MonoBehaviour
{
    public static MyIAPManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public string GetLocalizedPriceString(string productId)
    {
        return Store.GetLocalizedPrice(productId);
    }

    /// <summary>
    /// The callback gets true only when the store reports the purchase paid.
    /// </summary>
    public void PurchaseProduct(string productId, Action<bool> callback)
    {
        Store.Purchase(productId, paid =>
        {
            if (paid)
            {
                CashShopInfo info = CashShopTable.instance.cashShopList.Find(x => x.GoogleStoreId == productId);
                GameData.instance.userInfo.Cash += (int)info.RewardValue;
                CommonData.SaveUserInfoInLocal();
                MoneyManager.instance.UpdateMoney();
            }
            callback(paid);
        });
    }
}
