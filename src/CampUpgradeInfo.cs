/*
 * One camp upgrade step, keyed by camp id and step number, that lists its buff details.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
[System.Serializable]
public struct CampUpgradeInfo
{
    public ObscuredString CampId;
    public ObscuredInt Step;
    public ObscuredInt LabBuffUpgrade;
    public List<CampUpgradeDetailsInfo> CampUpgradeDetailsInfoList;
}
