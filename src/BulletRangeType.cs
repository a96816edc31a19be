/*
 * Bullet range kinds numbered 0 to 5, pairing melee or bullet with single or range, plus
 * BulletPassThrougnArrow.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum BulletRangeType
{
    None                    = 0,
    MeleeSingle             = 1,
    MeleeRange              = 2,
    BulletSingle            = 3,
    BulletRange             = 4,
    BulletPassThrougnArrow  = 5,
}
