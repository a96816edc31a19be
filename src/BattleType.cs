/*
 * Battle modes, with None as the zero default for an unset field.
 */
using UnityEngine;

public enum BattleType
{
    None,
    Stage,
    PvP,
    Elite,
    Raid,
}
