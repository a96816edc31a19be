/*
 * Buff value mode: None at zero, then Exclusive and Merge.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum BuffValueType
{
    None = 0,
    Exclusive,
    Merge
}
