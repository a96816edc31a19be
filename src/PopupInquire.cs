/*
 * Init sets the labels and the refund button and keeps the caller's callback; the two page buttons
 * act without closing, and any close answers that callback and hides the window.
 */
using System;
using UnityEngine;

/// <summary>
/// Customer support: opens the support pages in the player's language, and the refund policy for
/// Korean players.
/// </summary>
public class PopupInquire : MonoBehaviour
{
    public static PopupInquire instance;

    private Action<bool> _callbackFunc;

    public UILabel titleLabel;
    public UILabel contactButtonLabel;
    public GameObject refundPolicyButtonObj;

    /// <summary>
    /// Only the first instance to wake becomes instance; a later copy leaves it pointing at the
    /// first.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Init(Action<bool> callback)
    {
        _callbackFunc = callback;

        titleLabel.text = Language.Get(MyUIStrings.SETTING_CS_TITLE, "UICommon");
        contactButtonLabel.text = Language.Get(MyUIStrings.SETTING_CS_BTN_Contact, "UICommon");

        // The refund policy page exists in Korean only.
        refundPolicyButtonObj.SetActive(MyUtils.IsKoreaLanguage());
    }

    public void OnContactButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        Singleton<MyVelrovoUtils>.Instance.OpenZendeskPage();
    }

    public void OnRefundPolicyButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        Singleton<MyVelrovoUtils>.Instance.OpenShopRefundPolicyPage();
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    /// <summary>
    /// Closing always reports true, and the window is only deactivated, so a later Init can reuse
    /// it.
    /// </summary>
    void DestroyMe()
    {
        if (_callbackFunc != null)
        {
            _callbackFunc(true);
        }

        gameObject.SetActive(false);
    }
}
