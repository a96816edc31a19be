/*
 * Capsule tiers from Bronze to Sapphire, with None as zero.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum CapsuleType
{
    None,
    Bronze,
    Silver,
    Emerald,
    Sapphire
}
