using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One attendance day of a reward set; the player's claimed and claimable days are kept by
/// DailyRewardId in GD_UserInfo.
/// </summary>
[Serializable]
public struct DailyRewardInfo
{
    public string DailyRewardId;
    public ObscuredInt RewardSet;               // the attendance set the day belongs to
    public ObscuredInt Day;
    public List<RewardListItemExpansion> RewardList;
}
