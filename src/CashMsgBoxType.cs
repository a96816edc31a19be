/*
 * Kinds of cash message box, one per purchasable action; ExtendTeam is zero, the default of an
 * unset field.
 */
using UnityEngine;

public enum CashMsgBoxType
{
    ExtendTeam,
    ExtendTeamSlot,
    ExtendCharInven,
    ExtendEquipInven,
    ExtendDungeonTeamSlot,
    UnitPieceReset,
    CampMasteryReset,
    EliteContinue,
    RefreshRoulette,
    DoRoulette,
    DoRebirth,
    DoUnitToSoul,
    GetDoubleMatExplore,
    GetAutoExploreTicket,
    CommonCashBuy,
}
