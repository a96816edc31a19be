using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One gold pack of GoldShopTable, the same fields as CashShopInfo without the store ids.
/// </summary>
[Serializable]
public struct GoldShopInfo
{
    public ObscuredString GoldShopId;
    public ItemBuyType LimitedType;
    public ObscuredInt LimitedCount;
    public PurchaseType PurchaseType;
    public ObscuredInt Use;
    public RewardType RewardType;
    public ObscuredInt RewardValue;
    public ObscuredInt RewardBonus;
}
