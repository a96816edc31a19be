using System;

/// <summary>
/// A hero piece entry; GameData.GetCharPieceInfo hands back an empty list of them.
/// </summary>
[Serializable]
public struct CharPieceInfo
{
}
