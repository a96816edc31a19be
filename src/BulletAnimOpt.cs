/*
 * Bullet animation options: None at zero, then low, mid and high moves.
 */
using UnityEngine;

public enum BulletAnimOpt
{
    None = 0,
    move_low,
    move_mid,
    move_high,
}
