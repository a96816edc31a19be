using System;
using System.Collections.Generic;
using MEC;
using UnityEngine;

/// <summary>
/// Small helpers used across the game: device checks, links, delayed calls, time text and simple
/// UI moves.
/// </summary>
public static class MyUtils
{
    // A window is hidden by moving it this far to the right, and shown again at x = 0.
    private const float _hidePosX = 10000f;

    //-- device

    /// <summary>
    /// Low-memory devices load the SD Spine data instead of the HD one.
    /// </summary>
    public static bool IsSD()
    {
        return SystemInfo.systemMemorySize <= 1024;
    }

    /// <summary>
    /// Low-memory devices draw the simpler battle background.
    /// </summary>
    public static bool IsSimpleBattleBgDevice()
    {
        return SystemInfo.systemMemorySize <= 1024;
    }

    /// <summary>
    /// True for tall screens like the iPhone X's (long side at least twice the short side).
    /// </summary>
    public static bool IsLikeIPhoneXRatio()
    {
        float longSide = Mathf.Max(Screen.width, Screen.height);
        float shortSide = Mathf.Min(Screen.width, Screen.height);
        if (shortSide <= 0f)
        {
            return false;
        }
        return longSide / shortSide >= 2f;
    }

    /// <summary>
    /// The player's chosen language (PPManager), not the device's.
    /// </summary>
    public static bool IsKoreaLanguage()
    {
        return PPManager.GetOptionLanguage() == LanguageCode.KO.ToString();
    }

    public static void MoveToUrl(string url)
    {
        Application.OpenURL(url);
    }

    //-- assets

    /// <summary>
    /// The character's Spine prefab: from its bundle when Pool_Char has loaded it, else from
    /// Resources.
    /// </summary>
    public static GameObject GetCharPrefab(string animCharId)
    {
        string bundleName = animCharId.ToLower();
        string url = System.IO.Path.Combine(Application.streamingAssetsPath + "/" + "AssetBundles" + "/", AssetBundles.Utility.GetPlatformName());
        url = url + "/" + bundleName;

        AssetBundle assetBundle = MyAssetBundleManager.GetAssetBundle(url, 1);
        if (assetBundle != null)
        {
            GameObject prefab = assetBundle.LoadAsset<GameObject>(animCharId);
            if (prefab != null)
            {
                return prefab;
            }
        }
        return Resources.Load<GameObject>(animCharId);
    }

    //-- timing

    /// <summary>
    /// Calls action after delay seconds and one more frame.
    /// </summary>
    public static void WaitOneFrame(Action action, float delay = 0f)
    {
        Timing.RunCoroutine(_WaitOneFrame(action, delay));
    }

    private static IEnumerator<float> _WaitOneFrame(Action action, float delay)
    {
        if (delay > 0f)
        {
            yield return Timing.WaitForSeconds(delay);
        }
        yield return Timing.WaitForOneFrame;

        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// Remaining seconds as "mm:ss", or "h:mm:ss" from an hour up; a part second counts as a whole.
    /// </summary>
    public static string GetRemainAdTimeString(float remainSec)
    {
        int total = Mathf.CeilToInt(Mathf.Max(0f, remainSec));
        int hours = total / 3600;
        int minutes = (total % 3600) / 60;
        int seconds = total % 60;
        if (hours > 0)
        {
            return string.Format("{0}:{1}:{2}", hours, minutes.ToString("D2"), seconds.ToString("D2"));
        }
        return string.Format("{0}:{1}", minutes.ToString("D2"), seconds.ToString("D2"));
    }

    //-- UI

    /// <summary>
    /// A press bounce: grows to scale over time, then back to its size.
    /// </summary>
    public static void ButtonScale(GameObject go, float time, float scale)
    {
        LeanTween.cancel(go);
        go.transform.localScale = Vector3.one;
        LeanTween.scale(go, new Vector3(scale, scale, 1f), time * 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            LeanTween.scale(go, Vector3.one, time * 0.5f).setEase(LeanTweenType.easeInQuad);
        });
    }

    public static void MoveToShowPosX(Transform tr)
    {
        Vector3 pos = tr.localPosition;
        pos.x = 0f;
        tr.localPosition = pos;
    }

    public static void MoveToHidePosX(Transform tr)
    {
        Vector3 pos = tr.localPosition;
        pos.x = _hidePosX;
        tr.localPosition = pos;
    }
}
