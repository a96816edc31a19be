/*
 * Capsule rarity tiers from Normal to URare, with None as zero.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum CapsuleType_P
{
    None, 
    Normal,
    Rare,
    SRare,
    URare
}
