using System;

/// <summary>
/// A hero's level as kept in PlayerPrefs through LitJson (PPManager.Get/SetCharLvArray): id is the
/// hero's objectId.
/// </summary>
[Serializable]
public class CharLvInfo
{
    public string id;
    public int lv;
}
