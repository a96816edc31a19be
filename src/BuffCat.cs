/*
 * Buff categories; None is explicitly zero, and later members count up from it.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum BuffCat
{
    None = 0,
    Puzzle,
    Battle,
    Spell,
    Legend,
    Camp,
}
