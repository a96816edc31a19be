using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the battle stats StatUtils has worked out, so a stage spawning the same hero or enemy
/// again doesn't sum its buffs again; emptied before each stage starts.
/// </summary>
public class BuffCacheManager : MonoBehaviour
{
    public static BuffCacheManager instance;

    private Dictionary<string, CharStat> _totalStatDict = new Dictionary<string, CharStat>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public bool TryGetTotalStat(string key, out CharStat charStat)
    {
        return _totalStatDict.TryGetValue(key, out charStat);
    }

    public void SetTotalStat(string key, CharStat charStat)
    {
        _totalStatDict[key] = charStat;
    }

    /// <summary>
    /// Team, lab and growth changes made in the menu reach the next stage through this.
    /// </summary>
    public void StatUtils_Clear_GetTotalStat()
    {
        _totalStatDict.Clear();
    }
}
