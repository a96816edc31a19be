using System;
using UnityEngine;

/// <summary>
/// Help window of the stage select that explains how stage stars are earned; its texts are fixed.
/// </summary>
public class PopupStarInfo : MonoBehaviour
{
    private Action<bool> _callbackFunc;

    public void Init(Action<bool> callback)
    {
        _callbackFunc = callback;
    }

    public void OnCloseButtonClick()
    {
        DestroyMe();
    }

    void DestroyMe()
    {
        SoundManager.instance.PlayUISFX(UISoundType.sfx_normal_btn);

        if (_callbackFunc != null)
            _callbackFunc(true);

        gameObject.SetActive(false);
    }
}
