using System;
using System.Collections.Generic;

/// <summary>
/// The player's saved progress. Public fields of plain types, so JsonUtility and LitJson can write
/// and read it; the starting values are those of a new player.
/// </summary>
[Serializable]
public class GD_UserInfo
{
    public string UserId = string.Empty;
    public bool IsTutorial = false;                 // true once the tutorial is done or left
    public string lastBackupDate = string.Empty;

    // money
    public int Gold = 0;
    public int Cash = 0;                            // paid, spent before FreeCash
    public int FreeCash = 0;
    public int AP = 0;

    // teams: object ids of the heroes in each team, in slot order
    public List<string> Team1 = new List<string>();
    public List<string> Team2 = new List<string>();
    public int CurrentTeam = 0;                     // 0 = Team1, 1 = Team2
    public List<bool> OpenTeam = new List<bool> { true, false };
    public List<string> LegendCharList = new List<string>();
    public List<string> CurrentUserSkills = new List<string>();  // UserSkillType names, "None" for an empty slot

    // laboratory and camp
    public List<LabUserBuffInfo> LabPuzzleBuffs = new List<LabUserBuffInfo>();
    public List<LabUserBuffInfo> LabBattleBuffs = new List<LabUserBuffInfo>();
    public List<LabUserBuffInfo> LabSpellBuffs = new List<LabUserBuffInfo>();
    public List<LabUserBuffInfo> LabLegendBuffs = new List<LabUserBuffInfo>();
    public List<LabUserBuffInfo> LabCampBuffs = new List<LabUserBuffInfo>();
    public int CampUpgradeCount = 0;

    // stages: the shipped stage table has one chapter of 20 stages a difficulty, numbered as the
    // game numbers them: Easy from 1, Hard from 201, Hell from 401
    public int CurrStage = 1;
    public int CurrStage_Easy = 1;
    public int CurrStage_Hard = 201;
    public int CurrStage_Hell = 401;
    public int BestStage_Easy = 1;                  // the furthest stage open to play
    public int BestStage_Hard = 201;
    public int BestStage_Hell = 401;
    public List<ClearStageInfo> ClearStageInfoList = new List<ClearStageInfo>();
    public List<string> GetChapterRewardList = new List<string>();
    public List<string> RegistNewEnemyList = new List<string>();
    public List<string> NewEnemyList = new List<string>();
    public HaveCapsuleCnt HaveCapsuleCnt = new HaveCapsuleCnt();

    // missions and achievements
    public CurrentDailyMissionValue CurrentDailyMissionValue = new CurrentDailyMissionValue();
    public CurrentAchieveValue CurrentAchieveValue = new CurrentAchieveValue();
    public List<string> GetAchieveList = new List<string>();
    public List<string> GetPlatformAchieveList = new List<string>();

    // attendance
    public int CurrentDailyRewardSet = 1;
    public List<string> GetDailyRewardItemList = new List<string>();
    public List<string> AvailableDailyRewardItemList = new List<string>();

    // shops: CurrentDay is 0 until the daily shop first opens, which moves it to day 1
    public int CurrentDay = 0;
    public List<string> BuyDailyShopItemList = new List<string>();
    public HaveChestCnt HaveChestCnt = new HaveChestCnt();

    // cool-downs, as DateTime.ToString() text; a date long past makes the first one ready
    public string AdShopTime = new DateTime(2000, 1, 1).ToString();
    public string GiftTime = new DateTime(2000, 1, 1).ToString();
}
