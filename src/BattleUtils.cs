using UnityEngine;

/// <summary>
/// Spine sorting orders in battle. A character lower on screen draws in front, so its order falls
/// as y rises; each character gets a step of 5 for its HP bar (+1, +2), ice (+3) and effects (+4).
/// </summary>
public static class BattleUtils
{
    public const int defaultBgEffSpineLayer = -50;          // above the background (-90 and below), behind characters
    public const int defaultOverBulletSpineLayer = 5000;    // above every character
    public const int _defaultEffSpineLayer = 6000;          // font and skill effects, on top

    private const int _charSpineLayerBase = 1000;
    private const int _charSpineLayerStep = 5;

    public static int GetCharSpineLayerWithPosY(float posY)
    {
        return _charSpineLayerBase - Mathf.RoundToInt(posY) * _charSpineLayerStep;
    }

    public static int GetIceEffSpineLayerWithPosY(float posY)
    {
        return GetCharSpineLayerWithPosY(posY) + 3;
    }

    public static int GetSkillEffSpineLayerWithPosY(float posY)
    {
        return GetCharSpineLayerWithPosY(posY) + 4;
    }
}
