using System;

/// <summary>
/// Today's count per daily mission (GD_UserInfo.CurrentDailyMissionValue); -1 marks a claimed
/// reward, and CommonData.AllDailyMissionReset sets every count back to 0 on a new day.
/// </summary>
[Serializable]
public class CurrentDailyMissionValue
{
    public int AllClear;
    public int StageClear;
    public int CharLvUp;
    public int CharEnhance;
    public int ChestOpen;
    public int MasteryLvUp;
    public int CampUpgrade;
    public int LabBuffUpgrade;
}
