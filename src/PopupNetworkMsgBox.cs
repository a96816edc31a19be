/*
 * A one- or two-button dialog for network messages. Init resets the button texts to localized OK
 * and Cancel, plays the button sound and shows the panel. It then picks the visible buttons from
 * the type and writes the description in fixed colors. Buttons and close report true or false to
 * the callback after the panel is hidden.
 */
using System;
using System.Text;

using UnityEngine;
using Stopwatch = System.Diagnostics.Stopwatch;

public class PopupNetworkMsgBox : MonoBehaviour 
{
    System.Action<bool> _callbackFunc;

    public UILabel titleLabel;
    public UILabel descLabel;

    public GameObject oneButtonOk;
    public GameObject twoButtonOk;
    public GameObject twoButtonCancel;

    public UILabel oneButtonOkLabel;
    public UILabel twoButtonOkLabel;
    public UILabel twoButtonCancelLabel;

    public UIPanel uiPanel;

    PopupMsgBoxType _type;

    bool _isEscapeClose;
	
    StringBuilder _sb;

    bool _isOk = true;

    void Awake()
    {
        oneButtonOkLabel.text = Language.Get("BTN_Ok", "UICommon");
        twoButtonOkLabel.text = Language.Get("BTN_Ok", "UICommon");
        twoButtonCancelLabel.text = Language.Get("BTN_Cancel", "UICommon");
    }

    public void Init(string title, string desc1, string desc2, bool isEscapeClose, PopupMsgBoxType type, System.Action<bool> callback)
    {
        oneButtonOkLabel.text = Language.Get("BTN_Ok", "UICommon");
        twoButtonOkLabel.text = Language.Get("BTN_Ok", "UICommon");
        twoButtonCancelLabel.text = Language.Get("BTN_Cancel", "UICommon");

        // Needs SoundManager.instance to be set before Init is called.
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        this.uiPanel.gameObject.SetActive(true);

        _callbackFunc = callback;
        _type = type;
        _isEscapeClose = isEscapeClose;

        if (_sb == null)
        {
            _sb = new StringBuilder();
        }

        _sb.Length = 0;

        // Other type values leave the buttons as set by the previous Init.
        if (type == PopupMsgBoxType.oneButton)
        {
            oneButtonOk.SetActive(true);
            twoButtonOk.SetActive(false);
            twoButtonCancel.SetActive(false);
        }
        else if (type == PopupMsgBoxType.twoButton)
        {
            oneButtonOk.SetActive(false);
            twoButtonOk.SetActive(true);
            twoButtonCancel.SetActive(true);
        }

        titleLabel.text = title;
        if (desc2 == null)
        {
            // A single text is wrapped in the first color tag. With two, desc2 follows on a new
            // line in a second color, so "Timeout" and "Retry" give two differently tinted lines.
            descLabel.text = _sb.AppendFormat("[70a4bcff]{0}[-]", desc1).ToString();
            _sb.Length = 0;
        }
        else
        {
            descLabel.text = _sb.AppendFormat("[70a4bcff]{0}[-]\n[5d7283ff]{1}[-]", desc1, desc2).ToString();
            _sb.Length = 0;
        }
    }
	
    /// <summary>
    /// One-button closes count as OK, and two-button closes count as cancel.
    /// </summary>
    public void OnCloseButtonClick()
    {
        if (_type == PopupMsgBoxType.oneButton)
        {
            OnOkButtonClick();
        }
        else
        {
            OnCancelButtonClick();
        }
    }

    public void OnOkButtonClick()
    {
        _isOk = true;
        DestroyMe();
    }

    public void OnCancelButtonClick()
    {
        _isOk = false;
        DestroyMe();
    }

    void DestroyMe()
    {
        // Hidden before the callback, so a callback that shows the next message in this box keeps it shown.
        this.uiPanel.gameObject.SetActive(false);

        if (_callbackFunc != null)
        {
            _callbackFunc.Invoke(_isOk);
        }
    }
}
