using System;

/// <summary>
/// The last hero piece gained (GameData.previousCharPieceItem); nothing fills it.
/// </summary>
[Serializable]
public struct CharPieceItem
{
}
