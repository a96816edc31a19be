using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Help pages: the game's tips (sheet "Tip", keys 10001 to 10007), one a page, with previous and
/// next.
/// </summary>
public class PopupHelp : MonoBehaviour
{
    public static PopupHelp instance;

    private const int FirstTipKey = 10001;
    private const int TipCount = 7;

    private Action<bool> _callbackFunc;

    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel pageLabel;

    private int _page;

    private StringBuilder _sb = new StringBuilder();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Every opening starts on the first page.
    /// </summary>
    public void Init(Action<bool> callback)
    {
        _callbackFunc = callback;

        titleLabel.text = Language.Get(MyUIStrings.SETTING_BTN_Help, "UICommon");
        _page = 0;
        ShowPage();
    }

    void ShowPage()
    {
        descLabel.text = Language.Get((FirstTipKey + _page).ToString(), "Tip");
        pageLabel.text = _sb.AppendFormat("{0}/{1}", _page + 1, TipCount).ToString();
        _sb.Length = 0;
    }

    /// <summary>
    /// At either end the page stays and the cancel sound plays.
    /// </summary>
    public void OnPrevButtonClick()
    {
        if (_page <= 0)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
            return;
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        _page--;
        ShowPage();
    }

    public void OnNextButtonClick()
    {
        if (_page >= TipCount - 1)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
            return;
        }

        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        _page++;
        ShowPage();
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    void DestroyMe()
    {
        if (_callbackFunc != null)
        {
            _callbackFunc(true);
        }

        gameObject.SetActive(false);
    }
}
