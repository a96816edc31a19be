using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A hero chest: ChestShopId is the name of its ItemType, the gold inside lies between
/// MinRewardGold and MaxRewardGold, and RewardList holds its hero tickets and, last, its price.
/// </summary>
[Serializable]
public struct ChestShopInfo
{
    public string ChestShopId;
    public ObscuredInt MinRewardGold;
    public ObscuredInt MaxRewardGold;
    public List<RewardListItem> RewardList;
}
