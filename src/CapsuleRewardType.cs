/*
 * Capsule reward kinds: none, gold, cash or character.
 */
using System;
using UnityEngine;
[System.Serializable]
public enum CapsuleRewardType
{
        None,
        Gold,
        Cash,
        Char
}
