/*
 * Background music choice; Lobby is zero, so it is the default.
 */
using UnityEngine;

public enum BgmType
{
    Lobby,
    Stage,
}
