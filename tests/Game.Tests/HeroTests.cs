// Heroes, deck, growth, laboratory and camp upgrade, played from the menu as the host does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests
{
    static GameData Data => GameData.instance;

    // The host path of the hero card of a hero on the hero screen ("charsGrid" or "deckCharsGrid").
    static string Card(string grid, string objectId)
    {
        Transform tr = CharSettingManager.instance.transform.Find(grid);
        // First throws if the grid holds no card for that hero. The card's object name finishes
        // the path the host taps.
        return "CharSettingManager/" + grid + "/" + tr.GetComponentsInChildren<CharItem>().First(c => c.GD_Char_r.objectId == objectId).name;
    }

    static GD_Char Hero(string objectId) => Data.GetGDCharFromObjectId(objectId);

    /// <summary>
    /// The lambda edits the local copy through ref; SetGDChar then stores it, and Hero reads it
    /// back.
    /// </summary>
    delegate void Edit(ref GD_Char hero);

    static void SetHero(string objectId, Edit change)
    {
        GD_Char hero = Hero(objectId);
        change(ref hero);
        Data.SetGDChar(hero);
    }

    /// <summary>
    /// The hero is added straight to the owned list, before the hero screen opens, so the screen
    /// lists it.
    /// </summary>
    static void AddHero(string charId) => Data.charList.Add(CharSettingManager.instance.DefaultSetGDChar(CharTable.instance.GetCharInfo(charId), 0));

    // What the game writes to its log while the lines run.
    static string Logged(GameRun game, params string[] lines)
    {
        var log = new List<string>();
        Application.LogCallback onLog = (text, stack, type) => log.Add(text);
        // The handler is removed in finally, so it never outlives the call, even if Run throws.
        Application.logMessageReceived += onLog;
        // The shown text is joined with the log, so an assertion can match either one.
        try { log.Add(game.Run(lines)); }
        finally { Application.logMessageReceived -= onLog; }
        return string.Join("\n", log);
    }

    /// <summary>
    /// Listed in the grid's order, so comparing with a sorted copy checks the sort on screen.
    /// </summary>
    static List<double> Stats(Func<CharStat, double> stat) => CharSettingManager.instance.charsGrid.GetChildList()
        .Select(t => t.GetComponent<CharItem>())
        .Select(c => stat(GameMaster.instance.statUtils.GetBattleCharStat(StatUseType.CharDetails, Data.userInfo.UserId, c.CharInfo_r, c.GD_Char_r))).ToList();

    [Fact]
    public void TheHeroScreenListsHeroesSortedAndSavesOnClose()
    {
        using var game = new GameRun();
        AddHero("hero_bard");
        SetHero("hero_bard", (ref GD_Char h) => h.Enhance = 4);

        string shown = game.Run("tap MenuManager ShowCharSettingManager", "wait 1", "show CharSettingManager");
        // The three starting heroes plus the bard, out of 46.
        Assert.Contains("allCharCount: 4/46", shown);
        Assert.Contains("teamPowerLabel: 280", shown); // the team's average of (Atk*2 + Hp) / AtkSpeed
        Assert.Equal(3, CharSettingManager.instance.deckCharsGrid.GetChildList().Count);
        // 46 heroes less the 3 in the deck. The grid lists heroes that are not owned as well.
        Assert.Equal(43, CharSettingManager.instance.charsGrid.GetChildList().Count);

        // The first tap sorts by attack, lowest first; the second tap reverses it.
        game.Run("tap CharSortBtn2 OnSortButtonClick", "wait 1");
        List<double> atk = Stats(s => s.Atk);
        Assert.Equal(atk.OrderBy(x => x), atk);
        game.Run("tap CharSortBtn2 OnSortButtonClick", "wait 1");
        atk = Stats(s => s.Atk);
        Assert.Equal(atk.OrderByDescending(x => x), atk);
        game.Run("tap CharSortBtn1 OnSortButtonClick", "wait 1");
        Assert.Equal("hero_bard", CharSettingManager.instance.charsGrid.GetChild(0).GetComponent<CharItem>().GD_Char_r.objectId);
        game.Run("tap TestSortBtn1 TestSort", "wait 1");
        List<double> hp = Stats(s => s.Hp);
        Assert.Equal(hp.OrderByDescending(x => x), hp);

        // Set just before closing and checked after Restart, so closing the screen must save it.
        Data.userInfo.Gold = 1234;
        game.Run("tap CharSettingManager OnCloseButtonClick", "wait 1");
        Assert.Empty(game.Problems);
        game.Restart();
        Assert.Equal(1234, Data.userInfo.Gold);
        Assert.Equal(4, Data.charList.Count);
    }

    [Fact]
    public void AHeroOpensWithItsDetailUpgradeAndSkillTabs()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowCharSettingManager", "wait 1");
        game.Run("tap " + Card("deckCharsGrid", "hero_knight") + " SelectChar", "wait 1");
        CharInfoManager info = CharInfoManager.instance;
        Assert.True(info.charInfoPivot.activeSelf && info.CharButtonsObj.activeSelf && info.NextCharBtnObj.activeSelf);
        Assert.Contains("nameLabel: [Normal] Knight", game.Run("show CharDetail"));
        Assert.Contains("[Normal] Knight", game.Run("tap CharInfoManager OnPrevCharButtonClick", "show CharDetail/nameLabel"));
        Assert.Contains("actSkillLabel: Stuns the enemy in front.", game.Run("tap CharInfoManager ShowCharLevelSkill", "wait 1", "show CharLevelSkill"));

        // The next hero opens on the upgrade tab when the detail tab is not shown.
        string upgrade = game.Run("tap CharInfoManager OnNextCharButtonClick", "wait 1", "show CharUpgrade");
        Assert.Contains("typeLabel: Evolution", upgrade);
        Assert.Contains("typeLabel: Transcend III", upgrade);
        CharUpgradeItem[] rows = CharUpgrade.instance.GetComponentsInChildren<CharUpgradeItem>();
        Assert.Equal(4, rows.Length);
        Assert.All(rows, r => Assert.True(r.upgradeButton.activeSelf));

        Assert.Contains("[Normal] Archer", game.Run("tap CharInfoManager ShowCharDetail", "show CharDetail/nameLabel"));
        string getInfo = game.Run("tap CharDetail OnCharGetInfoButtonClick", "wait 1", "show PopupCharGetInfo");
        Assert.Contains("nameLabel: Archer", getInfo);
        Assert.Contains("getFromLabel: Found in", getInfo);

        // A hero not owned shows no growth buttons and no upgrade button.
        game.Run("tap PopupCharGetInfo OnCloseButtonClick", "tap CharInfoManager CloseCharInfo", "wait 1",
            "tap " + CharSettingManager.instance.charsGrid.GetChild(0).name + " SelectChar", "wait 1");
        // Only the three deck heroes are owned at the start, so every card in charsGrid, the first
        // included, is a hero not owned.
        Assert.False(CharDetail.instance.levelUpBtnObj.activeSelf || CharDetail.instance.useBtnObj.activeSelf);
        game.Run("tap CharInfoManager ShowCharUpgrade", "wait 1");
        Assert.All(CharUpgrade.instance.GetComponentsInChildren<CharUpgradeItem>(), r => Assert.False(r.upgradeButton.activeSelf));

        // A hero bought in the daily shop is introduced.
        Data.userInfo.Gold = 3000;
        // 3000 gold is enough for the daily shop's second item.
        string newChar = game.Run("tap MenuManager ShowShopManager_Package", "wait 1", "tap ShopManager_Package OnDailyShopButtonClick", "wait 1",
            "tap DailyShopItem(Clone)002 BuyDailyShopItem", "wait 1", "show PopupNewChar");
        Assert.Contains("titleLabel: New Hero!", newChar);
        Assert.Contains("nameLabel: Bard", newChar);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheLevelSkillTabFillsTheSkillTextWithItsValues()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowCharSettingManager", "wait 1");
        string shown = game.Run("tap " + Card("deckCharsGrid", "hero_archer") + " SelectChar", "wait 1", "tap CharInfoManager ShowCharLevelSkill", "wait 1", "show CharLevelSkill");
        Assert.Contains("actSkillLabel: Deals 50 extra damage to an enemy.", shown);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheAttackIconTellsEachHerosAttackTypeOnEachPress()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowCharSettingManager", "wait 1");
        foreach (string id in new[] { "hero_knight", "hero_cleric" })
            game.Run("tap " + Card("deckCharsGrid", id) + " SelectChar", "wait 1", "tap CharDetail/atkTypeSprite OnPress true", "tap CharDetail/atkTypeSprite OnPress false");
        Assert.Contains("desc: [FFE612FF][Magic Attack][-]", game.Run("tap CharDetail/atkTypeSprite OnPress true", "show HelpNotice"));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void LevelUpSpendsGoldAndStopsAtTheStageAndGradeCaps()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowCharSettingManager", "wait 1");
        game.Run("tap " + Card("deckCharsGrid", "hero_knight") + " SelectChar", "wait 1");

        // A new player has too little gold for the first level.
        Assert.Contains("Not enough gold.", game.Run("tap CharDetail LevelUpChar", "show MsgBox/descLabel", "tap MsgBox OnCancelButtonClick"));
        Assert.Equal(1, Hero("hero_knight").Level);

        Data.userInfo.Gold = 1000;
        string log = Logged(game, "tap CharDetail LevelUpChar", "show CharDetail", "show MoneyManager");
        Assert.Contains("charItem/lvLabel: Lv.2", log);
        // The next level costs 120 after the first cost 100, as logged.
        Assert.Contains("levelUpGoldLabel: 120", log);
        // 1000 less the 100 spent.
        Assert.Contains("goldLabel: 900", log);
        Assert.Contains("item_name=CharLvUp, virtual_currency_name=Gold, value=100", log);
        Assert.Equal(1, Data.userInfo.CurrentDailyMissionValue.CharLvUp);
        Assert.Equal(1, Data.userInfo.CurrentAchieveValue.CharLvUpAccu);

        // A new player's stage cap is level 10: levels 2 to 9 cost 120 + 20 a level, then a notice.
        Data.userInfo.Gold = 100000;
        // Nine taps: eight level ups to 10, and the ninth only shows the notice, spending nothing.
        for (int i = 0; i < 9; i++) game.Run("tap CharDetail LevelUpChar");
        Assert.Equal(10, Hero("hero_knight").Level);
        // Levels 3 to 10 cost 120, 140 … 260, which is 8 × 120 + 20 × (0 + 1 + … + 7) = 1520.
        Assert.Equal(100000 - 8 * 120 - 20 * 28, Data.userInfo.Gold);
        Assert.Contains("Clear further stages to raise the level.", game.Run("show SimpleNotice"));

        // With the stage cap raised, a grade 1 hero stops at 20 without spending.
        Data.userInfo.BestStage_Easy = 20;
        // Set directly rather than bought.
        SetHero("hero_knight", (ref GD_Char h) => h.Level = 20);
        game.Run("tap CharInfoManager CloseCharInfo", "tap CharSettingManager OnCloseButtonClick", "tap MenuManager ShowCharSettingManager", "wait 1");
        game.Run("tap " + Card("deckCharsGrid", "hero_knight") + " SelectChar", "wait 1");
        int gold = Data.userInfo.Gold;
        game.Run("tap CharDetail LevelUpChar");
        Assert.Equal(20, Hero("hero_knight").Level);
        Assert.Equal(gold, Data.userInfo.Gold);
        Assert.True(CharDetail.instance.levelMaxBtnObj.activeSelf);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void HardStagesCountFrom201ForTheLevelCapAndAHardClearRaisesIt()
    {
        using var game = new GameRun();
        AddHero("hero_paladin");                           // grade 3: levels to 30
        Data.userInfo.Gold = 100000;
        Data.userInfo.BestStage_Hard = 205;                // four Hard stages cleared: 10 + 4 * 3
        game.Run("tap MenuManager ShowCharSettingManager", "wait 1");
        game.Run("tap " + Card("charsGrid", "hero_paladin") + " SelectChar", "wait 1");
        for (int i = 0; i < 25; i++) game.Run("tap CharDetail LevelUpChar");
        // The cap is 10 + 4 × 3 = 22, so the last 3 of the 25 taps do nothing.
        Assert.Equal(22, Hero("hero_paladin").Level);

        game.Run("tap CharInfoManager CloseCharInfo", "tap CharSettingManager OnCloseButtonClick", "tap MenuManager ShowStageInfo", "wait 1");
        Data.userInfo.CurrStage = 205;
        game.Run("tap StageInfoManager BattleStart", "wait 3");
        BattleManager.instance.EnemyCamp.SetDamageByMaxHP(100d);
        game.Run("wait 5", "tap StageClearInfo GoMenu", "wait 1");
        // Clearing stage 205 makes 206 the best, five Hard clears.
        Assert.Equal(206, Data.userInfo.BestStage_Hard);
        game.Run("tap MenuManager ShowCharSettingManager", "wait 1");
        game.Run("tap " + Card("charsGrid", "hero_paladin") + " SelectChar", "wait 1");
        for (int i = 0; i < 5; i++) game.Run("tap CharDetail LevelUpChar");
        // The cap rises to 10 + 5 × 3 = 25.
        Assert.Equal(25, Hero("hero_paladin").Level);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void EnhanceEvolveAndTranscendSpendCopiesAndGems()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowCharSettingManager", "wait 1");
        game.Run("tap " + Card("deckCharsGrid", "hero_knight") + " SelectChar", "wait 1");
        // A new player holds no spare copies.
        Assert.Contains("No more hero pages can be added.", game.Run("tap CharDetail EnhanceChar", "show SimpleNotice"));
        Assert.Equal(0, Hero("hero_knight").Enhance);

        // 12 copies: the two enhances here and the four below spend 7 (+1 to +5 at 1 each, +6 at
        // 2), leaving 5.
        SetHero("hero_knight", (ref GD_Char h) => h.Count = 12);
        game.Run("tap CharDetail EnhanceChar", "tap CharDetail EnhanceChar", "tap CharInfoManager ShowCharUpgrade", "wait 1");
        // At +2, evolving first fails on gems; with gems it fails on the +3 it needs.
        Assert.Contains("Not enough gems.", game.Run("tap CharUpgradeItem(Clone)001 UpgradeChar", "show MsgBox/descLabel", "tap MsgBox OnCancelButtonClick"));
        Data.userInfo.Cash = 1000;
        Assert.Contains("Not enough enhance items.", game.Run("tap CharUpgradeItem(Clone)001 UpgradeChar", "show SimpleNotice"));
        Assert.False(CharInfoManager.instance.upgradeableTicker.enabled);
        Assert.Equal(1000, Data.GetTotalCash());

        // Copies cost 1 an enhance below +5, then 2.
        string detail = game.Run("tap CharInfoManager ShowCharDetail", "tap CharDetail EnhanceChar", "tap CharDetail EnhanceChar",
            "tap CharDetail EnhanceChar", "tap CharDetail EnhanceChar", "show CharDetail");
        // Five copies left; the next enhance costs 2.
        Assert.Contains("countLabel: 5/2", detail);
        Assert.True(CharInfoManager.instance.upgradeableTicker.enabled); // evolve: enhance +3 and 50 gems
        Assert.Contains("charItem/enhanceLabel: +6", detail);
        Assert.Equal(6, Data.userInfo.CurrentAchieveValue.CharEnhanceAccu);
        Assert.Equal(1, Data.userInfo.CurrentDailyMissionValue.CharEnhance); // the mission asks for one

        game.Run("tap CharInfoManager ShowCharUpgrade", "wait 1", "tap CharUpgradeItem(Clone)001 UpgradeChar", "wait 1");
        Assert.Equal("Ev_hero_knight", Hero("hero_knight").CharId);
        // 1000 gems less the 50 for evolving.
        Assert.Equal(950, Data.GetTotalCash());
        // Row 003 cannot go before row 002.
        Assert.Contains("The transcendence needs are not met.", game.Run("tap CharUpgradeItem(Clone)003 UpgradeChar", "show SimpleNotice"));
        Assert.Contains("item_name=CharTranscend_1, virtual_currency_name=Cash, value=30", Logged(game, "tap CharUpgradeItem(Clone)002 UpgradeChar"));
        game.Run("tap CharUpgradeItem(Clone)003 UpgradeChar", "tap CharUpgradeItem(Clone)004 UpgradeChar", "wait 1");
        Assert.Equal(2, Hero("hero_knight").Transcend); // step 3 needs +8
        // 30 for the first transcend step, 60 for the second.
        Assert.Equal(950 - 30 - 60, Data.GetTotalCash());
        Assert.Contains("maxLvLabel: 40", game.Run("tap CharInfoManager ShowCharDetail", "show CharDetail"));
        game.Run("tap CharInfoManager CloseCharInfo", "tap CharSettingManager OnCloseButtonClick", "wait 1");
        Assert.True(MenuManager.instance.charUpgradeableTickerObj.activeSelf); // 5 copies pay the next enhance

        game.Restart();
        GD_Char knight = Hero("hero_knight");
        // The upgrades survive a restart.
        Assert.True(knight.IsEvolve && knight.Transcend == 2 && knight.Enhance == 6 && knight.Count == 5);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheDeckTakesAddsRemovalsSwapsAndDragsAndKeepsThem()
    {
        using var game = new GameRun();
        AddHero("hero_bard");
        game.Run("tap MenuManager ShowCharSettingManager", "wait 1");
        // The fifth slot is empty, so the bard is appended to the end of the team.
        game.Run("tap " + Card("charsGrid", "hero_bard") + " SelectChar", "wait 1",
            "tap CharDetail UseReleaseChar", "tap CharSettingManager/deckCharsBgGrid/InDeckCharBg5 OnClick");
        Assert.Equal(new[] { "hero_knight", "hero_archer", "hero_cleric", "hero_bard" }, Data.userInfo.Team1);
        Assert.Contains("teamPowerLabel: 300", game.Run("show CharSettingManager/teamPowerLabel"));

        game.Run("tap " + Card("deckCharsGrid", "hero_knight") + " SelectChar", "wait 1", "tap CharDetail UseReleaseChar");
        game.Run("tap " + Card("charsGrid", "hero_knight") + " SelectChar", "wait 1", "tap CharDetail UseReleaseChar",
            "tap " + Card("deckCharsGrid", "hero_archer") + " SelectChar");
        // A hero being placed takes the deck card tapped next: the knight replaces the archer, and
        // the archer leaves the team.
        Assert.Equal(new[] { "hero_knight", "hero_cleric", "hero_bard" }, Data.userInfo.Team1);

        // A card dragged onto the next slot changes places with it.
        GameObject knight = GameObject.Find(Card("deckCharsGrid", "hero_knight"));
        knight.SendMessage("OnPress", true);
        // 200 to the right carries the card onto the next slot.
        knight.SendMessage("OnDrag", new Vector2(200f, 0f));
        knight.SendMessage("OnPress", false);
        game.Run("wait 1");
        Assert.Equal(new[] { "hero_cleric", "hero_knight", "hero_bard" }, Data.userInfo.Team1);

        // The last hero of the team stays.
        foreach (string id in new[] { "hero_cleric", "hero_knight", "hero_bard" })
            game.Run("tap " + Card("deckCharsGrid", id) + " SelectChar", "wait 1", "tap CharDetail UseReleaseChar", "wait 1");
        // Cleric and knight leave; removing the bard is refused.
        Assert.Equal(new[] { "hero_bard" }, Data.userInfo.Team1);
        Assert.Contains("A team needs at least one hero.", game.Run("show MsgBox/descLabel"));

        game.Run("tap MsgBox OnOkButtonClick", "tap CharInfoManager CloseCharInfo", "tap CharSettingManager OnCloseButtonClick", "wait 1");
        Transform lobby = LobbyCharManager.instance.lobbyCharParentTr;
        // The lobby shows only the remaining deck hero.
        Assert.Equal(new[] { "hero_bard(Clone)" }, Enumerable.Range(0, lobby.childCount).Select(i => lobby.GetChild(i).name).Where(n => n.StartsWith("hero_")));
        game.Restart();
        Assert.Equal(new[] { "hero_bard" }, Data.userInfo.Team1);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void LabResearchCostsInitUseThenRisesByIncUse()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowLaboratoryManager", "wait 1");
        Assert.Contains("Not enough gold.", game.Run("tap LaboratoryMenuItem(Clone)001 OnUpgradeButtonClick", "show MsgBox/descLabel", "tap MsgBox OnCancelButtonClick"));
        Assert.Contains("Not enough gems.", game.Run("tap LaboratoryMenuItem(Clone)008 OnUpgradeButtonClick", "show MsgBox/descLabel", "tap MsgBox OnCancelButtonClick"));
        Assert.Empty(Data.userInfo.LabBattleBuffs);

        Data.userInfo.Gold = 10000;
        Data.userInfo.Cash = 100;
        string lab = game.Run("tap LaboratoryMenuItem(Clone)001 OnUpgradeButtonClick", "tap LaboratoryMenuItem(Clone)001 OnUpgradeButtonClick",
            "tap LaboratoryMenuItem(Clone)008 OnUpgradeButtonClick", "show LaboratoryMenuItem(Clone)001", "show MoneyManager");
        Assert.Contains("levelLabel: Lv. 2", lab);
        Assert.Contains("valueLabel: 10 > 15", lab);
        Assert.Contains("moneyLabel: 1000", lab); // 500 + 2 * 250
        // The first level cost 500 and the second 750: 10000 − 1250 = 8750.
        Assert.Contains("goldLabel: 8,750", lab);
        // 100 gems less the 20 for the research in row 008.
        Assert.Contains("cashLabel: 80", lab);
        Assert.Contains("nameLabel: Puzzle Gold Up", game.Run("tap LaboratoryManager/TabBtn2 ShowLaboratoryCatMenu", "wait 1", "show LaboratoryManager"));
        game.Run("tap LaboratoryManager OnCloseButtonClick", "wait 1");

        // The legend research asks for its legend hero first.
        game.Run("tap MenuManager ShowCharSettingManager", "wait 1", "tap CharSettingManager OnLegendLabButtonClick", "wait 1");
        Assert.Contains("Get the heroes this research needs first.", game.Run("tap LaboratoryLegendMenuItem(Clone)001 OnUpgradeButtonClick", "show SimpleNotice"));
        AddHero("hero_dawnkeeper");
        Assert.Contains("levelLabel: Lv. 1", game.Run("tap LaboratoryLegendMenuItem(Clone)001 OnUpgradeButtonClick", "show LaboratoryLegendMenuItem(Clone)001"));
        // 80 gems less the 50 for the legend research's first level.
        Assert.Equal(30, Data.GetTotalCash());
        game.Run("tap CharSettingManager OnCloseButtonClick", "wait 1");

        game.Restart();
        Assert.Equal(2, Data.GetLabBattleBuffFromBuffId("battle_mpmax_up").BuffLv);
        Assert.Equal(1, Data.GetLabLegendBuffFromBuffId("legend_dawnkeeper").BuffLv);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void ALegendResearchLevelRaisesItsHerosCardPower()
    {
        using var game = new GameRun();
        AddHero("hero_dawnkeeper");
        Data.userInfo.Cash = 125;                           // Lv. 1 for 50 gems, Lv. 2 for 75
        game.Run("tap MenuManager ShowCharSettingManager", "wait 1");
        string card = Card("charsGrid", "hero_dawnkeeper") + "/powerLabel";
        string before = game.Run("show " + card);
        string after = game.Run("tap CharSettingManager OnLegendLabButtonClick", "wait 1", "tap LaboratoryLegendMenuItem(Clone)001 OnUpgradeButtonClick",
            "tap LaboratoryLegendMenuItem(Clone)001 OnUpgradeButtonClick", "tap CharSettingManager ShowCharSettingContents", "wait 1", "show " + card);
        Assert.Contains("powerLabel: 3108", before);
        Assert.Contains("powerLabel: 3134", after);         // Atk +10% at Lv. 2
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void CampResearchCrossesTheCampStepsAndDressesTheLobbyCamp()
    {
        using var game = new GameRun();
        CampSkinUtils camp = LobbyCharManager.instance.campSkinUtils;
        CharStat stat = new CharStat { Atk = 200, Hp = 1000 };
        Assert.False(camp.camp_wing_skelAnim.gameObject.activeSelf);
        // With no camp upgrade yet, attack gets no buff.
        Assert.Equal(200, CampUpgradeTable.instance.AddCampSelfBuff(stat).Atk);

        Data.userInfo.Gold = 100000;
        string lab = game.Run("tap MenuManager ShowLaboratoryManager", "wait 1", "tap LaboratoryManager/TabBtn1 ShowLaboratoryCatMenu", "wait 1",
            "tap LaboratoryMenuItem(Clone)001 OnUpgradeButtonClick", "show LaboratoryCampDescItem(Clone)001");
        Assert.Contains("campStepLabel: Camp Lv.1", lab);
        Assert.Contains("needLabel: Lab upgrades 1/3", lab);
        // Camp Lv.1 raises attack by 10%, 200 to 220, and leaves HP alone.
        Assert.Equal(220, CampUpgradeTable.instance.AddCampSelfBuff(stat).Atk);
        Assert.Equal(1000, CampUpgradeTable.instance.AddCampSelfBuff(stat).Hp);

        game.Run("tap LaboratoryMenuItem(Clone)002 OnUpgradeButtonClick", "tap LaboratoryMenuItem(Clone)002 OnUpgradeButtonClick", "tap LaboratoryManager OnCloseButtonClick", "wait 1");
        // One upgrade in row 001 and two in row 002.
        Assert.Equal(3, Data.userInfo.CampUpgradeCount);
        Assert.Equal(2, CampUpgradeTable.instance.GetCurrentCampLevel());
        // Camp Lv.2 adds 10% HP, 1000 to 1100.
        Assert.Equal(1100, CampUpgradeTable.instance.AddCampSelfBuff(stat).Hp);
        Assert.True(camp.camp_wing_skelAnim.gameObject.activeSelf);

        string steps = game.Run("tap MenuManager ShowpopupCampLevelUpDescObj", "wait 1", "show PopupCampLevelUpDesc");
        Assert.Contains("campLevelLabel: Camp Lv.2", steps);
        Assert.Contains("CampUpgradeItem(Clone)005/descLabel: Ally attack +5%", steps);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void HeroCardsShowInTheChestDescriptionAndTheLegendLab()
    {
        using var game = new GameRun();
        string chest = game.Run("tap MenuManager ShowShopManager_Chest", "wait 1", "tap ChestShopItem(Clone)004 OnInfoButtonClick", "wait 1", "show PopupChestBoxDesc");
        Assert.Contains("CharTicket0/countLabel: Rare hero x2", chest);
        Assert.Contains("CharTicket2/countLabel: Legend hero x1", chest);
        Assert.Equal("ico_unit_coin_06", PopupManager.instance.popupCestBoxDescObj.GetComponentsInChildren<CharTicket>()[2].gradeSprite.spriteName);

        string legend = game.Run("tap ShopManager_Chest OnCloseButtonClick", "tap MenuManager ShowCharSettingManager", "wait 1",
            "tap CharSettingManager OnLegendLabButtonClick", "wait 1", "show LaboratoryLegendMenuItem(Clone)001");
        Assert.Contains("legendCharMiniItem/mpLabel: 40", legend);
        Assert.Contains("conditionLabel: Heroes owned 1/3", legend);
        Assert.Empty(game.Problems);
    }
}
