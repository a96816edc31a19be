/*
 * Starts a fresh GameRun for each test and checks it through the game's singletons and through
 * text commands passed to Run. The tests check that startup readies the data and managers, that no
 * message box is active until Escape is pressed, and that gold and a character level saved locally
 * come back after Restart. Each run is disposed by its using declaration, and each test expects
 * Problems to stay empty.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartWakesTheSceneAndShowsTheMenu()
    {
        using var game = new GameRun();
        Assert.Empty(game.Problems);
        Assert.True(GameData.instance.isReady);
        Assert.True(MenuManager.instance.IsMenu);
        Assert.NotNull(PopupManager.instance);
        Assert.NotNull(SoundManager.instance);
        Assert.NotNull(BattleManager.instance);
        Assert.NotNull(PuzzleManager.instance);
        Assert.Contains("goldLabel: 0", game.Run("show MoneyManager"));
    }

    [Fact]
    public void NoMessageBoxShowsAfterTheStartUntilOneIsOpened()
    {
        using var game = new GameRun();
        foreach (string box in new[] { "MsgBox", "ErrMsgBox", "MsgBoxRedButton", "NetworkMsgBox" })
        {
            Assert.Contains("no active object", game.Run("show " + box + "/uiPanel"));
        }
        // Run takes several commands and runs them in order, so Escape is pressed before the panel
        // is shown, and the red-button box must then be active.
        Assert.DoesNotContain("no active object", game.Run("key Escape", "show MsgBoxRedButton/uiPanel"));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void SavedProgressIsBackAfterARestart()
    {
        using var game = new GameRun();
        Assert.Equal(3, GameData.instance.charList.Count);
        GD_Char hero = GameData.instance.charList[0];
        hero.Level = 7;
        GameData.instance.SetGDChar(hero);
        GameData.instance.SetCharLv(hero);
        GameData.instance.userInfo.Gold = 1234;
        // The save comes after the in-memory changes and before Restart, so values read after the
        // restart come from stored data.
        CommonData.SaveUserInfoInLocal();

        game.Restart();

        Assert.Equal(1234, GameData.instance.userInfo.Gold);
        Assert.Equal(3, GameData.instance.charList.Count);
        Assert.Equal(7, GameData.instance.GetGDCharFromObjectId(hero.objectId).Level);
        // The gold of 1234 must be shown with a thousands separator.
        Assert.Contains("goldLabel: 1,234", game.Run("show MoneyManager"));
        Assert.Empty(game.Problems);
    }
}
