/*
 * Position references for attacks, explicitly numbered 0 to 5, with None as zero.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum AtkPosType
{
    None = 0,
    AtkPos = 1,
    CurrPos = 2,
    OrgPos = 3,
    SkillBuffPos = 4, 
    SkillPos = 5,
}
