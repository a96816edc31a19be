using System;
using UnityEngine;

/// <summary>
/// The studio's GDPR notice: what is collected and why, with a link to the full text. Agreeing
/// closes it with true, closing with false.
/// </summary>
public class PopupGDPR_velrovo : MonoBehaviour
{
    public static PopupGDPR_velrovo instance;

    private Action<bool> _callbackFunc;

    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel agreeButtonLabel;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Setting, the one variant so far, shows the notice as it is.
    /// </summary>
    public void Init(GDPRPopupType type, Action<bool> callback)
    {
        _callbackFunc = callback;

        titleLabel.text = Language.Get(MyUIStrings.GDPR_TITLE, "UICommon");
        descLabel.text = Language.Get(MyUIStrings.GDPR_LBL_Desc, "UICommon");
        agreeButtonLabel.text = Language.Get(MyUIStrings.GDPR_BTN_Agree, "UICommon");
    }

    public void OnDetailButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        MyUtils.MoveToUrl(MyVelrovoUtils.velrovo_aos_gdpr_url);
    }

    public void OnAgreeButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        DestroyMe(true);
    }

    public void OnCloseButtonClick()
    {
        DestroyMe(false);
    }

    void DestroyMe(bool isAgree)
    {
        if (_callbackFunc != null)
        {
            _callbackFunc(isAgree);
        }

        gameObject.SetActive(false);
    }
}
