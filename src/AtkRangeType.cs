/*
 * Attack range: none, single target or range, numbered 0 to 2.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum AtkRangeType
{
    None	    = 0,
    Single	    = 1,
    Range		= 2,
}
