using System;

/// <summary>
/// A laboratory upgrade the player has bought, with its level. A struct: callers raise BuffLv on a
/// copy and store it back through GameData.SetLab...Buff.
/// </summary>
[Serializable]
public struct LabUserBuffInfo
{
    public LabBuffInfo LabBuff;
    public int BuffLv;
}
