/*
 * Buff groups with implicit values from None at zero; inserting a member shifts every later value,
 * which changes what stored numbers map to.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum BuffGroup
{
    None = 0,
    GameSpeed,
    OfflineSpeed,
    RebirthSoul,
    QuestCompleteTime,
    RebirthStartFloor,
    QuestAutoCashDiscount,
    DungeonCompleteTime,
    DungeonMaterial,
    PvPTicketChargeTime,
    CharGachaTicket,
    CharGradeFixTicket6,
    Cash,
    EquipGachaTicket,
    DungeonAutoTicket,
    EquipGradeFixTicket6,
    Honor,
    RaidTicketChargeTime,
    CharAtk,
    HonorGet,
    RebirthStoneGet,
    GameAuto
}
