using System;
using UnityEngine;

/// <summary>
/// Promotes the studio's partner app: its banner from the cross-promotion downloads, and a button
/// to its store page.
/// </summary>
public class PopupCrossPromotion : MonoBehaviour
{
    public static PopupCrossPromotion instance;

    private Action<bool> _callbackFunc;

    public UITexture bannerTexture;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The banner is the first downloaded promotion image; with none downloaded it stays empty.
    /// </summary>
    public void Init(Action<bool> callback)
    {
        _callbackFunc = callback;

        if (Singleton<VelrovoDownloader>.Instance.crossPromotionItemList.Count > 0)
        {
            bannerTexture.mainTexture = Singleton<VelrovoDownloader>.Instance.crossPromotionItemList[0].texture;
        }
    }

    public void OnGoStoreButtonClick()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);
        Singleton<MyVelrovoUtils>.Instance.OnGoToCrossPromotionAppStoreButtonClick();
        DestroyMe(true);
    }

    public void OnCloseButtonClick()
    {
        DestroyMe(false);
    }

    /// <summary>
    /// The callback gets true when the player went to the store.
    /// </summary>
    void DestroyMe(bool isGoStore)
    {
        if (_callbackFunc != null)
        {
            _callbackFunc(isGoStore);
        }

        gameObject.SetActive(false);
    }
}
