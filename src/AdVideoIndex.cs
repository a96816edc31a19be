/*
 * Ad video slots, with implicit values starting at zero for GameAuto.
 */
using UnityEngine;

[System.Serializable]
public enum AdVideoIndex
{
    GameAuto,
    SpeedUp,
    GetGold,
    GetCash,
    GetHonor,
    GetBossToken,
}
