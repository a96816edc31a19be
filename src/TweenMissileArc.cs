using UnityEngine;

/// <summary>
/// The state of a missile's arc (BulletBase.ShootTweenMissile): ty and g give the rise and fall,
/// and elapsedTime runs to reachTime at speed per second.
/// </summary>
public class TweenMissileArc
{
    public Vector3 startPos;
    public Vector3 endPos;
    public Vector3 prevPos;
    public float g;
    public float speed;
    public float maxHeight;
    public float tx;
    public float ty;
    public float reachTime;
    public float elapsedTime;
}
