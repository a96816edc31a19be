/*
 * Buff reward kinds with implicit values from zero. Most stat groups come as a Plus and Times
 * pair, while quest auto cash discount and the ticket charge times have only Plus, and the members
 * prefixed Daily form a final block.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum BuffRewardType
{
    /// <summary>
    /// Values are positional, so reordering members remaps any stored numbers.
    /// </summary>
    None,
    RebirthSoulPlus,
    RebirthSoulTimes,
    RebirthStartFloorPlus,
    RebirthStartFloorTimes,
    DungeonCompleteTimePlus,
    DungeonCompleteTimeTimes,
    DungeonMaterialPlus,
    DungeonMaterialTimes,
    QuestCompleteTimePlus,
    QuestCompleteTimeTimes,
    GameSpeedPlus,
    GameSpeedTimes,
    OfflineSpeedPlus,
    OfflineSpeedTimes,
    CharAtkPlus,
    CharAtkTimes,
    HonorGetPlus,
    HonorGetTimes,
    RebirthStoneGetPlus,
    RebirthStoneGetTimes,
    QuestAutoCashDiscountPlus,
    PvPTicketChargeTimePlus,
    RaidTicketChargeTimePlus,
    GameAuto,
    DailyCash,
    DailyHonor,
    DailyCharGradeFixTicket6,
    DailyEquipGradeFixTicket6,
    DailyCharGachaTicket,
    DailyEquipGachaTicket,
    DailyDungeonAutoTicket
}
