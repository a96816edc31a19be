using System;

/// <summary>
/// A cleared stage in GD_UserInfo.ClearStageInfoList with the stars won there; the star screens add
/// Star up per Chapter and Difficulty.
/// </summary>
[Serializable]
public struct ClearStageInfo
{
    public string StageId;
    public int Star;
    public int Chapter;
    public DifficultyType Difficulty;
}
