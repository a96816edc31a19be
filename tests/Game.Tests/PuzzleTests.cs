// The stage's puzzle side: the board and its swipes, capsules, gem spells, user skills and the
// heroes' skills bought with AP, each started from the lobby as a player starts a stage.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a stage from the lobby through StartStage, then works the puzzle by pointer and
/// tap commands or by setting GameData fields directly. It then checks the blocks, labels,
/// currencies and cooldown sliders. Board snapshots taken through Block and Board let a test pick a
/// move and later prove that the board did or did not change.
/// </summary>
public class PuzzleTests
{
    /// <summary>
    /// These are the lobby steps to a running stage. The waits let each screen open before the next
    /// tap, and game.Run takes the array as its list of commands.
    /// </summary>
    static readonly string[] StartStage = { "tap MenuManager ShowStageInfo", "wait 1", "tap StageInfoManager BattleReady", "wait 1",
        "tap StageCharInfoManager OnBattleStartButtonClick", "wait 3" };

    /// <summary>
    /// Blocks are found by name, so Block(2, 4) finds "PuzzleBlock_2_4". x and y each run from 0 to
    /// 4 on the 5 by 5 board.
    /// </summary>
    static PuzzleBlock Block(int x, int y) => GameObject.Find("PuzzleBlock_" + x + "_" + y).GetComponent<PuzzleBlock>();

    /// <summary>
    /// Copies each block's type into a new array. The copy does not follow later moves, so it can
    /// be compared with a later board.
    /// </summary>
    static PuzzlePointType[,] Board()
    {
        var board = new PuzzlePointType[5, 5];
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 5; y++)
                board[x, y] = Block(x, y).puzzlePointType;
        return board;
    }

    /// <summary>
    /// Looks for three equal types in a line. For example, b[1,2] == b[2,2] == b[3,2] returns true
    /// at x = 1. The x &lt; 3 and y &lt; 3 guards keep x + 2 and y + 2 inside 0 to 4.
    /// </summary>
    static bool HasRow(PuzzlePointType[,] b)
    {
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 5; y++)
                if ((x < 3 && b[x, y] == b[x + 1, y] && b[x, y] == b[x + 2, y]) || (y < 3 && b[x, y] == b[x, y + 1] && b[x, y] == b[x, y + 2]))
                    return true;
        return false;
    }

    // A finger presses the block, moves (dx, dy) blocks' worth of pixels and lets go.
    static string[] Swipe(int x, int y, int dx, int dy) => new[] { "pointer 300 300", $"tap PuzzleBlock_{x}_{y} OnPress True",
        $"pointer {300 + 60 * dx} {300 + 60 * dy}", $"tap PuzzleBlock_{x}_{y} OnDrag {60 * dx},{60 * dy}", $"tap PuzzleBlock_{x}_{y} OnPress False" };

    /// <summary>
    /// Adds gold, AP and the count of friendly units into one number. The tests only compare it,
    /// using &gt; to show that a match paid something and == to show that nothing was paid.
    /// </summary>
    static long Earned() => GameData.instance.userInfo.Gold + GameData.instance.userInfo.AP + BattleManager.instance.GetUnitFriend().Count;

    /// <summary>
    /// Gives each spell at level 1 by writing straight into LabSpellBuffs, matched to the lab table
    /// row with the same BuffId, without going through the laboratory.
    /// </summary>
    static void BuySpells(params string[] ids)
    {
        foreach (var id in ids)
            GameData.instance.userInfo.LabSpellBuffs.Add(new LabUserBuffInfo { LabBuff = LabBuffTable.instance.labBuffList.Find(x => x.BuffId == id), BuffLv = 1 });
    }

    [Fact]
    public void ASwipeOnTheHintedMoveMatchesBlocksPaysTheirPointsAndRefills()
    {
        using var game = new GameRun();
        game.Run(StartStage);
        Assert.True(PuzzleManager.instance.isReady);

        // Five seconds without a move: the hint shows the first possible swap.
        game.Run("wait 6");
        // Maps i in 0 to 24 to (i / 5, i % 5); for example i = 7 gives (1, 2). It keeps the blocks
        // whose hint is showing, which should be exactly the pair to swap.
        var hinted = Enumerable.Range(0, 25).Select(i => (x: i / 5, y: i % 5)).Where(p => Block(p.x, p.y).hintSprite.activeSelf).ToList();
        Assert.Equal(2, hinted.Count);
        long before = Earned();

        // The swipe direction is the difference between the two hinted blocks. The list is ordered
        // by x and then y, so with hints at (1,2) and (1,3) the swipe is (0, 1), one block down.
        game.Run(Swipe(hinted[0].x, hinted[0].y, hinted[1].x - hinted[0].x, hinted[1].y - hinted[0].y));

        // The effect label must read "+" and then a number ending in 0, which is the points of the
        // matched blocks.
        Assert.Matches(@"PointGetEff\(Clone\)\d+: \+\d+0", game.Run("show PuzzleManager"));
        Assert.True(Earned() > before);
        Assert.False(Block(hinted[0].x, hinted[0].y).hintSprite.activeSelf);
        // After the refill, no cell may be left Empty.
        Assert.DoesNotContain(PuzzlePointType.Empty, Board().Cast<PuzzlePointType>());
        // After one second the top bar shows the stage gold that PuzzleManager holds.
        Assert.Contains("LabelGoldValue: " + PuzzleManager.instance.RealGetStageGoldValue, game.Run("wait 1", "show PuzzleTopMenuInfo"));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void ThePuzzleGoldResearchRaisesTheGoldAMatchPays()
    {
        using var game = new GameRun();
        // 5000 gold is given so that all five upgrade taps can be paid.
        GameData.instance.userInfo.Gold = 5000;
        game.Run("tap MenuManager ShowLaboratoryManager", "wait 1", "tap LaboratoryManager/TabBtn2 ShowLaboratoryCatMenu", "wait 1");
        for (int i = 0; i < 5; i++) game.Run("tap LaboratoryMenuItem(Clone)001 OnUpgradeButtonClick");   // Lv. 5: +5%
        game.Run("tap LaboratoryManager OnCloseButtonClick", "wait 1");
        game.Run(StartStage);
        game.Run("tap PuzzleManager OnAutoButtonClick");
        string shown = "";
        // Polls every half second, up to 20 times (10 s of auto play), until an effect shows +31.
        for (int i = 0; i < 20 && !shown.Contains(": +31"); i++) shown = game.Run("wait 0.5", "show PuzzleManager");
        // 30 × 1.05 = 31.5 is shown as 31. The \s keeps a longer number such as +310 from
        // matching.
        Assert.Matches(@"PointGetEff\(Clone\)\d+: \+31\s", shown);   // three gold blocks: 30 and 5%
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void ASwipeThatMakesNoRowIsTakenBackAndATapMovesNothing()
    {
        using var game = new GameRun();
        game.Run(StartStage);
        var board = Board();
        // Tries 50 moves. x is i / 10, y is i / 2 % 5, and (dx, dy) is (1, 0) or (0, 1) as i is
        // odd or even; for example i = 13 gives x 1, y 1, a swap to the right. It takes the first
        // move that stays on the board, swaps two different types and makes no row.
        var (x, y, dx, dy) = Enumerable.Range(0, 50).Select(i => (x: i / 10, y: i / 2 % 5, dx: i % 2, dy: 1 - i % 2))
            .First(m => m.x + m.dx < 5 && m.y + m.dy < 5 && board[m.x, m.y] != board[m.x + m.dx, m.y + m.dy] && !HasRow(Swapped(board, m.x, m.y, m.dx, m.dy)));
        long before = Earned();

        game.Run(Swipe(x, y, dx, dy));
        // The swipe made no row, so the blocks go back and the board equals the snapshot taken
        // before it.
        Assert.Equal(board, Board());

        // A move shorter than the drag sense is a tap, not a swipe.
        game.Run("pointer 300 300", $"tap PuzzleBlock_{x}_{y} OnPress True", "pointer 305 300", $"tap PuzzleBlock_{x}_{y} OnDrag 5,0");
        Assert.Equal(PuzzleManager.Direction.NONE, PuzzleManager.instance.direction);
        Assert.Equal(board, Board());
        // Neither attempt may pay gold or AP or add a unit.
        Assert.Equal(before, Earned());
        Assert.Empty(game.Problems);
    }

    /// <summary>
    /// Works on a clone, so the snapshot passed in keeps its own order.
    /// </summary>
    static PuzzlePointType[,] Swapped(PuzzlePointType[,] board, int x, int y, int dx, int dy)
    {
        var b = (PuzzlePointType[,])board.Clone();
        (b[x, y], b[x + dx, y + dy]) = (b[x + dx, y + dy], b[x, y]);
        return b;
    }

    [Fact]
    public void ABossCapsuleFliesToItsCounterAndIsPaidAtTheClear()
    {
        using var game = new GameRun();
        game.Run(StartStage);
        // Five seconds let the battle start before the counts are read.
        game.Run("wait 5");
        int heroes = GameData.instance.charList.Count;
        long gold = GameData.instance.userInfo.Gold, gems = GameData.instance.GetTotalCash();

        // The battle's part: the boss falls (a boss always drops a rare capsule).
        BattleManager.instance.GetUnitEnemy().First(c => c._charInfo.IsBoss).SetDie();
        // One second after the kill the counter still reads 0; by two seconds more it reads 1. The
        // capsule is counted when its flight ends.
        Assert.Contains("LabelGetItem2: 0", game.Run("wait 1", "show PuzzleTopMenuInfo"));
        Assert.Contains("LabelGetItem2: 1", game.Run("wait 2", "show PuzzleTopMenuInfo"));

        // The heroes take the enemy camp: the clear screen opens the capsules.
        string clear = game.Run("tap PuzzleManager OnAutoButtonClick", "wait 60", "show StageClearInfo");
        Assert.Matches(@"GetStageCapsule\(Clone\)001/countLabel: x\d", clear);
        // A capsule may give a hero, more than 100 gold or gems, so any one of the three passes.
        Assert.True(GameData.instance.charList.Count > heroes || GameData.instance.userInfo.Gold > gold + 100 || GameData.instance.GetTotalCash() > gems);
        Assert.Matches("GetCapsule(Char|Money)Item", clear);
        // The rare capsule is opened at the clear, so none is left held.
        Assert.Equal(0, GameData.instance.userInfo.HaveCapsuleCnt.RareCapsuleCnt);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void ASpellIsFreeOnceThenCostsRisingGemsAndIsRefusedWhileCoolingDown()
    {
        using var game = new GameRun();
        BuySpells("spell_meteo_enhance", "spell_invincible_enhance");
        GameData.instance.userInfo.BestStage_Easy = 21;     // past the free-spell chapter
        // 100 gems are given so that each later price shows up as a drop in GetTotalCash.
        GameData.instance.userInfo.FreeCash = 100;
        game.Run(StartStage);
        // In the first stage, meteor (button 0) is free and invincibility (button 1) costs 10.
        Assert.Contains("UseSkillButton0/labelUseSP: Free", game.Run("show UseSkillManager"));
        Assert.Contains("UseSkillButton1/labelUseSP: 10", game.Run("show UseSkillManager"));

        game.Run("tap UseSkillButton0 OnUseSkillButtonClick", "wait 1");
        // The free meteor leaves the 100 gems untouched, and its next price becomes 10.
        Assert.Equal(100, GameData.instance.GetTotalCash());
        Assert.Contains("UseSkillButton0/labelUseSP: 10", game.Run("show UseSkillManager"));
        float slider = UseSkillManager.instance.listSkillButton[0].sliderCoolTime.value;
        Assert.InRange(slider, 0.9f, 0.99f);                // a 30 s cooldown

        // A tap during the cooldown is refused: no gems are taken and the slider keeps falling.
        game.Run("tap UseSkillButton0 OnUseSkillButtonClick", "wait 1");
        Assert.Equal(100, GameData.instance.GetTotalCash());
        Assert.True(UseSkillManager.instance.listSkillButton[0].sliderCoolTime.value < slider);

        game.Run("tap UseSkillButton1 OnUseSkillButtonClick");
        Assert.Equal(90, GameData.instance.GetTotalCash());
        Assert.True(BattleManager.instance.IsInInvincible);
        // A paid invincibility at 10 raises the meteor's shown price from 10 to 20, so the price
        // rises with paid uses of other spells too.
        Assert.Contains("UseSkillButton0/labelUseSP: 20", game.Run("show UseSkillManager"));

        // 1 + 1 + 29 = 31 s have passed since the first meteor, past the 30 s cooldown, so it can
        // be used again for 20: 90 − 20 = 70.
        game.Run("wait 29", "tap UseSkillButton0 OnUseSkillButtonClick");
        Assert.Equal(70, GameData.instance.GetTotalCash());
        Assert.Contains("LabelCashValue: 70", game.Run("show PuzzleTopMenuInfo"));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void SpellsAreFreeUntilTheFreeSpellChapterIsPassedAndRefusedWhenNotBoughtOrUnaffordable()
    {
        using var game = new GameRun();
        // Invincibility is left unbought on purpose, so button 1 stays locked.
        BuySpells("spell_meteo_enhance", "spell_fear_enhance", "spell_heal_enhance");
        game.Run(StartStage);
        // All four buttons are tapped, button 1 last. Only the three bought spells may start
        // cooling.
        game.Run("tap UseSkillButton0 OnUseSkillButtonClick", "tap UseSkillButton2 OnUseSkillButtonClick", "tap UseSkillButton3 OnUseSkillButtonClick",
            "tap UseSkillButton1 OnUseSkillButtonClick", "wait 1");
        var buttons = UseSkillManager.instance.listSkillButton;
        Assert.All(new[] { buttons[0], buttons[2], buttons[3] }, b => Assert.InRange(b.sliderCoolTime.value, 0.9f, 1f));
        Assert.True(buttons[1].lockSprite.enabled);                 // invincibility not bought
        Assert.Equal(0f, buttons[1].sliderCoolTime.value);
        // With BestStage at its default, a meteor after the cooldown is still free, and gems stay
        // at 0 throughout.
        game.Run("wait 30", "tap UseSkillButton0 OnUseSkillButtonClick", "wait 1");
        Assert.InRange(buttons[0].sliderCoolTime.value, 0.9f, 1f);
        Assert.Equal(0, GameData.instance.GetTotalCash());

        // Past the chapter, with no gems: the first meteor is free, the next one is refused.
        GameData.instance.userInfo.BestStage_Easy = 21;
        // Escape opens the pause menu and Retry restarts the stage. Waiting 31 s lets the free
        // meteor's 30 s cooldown end.
        game.Run("key Escape", "tap StagePause Retry", "wait 3", "tap UseSkillButton0 OnUseSkillButtonClick", "wait 31");
        // With the free use spent and no gems, the button is expected to show its "_d" sprite.
        Assert.Equal("img_userskill_01_d", buttons[0].spriteSkillImg.spriteName);
        game.Run("tap UseSkillButton0 OnUseSkillButtonClick", "wait 1");
        // The paid meteor is refused for lack of gems, so no cooldown starts.
        Assert.Equal(0f, buttons[0].sliderCoolTime.value);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void AMeteorLandsAtTheViewsMiddleAndHitsWithinHalfAView()
    {
        using var game = new GameRun();
        BuySpells("spell_meteo_enhance");
        game.Run(StartStage);
        // Half the view's width is where a meteor's reach ends in the cases below.
        float half = BattleCamera.instance.GetHalfViewWidth();
        // The boss waits at x 21 until hit; the view is held where the minimap puts it.
        double BossHpAfterMeteor(float cameraFromBoss)
        {
            CharBase boss = BattleManager.instance.GetUnitEnemy().Find(x => x._charInfo.IsBoss);
            Assert.Equal(21f, boss._tr.position.x, 1);
            game.Run("tap MiniMap OnPress true");
            MiniMapBox.instance.OnMapBoxMoving(boss._tr.position.x + cameraFromBoss);
            game.Run("tap UseSkillButton0 OnUseSkillButtonClick", "wait 1", "tap MiniMap OnPress false");
            double hp = boss._currCharStat.Hp;
            game.Run("wait 30", "key Escape", "tap StagePause Retry", "wait 3");
            return hp;
        }
        // With the camera on the boss, it takes 125 of its 720 HP. At half − 0.1 the boss is just
        // inside the left edge and is still hit. At −half − 0.1 it is just outside the right edge
        // and takes nothing.
        Assert.Equal(720d - 125d, BossHpAfterMeteor(0f));
        Assert.Equal(720d - 125d, BossHpAfterMeteor(half - 0.1f));     // the boss just inside the left edge
        Assert.Equal(720d, BossHpAfterMeteor(-half - 0.1f));           // just past the right edge
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void AUserSkillCooldownIsStillRunningAfterARestartAndEndsOnTime()
    {
        using var game = new GameRun();
        // Sets up the user skill slots and saves them locally, so the stage reads them on start.
        GameData.instance.userInfo.CurrentUserSkills.AddRange(new[] { "None", "Meteo" });
        CommonData.SaveUserInfoInLocal();
        game.Run(StartStage);
        // Using the skill starts a five-minute cooldown, which shows as 05:00.
        Assert.Contains("UserSkillButton0/remainTimeLabel: 05:00", game.Run("tap UserSkillButton0 OnSkillButtonClick", "wait 1", "show BattleUserSkill"));
        string end = PPManager.GetUserSkillTime(UserSkillType.Meteo);
        // A tap about 10 s later must not restart the cooldown: the stored end time stays the
        // same.
        Assert.Matches("remainTimeLabel: 04:(49|50)", game.Run("wait 9", "tap UserSkillButton0 OnSkillButtonClick", "wait 1", "show BattleUserSkill"));
        Assert.Equal(end, PPManager.GetUserSkillTime(UserSkillType.Meteo));

        // Back to the lobby; the stage select saves on closing; the game is started again.
        game.Run("key Escape", "tap StagePause GoMenu", "wait 1", "tap MenuManager ShowStageInfo", "wait 1", "tap StageInfoManager OnCloseButtonClick");
        game.Restart();
        game.Run(StartStage);
        // (The device clock goes on by the real time between the runs, shorter than the simulated
        // time, so about the full time is left.)
        Assert.Matches(@"UserSkillButton0/remainTimeLabel: 0[45]:\d\d", game.Run("wait 1", "show BattleUserSkill"));
        // After the restart the cooldown is still running, so the tap keeps the same end time.
        game.Run("tap UserSkillButton0 OnSkillButtonClick");
        Assert.Equal(end, PPManager.GetUserSkillTime(UserSkillType.Meteo));

        // The cooldown runs out while the player is in the lobby (a stage is lost sooner).
        game.Run("key Escape", "tap StagePause GoMenu", "wait 300");
        game.Run(StartStage);
        Assert.DoesNotContain("remainTimeLabel", game.Run("wait 1", "show BattleUserSkill"));
        game.Run("tap UserSkillButton0 OnSkillButtonClick");
        // Once the cooldown is over, the tap starts a new one with a new end time.
        Assert.NotEqual(end, PPManager.GetUserSkillTime(UserSkillType.Meteo));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void AHerosSkillIsForcedForFiftyApAndRefusedWithLessOrWhileBusy()
    {
        using var game = new GameRun();
        game.Run(StartStage);
        // Ten seconds of auto play are expected to gather at least 100 AP, enough for two skills.
        game.Run("tap PuzzleManager OnAutoButtonClick", "wait 10", "tap PuzzleManager OnAutoButtonClick");
        Assert.True(GameData.instance.userInfo.AP >= 100);

        // Switching to the contents view turns the puzzle off and turns the arrow by 180 degrees.
        game.Run("tap PuzzleManager OnChangeContentsButtonClick", "wait 1");
        Assert.False(PuzzleManager.instance.IsActive);
        Assert.Equal(180f, PuzzleContents.instance.ArrowObj.localRotation.eulerAngles.y, 1);
        // Picks the first hero whose state is ready. Its background shows the plain sprite.
        var item = SameCharViewer.instance.sameCharGrid.GetComponentsInChildren<SameCharItem>().First(i => i.CharBaseS.GetCharState());
        Assert.Equal("img_unit_bg", item.BgSprite.spriteName);
        int ap = GameData.instance.userInfo.AP;

        game.Run($"tap {item.name} UseCharSkill", $"tap {item.name} UseCharSkill");
        Assert.Equal(ap - 50, GameData.instance.userInfo.AP);   // the second tap finds the hero busy: no AP taken
        Assert.False(item.CharBaseS.GetCharState());
        Assert.Contains("apLabel: " + (ap - 50), game.Run("show PuzzleManager/apLabel"));

        // 40 AP is below the 50 a skill costs.
        GameData.instance.userInfo.AP = 40;
        var other = SameCharViewer.instance.sameCharGrid.GetComponentsInChildren<SameCharItem>().First(i => i.CharBaseS.GetCharState());
        // 0.2 s passes before the tap; the refused hero stays ready and takes the "_d" background.
        game.Run("wait 0.2", $"tap {other.name} UseCharSkill");
        Assert.Equal(40, GameData.instance.userInfo.AP);
        Assert.True(other.CharBaseS.GetCharState());
        Assert.Equal("img_unit_bg_d", other.BgSprite.spriteName);
        Assert.Empty(game.Problems);
    }
}
