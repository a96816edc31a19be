using System;
using System.Text;
using UnityEngine;

/// <summary>
/// The settings window: the three sound options, the language, the last backup date, and the
/// doors to customer support, help, GDPR and the studio's pages (Facebook, YouTube, review).
/// </summary>
public class SettingManager : MonoBehaviour
{
    public static SettingManager instance;

    private Action<bool> _callbackFunc;

    public UILabel titleLabel;

    // sound
    public UILabel bgmLabel;
    public UILabel bgmStateLabel;
    public UISprite bgmButtonSprite;
    public UILabel uiSfxLabel;
    public UILabel uiSfxStateLabel;
    public UISprite uiSfxButtonSprite;
    public UILabel battleSfxLabel;
    public UILabel battleSfxStateLabel;
    public UISprite battleSfxButtonSprite;

    // language
    public UILabel languageLabel;
    public UILabel currentLanguageLabel;

    // backup
    public UILabel lastBackupDateLabel;

    // buttons
    public UILabel inquireButtonLabel;
    public UILabel helpButtonLabel;
    public UILabel facebookButtonLabel;
    public UILabel shareButtonLabel;
    public UILabel reviewButtonLabel;

    private StringBuilder _sb = new StringBuilder();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void InitSetting(Action<bool> callback)
    {
        _callbackFunc = callback;

        UpdateTexts();
        UpdateBackupDateLabel();
    }

    /// <summary>
    /// Every label of the window, read again from the current language. Runs on open and after the
    /// language changes.
    /// </summary>
    public void UpdateTexts()
    {
        titleLabel.text = Language.Get(MyUIStrings.SETTING_TITLE, "UICommon");
        bgmLabel.text = Language.Get(MyUIStrings.SETTING_LBL_BGM, "UICommon");
        uiSfxLabel.text = Language.Get(MyUIStrings.SETTING_LBL_EFF, "UICommon");
        battleSfxLabel.text = Language.Get(MyUIStrings.SETTING_LBL_SOUND, "UICommon");
        languageLabel.text = Language.Get(MyUIStrings.SETTING_LBL_Language, "UICommon");
        inquireButtonLabel.text = Language.Get(MyUIStrings.SETTING_BTN_CS, "UICommon");
        helpButtonLabel.text = Language.Get(MyUIStrings.SETTING_BTN_Help, "UICommon");
        facebookButtonLabel.text = Language.Get(MyUIStrings.SETTING_BTN_Facebook, "UICommon");
        shareButtonLabel.text = Language.Get(MyUIStrings.SETTING_BTN_Share, "UICommon");
        reviewButtonLabel.text = Language.Get(MyUIStrings.SETTING_BTN_Review, "UICommon");

        currentLanguageLabel.text = PopupLanguage.GetLanguageName(PPManager.GetOptionLanguage());

        UpdateSoundButtons();
    }

    /// <summary>
    /// Each option shows On for any volume above Off.
    /// </summary>
    void UpdateSoundButtons()
    {
        SetSoundButton(PPManager.GetOptionBgmVolumn(), bgmStateLabel, bgmButtonSprite);
        SetSoundButton(PPManager.GetOptionUISfxVolumn(), uiSfxStateLabel, uiSfxButtonSprite);
        SetSoundButton(PPManager.GetOptionBattleSfxVolumn(), battleSfxStateLabel, battleSfxButtonSprite);
    }

    void SetSoundButton(SoundVolumn volumn, UILabel stateLabel, UISprite buttonSprite)
    {
        if (volumn == SoundVolumn.Off)
        {
            stateLabel.text = Language.Get(MyUIStrings.SETTING_LBL_Off, "UICommon");
            buttonSprite.spriteName = "btn_04_d";
        }
        else
        {
            stateLabel.text = Language.Get(MyUIStrings.SETTING_LBL_On, "UICommon");
            buttonSprite.spriteName = "btn_05_n";
        }
    }

    /// <summary>
    /// The date of the last cloud backup, or "-" when there has been none.
    /// </summary>
    public void UpdateBackupDateLabel()
    {
        string lastBackupDate = GameData.instance.userInfo.lastBackupDate;
        if (string.IsNullOrEmpty(lastBackupDate))
        {
            lastBackupDate = "-";
        }

        lastBackupDateLabel.text = _sb.AppendFormat("{0} {1}", Language.Get(MyUIStrings.SETTING_LBL_LastSave, "UICommon"), lastBackupDate).ToString();
        _sb.Length = 0;
    }

    static SoundVolumn ToggleVolumn(SoundVolumn volumn)
    {
        return volumn == SoundVolumn.Off ? SoundVolumn.High : SoundVolumn.Off;
    }

    #region onButtonClick
    /// <summary>
    /// Off pauses the music at once; On plays the lobby music, where the settings open from. (With
    /// music off since launch no track has started, so there is none to resume.)
    /// </summary>
    public void OnBgmButtonClick()
    {
        SoundVolumn volumn = ToggleVolumn(PPManager.GetOptionBgmVolumn());
        PPManager.SetOptionBgmVolumn(volumn);

        if (volumn == SoundVolumn.Off)
        {
            SoundManager.instance.PauseBgm();
        }
        else
        {
            SoundManager.instance.ResumeBgm(BgmType.Lobby);
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        UpdateSoundButtons();
    }

    public void OnUISfxButtonClick()
    {
        PPManager.SetOptionUISfxVolumn(ToggleVolumn(PPManager.GetOptionUISfxVolumn()));

        // Plays only when the option has just been turned on.
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        UpdateSoundButtons();
    }

    public void OnBattleSfxButtonClick()
    {
        PPManager.SetOptionBattleSfxVolumn(ToggleVolumn(PPManager.GetOptionBattleSfxVolumn()));

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        UpdateSoundButtons();
    }

    public void OnLanguageButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowPopupLanguage(bRc =>
        {
            if (bRc)
            {
                UpdateTexts();
                UpdateBackupDateLabel();
            }
        });
    }

    public void OnInquireButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowPopupInquire(bRc => { });
    }

    public void OnHelpButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowPopupHelp(bRc => { });
    }

    public void OnGDPRButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        PopupManager.instance.ShowPopupGDPR_velrovo(GDPRPopupType.Setting, bRc => { });
    }

    public void OnFacebookButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        Singleton<MyVelrovoUtils>.Instance.OpenFacebookPage();
    }

    public void OnYouTubeButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        Singleton<MyVelrovoUtils>.Instance.OpenYouTubePage();
    }

    public void OnShareButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        Singleton<MyVelrovoUtils>.Instance.OpenNativeShare();
    }

    public void OnReviewButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        Singleton<MyVelrovoUtils>.Instance.OpenReviewPage();
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }
    #endregion

    /// <summary>
    /// The options are written out on close, so they hold after a restart.
    /// </summary>
    void DestroyMe()
    {
        PPManager.Flush();

        if (_callbackFunc != null)
        {
            _callbackFunc(true);
        }

        gameObject.SetActive(false);
    }
}
