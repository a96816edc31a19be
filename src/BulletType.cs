/*
 * Bullet behaviour kinds with explicit values 0 to 10, so stored numbers keep mapping to the same
 * member.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum BulletType
{
    None                    = 0,
    Arrow                   = 1,
    PassThroughArrow        = 2,
    Bomb                    = 3,
    SmartBomb               = 4,
    Missile                 = 5,
    TweenMeteo              = 6,
    Spawn                   = 7,
    SpawnPos                = 8,
    Attach                  = 9,
    TweenMissile            = 10,

}
