using System;
using U3D.Threading;
using UnityEngine;

/// <summary>
/// Offers one free level of a laboratory research for watching a rewarded ad. labObj is the row
/// (LaboratoryMenuItem or LaboratoryLegendMenuItem) whose research is raised.
/// </summary>
public class PopupAdLabBuffLevelUp : MonoBehaviour
{
    public static PopupAdLabBuffLevelUp instance;

    private Action<bool> _callbackFunc;

    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel freeButtonLabel;

    private GameObject _labObj;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Init(GameObject labObj, Action<bool> callback)
    {
        _labObj = labObj;
        _callbackFunc = callback;

        LaboratoryMenuItem menuItem = labObj.GetComponent<LaboratoryMenuItem>();
        LaboratoryLegendMenuItem legendMenuItem = labObj.GetComponent<LaboratoryLegendMenuItem>();
        string buffId = menuItem != null ? menuItem.LabBuffInfo_r.BuffId : legendMenuItem.LabBuffInfo_r.BuffId;

        titleLabel.text = Language.Get(buffId, "UILabBuff");
        descLabel.text = Language.Get(MyUIStrings.MS_LABBUFF_UpgradeFree, "UILabBuff");
        freeButtonLabel.text = Language.Get(MyUIStrings.LABBUFF_BTN_Free, "UILabBuff");
    }

    /// <summary>
    /// Only a fully watched ad gives the level; the popup closes whatever the result.
    /// </summary>
    public void OnWatchAdButtonClick()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
            PopupManager.ShowPopupInternetUnconnection();
            return;
        }

        if (!Singleton<MyAdsManager>.Instance.IsRewardVideoAdLoaded())
        {
            SoundManager.instance.PlayUISFX(UISoundType.sfx_cancel_btn);
            Singleton<MyAdsManager>.Instance.RequestRewardVideo();
            return;
        }

        // The ad callback can arrive off the main thread, so the level-up runs inside
        // Dispatcher.ToMainThread.
        Singleton<MyAdsManager>.Instance.ShowRewardedVideo(delegate(AdWatchResult result)
        {
            Dispatcher.instance.ToMainThread(delegate
            {
                if (result == AdWatchResult.Success)
                {
                    LevelUpFree();
                    DestroyMe(true);
                }
                else
                {
                    if (result == AdWatchResult.Skip)
                    {
                        SimpleNotice.instance.AddSimpleNotice(NoticeTickerType.AdSkipApplied_1);
                    }
                    DestroyMe(false);
                }
            });
        });
    }

    void LevelUpFree()
    {
        LaboratoryMenuItem menuItem = _labObj.GetComponent<LaboratoryMenuItem>();
        if (menuItem != null)
        {
            menuItem.LevelUp(true);
            return;
        }

        _labObj.GetComponent<LaboratoryLegendMenuItem>().LevelUp(true);
    }

    public void OnCloseButtonClick()
    {
        DestroyMe(false);
    }

    /// <summary>
    /// The callback gets true when the free level was given.
    /// </summary>
    void DestroyMe(bool isLevelUp)
    {
        if (_callbackFunc != null)
        {
            _callbackFunc(isLevelUp);
        }

        gameObject.SetActive(false);
    }
}
