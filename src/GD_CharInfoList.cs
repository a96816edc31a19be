using System;
using System.Collections.Generic;

/// <summary>
/// The owned heroes inside UserGameData, wrapped in an object so JsonUtility writes the list.
/// </summary>
[Serializable]
public class GD_CharInfoList
{
    public List<GD_Char> charList = new List<GD_Char>();
}
