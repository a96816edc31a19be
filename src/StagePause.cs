/*
 * Runs the pause panel shown during a stage. InitStagePause fills the panel from shared game
 * state: stage number, difficulty text and colours, capsules held, gold earned so far and the
 * sound icons. GoMenu and Retry both set timeScale back to 1 and stop the stage timer and
 * auto-battle coroutines. GoMenu then tears the battle down for the lobby, and Retry reloads the
 * same stage. Both end by deactivating the panel. The two sound buttons switch the stored volume
 * options between Off and High and swap the icons to match.
 */
using UnityEngine;
using MEC;
using PathologicalGames;
using System.Text;

public class StagePause : MonoBehaviour
{
    //UI
    public UILabel stageLabel;
    public UILabel difficultyLabel;
    public UILabel getCapsuleCntLabel;
    public UILabel getGoldLabel;

    public UISprite bgmSprite;
    public UISprite effectSoundSprite;

    /// <summary>
    /// This builder is reused. Each use sets Length to 0 right after ToString, so text from one
    /// call never carries into the next.
    /// </summary>
    private readonly StringBuilder _sb = new StringBuilder();

    public void InitStagePause()
    {
        var stageInfo = StageTable.instance.GetStageInfoSimple(GameData.instance.userInfo.CurrStage);
        // Joins the chapter and the stage within that chapter with a dash; for example, chapter 3
        // stage 7 shows "3-7".
        stageLabel.text = _sb.AppendFormat("{0}-{1}", stageInfo.Chapter, stageInfo.ChapterStageNum).ToString();
        _sb.Length = 0;

        // A difficulty type not listed here leaves the label with whatever it showed last time.
        switch (StageInfoManager.instance.CurrDifficultyType)
        {
            case DifficultyType.Easy:
                difficultyLabel.text = Language.Get("STAGE_TAB_Easy", "UIStage");
                difficultyLabel.color = MySprites.HexToColor(MySprites.color_label_easy);
                difficultyLabel.effectColor = MySprites.HexToColor(MySprites.color_label_easy_s);

                break;
            case DifficultyType.Hard:
                difficultyLabel.text = Language.Get("STAGE_TAB_Hard", "UIStage");
                difficultyLabel.color = MySprites.HexToColor(MySprites.color_label_hard);
                difficultyLabel.effectColor = MySprites.HexToColor(MySprites.color_label_hard_s);

                break;
            case DifficultyType.Hell:
                difficultyLabel.text = Language.Get("STAGE_TAB_Hell", "UIStage");
                difficultyLabel.color = MySprites.HexToColor(MySprites.color_label_hell);
                difficultyLabel.effectColor = MySprites.HexToColor(MySprites.color_label_hell_s);

                break;
        }

        // Adds the four capsule counts; for example, counts of 2, 1, 0 and 0 show "x3".
        getCapsuleCntLabel.text = "x" + (GameData.instance.userInfo.HaveCapsuleCnt.NormalCapsuleCnt + GameData.instance.userInfo.HaveCapsuleCnt.RareCapsuleCnt + GameData.instance.userInfo.HaveCapsuleCnt.SRareCapsuleCnt + GameData.instance.userInfo.HaveCapsuleCnt.URareCapsuleCnt).ToString(); ;
        // Gold earned this stage is current gold minus the value PuzzleManager recorded at stage
        // start; for example, 1500 now and 1200 at start shows 300.
        getGoldLabel.text = (GameData.instance.userInfo.Gold - PuzzleManager.instance.GetStageStartGoldValue).ToString();

        // Any volume level other than Off shows the "on" icon.
        if (PPManager.GetOptionBgmVolumn() == SoundVolumn.Off)
        {
            bgmSprite.spriteName = "ico_bgm_off";
        }
        else
        {
            bgmSprite.spriteName = "ico_bgm_on";
        }

        if (PPManager.GetOptionBattleSfxVolumn() == SoundVolumn.Off)
        {
            effectSoundSprite.spriteName = "ico_se_off";
        }
        else
        {
            effectSoundSprite.spriteName = "ico_se_on";
        }
    }

    public void GoMenu()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        Time.timeScale = 1;

        bool isShowFullScreenAds = false;

        // A full-screen ad is considered only when BestStage_Easy is at least 21 and the device
        // has some network reachability.
        if (GameData.instance.userInfo.BestStage_Easy >= 21 && Application.internetReachability != NetworkReachability.NotReachable)
        {
            isShowFullScreenAds = true;
        }

        // The ad must already be loaded; otherwise the else branch goes to the menu at once. When
        // the ad is shown, the teardown runs inside its result callback and is sent to the main
        // thread, because Unity objects are changed there. The result value is not used.
        if (isShowFullScreenAds && Singleton<MyAdsManager>.Instance.IsInterstitialAdLoaded())
        {
            Singleton<MyAdsManager>.Instance.ShowInterstitialAds((result) =>
            {
                U3D.Threading.Dispatcher.instance.ToMainThread(() =>
                {
                    BattleSceneWarp.instance.Init();

                    Timing.KillCoroutines(PuzzleManager.instance.StageTimeCoroutine);
                    Timing.KillCoroutines(PuzzleManager.instance.AutoBattleCoroutine);

                    // Set again when the teardown actually runs, which happens after the ad and
                    // not when the button was pressed.
                    Time.timeScale = 1;

                    BattleManager.instance.OnStageFail();
                    BattleManager.instance.RemoveAllCharFromTeam();

                    // Despawns every object in the "Char" pool once the team is emptied, then
                    // clears skill effects.
                    PoolManager.Pools["Char"].DespawnAll();
                    Singleton<SkillUtils>.Instance.ClearSkillEff();

                    MenuManager.instance.bgMenuSprite.enabled = true;
                    MenuManager.instance.ShowMenuManager(PuzzleManager.instance.gameObject);

                    LobbyCharManager.instance.ReSpawnLobbyChars();
                    AdCashManager.instance.Init();

                    PuzzleManager.instance.IsPause = false;

                    BattleManager.instance.ChangeBattleSpeed(PuzzleManager.instance.Speed);

                    PuzzleManager.instance.ResetStageStartEffect();

                    Timing.RunCoroutine(SoundManager.instance._DelayedPlayBgm(BgmType.Lobby, 0.3f)); // 배경음을 늦게 재생하여 다른이펙트음과 겹치지 않도록 한다
                    this.gameObject.SetActive(false);
                });
            });
        }
        else
        {
            // This is the same teardown as in the ad callback, run immediately. It stops the stage
            // coroutines, fails the stage, clears the team and the pooled characters, shows the
            // menu and lobby characters, unpauses, and starts the lobby music.
            BattleSceneWarp.instance.Init();

            Timing.KillCoroutines(PuzzleManager.instance.StageTimeCoroutine);
            Timing.KillCoroutines(PuzzleManager.instance.AutoBattleCoroutine);

            Time.timeScale = 1;

            BattleManager.instance.OnStageFail();
            BattleManager.instance.RemoveAllCharFromTeam();

            PoolManager.Pools["Char"].DespawnAll();
            Singleton<SkillUtils>.Instance.ClearSkillEff();

            MenuManager.instance.bgMenuSprite.enabled = true;
            MenuManager.instance.ShowMenuManager(PuzzleManager.instance.gameObject);

            LobbyCharManager.instance.ReSpawnLobbyChars();
            AdCashManager.instance.Init();

            PuzzleManager.instance.IsPause = false;

            BattleManager.instance.ChangeBattleSpeed(PuzzleManager.instance.Speed);

            PuzzleManager.instance.ResetStageStartEffect();

            Timing.RunCoroutine(SoundManager.instance._DelayedPlayBgm(BgmType.Lobby, 0.3f)); // 배경음을 늦게 재생하여 다른이펙트음과 겹치지 않도록 한다
            this.gameObject.SetActive(false);
        }
    }

    public void Retry()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        Time.timeScale = 1;

        // The coroutines stop at once, while the reload itself is passed to MyUtils.WaitOneFrame
        // with 0.5f.
        BattleSceneWarp.instance.Init();

        Timing.KillCoroutines(PuzzleManager.instance.StageTimeCoroutine);
        Timing.KillCoroutines(PuzzleManager.instance.AutoBattleCoroutine);

        // Resets the cooldown flag on CampAtkManager before the stage is rebuilt.
        CampAtkManager.instance.IsCoolTime = false;

        MyUtils.WaitOneFrame(() =>
        {
            BattleManager.instance.OnStageFail();
            // Clears the cached stat totals after the current run is failed and before the stage
            // is loaded again.
            BuffCacheManager.instance.StatUtils_Clear_GetTotalStat();

            // isReady and IsBattleDone are reset before LoadStage. The puzzle is activated and
            // initialised only after the stage has loaded.
            BattleManager.instance.isReady = true;

            BattleManager.instance.IsBattleDone = false;

            BattleManager.instance.LoadStage();

            PuzzleManager.instance.IsActive = true;

            PuzzleManager.instance.InitPuzzle();
            PuzzleManager.instance.IsPause = false;

            BattleManager.instance.ChangeBattleSpeed(PuzzleManager.instance.Speed);

            this.gameObject.SetActive(false);
            Timing.RunCoroutine(SoundManager.instance._DelayedPlayBgm(BgmType.Stage, 0.7f)); // 배경음을 늦게 재생하여 다른이펙트음과 겹치지 않도록 한다
        }, 0.5f);
    }

    /// <summary>
    /// Off becomes High and any other level becomes Off. Flush is called right after each change.
    /// </summary>
    public void OnBgmOnOffButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        if (PPManager.GetOptionBgmVolumn() == SoundVolumn.Off)
        {
            PPManager.SetOptionBgmVolumn(SoundVolumn.High);
            PPManager.Flush();

            bgmSprite.spriteName = "ico_bgm_on";
        }
        else
        {
            PPManager.SetOptionBgmVolumn(SoundVolumn.Off);
            PPManager.Flush();

            bgmSprite.spriteName = "ico_bgm_off";
        }
    }

    /// <summary>
    /// Battle and UI effect volumes are switched together, but only the battle value decides the
    /// direction; for example, battle Off with UI High sets both to High.
    /// </summary>
    public void OnEffectSoundOnOffButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        if (PPManager.GetOptionBattleSfxVolumn() == SoundVolumn.Off)
        {
            PPManager.SetOptionBattleSfxVolumn(SoundVolumn.High);

            PPManager.SetOptionUISfxVolumn(SoundVolumn.High);

            effectSoundSprite.spriteName = "ico_se_on";
        }
        else
        {
            PPManager.SetOptionBattleSfxVolumn(SoundVolumn.Off);

            PPManager.SetOptionUISfxVolumn(SoundVolumn.Off);

            effectSoundSprite.spriteName = "ico_se_off";
        }
    }
}
