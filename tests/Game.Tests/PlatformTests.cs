// Popups and the back button, notices and help, sound, settings, more games, studio links,
// analytics, and the screen helpers and debug buttons.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts its own GameRun; tests that set environment variables clear them in finally,
/// since the variables are process-wide and tests run one at a time.
/// </summary>
public class PlatformTests
{
    // What the game writes to the log while a test runs.
    sealed class Log : IDisposable
    {
        /// <summary>
        /// Keeps every log message whatever its type, while GameRun.Problems keeps only errors and
        /// exceptions.
        /// </summary>
        public readonly List<string> Lines = new List<string>();
        public Log() { Application.logMessageReceived += Add; }
        void Add(string text, string stackTrace, LogType type) => Lines.Add(text);
        /// <summary>
        /// Unhooks the handler, so later tests do not add to this list.
        /// </summary>
        public void Dispose() => Application.logMessageReceived -= Add;
    }

    /// <summary>
    /// GameObject.Find finds only active objects, so a hidden window counts as not shown.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// The named box's object has to be active, or Find returns null before GetComponent.
    /// </summary>
    static PopupMsgBox MsgBox(string name) => GameObject.Find(name).GetComponent<PopupMsgBox>();

    // ---- windows and the back button ----

    [Fact]
    public void EscapeClosesTheTopWindowThenAsksToQuitOnTheMenu()
    {
        using var game = new GameRun();
        // The quit box object is found at start, so its uiPanel's active state is what tells
        // whether it is showing.
        var quitBox = GameObject.Find("MsgBoxRedButton").GetComponent<PopupMsgBoxRedButton>();
        // The first Escape closes only the language window on top of settings.
        game.Run("tap MenuManager ShowSettingManager", "tap SettingManager OnLanguageButtonClick", "key Escape");
        Assert.False(Shown("PopupLanguage"));
        Assert.True(Shown("SettingManager"));
        // The second Escape closes settings; the third, on the bare menu, opens the quit box and
        // stops the lobby music.
        game.Run("key Escape", "key Escape");
        Assert.False(Shown("SettingManager"));
        Assert.True(quitBox.uiPanel.gameObject.activeSelf);
        Assert.Equal("Quit the game?", quitBox.descLabel.text);
        Assert.False(SoundManager.instance.bgm.Lobby.isPlaying);

        // No: the box closes and the music goes on; yes quits.
        game.Run("key Escape");
        Assert.False(quitBox.uiPanel.gameObject.activeSelf);
        Assert.True(PopupManager.instance.IsRootPopup());
        Assert.True(SoundManager.instance.bgm.Lobby.isPlaying);
        // EngineLoop records the quit request instead of ending the process.
        game.Run("key Escape", "tap MsgBoxRedButton OnRedButtonClick");
        Assert.True(EngineLoop.quitRequested);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void EscapeWaitsUnderTheLoadingOverlayAndOffTheMenu()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowSettingManager");
        PopupManager.instance.ShowLoading();
        // While the loading overlay is up, Escape is ignored and settings stay open.
        game.Run("key Escape");
        Assert.True(Shown("SettingManager"));
        PopupManager.instance.HideLoading();
        game.Run("key Escape");
        Assert.False(Shown("SettingManager"));

        // With IsMenu false, Escape leaves the stack at its root.
        MenuManager.instance.IsMenu = false;
        game.Run("key Escape");
        Assert.True(PopupManager.instance.IsRootPopup());
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void PopToNearestRootKeepsTheRootAndWhatLiesBelowIt()
    {
        using var game = new GameRun();
        PopupManager popup = PopupManager.instance;
        // Pushed in order C, Root, B, A, so A is on top, and GetPopupStack lists from the top
        // down.
        GameObject[] go = { new GameObject("C"), new GameObject("Root"), new GameObject("B"), new GameObject("A") };
        foreach (GameObject g in go)
        {
            popup.PushPopupStack(new StackPopupItem { go = g, isRoot = g.name == "Root" });
        }
        // From A, the entries above the root (A and B) are removed, leaving Root over C.
        popup.PopToNearestRoot(go[3]);
        Assert.Equal(new[] { "Root", "C" }, popup.GetPopupStack().Select(x => x.go.name));
        // Given the root object itself, the root is removed too, leaving C.
        popup.PopToNearestRoot(go[1]);
        Assert.Equal(new[] { "C" }, popup.GetPopupStack().Select(x => x.go.name));
        // With no root under C, the stack empties to its root state; popping again does not change
        // that.
        popup.PopToNearestRoot(go[0]);
        Assert.True(popup.IsRootPopup());
        popup.PopPopupStack();
        Assert.True(popup.IsRootPopup());
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void MessageBoxesReportTheChoiceAndLeaveTheStack()
    {
        using var game = new GameRun();
        var answers = new List<bool>();
        // Each box gets answers.Add as its callback, so every answer is recorded in order.
        PopupManager.ShowPopupMsgBox(MsgBoxTitleType.Alert, "A", "B", true, PopupMsgBoxType.twoButton, false, answers.Add);
        Assert.Equal("A\nB", MsgBox("MsgBox").descLabel.text);
        Assert.Equal("Alert", MsgBox("MsgBox").titleLabel.text);
        game.Run("key Escape");
        PopupManager.ShowPopupErrMsgBox("Error", "E", null, true, PopupMsgBoxType.oneButton, answers.Add);
        Assert.True(MsgBox("ErrMsgBox").uiPanel.gameObject.activeSelf);
        game.Run("key Escape");
        PopupManager.ShowPopupNetworkMsgBox("Net", "N", null, true, PopupMsgBoxType.twoButton, answers.Add);
        game.Run("tap NetworkMsgBox OnOkButtonClick");
        PopupManager.ShowPopupMsgBoxRedButton("T", "R", null, true, false, "Delete", answers.Add);
        game.Run("key Escape");
        // A box whose answer shows the next box stays open for that answer.
        PopupManager.ShowPopupMsgBox(MsgBoxTitleType.Notice, "Q", null, true, PopupMsgBoxType.twoButton, false,
            ok => PopupManager.ShowPopupMsgBox(MsgBoxTitleType.Notice, "Next", null, true, PopupMsgBoxType.oneButton, false, answers.Add));
        game.Run("tap MsgBox OnOkButtonClick");
        Assert.True(MsgBox("MsgBox").uiPanel.gameObject.activeSelf);
        game.Run("tap MsgBox OnOkButtonClick");
        // Traced: Escape on the two-button box gives false, Escape on the one-button error box
        // true, OK on the network box true, Escape on the red-button box false; the Q box's
        // callback only opens Next, so its answer is not recorded, and OK on Next adds the last
        // true.
        Assert.Equal(new[] { false, true, true, false, true }, answers);
        Assert.False(MsgBox("ErrMsgBox").uiPanel.gameObject.activeSelf);
        Assert.True(PopupManager.instance.IsRootPopup());
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void WithoutInternetAPurchaseShowsTheNoInternetBox()
    {
        using var game = new GameRun();
        // Set after the game has started, so the purchase itself reads the missing connection.
        Environment.SetEnvironmentVariable("UNITY_INTERNET", "none");
        try
        {
            game.Run("tap MenuManager ShowShopManager_Money", "tap ShopManager_Money/cashShopGrid/CashShopItem(Clone)001 BuyCash");
            Assert.Equal("An internet connection is needed.", MsgBox("MsgBox").descLabel.text);
            // The loading overlay is not left showing after the failed purchase.
            Assert.False(PopupManager.instance.popupLoading.activeSelf);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_INTERNET", null);
        }
        // The two Escapes close the message box and then the shop.
        game.Run("key Escape", "key Escape");
        Assert.True(PopupManager.instance.IsRootPopup());
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void AdminModeOpensItsWindowOnlyForAnAdmin()
    {
        using var game = new GameRun();
        // Without the admin flag the tap opens nothing.
        game.Run("tap MenuManager ShowPopupAdmin");
        Assert.False(Shown("PopupAdmin"));
        MenuManager.instance.IsAdmin = true;
        game.Run("tap MenuManager ShowPopupAdmin", "tap PopupAdmin OnAllStageOpenButtonClick", "tap PopupAdmin OnGetCharButtonClick");
        Assert.Contains("allStageOpenLabel: All Stage Open : ON", game.Run("show PopupAdmin"));
        // The get-characters button leaves four characters in the list.
        Assert.Equal(4, GameData.instance.charList.Count);
        // The all-stage flag is turned off again before the window closes, since it is static and
        // would otherwise outlast this test.
        game.Run("tap PopupAdmin OnAllStageOpenButtonClick", "key Escape");
        Assert.False(Shown("PopupAdmin"));
        Assert.False(PopupAdmin.IsAllStageOpen);
        Assert.Empty(game.Problems);
    }

    // ---- notices and help ----

    [Fact]
    public void PressingAHerosAttackIconShowsItsHelp()
    {
        using var game = new GameRun();
        HelpNotice help = HelpNotice.instance;
        game.Run("tap MenuManager ShowCharSettingManager");
        // Takes the first hero item in the deck grid, whatever its name.
        string hero = GameObject.Find("CharSettingManager/deckCharsGrid").GetComponentInChildren<CharItem>().name;
        game.Run("tap CharSettingManager/deckCharsGrid/" + hero + " SelectChar");
        game.Run("tap CharDetail/atkTypeSprite OnPress true");
        Assert.True(help.pivot.activeSelf);
        // Which prefix is expected depends on the attack-type sprite the detail window shows.
        bool physical = CharDetail.instance.atkTypeSprite.spriteName == "ico_stat_atk";
        Assert.StartsWith(physical ? "[FFE612FF][Physical Attack][-]" : "[FFE612FF][Magic Attack][-]", help.desc.text);
        Assert.Equal(CharDetail.instance.atkTypeSprite.spriteName, help.iconImage.spriteName);
        game.Run("tap CharDetail/atkTypeSprite OnPress false");
        Assert.False(help.pivot.activeSelf);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void AHelpIconOfAFixedTypeShowsItsTipAloneAndANoneIconOffStatsNothing()
    {
        using var game = new GameRun();
        // The help icon is built by hand, so it does not depend on any window.
        var chest = new GameObject("chest").AddComponent<HelpIconItem>();
        chest.type = HelpNoticeType.EpicTreasureChest;
        chest.isStat = false;
        chest.OnPress(true);
        Assert.Equal("img_treasure_minibox_03", HelpNotice.instance.iconImage.spriteName);
        // A fixed-type tip has no colour markup, unlike the stat help above.
        Assert.DoesNotContain("[", HelpNotice.instance.desc.text);
        chest.OnPress(false);
        // Type left at its default and not a stat: pressing it shows no help.
        var none = new GameObject("none").AddComponent<HelpIconItem>();
        none.isStat = false;
        none.OnPress(true);
        Assert.False(HelpNotice.instance.pivot.activeSelf);
        Assert.Empty(game.Problems);
    }

    // ---- sound ----

    [Fact]
    public void SoundOptionsSilenceTheirSoundsAndHoldAfterARestart()
    {
        using var game = new GameRun();
        // AudioSource.played lists what has played; at start only the lobby music has.
        Assert.Equal(new[] { "Lobby" }, AudioSource.played);
        // Turns music, UI effects and battle effects off.
        game.Run("tap MenuManager ShowSettingManager", "tap SettingManager OnBgmButtonClick",
            "tap SettingManager OnUISfxButtonClick", "tap SettingManager OnBattleSfxButtonClick", "key Escape");
        Assert.False(SoundManager.instance.bgm.Lobby.isPlaying);

        game.Restart();
        game.Run("tap MenuManager ShowSettingManager", "wait 1");
        SoundManager.instance.PlayHit(HitEffType.Fire);
        game.Run("wait 1");
        // After the Restart neither the lobby music nor the fire hit sound plays, because the
        // options came back from the save.
        Assert.Empty(AudioSource.played);
        Assert.Contains("bgmStateLabel: Off", game.Run("show SettingManager"));
        game.Run("tap SettingManager OnUISfxButtonClick", "tap SettingManager OnBgmButtonClick", "wait 1");
        // Turning UI effects on plays the button sound; turning music on starts the lobby music
        // and plays the button sound again, from the same pooled clip.
        Assert.Equal(new[] { "sfx_normal_btn(Clone)001", "Lobby", "sfx_normal_btn(Clone)001" }, AudioSource.played);
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void HitAndBattleSoundsFollowTheirTypeAndPoolLimit()
    {
        using var game = new GameRun();
        // Hit type 0 plays nothing, as only the water hit appears below.
        SoundManager.instance.PlayHit(0);
        SoundManager.instance.PlayHit(HitEffType.Water);
        // Three gun sounds at once give only two instances, the limit of their pool.
        for (int i = 0; i < 3; i++)
        {
            SoundManager.instance.PlayBattleSFX(SfxType.sfx_bullet_gun);
        }
        game.Run("wait 0.1");
        Assert.Equal(new[] { "Lobby", "sfx_hit_water(Clone)001", "sfx_bullet_gun(Clone)001", "sfx_bullet_gun(Clone)002" }, AudioSource.played);
        Assert.Empty(game.Problems);
    }

    // ---- settings ----

    [Fact]
    public void TheLanguageSwitchChangesTheTextsAndHoldsAfterARestart()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowSettingManager", "tap SettingManager OnLanguageButtonClick", "tap PopupLanguage OnLanguageButtonClick KO");
        string setting = game.Run("show SettingManager");
        Assert.Contains("titleLabel: 설정", setting);
        Assert.Contains("lastBackupDateLabel: 마지막 저장: -", setting);
        Assert.Contains("언어를 변경했습니다.", game.Run("show SimpleNotice"));

        game.Restart();
        // An unknown language code leaves Korean selected.
        game.Run("tap MenuManager ShowSettingManager", "tap SettingManager OnLanguageButtonClick", "tap PopupLanguage OnLanguageButtonClick XX");
        Assert.Contains("currentLanguageLabel: 한국어", game.Run("show PopupLanguage"));
        // Choosing the language already in use closes the window.
        game.Run("tap PopupLanguage OnLanguageButtonClick KO");
        Assert.False(Shown("PopupLanguage"));
        Assert.DoesNotContain("Notice 0", game.Run("show SimpleNotice"));
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void SettingsOpenInquiryHelpAndPrivacyWindows()
    {
        using var game = new GameRun();
        game.Run("tap MenuManager ShowSettingManager");
        foreach (string window in new[] { "PopupInquire", "PopupHelp", "PopupGDPR_velrovo" })
        {
            // Picks the settings button that opens each window.
            string button = window == "PopupInquire" ? "OnInquireButtonClick" : window == "PopupHelp" ? "OnHelpButtonClick" : "OnGDPRButtonClick";
            game.Run("tap SettingManager " + button);
            Assert.True(Shown(window), window);
            game.Run("key Escape");
            Assert.False(Shown(window), window);
        }
        // After every window is closed, one entry remains on the popup stack.
        Assert.Single(PopupManager.instance.GetPopupStack());
        Assert.Empty(game.Problems);
    }

    [Fact]
    public void TheSaveButtonSavesLocallyAndNeverReachesTheCloud()
    {
        using var game = new GameRun();
        GameData.instance.userInfo.Gold = 777;
        game.Run("tap MenuContents GameDataSave");
        Assert.Equal("Save Done", MenuContents.instance.SaveLabel.text);
        // AutoSave runs too, and still no backup date is recorded.
        CommonData.AutoSave();

        game.Restart();
        Assert.Equal(777, GameData.instance.userInfo.Gold);
        // An empty backup date after the Restart shows that no cloud backup was made.
        Assert.Equal(string.Empty, GameData.instance.userInfo.lastBackupDate);
        Assert.Empty(game.Problems);
    }

    // ---- more games and cross promotion ----

    [Fact]
    public void OfflineTheMoreGamesButtonOpensTheMoreGamesPage()
    {
        // Set before the game starts here, so it starts offline.
        Environment.SetEnvironmentVariable("UNITY_INTERNET", "none");
        try
        {
            using var game = new GameRun();
            using var log = new Log();
            game.Run("tap MenuManager ShowVelrovoMoreGames");
            // Offline the panel does not open; the more-games page is opened by URL instead, as
            // the log shows.
            Assert.False(Shown("MeltatixMoreGames"));
            Assert.Contains("OpenURL " + MyVelrovoUtils.velrovo_moregame_google_url, log.Lines);
            Assert.Empty(game.Problems);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_INTERNET", null);
        }
    }

    [Fact]
    public void ClosingTheMoreGamesPanelShowsThePromotionOnlyWhenItsListIsServed()
    {
        string studio = Path.Combine(AppContext.BaseDirectory, "studio");
        string noPromotion = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // Copies only the new_morelist tree into a temporary folder, so the promotion files are
        // absent from what is served.
        foreach (string file in Directory.GetFiles(Path.Combine(studio, "new_morelist"), "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(noPromotion, Path.GetRelativePath(studio, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        try
        {
            Environment.SetEnvironmentVariable("STUDIO_SERVER_FOLDER", noPromotion);
            using (var listOnly = new GameRun())
            {
                listOnly.Run("tap MenuManager ShowVelrovoMoreGames");
                Assert.True(Shown("MeltatixMoreGames"));
                listOnly.Run("key Escape");
                Assert.False(Shown("VelrovoCrossPromotion"));
                Assert.Empty(listOnly.Problems);
            }
            // Stopped so that the next GameRun serves the full studio folder.
            StudioServer.Stop();
            Environment.SetEnvironmentVariable("STUDIO_SERVER_FOLDER", studio);
            using var game = new GameRun();
            game.Run("tap MenuManager ShowVelrovoMoreGames", "key Escape");
            Texture2D picture = (Texture2D)VelrovoCrossPromotion.instance.imgTexture.mainTexture;
            // The promotion's texture, encoded again as PNG, matches the served image byte for
            // byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(studio, "ExtNotify", "img", "defenseking.png")), picture.EncodeToPNG());
            Assert.Empty(game.Problems);
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUDIO_SERVER_FOLDER", null);
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null);
            StudioServer.Stop();
            Directory.Delete(noPromotion, true);
        }
    }

    [Fact]
    public void TheMoreGamesPanelListsTheServedGamesAndThenTheCrossPromotion()
    {
        Environment.SetEnvironmentVariable("STUDIO_SERVER_FOLDER", Path.Combine(AppContext.BaseDirectory, "studio"));
        try
        {
            using var game = new GameRun();
            using var log = new Log();
            game.Run("tap MenuManager ShowVelrovoMoreGames");
            // The served list gives two rows.
            VelrovoGameItem[] rows = MeltatixMoreGames.instance.moreGameGrid.GetComponentsInChildren<VelrovoGameItem>();
            Assert.Equal(2, rows.Length);
            foreach (VelrovoGameItem row in rows)
            {
                game.Run("tap " + row.name + " OnClick");
                // Each row's icon has loaded with a width of 2.
                Assert.Equal(2, row.iconTexture.mainTexture.width);
            }
            // Sorted, so the order of the rows does not matter.
            Assert.Equal(new[] { "OpenURL market://details?id=com.example.farm", "OpenURL market://details?id=com.example.space" },
                log.Lines.Where(x => x.StartsWith("OpenURL")).OrderBy(x => x));
            // The images are kept under the names of their addresses.
            string served = Path.Combine(AppContext.BaseDirectory, "studio", "new_morelist", "img");
            foreach (string image in Directory.GetFiles(served))
            {
                // Each file is kept under the save folder's moregame directory, named without its
                // extension.
                string kept = Path.Combine(Application.persistentDataPath, "moregame", Path.GetFileNameWithoutExtension(image));
                Assert.Equal(File.ReadAllBytes(image), File.ReadAllBytes(kept));
            }

            // Closing the more-games panel shows the cross promotion.
            game.Run("key Escape");
            Assert.True(Shown("VelrovoCrossPromotion"));
            // After the promotion is tapped, closing the panel again does not bring it back.
            game.Run("tap VelrovoCrossPromotion OnCrossPromotionButtonClick", "key Escape", "tap MenuManager ShowVelrovoMoreGames", "key Escape");
            Assert.False(Shown("VelrovoCrossPromotion"));
            Assert.Contains("OpenURL market://details?id=com.example.defenseking", log.Lines);
            Assert.True(PopupManager.instance.IsRootPopup());
            Assert.Empty(game.Problems);
        }
        finally
        {
            Environment.SetEnvironmentVariable("STUDIO_SERVER_FOLDER", null);
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null);
            StudioServer.Stop();
        }
    }

    // ---- studio links ----

    [Fact]
    public void StudioLinksOpenTheirPages()
    {
        using var game = new GameRun();
        using var log = new Log();
        // Seven taps give five logged links: opening the inquiry window logs nothing, and the
        // refund policy logs nothing in English, where its button is hidden.
        game.Run("tap MenuManager ShowSettingManager", "tap SettingManager OnFacebookButtonClick", "tap SettingManager OnYouTubeButtonClick",
            "tap SettingManager OnReviewButtonClick", "tap SettingManager OnShareButtonClick", "tap SettingManager OnInquireButtonClick",
            "tap PopupInquire OnContactButtonClick", "tap PopupInquire OnRefundPolicyButtonClick", "wait 0.1");
        Assert.Equal(new[]
        {
            "OpenURL https://www.facebook.com/studioplaygames",
            "OpenURL https://www.youtube.com/channel/YOUR_CHANNEL_ID",
            "OpenURL market://details?id=com.studio.game",
            "NativeShare: https://play.google.com/store/apps/details?id=com.studio.game",
            "OpenURL https://support.studio.example/hc/en-us",
        }, log.Lines.Where(x => x.StartsWith("OpenURL") || x.StartsWith("NativeShare")));
        Assert.False(Shown("PopupInquire/refundPolicyButtonObj"));

        // The language is set directly; the inquiry window is closed and reopened so it reads
        // Korean.
        PPManager.SetOptionLanguage("KO");
        log.Lines.Clear();
        game.Run("key Escape", "tap SettingManager OnInquireButtonClick", "tap PopupInquire OnContactButtonClick", "tap PopupInquire OnRefundPolicyButtonClick");
        // In Korean the support page changes and the refund policy opens.
        Assert.Equal(new[] { "OpenURL https://support.studio.example/hc/ko", "OpenURL http://www.studio.example/refundkr.html" }, log.Lines.Where(x => x.StartsWith("OpenURL")));
        Assert.Empty(game.Problems);
    }

    // ---- analytics ----

    [Fact]
    public void NothingIsLoggedOffline()
    {
        using var game = new GameRun();
        Environment.SetEnvironmentVariable("UNITY_INTERNET", "none");
        try
        {
            // Logging a gold spend while offline.
            Singleton<MyAnalytics>.Instance.SpendVirtualCurrency(CurrencySpendType.CharLvUp, ItemType.Gold, 5);
            // Gives any deferred logging time to run.
            game.Run("wait 0.1");
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_INTERNET", null);
        }
        Assert.Empty(FirebaseAnalytics.LoggedEvents);
        Assert.Empty(game.Problems);
    }

    // ---- screen helpers and debug buttons ----

    [Fact]
    public void ScreenHelpersAndDebugButtonsWakeAndDoTheirOneThing()
    {
        using var game = new GameRun();
        var screen = new GameObject("screen");
        // Unity runs Awake on an inactive object's components only when it is activated, so the
        // helpers are set up before they wake.
        screen.SetActive(false);
        var sprite = screen.AddComponent<UISprite>();
        sprite.width = 100;
        screen.AddComponent<IPhoneXRatio>().useTopOffset = true;
        screen.GetComponent<IPhoneXRatio>().topOffsetValue = 5;
        screen.AddComponent<TitleIPhoneXHeight>().addSize = 10;
        int oldWidth = Screen.width, oldHeight = Screen.height;
        // The tall resolution holds only while the helpers wake, so they read it then.
        Screen.SetResolution(1125, 2436, true);
        screen.SetActive(true);
        Screen.SetResolution(oldWidth, oldHeight, true);
        Assert.Equal(-2, sprite.topAnchor.absolute);
        // 100 plus addSize 10.
        Assert.Equal(110, sprite.width);

        var anchor = new GameObject("anchor").AddComponent<MyAnchorManager>();
        anchor.transform.localPosition = new Vector3(3f, 4f, 0f);
        var landscape = new GameObject("landscape").AddComponent<LandscapePos>();
        landscape.heightOffset = 1f;
        // Waits long enough for the anchor and landscape helpers to place themselves.
        game.Run("wait 1.1");
        Assert.Equal(Vector3.zero, anchor.transform.localPosition);
        // Half the camera's pixel height plus the heightOffset of 1.
        Assert.Equal(landscape.camera.pixelHeight / 2f + 1f, landscape.transform.localPosition.x);

        var sizer = new GameObject("sizer").AddComponent<tk2dUILayoutContainerSizer>();
        sizer.horizontal = true;
        var items = new[] { 1f, 3f }.Select(p => new tk2dUILayoutItem { sizeProportion = p, gameObj = new GameObject("item"), layout = new GameObject("layout").AddComponent<tk2dUILayout>() }).ToList();
        sizer.layoutItems.AddRange(items);
        // A width of 40 split in proportion 1:3 gives 10 and 30.
        sizer.SetBounds(Vector3.zero, new Vector3(40f, 10f, 0f));
        Assert.Equal(new[] { 10f, 30f }, items.Select(x => x.layout.bMax.x - x.layout.bMin.x));

        var animator = new GameObject("animator").AddComponent<tk2dUISpriteAnimator>();
        // With time scale 0 the animator still advances nearly 1 s, so it runs on unscaled time.
        Time.timeScale = 0f;
        game.Run("wait 1");
        Time.timeScale = 1f;
        Assert.True(animator.ClipTimeSeconds > 0.9f);

        Application.systemLanguage = SystemLanguage.Korean;
        Assert.Equal("KO", LanguageHelper.Get2LetterISOCodeFromSystemLanguage());
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        Assert.Equal("ZH", LanguageHelper.Get2LetterISOCodeFromSystemLanguage());

        var window = new GameObject("window");
        new GameObject("GoMenuButton").AddComponent<GoMenuButton>().transform.SetParent(window.transform, false);
        new GameObject("TestEvent").AddComponent<TestEvent>().transform.SetParent(window.transform, false);
        window.AddComponent<TestEvent2>();
        MenuManager.instance.IsMenu = false;
        // Taps both test components and then the menu button, with IsMenu set false first so the
        // return to the menu can be seen.
        game.Run("tap window/TestEvent OnPress", "tap window OnPress", "tap window/GoMenuButton GoMenu");
        Assert.True(MenuManager.instance.IsMenu);
        // One of the taps moves the window's local x to 10000.
        Assert.Equal(10000f, window.transform.localPosition.x);
        Assert.Empty(game.Problems);
    }
}
