using System;

/// <summary>
/// Unopened hero chests the player holds, per chest grade (GD_UserInfo.HaveChestCnt).
/// </summary>
[Serializable]
public class HaveChestCnt
{
    public int NormalCharChestCnt;
    public int RareCharChestCnt;
    public int EpicCharChestCnt;
    public int LegendCharChestCnt;
}
