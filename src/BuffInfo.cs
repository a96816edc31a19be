/*
 * One buff: its type, its target and an obscured numeric value.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public struct BuffInfo
{
    public BuffType						BuffType;
    public TargetType				BuffTarget;
    public ObscuredDouble				BuffValue;
}
