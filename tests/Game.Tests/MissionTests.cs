/*
 * Drives the game through GameRun command scripts and then checks mission, achievement and
 * attendance state on GameData's user info. Mission and achievement counts are raised by calling
 * CommonData.CheckClearDailyMission and CheckClearAchieve directly rather than by playing. Rewards
 * are claimed by tapping rows addressed by hierarchy path, and "show" returns label text for the
 * assertions to search. "wait 86400" moves simulated time by one day to cross a reset. Each test
 * owns its GameRun in a using block and ends by requiring game.Problems to be empty.
 */
using System.Collections.Generic;
using Xunit;

// Daily missions, achievements and attendance rewards, opened from the lobby menu.
// The counts are moved through CommonData as the hero, chest and stage screens move them.
public class MissionTests
{
    /// <summary>
    /// Row path prefixes that end in "00": the tests append a single digit, so Daily + "5" names
    /// the row object ending "(Clone)005".
    /// </summary>
    const string Daily = "MissionManager_P/dailyMissionManager/dailyMissionGrid/DailyMissionItem_P(Clone)00";
    const string Achieve = "MissionManager_P/achieveGrid/AchieveItem_P(Clone)00";
    const string Day = "DailyRewardManager/dailyRewardGrid/DailyRewardItem(Clone)00";

    /// <summary>
    /// Re-reads GameData.instance on each access, so it always reaches the user info of the game
    /// that is running at that moment.
    /// </summary>
    static GD_UserInfo User => GameData.instance.userInfo;

    [Fact]
    public void DailyMissionCountsPaysOnceAndResetsOnANewDay()
    {
        using var game = new GameRun();
        // One chest open is counted before the screen opens, so row 5 already shows 1/1 when it is
        // first drawn.
        CommonData.CheckClearDailyMission(MissionType.ChestOpen);
        Assert.Contains("currentValueLabel: 1/1", game.Run("tap MenuManager ShowMissionManager", "wait 1", "show " + Daily + "5"));

        // The stage mission (0/3) refuses; the chest mission pays once and counts no more.
        game.Run("tap " + Daily + "2 GetDailyMissionReward", "tap " + Daily + "5 GetDailyMissionReward", "tap " + Daily + "5 GetDailyMissionReward");
        // A further chest open after the claim must not count: the claimed mission holds -1, which
        // the next assertion checks.
        CommonData.CheckClearDailyMission(MissionType.ChestOpen);
        // 800 is the chest row's gold, paid only once. The second tap on row 5 and the tap on the
        // unfinished row 2 add nothing.
        Assert.Equal(800, User.Gold);
        Assert.Equal(-1, User.CurrentDailyMissionValue.ChestOpen);
        Assert.Contains("getLabel: Done", game.Run("show " + Daily + "5"));

        // One simulated day passes with the screen closed. On reopening, the claimed row (-1) is
        // back to 0/1.
        game.Run("tap MissionManager_P OnCloseButtonClick", "wait 86400");
        Assert.Contains("currentValueLabel: 0/1", game.Run("tap MenuManager ShowMissionManager", "wait 1", "show " + Daily + "5"));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void MissionCountsStopAtTheirGoalAndFeedTheAllClearMission()
    {
        using var game = new GameRun();
        // Four stage clears against a goal of 3: the count stops at 3, and reaching the goal adds
        // 1 to AllClear.
        for (int i = 0; i < 4; i++) CommonData.CheckClearDailyMission(MissionType.StageClear);
        Assert.Equal(3, User.CurrentDailyMissionValue.StageClear);
        Assert.Equal(1, User.CurrentDailyMissionValue.AllClear);

        // Each of these four batches is expected to finish one more mission, taking AllClear from
        // 1 to 5.
        for (int i = 0; i < 5; i++) CommonData.CheckClearDailyMission(MissionType.CharLvUp);
        CommonData.CheckClearDailyMission(MissionType.CharEnhance);
        CommonData.CheckClearDailyMission(MissionType.ChestOpen);
        for (int i = 0; i < 2; i++) CommonData.CheckClearDailyMission(MissionType.LabBuffUpgrade);
        Assert.Equal(5, User.CurrentDailyMissionValue.AllClear);

        // Every reward of a row is paid: gems and a chest, gold and gems.
        game.Run("tap MenuManager ShowMissionManager", "wait 1", "tap " + Daily + "1 GetDailyMissionReward", "tap " + Daily + "4 GetDailyMissionReward");
        // 35 gems in total come from both rows. The 500 gold and the one normal chest come from
        // one row each, as the comment above lists.
        Assert.Equal(35, User.FreeCash);
        Assert.Equal(500, User.Gold);
        Assert.Equal(1, User.HaveChestCnt.NormalCharChestCnt);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void AchievementStepIsClaimedOnceAndTheRowMovesOn()
    {
        using var game = new GameRun();
        // Five hero counts reach the first CharAccu step. Its id is queued for the platform even
        // though the unlock itself cannot be sent.
        for (int i = 0; i < 5; i++) CommonData.CheckClearAchieve(AchieveType.CharAccu);
        // The platform unlock is skipped (not signed in); the step is still recorded as reported.
        Assert.Equal(new List<string> { "20001" }, User.GetPlatformAchieveList);

        // The second tap on row 2 lands on the step that is already claimed and must pay nothing
        // more.
        string shown = game.Run("tap MenuManager ShowMissionManager", "wait 1", "tap MissionManager_P OnAchieveButtonClick", "wait 1",
            "tap " + Achieve + "2 GetAchieveReward", "tap " + Achieve + "2 GetAchieveReward", "show " + Achieve + "2");
        // 1000 gold is one step's pay. A double payment would read 2000.
        Assert.Equal(1000, User.Gold);
        Assert.Equal(new List<string> { "20001" }, User.GetAchieveList);
        // After the claim the row moves to step 2 and keeps the count of 5 against that step's
        // goal of 15.
        Assert.Contains("nameLabel: Hero Collector 2", shown);
        Assert.Contains("currentValueLabel: 5 / 15", shown);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheLastAchievementStepPaysAChestAndTheRowStaysDone()
    {
        using var game = new GameRun();
        // A single report of 30 passes three steps at once, and each step is queued for the
        // platform, so the list holds 3 ids.
        CommonData.CheckClearAchieve(AchieveType.CharAccu, 30);
        Assert.Equal(3, User.GetPlatformAchieveList.Count);

        game.Run("tap MenuManager ShowMissionManager", "wait 1", "tap MissionManager_P OnAchieveButtonClick", "wait 1");
        Assert.True(MissionManager_P.instance.achieveTickerObj.activeSelf);
        // Four taps are made for three claimable steps, so the last tap must find nothing left to
        // pay.
        for (int i = 0; i < 4; i++) game.Run("tap " + Achieve + "2 GetAchieveReward");
        // These are the totals of the three steps: 1000 gold, 20 gems and one normal chest.
        Assert.Equal(1000, User.Gold);
        Assert.Equal(20, User.FreeCash);
        Assert.Equal(1, User.HaveChestCnt.NormalCharChestCnt);
        // The achievement red dot goes out once no step is waiting to be claimed.
        Assert.False(MissionManager_P.instance.achieveTickerObj.activeSelf);

        // Opened again, the finished group shows its last step, done.
        string shown = game.Run("tap MissionManager_P OnCloseButtonClick", "wait 1", "tap MenuManager ShowMissionManager", "wait 1",
            "tap MissionManager_P OnAchieveButtonClick", "wait 1", "show " + Achieve + "2");
        // A finished group keeps showing its last step, marked Done, rather than moving on or
        // going empty.
        Assert.Contains("nameLabel: Hero Collector 3", shown);
        Assert.Contains("getLabel: Done", shown);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void AttendancePaysTodayOnceAndTheNextDayAfterADay()
    {
        using var game = new GameRun();
        // Day 2 is not open yet; day 1 pays once.
        game.Run("tap MenuManager ShowDailyRewardManager", "wait 1",
            "tap " + Day + "2 OnGetButtonClick", "tap " + Day + "1 OnGetButtonClick", "tap " + Day + "1 OnGetButtonClick");
        // 500 is day 1's gold, paid once. The tap on day 2 before it opened paid nothing.
        Assert.Equal(500, User.Gold);
        Assert.Equal(0, User.FreeCash);
        // A claimed day hides its get button, so show finds no active object at that path.
        Assert.Contains("no active object", game.Run("show " + Day + "1/getButtonObj"));

        // After a simulated day, day 2 opens and pays 10 gems; gold stays at day 1's 500.
        game.Run("tap DailyRewardManager OnCloseButtonClick", "wait 86400", "tap MenuManager ShowDailyRewardManager", "wait 1",
            "tap " + Day + "2 OnGetButtonClick");
        Assert.Equal(10, User.FreeCash);
        Assert.Equal(500, User.Gold);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheWeeksHeroJoinsOrGainsACopyAndANewWeekStartsOver()
    {
        using var game = new GameRun();
        // Days 1 to 6 are marked claimed, and the available list runs one day ahead, so day 7
        // (10007) is open to claim.
        User.GetDailyRewardItemList.AddRange(new[] { "10001", "10002", "10003", "10004", "10005", "10006" });
        User.AvailableDailyRewardItemList.AddRange(new[] { "10002", "10003", "10004", "10005", "10006", "10007" });
        int heroes = GameData.instance.charList.Count;

        game.Run("tap MenuManager ShowDailyRewardManager", "wait 1", "tap " + Day + "7 OnGetButtonClick", "wait 1");
        Assert.Equal(2000, User.Gold);
        Assert.Equal(heroes + 1, GameData.instance.charList.Count);
        // The hero that has just joined has Count 0. The copy count only rises once the hero is
        // owned.
        Assert.Equal(0, GameData.instance.GetGDCharFromCharId("hero_oracle").Count);
        Assert.True(PopupManager.instance.popupNewCharObj.activeSelf);

        // The same day claimed again by an owner of the hero adds its copy.
        User.GetDailyRewardItemList.Remove("10007");
        game.Run("tap " + Day + "7 OnGetButtonClick", "wait 1");
        Assert.Equal(1, GameData.instance.GetGDCharFromCharId("hero_oracle").Count);

        // The week is done: the next day starts the set again from day 1.
        game.Run("tap DailyRewardManager OnCloseButtonClick", "wait 86400", "tap MenuManager ShowDailyRewardManager", "wait 1");
        Assert.Empty(User.GetDailyRewardItemList);
        Assert.Equal(new List<string> { "10001" }, User.AvailableDailyRewardItemList);
        Assert.Equal(1, User.CurrentDailyRewardSet);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void RedDotsFollowWhatIsReadyToClaim()
    {
        using var game = new GameRun();
        // The reference is kept only until the restart; after game.Restart the code reads
        // MenuManager.instance again.
        MenuManager menu = MenuManager.instance;
        // At a fresh start day 1 is open, so the attendance dot is on, while no mission is
        // finished yet.
        Assert.True(menu.dailyRewardTickerObj.activeSelf);
        Assert.False(menu.missionTickerObj.activeSelf);

        game.Run("tap MenuManager ShowDailyRewardManager", "wait 1", "tap " + Day + "1 OnGetButtonClick", "tap DailyRewardManager OnCloseButtonClick");
        Assert.False(menu.dailyRewardTickerObj.activeSelf);

        // One chest open finishes the chest mission. That lights the daily tab dot but not the
        // achievement dot, and after closing it lights the lobby mission dot.
        CommonData.CheckClearDailyMission(MissionType.ChestOpen);
        game.Run("tap MenuManager ShowMissionManager", "wait 1");
        Assert.True(MissionManager_P.instance.dailyMissionTickerObj.activeSelf);
        Assert.False(MissionManager_P.instance.achieveTickerObj.activeSelf);
        game.Run("tap MissionManager_P OnCloseButtonClick", "wait 1");
        Assert.True(menu.missionTickerObj.activeSelf);

        // Saved: the same day after a restart opens no new attendance day.
        game.Restart();
        Assert.False(MenuManager.instance.dailyRewardTickerObj.activeSelf);
        Assert.True(MenuManager.instance.missionTickerObj.activeSelf);
        Assert.Empty(game.Problems);
    }
}
