using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One daily mission row of DailyMissionTable_P: done when today's count for MissionType reaches
/// MissionClearValue.
/// </summary>
[Serializable]
public struct DailyMissionInfo_P
{
    public ObscuredInt MissionId;
    public ObscuredInt SortOrder;
    public OpenType OpenType;
    public MissionType MissionType;
    public ObscuredInt MissionClearValue;
    public List<RewardListItem> RewardList;
}
