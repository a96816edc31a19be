using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A laboratory upgrade. A struct, so a missing entry reads with a null BuffId. Level n costs
/// InitUse + n * IncUse and gives its BuffType InitValue + n * IncValue. A legend entry needs every
/// hero of LegendGetList to get LegendCharId.
/// </summary>
[Serializable]
public struct LabBuffInfo
{
    public string BuffId;
    public BuffCat BuffCat;
    public BuffType BuffType;
    public ObscuredFloat InitValue;
    public ObscuredFloat IncValue;
    public PurchaseType PurchaseType;
    public ObscuredInt InitUse;
    public ObscuredFloat IncUse;
    public ObscuredString LegendCharId;
    public List<string> LegendGetList;
}
