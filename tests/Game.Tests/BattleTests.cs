/*
 * Drives the game through GameRun's host commands (taps, waits, key presses and show dumps) from
 * the menu into stage 1, then checks what the battle manager, the user data and the windows
 * report. The helpers start the stage, find enemies by character id, land hand-made hits from the
 * first hero and wait in 5-second steps until the battle ends. Every test makes its own GameRun,
 * so the engine and the save start fresh, and every test ends by asserting that no error or
 * exception was logged. Some tests edit user fields directly, then reopen a window or Restart so
 * the game reads the changed values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Stage select, the battle, the base cannon, rewards in battle, results, pause and the minimap,
// run from the start as a player would (shared stage 1: three Moss Beetles from second 2 every 8
// seconds, the Bramble Lord guarding the Enemy Fort, 20 s to charge the cannon).
public class BattleTests
{
    /// <summary>
    /// Expression-bodied, so each use reads the current singleton again, including after a Restart.
    /// </summary>
    static GD_UserInfo User => GameData.instance.userInfo;
    static BattleManager Battle => BattleManager.instance;

    /// <summary>
    /// The final 3-second wait lets the battle scene finish setting up before a test inspects it;
    /// the printed output of all four commands is returned.
    /// </summary>
    static string StartStage(GameRun game) =>
        game.Run("tap MenuManager ShowStageInfo", "wait 1", "tap StageInfoManager BattleStart", "wait 3");

    /// <summary>
    /// List.Find gives null when no enemy with that id is on the field, which some tests assert.
    /// </summary>
    static CharBase Enemy(string charId) => Battle.GetUnitEnemy().Find(x => x._charInfo.CharId == charId);

    // The player's first hero (the camp when none is out).
    static CharBase Hero => Battle.GetUnitFriend().Find(x => !x.IsCamp) ?? Battle.UserCamp;

    // A hit from the player's first hero with the given attack.
    static void Hit(CharBase target, double atk, bool critical = false)
    {
        // The hero's own current stat record gets the new Atk and is passed to OnHit, so the
        // damage follows only from the given attack and the target's rules.
        CharBase hero = Hero;
        CharStat stat = hero._currCharStat;
        stat.Atk = atk;
        target.OnHit(hero._charInfo, stat, hero._tr.position, hero._tr, SkillType.None, 0d, critical, hero._gd_Char.objectId, hero);
    }

    /// <summary>
    /// With the default 150 the loop runs at most 30 five-second waits (i = 0, 5, …, 145) and stops
    /// early once the battle is done.
    /// </summary>
    static void RunToResult(GameRun game, int seconds = 150)
    {
        for (int i = 0; i < seconds && !Battle.IsBattleDone; i += 5) game.Run("wait 5");
        // One more wait after the end, so the result window has time to open.
        game.Run("wait 5");
    }

    [Fact]
    public void StageSelectOpensTheDifficultiesTheBestStagesAllowAndStartsTheChosenStage()
    {
        using var game = new GameRun();
        // Taps the first difficulty tab, the next-chapter arrow and the third chapter item; with
        // nothing cleared none of these moves the selection, as the next asserts show.
        game.Run("tap MenuManager ShowStageInfo", "wait 1", "tap ColorTabBtn1 OnTabButtonClick",
            "tap nextSprite MoveChapter", "tap StageInfoManager/chapterGrid/ChapterItem(Clone)003 SelectChapterItem");
        // Hard is locked until Easy's last stage is cleared; one chapter; stage 3 not open yet.
        Assert.Equal(DifficultyType.Easy, StageInfoManager.instance.CurrDifficultyType);
        Assert.Equal(1, StageInfoManager.instance.CurrChapter);
        Assert.Equal(1, User.CurrStage);

        // Marking Easy's last stage as beaten is what unlocks the Hard tab; the window is closed
        // and reopened so it reads the new value.
        User.BestStage_Easy = 21;
        string shown = game.Run("tap StageInfoManager OnCloseButtonClick", "tap MenuManager ShowStageInfo", "wait 1",
            "tap ColorTabBtn1 OnTabButtonClick", "tap ColorTabBtn2 OnTabButtonClick",
            "tap StageInfoManager/chapterGrid/ChapterItem(Clone)002 SelectChapterItem",
            "tap StageInfoManager/chapterGrid/ChapterItem(Clone)001 SelectChapterItem",
            "tap StageInfoManager BattleReady", "wait 1", "show StageCharInfoManager");
        Assert.Equal(DifficultyType.Hard, StageInfoManager.instance.CurrDifficultyType);   // Hell still locked
        // Hard stages are numbered from 201, yet the label still reads chapter-stage 1-1.
        Assert.Equal(201, User.CurrStage);
        Assert.Equal(201, User.CurrStage_Hard);
        Assert.Contains("stageLabel: 1-1", shown);
        // The enemy list of the stage window shows a level label for each enemy entry.
        Assert.Contains("enemyCharGrid/CharMiniEnemyItem(Clone)002/levelLabel: Lv.", shown);

        shown = game.Run("tap StageCharInfoManager OnBattleStartButtonClick", "wait 3", "show PuzzleTopMenuInfo/LabelStageNum");
        Assert.Contains("LabelStageNum: 1-1", shown);
        // The difficulty chosen in the menu carries into the battle's stage info.
        Assert.Equal(DifficultyType.Hard, Battle.CurrStageInfo.DifficultyType);
        Assert.False(MenuManager.instance.IsMenu);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void AStarRewardIsPaidOnceWhenTheChapterHasItsStars()
    {
        using var game = new GameRun();
        // Seven three-star Easy clears in chapter 1 give 21 stars: past the first reward at 20,
        // short of the second at 40.
        for (int i = 1; i <= 7; i++)
        {
            // Builds ids stage_001 to stage_007.
            User.ClearStageInfoList.Add(new ClearStageInfo { StageId = "stage_00" + i, Star = 3, Chapter = 1, Difficulty = DifficultyType.Easy });
        }
        // The first reward is tapped twice and the second once; the asserts show the second tap on
        // the first pays nothing and the unreached reward pays nothing.
        string shown = game.Run("tap MenuManager ShowStageInfo", "wait 1", "show StageInfoManager/currentStarLabel",
            "tap StarRewardItem0 GetStarReward", "tap StarRewardItem0 GetStarReward", "tap StarRewardItem1 GetStarReward",
            "tap StageInfoManager OnStarInfoButtonClick", "wait 1");
        Assert.NotNull(GameObject.Find("PopupStarInfo"));
        Assert.Contains("currentStarLabel: 21/60", shown);
        Assert.Equal(1000, User.Gold);           // 20 stars: 1000 gold, once; 40 stars not reached
        // A single entry although the first reward was tapped twice.
        Assert.Equal(new[] { "Easy_1_1" }, User.GetChapterRewardList);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheBattleRunsOnItsOwnToTheEnemyCampsFall()
    {
        using var game = new GameRun();
        StartStage(game);
        // Auto mode lets the puzzle side play itself, so MP builds up and heroes are summoned
        // without taps.
        game.Run("tap PuzzleManager OnAutoButtonClick");
        bool isArrowSeen = false;
        // Sixty 0.2 s steps give 12 s of play; bullets are checked after every step, because one
        // seen mid-flight may be gone by the end.
        for (int i = 0; i < 60; i++)
        {
            game.Run("wait 0.2");
            isArrowSeen |= Object.FindObjectsOfType<BulletBase>().Any(x => x.name.StartsWith("hero_archer_bullet"));
        }
        string shown = game.Run("show StageBossAppear");
        // The camps stand, the boss guards the fort, the puzzle's MP has summoned the deck's heroes.
        Assert.Equal("camp", Battle.UserCamp._charInfo.CharId);
        Assert.Equal("E_fort", Battle.EnemyCamp._charInfo.CharId);
        Assert.Contains("nameLabel: Bramble Lord", shown);
        Assert.Contains(Battle.GetUnitFriend(), x => x._charInfo.CharId == "hero_archer");
        Assert.True(isArrowSeen);

        // Runs up to 150 s more, in auto mode, until the battle ends.
        RunToResult(game);
        Assert.True(Battle.IsBattleDone);
        // Null here means the enemy fort is gone.
        Assert.Null(Battle.GetEnemyCamp(true));
        Assert.Contains("stageLabel: 1-1", game.Run("show StageClearInfo"));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void EnemiesComeOnTheStageScheduleAndTheBossGuardsTheFort()
    {
        using var game = new GameRun();
        StartStage(game);
        // The boss's x lies beyond the midpoint of the two camps' x positions, so it starts on the
        // fort's half of the field.
        Assert.True(Enemy("E_bramblelord")._tr.position.x > (Battle.UserCamp._tr.position.x + Battle.EnemyCamp._tr.position.x) / 2f);
        // Counts beetles on the field by character id.
        int Beetles() => Battle.GetUnitEnemy().Count(x => x._charInfo.CharId == "E_mossbeetle");
        var counts = new System.Collections.Generic.List<int> { Beetles() };
        // One count before the waits and one after each wait: the first beetle appears within 1 s,
        // one more follows each 8 s wait, and 30 s later there are still three because the stage
        // sends no more.
        foreach (float wait in new[] { 1f, 8f, 8f, 30f })
        {
            game.Run("wait " + wait);
            counts.Add(Beetles());
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 3 }, counts);

        CharBase fort = Battle.EnemyCamp;
        // The fort's 800 HP are checked before and after this hit.
        Hit(fort, 500d);
        Assert.Equal(800d, fort._currCharStat.Hp);     // no damage while the Bramble Lord lives
        // 100 takes the whole max HP, as 50 leaves half of it in the clear test below; the boss
        // has to fall before the fort can be damaged.
        Enemy("E_bramblelord").SetDamageByMaxHP(100d);
        Hit(fort, 500d);
        Assert.True(fort._currCharStat.Hp < 800d);
        // A critical hit raises the attack it is given (after the boss bonus and the reduction).
        double criDamage = Hero._currCharStat.CriDamage, hp = fort._currCharStat.Hp;
        Hit(fort, 10d + 10d * criDamage * 0.01d);
        double plainDamage = hp - fort._currCharStat.Hp;
        // The HP is read again so the second difference starts from the fort's new HP.
        hp = fort._currCharStat.Hp;
        Hit(fort, 10d, true);
        // Compared to 6 decimal places, since both damages are doubles.
        Assert.Equal(plainDamage, hp - fort._currCharStat.Hp, 6);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheCannonFiresOnlyWhenChargedAndChargesOnlyWhileTheGameRuns()
    {
        using var game = new GameRun();
        StartStage(game);
        // Taps the cannon button, then checks for a camp bullet 20 times at 0.1 s apart; the
        // loop's increment waits after each check, so the first check happens right after the tap.
        bool Fire()
        {
            bool isShot = false;
            game.Run("tap CampAtkManager OnCampAtkButtonClick");
            for (int i = 0; i < 20; i++, game.Run("wait 0.1"))
            {
                isShot |= Object.FindObjectsOfType<BulletBase>().Any(x => x.name.StartsWith("camp_bullet"));
            }
            return isShot;
        }
        // 10 s of charge, 30 s paused (the phone's back key pauses and resumes): not charged yet.
        game.Run("wait 10", "key Escape", "wait 30");
        Assert.True(PuzzleManager.instance.IsPause);
        game.Run("key Escape");
        Assert.False(PuzzleManager.instance.IsPause);
        // Besides the bullet check, the beetle's full 150 HP shows no shot landed.
        Assert.False(Fire());
        Assert.Equal(150d, Enemy("E_mossbeetle")._currCharStat.Hp);

        // 10 s before the pause, 2 s inside the failed Fire and these 9 s make 21 s of running
        // time, past the 20 s charge.
        game.Run("wait 9");
        Assert.True(Fire());
        Assert.True(CampAtkManager.instance.IsCoolTime);
        Assert.Contains(Battle.GetUnitEnemy(), x => x._charInfo.CharId == "E_mossbeetle" && x._currCharStat.Hp < 150d);
        // The charge starts again from zero after a shot.
        Assert.False(Fire());                        // charging again
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void FallenEnemiesPlayTheDeathSoundAndPayTheStagesGoldAndTheFortAnOrb()
    {
        using var game = new GameRun();
        StartStage(game);
        // Gives the first beetle time to come out.
        game.Run("wait 1");
        Enemy("E_mossbeetle").SetDamageByMaxHP(100d);
        // Gives the death time to play out and its gold time to arrive.
        game.Run("wait 3");
        Assert.Contains(AudioSource.played, x => x.StartsWith("sfx_die"));
        Assert.Equal(10, User.Gold);               // EnemyRewardGold
        Enemy("E_bramblelord").SetDamageByMaxHP(100d);
        game.Run("wait 3");
        Assert.Equal(110, User.Gold);              // BossRewardGold 100, in three coins
        Assert.Equal("110", PuzzleTopMenuInfo.instance.LabelGoldValue.text);

        // The boss is already down, so the fort can take this damage.
        Battle.EnemyCamp.SetDamageByMaxHP(100d);
        string shown = game.Run("wait 0.5", "show GameMoneyInfo");
        // The orb pickup shows as a +1 effect in the money display.
        Assert.Contains("OrbGetEff(Clone)001: [3385FFFF]+1[-]", shown);
        game.Run("wait 5");
        Assert.Equal(310, User.Gold);              // CampRewardGold 200, at once: the battle is over;
                                                        // the orb pays no gold
        Assert.Empty(game.Problems);
    }

    // Wins the current stage at once: the boss and the fort fall.
    static void Win(GameRun game)
    {
        // The boss goes first, because the fort takes no damage while the boss lives.
        Enemy("E_bramblelord").SetDamageByMaxHP(100d);
        Battle.EnemyCamp.SetDamageByMaxHP(100d);
        game.Run("wait 5");
    }

    /// <summary>
    /// Turns each logged stage_clear_result event into its stage_num and clear_result, for example
    /// "Easy 1-1 clear".
    /// </summary>
    static string[] StageResults() => Firebase.Analytics.FirebaseAnalytics.LoggedEvents
        .Where(x => x.Name == "stage_clear_result").Select(x => x["stage_num"] + " " + x["clear_result"]).ToArray();

    [Fact]
    public void AClearSavesItsStarsAndBestStageAndTheLastEasyStageOpensHard()
    {
        using var game = new GameRun();
        StartStage(game);
        // Losing half the camp's HP before winning gives two stars.
        Battle.UserCamp.SetDamageByMaxHP(50d);
        Win(game);
        string shown = game.Run("tap StageClearInfo OnRewardOkButtonClick", "show StageClearInfo");
        Assert.Contains("stageLabel: 1-1", shown);
        Assert.Equal("img_starset_02", StageClearInfo.instance.starSprite.spriteName);   // half the camp's HP left
        Assert.Equal(new[] { "Easy 1-1 clear" }, StageResults());
        // Leaves for the menu before the Restart, so the clear has been saved.
        game.Run("tap StageClearInfo GoMenu", "wait 1");
        Assert.True(MenuManager.instance.IsMenu);

        // Starts the game again on the same save folder, so the values below are read back from
        // disk.
        game.Restart();
        // A first clear of stage 1 opens stage 2 as the best Easy stage.
        Assert.Equal(2, User.BestStage_Easy);
        Assert.Equal(2, User.ClearStageInfoList.Single(x => x.StageId == "stage_001").Star);
        StartStage(game);                                  // stage 1 again, unhurt: three stars, best unchanged
        Win(game);
        // A better clear raises the saved stars from 2 to 3.
        Assert.Equal(3, User.ClearStageInfoList.Single(x => x.StageId == "stage_001").Star);
        Assert.Equal(2, User.BestStage_Easy);
        // The next-stage button opens the stage window for stage 2, and starting from there loads
        // stage_002.
        game.Run("tap StageClearInfo OnRewardOkButtonClick", "tap StageClearInfo OnShowNextStageInfo", "wait 1",
            "tap StageCharInfoManager OnBattleStartButtonClick", "wait 3");
        Assert.Equal("stage_002", Battle.CurrStageInfo.StageId);

        // Puts the player on stage 20; clearing it gives 21, the best stage that opens Hard in the
        // stage-select test.
        User.BestStage_Easy = User.CurrStage = User.CurrStage_Easy = 20;
        // Leaves through the pause window, so StartStage begins from the menu with the new stage.
        game.Run("tap PuzzleManager OnPauseButtonClick", "tap StagePause GoMenu", "wait 1");
        StartStage(game);
        Win(game);
        Assert.Equal(21, User.BestStage_Easy);
        game.Run("tap StageClearInfo GoMenu", "wait 1", "tap MenuManager ShowStageInfo", "wait 1", "tap ColorTabBtn1 OnTabButtonClick");
        // The menu now opens on Hard when the first tab is tapped.
        Assert.Equal(DifficultyType.Hard, StageInfoManager.instance.CurrDifficultyType);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void ALostStageShowsTheFirstFailScreenUntilAStageIsClearedAndLosesItsCapsules()
    {
        using var game = new GameRun();
        StartStage(game);
        // The capsule added here is what the loss takes away.
        PuzzleManager.instance.AddCapsule(CapsuleType_P.Normal);
        RunToResult(game);                                 // no heroes: the beetles and the boss take the camp
        // Null here means the player's camp has fallen.
        Assert.Null(Battle.GetMyCamp(true));
        string shown = game.Run("show StageFirstFailInfo");
        Assert.Contains("stageLabel: 1-1", shown);
        Assert.Equal(0, User.HaveCapsuleCnt.NormalCapsuleCnt);
        // Only the first-fail window opens while no stage is cleared.
        Assert.Null(GameObject.Find("StageFailInfo"));
        Assert.Equal(new[] { "Easy 1-1 fail" }, StageResults());

        // A recorded clear is enough for the next loss to show the ordinary fail window.
        User.ClearStageInfoList.Add(new ClearStageInfo { StageId = "stage_001", Star = 1, Chapter = 1, Difficulty = DifficultyType.Easy });
        // The retry starts a new battle with the camp back at its full 2000 HP.
        game.Run("tap StageFirstFailInfo OnRetryButtonClick", "wait 3");
        Assert.False(Battle.IsBattleDone);
        Assert.Equal(2000d, Battle.UserCamp._currCharStat.Hp);
        Battle.UserCamp.SetDamageByMaxHP(100d);
        shown = game.Run("wait 5", "show StageFailInfo");
        // Nothing was killed before the camp fell, so no gold is shown.
        Assert.Contains("getGoldLabel: 0", shown);
        Assert.Null(GameObject.Find("StageFirstFailInfo"));
        game.Run("tap StageFailInfo OnGoMenuButtonClick", "wait 1");
        Assert.True(MenuManager.instance.IsMenu);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void PauseStopsTheBattleSavesTheSoundTogglesRetriesAndGoesBackWithAnAdOnceEasyIsPastChapterOne()
    {
        using var game = new GameRun();
        var log = new System.Collections.Generic.List<string>();
        Application.logMessageReceived += (text, stack, type) => log.Add(text);
        StartStage(game);
        // By now a beetle is on the field whose position can be compared.
        game.Run("wait 4");
        Vector3 beetlePos = Enemy("E_mossbeetle")._tr.position;
        // Five seconds pass while paused; the beetle's unchanged position shows the battle
        // stopped, and both toggles turn their sounds off.
        string shown = game.Run("tap PuzzleManager OnPauseButtonClick", "wait 5", "show StagePause",
            "tap StagePause OnBgmOnOffButtonClick", "tap StagePause OnEffectSoundOnOffButtonClick");
        Assert.Contains("stageLabel: 1-1", shown);
        Assert.Contains("difficultyLabel: Easy", shown);
        Assert.Equal(beetlePos, Enemy("E_mossbeetle")._tr.position);
        Assert.Equal(SoundVolumn.Off, PPManager.GetOptionBgmVolumn());
        Assert.Equal(SoundVolumn.Off, PPManager.GetOptionUISfxVolumn());
        Assert.Equal("ico_se_off", Object.FindObjectOfType<StagePause>().effectSoundSprite.spriteName);

        // Retrying clears the pause and puts the time scale back to 1.
        game.Run("tap StagePause Retry", "wait 2");
        Assert.False(PuzzleManager.instance.IsPause);
        Assert.Equal(1f, Time.timeScale);
        // The stage restarted, so no beetle has come out yet while the boss is already placed.
        Assert.Null(Enemy("E_mossbeetle"));              // the stage from its start
        Assert.NotNull(Enemy("E_bramblelord"));

        game.Run("tap PuzzleManager OnPauseButtonClick", "tap StagePause GoMenu", "wait 2");
        Assert.True(MenuManager.instance.IsMenu);
        // Leaving a chapter 1 Easy stage shows no interstitial ad.
        Assert.DoesNotContain(log, x => x.Contains("InterstitialAd OnAdOpening"));

        game.Restart();
        // The sound toggle came back from the save after the Restart.
        Assert.Equal(SoundVolumn.Off, PPManager.GetOptionBgmVolumn());
        // Best stage 21 is past chapter one, so leaving the battle now opens an ad.
        User.BestStage_Easy = 21;
        StartStage(game);
        game.Run("tap PuzzleManager OnPauseButtonClick", "tap StagePause GoMenu", "wait 2");
        Assert.Contains(log, x => x.Contains("InterstitialAd OnAdOpening"));
        Assert.True(MenuManager.instance.IsMenu);
        // Going back to the menu removes the battle's enemies.
        Assert.Empty(Battle.GetUnitEnemy());
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheCameraShowsTheCampThenTheLeadingHeroAndAMeteorLandsOnWhatItShows()
    {
        using var game = new GameRun();
        // Adds a None entry and Meteo to the user's skills; the tap on the first skill button
        // below casts the meteor, as the damage assert shows.
        User.CurrentUserSkills.AddRange(new[] { "None", "Meteo" });
        StartStage(game);
        // A unit counts as in view when its horizontal distance from the camera's centre is under
        // half the view width.
        bool InView(CharBase c) => Mathf.Abs(c._tr.position.x - Camera.main.transform.position.x) < BattleCamera.instance.GetHalfViewWidth();
        Assert.True(InView(Battle.UserCamp));
        game.Run("wait 20");                               // a beetle at the camp, the next on its way
        var shown = Battle.GetUnitEnemy().Where(x => !x.IsCamp && InView(x)).ToList();
        game.Run("tap UserSkillButton0 OnSkillButtonClick", "wait 1");
        Assert.NotEmpty(shown);
        // The damaged enemies are exactly those seen in view before the cast, in the same order,
        // and no others.
        Assert.Equal(shown, Battle.GetUnitEnemy().Where(x => x._currCharStat.Hp < 150d));
        game.Run("tap PuzzleManager OnAutoButtonClick", "wait 10");
        // Once auto mode has sent heroes out, the leading unit is a hero rather than the camp, and
        // the camera keeps it in view.
        Assert.False(Battle.GetLeadingUnit().IsCamp);
        Assert.True(InView(Battle.GetLeadingUnit()));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheEffectSoundToggledInThePauseWindowIsKeptAfterQuitting()
    {
        using var game = new GameRun();
        StartStage(game);
        // One effect-sound toggle in the pause window, a return to the menu and a quit come before
        // the Restart.
        game.Run("tap PuzzleManager OnPauseButtonClick", "tap StagePause OnEffectSoundOnOffButtonClick", "tap StagePause GoMenu", "wait 2", "quit");
        game.Restart();
        string shown = game.Run("tap MenuManager ShowSettingManager", "show SettingManager");
        // That single toggle is shown as both UI and battle effect sounds being off.
        Assert.Contains("uiSfxStateLabel: Off", shown);
        Assert.Contains("battleSfxStateLabel: Off", shown);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheMinimapMovesTheBattleCameraWhileHeldAndLetsItFollowAgain()
    {
        using var game = new GameRun();
        StartStage(game);
        Transform cam = Camera.main.transform;
        // Very large values clamp to the ends of the camera's range.
        float left = BattleCamera.instance.GetClampedPosX(-1000f), right = BattleCamera.instance.GetClampedPosX(1000f);
        // A press with the mouse at the right screen edge maps to the right end of the minimap.
        Input.mousePosition = new Vector3(Screen.width, 0f, 0f);
        game.Run("tap MiniMap OnPress true", "wait 2");
        Assert.Equal(right, cam.localPosition.x, 2);      // the far end, held there
        // Releasing the minimap and pressing the frame hands control to the frame's drag.
        game.Run("tap MiniMap OnPress false", "tap MiniMapBox OnPress true");   // the frame, dragged all the way left
        Input.mousePosition = Vector3.zero;
        MiniMapBox.instance.OnMyDrag(MiniMapBox.instance.gameObject, Vector2.left);
        Assert.Equal(left, cam.localPosition.x, 2);
        // After the frame is released the camera follows again within 3 s.
        game.Run("tap MiniMapBox OnPress false", "wait 3");
        Assert.False(MiniMapBox.instance.IsMapBoxMoving);
        Assert.True(cam.localPosition.x > left);           // back to the leading hero or the camp
        Assert.Empty(game.Problems);
    }
}
