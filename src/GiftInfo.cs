using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One gift row of GiftTable.
/// </summary>
[Serializable]
public struct GiftInfo
{
    public ObscuredString GiftId;
    public RewardType RewardType;
    public ObscuredInt RewardValue;
}
