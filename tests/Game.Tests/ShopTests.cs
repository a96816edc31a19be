/*
 * Runs shop, ad and gift flows through GameRun scripts and checks the user's gold, paid Cash and
 * FreeCash, held chests and heroes, and the labels shown. Purchases are also checked through the
 * spend_virtual_currency events that the analytics stub records, found with Spent. The ad and
 * store paths are steered through the GOOGLE_ADS_FAIL and UNITY_INTERNET environment variables and
 * Store.SetPaidForTest. Each variable is cleared in a finally block so that later tests start
 * online with ads working. Restart checks that purchases, gifts and cooldowns come back from saved
 * state.
 */
using System;
using System.Linq;
using Firebase.Analytics;
using Xunit;

public class ShopTests
{
    static GD_UserInfo User => GameData.instance.userInfo;

    /// <summary>
    /// Returns the latest spend event for the item, or null when none was logged, so a refused
    /// purchase can be shown to have logged nothing.
    /// </summary>
    static LoggedEvent Spent(string item) =>
        FirebaseAnalytics.LoggedEvents.LastOrDefault(e => e.Name == "spend_virtual_currency" && (string)e["item_name"] == item);

    [Fact]
    public void GoldShopTradesGemsForGoldPaidGemsFirstAndIgnoresATapWhenShort()
    {
        using var game = new GameRun();
        // With no gems, the gold offer's tap changes nothing and logs nothing.
        game.Run("tap MoneyManager OnGoldPlusButtonClick", "tap GoldShopItem(Clone)002 BuyCash");
        Assert.Equal(0, User.Gold);
        Assert.Null(Spent("Gold2"));

        // 10 paid plus 25 free is 35 gems against a price of 30. Paid gems go first, 10 from Cash
        // and 20 from FreeCash, which leaves 0 and 5.
        User.Cash = 10;
        User.FreeCash = 25;
        string shown = game.Run("tap GoldShopItem(Clone)002 BuyCash", "wait 1", "show MoneyManager");

        Assert.Equal((3200, 0, 5), (User.Gold, User.Cash, User.FreeCash));
        Assert.Contains("goldLabel: 3,200", shown);
        Assert.Contains("cashLabel: 5", shown);
        // The logged value is the full price of 30, not one of its two parts.
        Assert.Equal(30.0, Spent("Gold2")["value"]);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void ShopWindowsTakeTheSharedListsInTurnWithoutDoubles()
    {
        using var game = new GameRun();
        // The Gold tab holds only gold offers, with no chest rows mixed in.
        string shown = game.Run("tap MenuManager ShowShopManager", "tap ShopManager OnGoldShopButtonClick", "show ShopManager");
        Assert.Contains("shopNameLabel: Gold", shown);
        Assert.DoesNotContain("ChestShopItem", shown);

        shown = game.Run("tap ShopManager OnCloseButtonClick", "tap MoneyManager OnGoldPlusButtonClick", "show ShopManager_Money");
        Assert.Contains("goldShopManager/goldShopGrid/GoldShopItem(Clone)006", shown);
        // Exactly six gold rows, ending at 006, after the other shop window used the list first,
        // so no row appears twice.
        Assert.Equal(6, GoldShopManager.instance.goldShopGrid.transform.childCount);
        Assert.False(PopupManager.instance.shopManagerObj.activeSelf);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void DailyShopSellsFreeGoldAndGemOffersWithinTheirLimits()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowShopManager_Package", "tap ShopManager_Package OnDailyShopButtonClick");
        // The free gold offer pays 300 once; the second tap is refused and the label shows 1/1.
        string shown = game.Run("tap DailyShopItem(Clone)001 BuyDailyShopItem", "tap DailyShopItem(Clone)001 BuyDailyShopItem",
            "show DailyShopItem(Clone)001");
        Assert.Equal(300, User.Gold);
        Assert.Contains("buyCountLabel: 1/1", shown);

        User.Gold = 3300;
        User.FreeCash = 50;
        // Starting from 3300 gold, the 3000 gold spent would leave 300, so the final 5300 means
        // these offers paid 5000 gold in. The 50 gems are all spent.
        game.Run("tap DailyShopItem(Clone)002 BuyDailyShopItem", "tap DailyShopItem(Clone)003 BuyDailyShopItem", "wait 1");

        Assert.True(GameData.instance.IsExistGDCharFromCharId("hero_bard"));
        Assert.Equal((5300, 0), (User.Gold, User.FreeCash));
        // Bought ids are kept as day_slot, so all three offers of day 1 are recorded.
        Assert.Equal(new[] { "1_1", "1_2", "1_3" }, User.BuyDailyShopItemList);
        Assert.Equal(3000.0, Spent("DailyItem_Gold")["value"]);
        Assert.Equal(50.0, Spent("DailyItem_Cash")["value"]);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void ANewDayBringsTheNextOffersAndTheLastDayWrapsToTheFirst()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowDailyShopManager", "tap DailyShopItem(Clone)001 BuyDailyShopItem", "tap DailyShopManager GoMenu");
        Assert.Equal((1, 300), (User.CurrentDay, User.Gold));

        // After a day, day 2's first offer pays 600 (900 − 300) and the list of bought offers
        // starts over.
        game.Run("wait 86400", "tap MenuManager ShowDailyShopManager",
            "tap DailyShopItem(Clone)001 BuyDailyShopItem");
        // Day 2's free gold; the older manager forgets yesterday's purchases.
        Assert.Equal((2, 900), (User.CurrentDay, User.Gold));
        Assert.Equal(new[] { "2_1" }, User.BuyDailyShopItemList);

        // Day 3 is set directly; a day later the counter wraps to 1 and the bought list is
        // cleared.
        User.CurrentDay = 3;
        game.Run("wait 86400", "tap DailyShopManager GoMenu");
        Assert.Equal(1, User.CurrentDay);
        Assert.Empty(User.BuyDailyShopItemList);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void ThePackageWindowShowsTheNewDaysOffersAfterADayInTheLobby()
    {
        using var game = new GameRun();
        string[] openDaily = { "tap MenuManager ShowShopManager_Package", "tap ShopManager_Package OnDailyShopButtonClick" };
        game.Run(openDaily);
        game.Run("tap DailyShopItem(Clone)001 BuyDailyShopItem", "tap ShopManager_Package OnCloseButtonClick", "wait 86400");
        game.Run(openDaily);
        // Reopening after a day in the lobby shows the offer unbought (0/1) on day 2.
        Assert.Contains("buyCountLabel: 0/1", game.Run("show DailyShopItem(Clone)001"));
        Assert.Equal(2, User.CurrentDay);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void PackageShopBadgeGoesOutWithTheFreeOfferAndItsAdRowLeavesWithTheTab()
    {
        using var game = new GameRun();
        Assert.True(MenuManager.instance.packageShopFreeTickerObj.activeSelf);
        game.Run("tap MenuManager ShowShopManager_Package");
        var package = ShopManager_Package.instance;
        Assert.True(package.packageFreeTickerObj.activeSelf);
        // At start the package grid holds a single row.
        Assert.Equal(1, PackageShopManager_New.instance.packageShopGrid.transform.childCount);

        game.Run("tap ShopManager_Package OnDailyShopButtonClick", "tap DailyShopItem(Clone)001 BuyDailyShopItem",
            "tap ShopManager_Package OnCloseButtonClick");
        // Buying the free offer turns off both the window's badge and the lobby badge, and closing
        // the tab empties the grid.
        Assert.False(package.packageFreeTickerObj.activeSelf);
        Assert.False(MenuManager.instance.packageShopFreeTickerObj.activeSelf);
        Assert.Equal(0, PackageShopManager_New.instance.packageShopGrid.transform.childCount);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void ShopAdRowGivesGemsThenRefusesUntilTwoMinutesPass()
    {
        using var game = new GameRun();
        // One ad pays 10 gems, and the wait lets the reward arrive.
        game.Run("tap MenuManager ShowShopManager_Package", "wait 1", "tap AdShopItem(Clone)001 OnAdGetButtonClick", "wait 2");
        Assert.Equal(10, User.FreeCash);

        string shown = game.Run("show AdShopItem(Clone)001", "tap AdShopItem(Clone)001 OnAdGetButtonClick", "wait 2");
        // The saved time keeps whole seconds and the label ticks once a second.
        Assert.Matches("timeLabel: 01 : 5[789]", shown);
        // The tap inside the cooldown pays nothing. The label's 01 : 57 to 59 is two minutes less
        // the seconds that have passed.
        Assert.Equal(10, User.FreeCash);

        // After 120 s the row reads Free again and a second ad pays 10 more, 20 in all.
        shown = game.Run("wait 120", "show AdShopItem(Clone)001", "tap AdShopItem(Clone)001 OnAdGetButtonClick", "wait 2");
        Assert.Contains("timeLabel: Free", shown);
        Assert.Equal(20, User.FreeCash);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void LobbyAdGivesGemsAndFailedAdxLoadsFallBackToAdmob()
    {
        // The variable makes ad loads fail, so the first tap must pay nothing.
        Environment.SetEnvironmentVariable("GOOGLE_ADS_FAIL", "1");
        try
        {
            using var game = new GameRun();
            game.Run("tap AdCashManager OnGetAdCash", "wait 1");
            Assert.Equal(0, User.FreeCash);

            Environment.SetEnvironmentVariable("GOOGLE_ADS_FAIL", null);
            // With the variable cleared, six seconds give time for a reload. The Adx ad is still
            // not ready, yet 10 gems arrive.
            string shown = game.Run("wait 6", "tap AdCashManager OnGetAdCash", "wait 1", "show MoneyManager");
            Assert.False(MyGoogleAdx.Instance.IsReady);
            Assert.Equal(10, User.FreeCash);
            Assert.Contains("cashLabel: 10", shown);
            Assert.Empty(game.Problems);
        }
        finally
        {
            // Cleared here too, so that a failed assertion does not leave ads failing for the
            // tests that follow.
            Environment.SetEnvironmentVariable("GOOGLE_ADS_FAIL", null);
        }
    }

    [Fact]
    public void ALobbyAdInsideItsCooldownGivesNothingWhileTheCooldownCountsDown()
    {
        using var game = new GameRun();
        string shown = game.Run("tap AdCashManager OnGetAdCash", "wait 1", "tap AdCashManager OnGetAdCash", "wait 1", "show AdCashManager");
        Assert.Equal(10, User.FreeCash);
        // The second tap falls one second into a five-minute cooldown and pays nothing. Ten
        // seconds later the label has dropped by ten.
        Assert.Matches("coolTimeLabel: 04:5[7-9]", shown);
        Assert.Matches("coolTimeLabel: 04:4[7-9]", game.Run("wait 10", "show AdCashManager"));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void OfflineTheLobbyAdDoesNotLoad()
    {
        // With no internet, no reward video loads and the tap pays nothing.
        Environment.SetEnvironmentVariable("UNITY_INTERNET", "none");
        try
        {
            using var game = new GameRun();
            string shown = game.Run("wait 6", "tap AdCashManager OnGetAdCash", "wait 1", "show MoneyManager");
            Assert.False(Singleton<MyAdsManager>.Instance.IsRewardVideoAdLoaded());
            Assert.Contains("cashLabel: 0", shown);
            Assert.Empty(game.Problems);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_INTERNET", null);
        }
    }

    [Fact]
    public void ChestShopOpensAHeldChestFreeAndBuysTheNextWithGems()
    {
        using var game = new GameRun();
        User.HaveChestCnt.NormalCharChestCnt = 1;
        User.FreeCash = 30;
        // Counts every hero as Count + 1, so a new hero and an extra copy both add one.
        Func<int> copies = () => GameData.instance.charList.Sum(x => x.Count + 1);
        int heroes = copies();
        string shown = game.Run("tap MenuManager ShowShopManager_Chest", "show ChestShopItem(Clone)001",
            "tap ChestShopItem(Clone)001 OnBuyButtonClick", "tap GetChestChars NextChar", "tap GetChestChars NextChar",
            "show GetChestChars", "tap GetChestChars NextChar");
        // The held chest opens free: the chest count drops to 0, the 30 gems stay, and three
        // heroes are added.
        Assert.Contains("priceLabel: Free", shown);
        Assert.Contains("nameLabel: Normal Chest Opened", shown);
        Assert.Contains("ChestReward2/rewardLabel: x1", shown);
        Assert.True(PopupManager.instance.getChestCharsObj.GetComponent<GetChestChars>().getCompleteObj.activeSelf);
        // Normal chest gold falls between 100 and 500.
        Assert.InRange(User.Gold, 100, 500);
        Assert.Equal((0, 30), (User.HaveChestCnt.NormalCharChestCnt, User.FreeCash));
        Assert.Equal(heroes + 3, copies());

        // RePurchase buys the next chest for all 30 gems and keeps the popup open with three new
        // heroes listed.
        game.Run("tap GetChestChars RePurchase");
        Assert.Equal(0, User.FreeCash);
        Assert.True(PopupManager.instance.getChestCharsObj.activeSelf);
        Assert.Equal(3, ChestShopManager.instance.NewCharList.Count);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void ChestInfoListsTheHeroTicketsAndTheGoldRange()
    {
        using var game = new GameRun();
        // The info popup of the third chest lists its gold range and how many tickets of each hero
        // grade it gives.
        string shown = game.Run("tap MenuManager ShowShopManager_Chest", "tap ChestShopItem(Clone)003 OnInfoButtonClick",
            "show PopupChestBoxDesc");
        Assert.Contains("nameLabel: Epic Chest", shown);
        Assert.Contains("goldLabel: 800~2500", shown);
        Assert.Contains("CharTicket0/countLabel: Normal hero x2", shown);
        Assert.Contains("CharTicket2/countLabel: Epic hero x1", shown);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void CashShopCreditsPaidGemsOnlyWhenTheStoreSaysPaid()
    {
        using var game = new GameRun();
        // Without a paid result from the store, the purchase is reported as cancelled and no Cash
        // is credited.
        string shown = game.Run("tap MoneyManager OnCashPlusButtonClick", "show CashShopItem(Clone)002",
            "tap CashShopItem(Clone)002 BuyCash", "wait 1", "show MsgBox", "tap MsgBox OnOkButtonClick");
        Assert.Contains("purchaseLabel: $4.99", shown);
        Assert.Contains("The purchase was cancelled.", shown);
        Assert.Equal(0, User.Cash);

        Store.SetPaidForTest("gems_pack_2");
        shown = game.Run("tap CashShopItem(Clone)002 BuyCash", "wait 1", "show MoneyManager");
        // Once the store reports the purchase as paid, 330 gems go to paid Cash only; FreeCash
        // stays 0.
        Assert.Equal((330, 0), (User.Cash, User.FreeCash));
        Assert.Contains("cashLabel: 330", shown);

        // The paid gems come back after a restart, in both the field and the label.
        game.Restart();
        Assert.Equal(330, User.Cash);
        Assert.Contains("cashLabel: 330", game.Run("show GameMoneyInfo"));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void FreeGiftWaitsOutItsCoolTimeAndComesAtOnceOffline()
    {
        using var game = new GameRun();
        // The sum of all three amounts shows whether any gift was paid, whatever the gift is.
        Func<int> gifts = () => User.Gold + User.FreeCash + User.HaveChestCnt.NormalCharChestCnt;
        game.Run("tap GiftManager GetGift", "wait 2");
        int first = gifts();
        Assert.True(first > 0);

        string shown = game.Run("show GiftManager", "tap GiftManager GetGift", "wait 2");
        // Inside the ten-minute cool time a second tap pays nothing, and the label reads 10:00 or
        // 09:5x.
        Assert.Matches("coolLabel: (10:00|09:5)", shown);
        Assert.Equal(first, gifts());

        Environment.SetEnvironmentVariable("UNITY_INTERNET", "none");
        try
        {
            // After 600 s, the gift is expected to come at once even offline.
            game.Run("wait 600", "tap GiftManager GetGift");
            Assert.True(gifts() > first);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_INTERNET", null);
        }
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void AGiftTakenIsKeptAndItsCoolTimeRunsOnBetweenStarts()
    {
        using var game = new GameRun();
        game.Run("tap GiftManager GetGift", "wait 1");
        int gifts = User.Gold + User.FreeCash + User.HaveChestCnt.NormalCharChestCnt;
        Assert.True(gifts > 0);

        // The game is started again after three real seconds: the device clock went on.
        System.Threading.Thread.Sleep(3000);
        game.Restart();
        Assert.Equal(gifts, User.Gold + User.FreeCash + User.HaveChestCnt.NormalCharChestCnt);
        Assert.Matches("coolLabel: 09:[0-5]\\d", game.Run("show GiftManager"));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TooLittleMoneyOffersTheMoneyShopOnTheRightTab()
    {
        using var game = new GameRun();
        // With no gems the chest is refused, and OK opens the money shop on its Gems tab without
        // buying anything.
        string shown = game.Run("tap MenuManager ShowShopManager_Chest", "tap ChestShopItem(Clone)002 OnBuyButtonClick",
            "show MsgBox", "tap MsgBox OnOkButtonClick", "show ShopManager_Money");
        Assert.Contains("Not enough gems.", shown);
        Assert.Contains("shopNameLabel: Gems", shown);
        Assert.Empty(ChestShopManager.instance.NewCharList);

        // With no gold the daily offer is refused; Cancel leaves the money shop closed and nothing
        // recorded as bought.
        shown = game.Run("tap ShopManager_Money OnCloseButtonClick", "tap MenuManager ShowShopManager_Package",
            "tap ShopManager_Package OnDailyShopButtonClick", "tap DailyShopItem(Clone)002 BuyDailyShopItem",
            "show MsgBox", "tap MsgBox OnCancelButtonClick");
        Assert.Contains("Not enough gold.", shown);
        Assert.False(PopupManager.instance.shopManager_MoneyObj.activeSelf);
        Assert.Empty(User.BuyDailyShopItemList);
        Assert.Empty(game.Problems);
    }
}
