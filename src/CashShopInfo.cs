/*
 * Defines one cash shop product: its purchase limit, purchase type, reward with bonus, and a
 * product id for each storefront.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
[System.Serializable]
public struct CashShopInfo
{
    public ObscuredString                           CashShopId;
    /// <summary>
    /// LimitedType and LimitedCount are paired: a limit kind from ItemBuyType and its count.
    /// </summary>
    public ItemBuyType                              LimitedType;
    public ObscuredInt                              LimitedCount;
    public PurchaseType                             PurchaseType;
    public ObscuredInt                              Use;
    public RewardType                               RewardType;
    public ObscuredInt                              RewardValue;
    public ObscuredInt                              RewardBonus;
    /// <summary>
    /// The three store ids are plain strings, unlike the obscured id, count and reward fields
    /// above.
    /// </summary>
    public string                                   GoogleStoreId;
    public string                                   AppleStoreId;
    public string                                   OneStoreId;
}
