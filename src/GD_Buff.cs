using System;

/// <summary>
/// A buff record from the server, kept in GameData.gd_BuffList by objectId.
/// </summary>
[Serializable]
public struct GD_Buff
{
    public string objectId;
}
