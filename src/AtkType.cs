/*
 * Attack damage kinds with explicit values 0 to 3; None is the default.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum AtkType
{
    None    = 0,
    Physical   = 1,
    Magic    = 2,
    Both   = 3,
}
