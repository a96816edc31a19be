/*
 * Defines one achievement: its clear threshold, reward and per-platform achievement ids, with most
 * values held in anti-cheat obscured types.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
public struct AchieveInfo
{
    public ObscuredInt	AchieveId;
    public ObscuredInt  Group;
    public ObscuredInt  SubIndex;
    public ObscuredInt  IconId;
    public AchieveType AchieveType;
    public ObscuredDouble	AchieveClearValue;
    public RewardType   RewardType;
    public ObscuredInt  RewardValue;
    public ObscuredString  GooglePlayAchieveId;
    public ObscuredString  GameCenterAchieveId;
}
