using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A chapter's star reward: claimable once the stars cleared in that chapter reach StarCount.
/// RewardValue is an amount, or a CharId for RewardType.CharId (then RewardCount copies).
/// </summary>
[Serializable]
public struct ChapterRewardInfo
{
    public string ChapterRewardId;
    public ObscuredInt Chapter;
    public DifficultyType DifficultyType;
    public ObscuredInt StarCount;
    public RewardType RewardType;
    public ObscuredString RewardValue;
    public ObscuredInt RewardCount;
}
