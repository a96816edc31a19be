/*
 * Attack attributes numbered from 1, so the default zero matches no member.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum AtkAttributeType
{
    None    = 1,
    Light   = 2,
    Dark    = 3,
}
