/*
 * Battle outcome: win, lose or timeout, with None as the zero default.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum BattleResultType
{
    None,
    Win,
    Lose,
    TimeOut,
}
