/*
 * Serializable bundle of achievements that share one group number and type, with a second,
 * separate platform achievement list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct	AchieveGroup
{
    public int Group;
    public AchieveType AchieveType;
    public List<AchieveInfo>	AchieveInfoList;
    public List<AchieveInfo>	PlatformAchieveInfoList;
}
