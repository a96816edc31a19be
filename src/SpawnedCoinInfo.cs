using UnityEngine;

/// <summary>
/// A coin flying to the money counter, handed through LeanTween's complete parameter (a class,
/// read back with as).
/// </summary>
public class SpawnedCoinInfo
{
    public Transform spawnedTr;
    public double coinValue;
}
