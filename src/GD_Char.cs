using System;
using System.Collections.Generic;

/// <summary>
/// One owned hero as saved. A struct: default(GD_Char) has a null objectId, which is the not-found
/// test, and callers change a copy and store it back with GameData.SetGDChar.
/// </summary>
[Serializable]
public struct GD_Char
{
    public string objectId;             // CharId of the owned hero, "None" for a display-only record
    public string CharId;               // "Ev_" + id once evolved
    public int Level;
    public int Count;                   // spare copies, spent on enhancing
    public bool IsEvolve;
    public int Enhance;
    public int Transcend;
    public bool IsNew;
    public List<string> Equip;          // "None" for an empty equip slot
    public bool Lock;
    public int GetFrom;                 // (int)CharGetType
    public DateTime GetTime;

    public int PieceAtkLv;
    public int PieceHpLv;
    public int PiecePhyDefLv;
    public int PieceMagDefLv;
    public int PieceExploreLv;
}
