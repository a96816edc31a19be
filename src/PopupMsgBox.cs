/*
 * A reusable message dialog with either one OK button or an OK and Cancel pair. Init sets the
 * button texts, using custom text or localized defaults, and plays a button sound when a sound
 * manager exists. It then shows the panel, picks which buttons are visible from the type, and
 * writes the title and description. A button press stores the result and hides the panel, then
 * hands true or false to the callback from the latest Init.
 */
using System;
using System.Text;

using UnityEngine;
using Stopwatch = System.Diagnostics.Stopwatch;

public class PopupMsgBox : MonoBehaviour 
{
    System.Action<bool> _callbackFunc;
	
    public Transform okButton;
    public Transform twoButtonOkButton;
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
	
    StringBuilder _sb;

    bool _isOk = true;

    void Awake()
    {
        // Labels get localized defaults on wake, and Init sets them again on each call.
        oneButtonOkLabel.text = Language.Get("BTN_Ok", "UICommon");
        twoButtonOkLabel.text = Language.Get("BTN_Ok", "UICommon");
        twoButtonCancelLabel.text = Language.Get("BTN_Cancel", "UICommon");
    }

    /// <summary>
    /// A null yesString or noString falls back to the localized OK or Cancel text. Any other value,
    /// even an empty one, is shown as given.
    /// </summary>
    public void Init(string title, string desc1, string desc2, bool isEscapeClose, PopupMsgBoxType type, bool alreadyBBCode, System.Action<bool> callback, string yesString = null, string noString = null)
    {
        if (yesString == null)
        {
            oneButtonOkLabel.text = Language.Get("BTN_Ok", "UICommon");
            twoButtonOkLabel.text = Language.Get("BTN_Ok", "UICommon");
        }
        else
        {
            oneButtonOkLabel.text = yesString;
            twoButtonOkLabel.text = yesString;
        }

        if (noString == null)
        {
            twoButtonCancelLabel.text = Language.Get("BTN_Cancel", "UICommon");
        }
        else
        {
            twoButtonCancelLabel.text = noString;
        }

        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        }

        this.uiPanel.gameObject.SetActive(true);

        _callbackFunc = callback;
        _type = type;

        if (_sb == null)
        {
            _sb = new StringBuilder();
        }

        _sb.Length = 0;

        // Any other type value leaves the button objects as they were after the previous call.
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
        // When desc2 is given, the two texts are joined on separate lines, so "Saved" and "Retry?"
        // become "Saved\nRetry?".
        if (desc2 == null)
        {
            descLabel.text = desc1;
        }
        else
        {
            descLabel.text = _sb.AppendFormat("{0}\n{1}", desc1, desc2).ToString();
            _sb.Length = 0;
        }
    }
	
    /// <summary>
    /// On a one-button box, closing means OK since there is no cancel to offer. On the two-button
    /// box it means cancel.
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
        // Hides the panel object rather than this component's object, before the callback, so a
        // callback that shows the next message in this box keeps it shown.
        this.uiPanel.gameObject.SetActive(false);

        if (_callbackFunc != null)
        {
            _callbackFunc.Invoke(_isOk);
        }
    }
}
