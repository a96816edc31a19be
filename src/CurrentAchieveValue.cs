using System;

/// <summary>
/// Running totals the accumulating achievements are checked against (GD_UserInfo.CurrentAchieveValue).
/// </summary>
[Serializable]
public class CurrentAchieveValue
{
    public int CharAccu;
    public int CharLvUpAccu;
    public int CharEnhanceAccu;
    public int CapsuleAccu;
}
