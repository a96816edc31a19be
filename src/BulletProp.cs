/*
 * Holds a bullet's skill flag and move speed as ObscuredTypes anti-cheat values.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class BulletProp : MonoBehaviour
{
    public ObscuredBool isSkillBullet;
    public ObscuredFloat moveSpeed;
}
