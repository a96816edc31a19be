using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// An offer of the daily shop. DailyShopId is plain, as it is compared with the bought
/// ids in GD_UserInfo.BuyDailyShopItemList; RewardValue is an amount or a CharId.
/// </summary>
[Serializable]
public struct DailyShopInfo
{
    public string DailyShopId;
    public ObscuredInt Day;                     // the shop day (1 to the last day) that offers it
    public ObscuredInt LimitedCount;
    public PurchaseType PurchaseType;
    public ObscuredInt Use;                     // price
    public RewardType RewardType;
    public ObscuredString RewardValue;
    public ObscuredInt RewardCount;
}
