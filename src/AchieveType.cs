/*
 * Enumerates achievement categories with explicit numbers: None is zero and the others run from 1
 * to 18.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum AchieveType
{
    /// <summary>
    /// Unity stores enum fields as their integer values, so the explicit numbers keep saved data
    /// mapped to the same members even if the declarations are reordered.
    /// </summary>
    None = 0,
    StageClearAccu      =   1,
    CharAccu            =   2,
    EquipAccu            =   3,
    TreasureAccu            =   4,
    SoulAccu            =   5,
    RebirthAccu            =   6,
    EvolveAccu            =   7,
    PieceAccu             =   8,
    PvPBattleAccu         =   9,
    PvPGroupUp         =   10,
    SocialFeedAccu         =   11,
    RaidBattleAccu         =   12,
    AdAccu                 =13,
    DungeonBossBattleAccu         =   14,        
    MasteryAccu    =15,
    CharLvUpAccu    =16,
    CharEnhanceAccu    =17,
    CapsuleAccu    =18,
}
