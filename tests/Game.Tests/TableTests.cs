/*
 * Checks how the game's tables load at startup. Every table singleton must be ready with the
 * expected rows, numbers must read the same under a culture that writes decimals with a comma, and
 * a malformed row must stop only its own table. The last test copies StreamingAssets into a
 * temporary folder, corrupts one row there, and points UNITY_STREAMING_ASSETS_PATH at the copy
 * before starting GameRun. Each test that changes the culture or the environment restores it in
 * finally.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;

public class TableTests
{
    [Fact]
    public void TheStartFillsEveryTableFromTheShippedRows()
    {
        using var game = new GameRun();
        Assert.Empty(game.Problems);
        Assert.True(StageTable.instance.isReady && StageTable.instance.tableList.Count >= 60);
        Assert.True(AchieveTable.instance.isReady && AchieveTable.instance.tableList.Count > 0);
        Assert.Equal(6, GoldShopTable.instance.goldShopList.Count);
        Assert.NotEmpty(DailyMissionTable_P.instance.deilyMissionList);
        Assert.NotEmpty(GiftTable.instance.giftList);
        Assert.Equal(5, CampUpgradeTable.instance.campUpgradeList.Count);
        Assert.True(CommonTable.instance.isReady && CommonTable.instance.GiftCoolTime > 0);
        Assert.True(CharTable.instance.isReady && CharTable.instance.GetCharListFromGrade(6).Count > 0);
        Assert.True(LabBuffTable.instance.isReady && LabBuffTable.instance.GetLegendLabBuffInfoList().Count > 0);
        Assert.True(SkillTable.instance.isReady && SkillTable.instance.tableList.Count > 0);
        Assert.True(ChestShopTable.instance.isReady && ChestShopTable.instance.chestShopList.Count == 4);
        Assert.True(DailyShopTable.instance.isReady && DailyShopTable.instance.GetDailyShopInfoByDay(1).Count > 0);
        Assert.True(ChapterRewardTable.instance.isReady && ChapterRewardTable.instance.chapterRewardList.Count > 0);
        Assert.True(DailyRewardTable.instance.isReady && DailyRewardTable.instance.dailyRewardList.Count > 0);
        Assert.True(CashShopTable.instance.isReady && CashShopTable.instance.cashShopList.Count == 6);
        Assert.Equal("OK", Language.Get("BTN_Ok", "UICommon"));
    }

    [Fact]
    public void ADeviceThatWritesDecimalsWithACommaReadsTheSameNumbers()
    {
        CultureInfo device = CultureInfo.CurrentCulture;
        // de-DE writes one point two as "1,2", so the expected values below only match if the
        // shipped rows are parsed the same way under any culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            using var game = new GameRun();
            Assert.Empty(game.Problems);
            Assert.Equal(1.2f, (float)StageTable.instance.GetStageInfo(1).BossSpawnInfo.Boss_Scale);
            Assert.Equal(1.2f, (float)CharTable.instance.GetCharInfo("hero_archer").AtkSpeed);
            Assert.Equal(0.8f, CommonTable.instance.AtkSpeedTypeMin[1]);
        }
        finally
        {
            // Restoring the culture keeps later code on this thread from running under de-DE.
            CultureInfo.CurrentCulture = device;
        }
    }

    [Fact]
    public void AMalformedRowStopsItsTablesLoad()
    {
        // The shipped data, with the achievement table's second row naming no achievement type.
        string data = Directory.CreateTempSubdirectory("game-data").FullName;
        CopyFolder(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"), data);
        string table = Path.Combine(data, "AssetBundles", "Android", "res_data_0023", "res_data_0023.txt");
        string[] rows = File.ReadAllLines(table);
        // Rows are split on '|', and Replace swaps every occurrence of field 4's text in that row,
        // so the same text elsewhere in the row changes as well.
        rows[2] = rows[2].Replace(rows[2].Split('|')[4], "NoSuchType");
        File.WriteAllLines(table, rows);
        Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", data);
        try
        {
            using var game = new GameRun();
            Assert.False(AchieveTable.instance.isReady);
            // Only the row before the bad one stays loaded, and isReady stays false. StageTable
            // still loads, which shows that the failure is limited to one table.
            Assert.Single(AchieveTable.instance.tableList);
            Assert.Contains(game.Problems, p => p.Contains("NoSuchType"));
            Assert.True(StageTable.instance.isReady);
        }
        finally
        {
            // The variable is cleared before the folder is deleted, so later runs read the shipped
            // data again.
            Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", null);
            Directory.Delete(data, true);
        }
    }

    static void CopyFolder(string from, string to)
    {
        // Directories are created first so that every File.Copy has a target folder. Paths are
        // mapped by swapping the source text for the destination text, and this also rewrites any
        // later repeat of that text in a path.
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(from, to));
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(from, to));
    }
}
