/*
 * Team contexts a buff belongs to; StageTeam is zero, the default.
 */
using UnityEngine;

public enum BuffTeamType
{
    StageTeam,
    DungeonTeamA,
    DungeonTeamB,
    DungeonTeamC,
    PvPTeam,
    EliteTeam,
    RaidTeam,
    OfflineTeam,
    RebirthTeam,

}
