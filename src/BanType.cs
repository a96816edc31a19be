/*
 * Ban categories, implicitly numbered from None at zero through G6.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum BanType
{
    None,
    Heaven,
    Middle,
    Devil,
    Air,
    Melee,
    Range,
    G2,
    G3,
    G4,
    G5,
    G6,
}
