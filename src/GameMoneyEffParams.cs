using UnityEngine;

/// <summary>
/// A queued money pick-up effect: coinCount coins of coinValue each, from spawnPos.
/// </summary>
public class GameMoneyEffParams
{
    public GameMoneyEffType type;
    public Vector3 spawnPos;
    public int coinCount;
    public double coinValue;
}
