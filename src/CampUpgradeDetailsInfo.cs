/*
 * Has the same fields as BuffInfo and holds one camp upgrade buff's type, target and obscured
 * value.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
[System.Serializable]
public struct CampUpgradeDetailsInfo
{
    public BuffType BuffType;
    public TargetType BuffTarget;
    public ObscuredDouble BuffValue;
}
