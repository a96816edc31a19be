using System;
using UnityEngine;

/// <summary>
/// Language choice. A choice is saved through PPManager and switches the texts at once; windows
/// read their labels again when they next open.
/// </summary>
public class PopupLanguage : MonoBehaviour
{
    public static PopupLanguage instance;

    private Action<bool> _callbackFunc;

    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel currentLanguageLabel;

    /// <summary>
    /// The languages the localisation sheets carry.
    /// </summary>
    public static readonly LanguageCode[] languageCodes = { LanguageCode.EN, LanguageCode.KO };

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Each language is named in itself, so a player can find their own whatever is showing.
    /// </summary>
    public static string GetLanguageName(string langCode)
    {
        switch (langCode)
        {
            case "EN": return "English";
            case "KO": return "한국어";
        }
        return langCode;
    }

    public void Init(Action<bool> callback)
    {
        _callbackFunc = callback;
        UpdateTexts();
    }

    void UpdateTexts()
    {
        titleLabel.text = Language.Get(MyUIStrings.SETTING_LANGUAGE_TITLE, "UICommon");
        descLabel.text = Language.Get(MyUIStrings.SETTING_LANGUAGE_DESC, "UICommon");
        currentLanguageLabel.text = GetLanguageName(PPManager.GetOptionLanguage());
    }

    /// <summary>
    /// langCode is a LanguageCode name ("EN", "KO"). A code the sheets don't carry is ignored;
    /// choosing the current language just closes the window.
    /// </summary>
    public void OnLanguageButtonClick(string langCode)
    {
        if (Array.Exists(languageCodes, x => x.ToString() == langCode) == false)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
            return;
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        if (PPManager.GetOptionLanguage() == langCode)
        {
            DestroyMe(false);
            return;
        }

        PPManager.SetOptionLanguage(langCode);
        PPManager.Flush();
        Language.SwitchLanguage(langCode);

        SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.LanguageSetting);

        DestroyMe(true);
    }

    public void OnCloseButtonClick()
    {
        DestroyMe(false);
    }

    /// <summary>
    /// The callback gets true only when the language changed.
    /// </summary>
    void DestroyMe(bool isChanged)
    {
        if (_callbackFunc != null)
        {
            _callbackFunc(isChanged);
        }

        gameObject.SetActive(false);
    }
}
