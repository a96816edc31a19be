/*
 * Fronts two ad providers for rewarded video and interstitial ads, preferring MyGoogleAdx and
 * falling back to MyGoogleAdmob. Every check, request and show picks Adx when its IsReady is true,
 * otherwise Admob if that is ready. Both show methods keep the caller's callback in one shared
 * field and clear it after calling it. When Adx reports Fail, the work moves through the
 * Dispatcher before Admob is tried. Init must run first; until then rewarded calls report Fail and
 * interstitial calls report Success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using U3D.Threading;

public class MyAdsManager : Singleton<MyAdsManager>
{
    /// <summary>
    /// Pending callback shared by both show methods. A new show call overwrites it, so only one
    /// show can be pending at a time, and each path clears it after calling it so it runs at most
    /// once.
    /// </summary>
    private Action<AdWatchResult> _callback;
    protected MyAdsManager() { }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    bool _isReady;
    public void Init()
    {
        StartCoroutine(StartInit());
    }

    /// <summary>
    /// _isReady becomes true as soon as MyGoogleAdx.Instance.Init returns, before the first yield.
    /// It does not wait for either provider's own IsReady.
    /// </summary>
    IEnumerator StartInit() {
        MyGoogleAdx.Instance.Init();
        _isReady = true;
        yield return null;
    }

    /// <summary>
    /// Only the provider that would be chosen is checked. If Adx is ready but has no video loaded,
    /// this returns false without asking Admob, even though a show call would fall back to Admob.
    /// </summary>
    public bool IsRewardVideoAdLoaded()
    {
        if(MyGoogleAdx.Instance.IsReady)
        {
            if (MyGoogleAdx.Instance.rewardBasedVideo.IsLoaded())
                return true;
        }
        else if (MyGoogleAdmob.Instance.IsReady)
        {
            if (MyGoogleAdmob.Instance.rewardBasedVideo.IsLoaded())
                return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the same Adx-first choice as IsRewardVideoAdLoaded, so a loaded Admob interstitial is
    /// ignored while Adx is ready.
    /// </summary>
    public bool IsInterstitialAdLoaded()
    {
        if (MyGoogleAdx.Instance.IsReady)
        {
            if (MyGoogleAdx.Instance.interstitial.IsLoaded())
                return true;
        }
        else if (MyGoogleAdmob.Instance.IsReady)
        {
            if (MyGoogleAdmob.Instance.interstitial.IsLoaded())
                return true;
        }

        return false;
    }

    public void ShowRewardedVideo(Action<AdWatchResult> callback)
    {
        _callback = callback;
        // Called before Init finishes, the rewarded path fails at once.
        if (_isReady == false)
        {
            if (_callback != null)
            {
                _callback(AdWatchResult.Fail);
                _callback = null;
            }

            return;
        }

        if (MyGoogleAdx.Instance.IsReady)
        {
            MyGoogleAdx.Instance.ShowRewardedVideo((adxResult) =>
            {
                // The Adx result goes through Dispatcher.instance.ToMainThread before the fallback
                // or the stored callback runs.
                Dispatcher.instance.ToMainThread(() =>
                {
                    if (adxResult == AdWatchResult.Fail)
                    {
                        // Admob is tried only when Adx reports Fail. Its result is passed straight
                        // to the stored callback, with no dispatch.
                        MyGoogleAdmob.Instance.ShowRewardedVideo((admobResult) =>
                        {
                            if (_callback != null)
                            {
                                _callback(admobResult);
                                _callback = null;
                            }
                        });
                    }
                    else
                    {
                        if (_callback != null)
                        {
                            _callback(adxResult);
                            _callback = null;
                        }
                    }
                });

            });
        }
        else if (MyGoogleAdmob.Instance.IsReady)
        {
            MyGoogleAdmob.Instance.ShowRewardedVideo((admobResult) =>
            {
                if (_callback != null)
                {
                    _callback(admobResult);
                    _callback = null;
                }
            });
        }
        else
        {
            // Neither provider is ready, so the caller gets Fail.
            if (_callback != null)
            {
                _callback(AdWatchResult.Fail);
                _callback = null;
            }
        }
    }

    public void ShowInterstitialAds(Action<AdWatchResult> callback)
    {
        _callback = callback;
        if (_isReady == false)
        {
            if (_callback != null)
            {
                // Unlike rewarded video, an uninitialised manager reports Success here.
                _callback(AdWatchResult.Success);
                _callback = null;
            }

            return;
        }

        if (MyGoogleAdx.Instance.IsReady)
        {
            MyGoogleAdx.Instance.ShowInterstitialAds((adxResult) =>
            {
                Dispatcher.instance.ToMainThread(() =>
                {
                    if (adxResult == AdWatchResult.Fail)
                    {
                        MyGoogleAdmob.Instance.ShowInterstitialAds((admobResult) =>
                        {
                            if (_callback != null)
                            {
                                _callback(admobResult);
                                _callback = null;
                            }
                        });
                    }
                    else
                    {
                        if (_callback != null)
                        {
                            _callback(adxResult);
                            _callback = null;
                        }
                    }
                });
            });
        }
        else if (MyGoogleAdmob.Instance.IsReady)
        {
            MyGoogleAdmob.Instance.ShowInterstitialAds((admobResult) =>
            {
                if (_callback != null)
                {
                    _callback(admobResult);
                    _callback = null;
                }
            });
        }
        else
        {
            if (_callback != null)
            {
                // No provider is ready, yet the caller still gets Success, matching the
                // uninitialised case above.
                _callback(AdWatchResult.Success);
                _callback = null;
            }
        }
    }

    /// <summary>
    /// Loads from only one provider, Adx if ready, else Admob. If neither is ready, nothing is
    /// requested.
    /// </summary>
    public void RequestIntersititial()
    {
        if (MyGoogleAdx.Instance.IsReady)
        {
            MyGoogleAdx.Instance.RequestInterstitialAds();
        }
        else if (MyGoogleAdmob.Instance.IsReady)
        {
            MyGoogleAdmob.Instance.RequestInterstitialAds();
        }
    }

    /// <summary>
    /// Uses the same single-provider choice as RequestIntersititial, for rewarded video.
    /// </summary>
    public void RequestRewardVideo()
    {
        if (MyGoogleAdx.Instance.IsReady)
        {
            MyGoogleAdx.Instance.RequestRewardBasedVideo();
        }
        else if (MyGoogleAdmob.Instance.IsReady)
        {
            MyGoogleAdmob.Instance.RequestRewardBasedVideo();
        }
    }
}
