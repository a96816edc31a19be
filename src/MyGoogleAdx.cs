/*
 * Wraps Google Mobile Ads rewarded video and interstitial ads in a persistent singleton that
 * reports each show attempt through one AdWatchResult callback. Init starts a coroutine that
 * subscribes the rewarded-video handlers, issues the first load for both ad kinds and then marks
 * the object ready. The Show methods store the caller's callback in one shared field, and the ad
 * event handlers later report Success, Skip or Fail and clear it. A load failure of either kind
 * clears readiness, detaches the rewarded handlers and calls Init on the MyGoogleAdmob singleton
 * on the main thread.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using U3D.Threading;
using GoogleMobileAds.Api;

public class MyGoogleAdx : Singleton<MyGoogleAdx>
{
    /// <summary>
    /// Both ad kinds share this field, so a second Show call made before the first ad's events
    /// arrive replaces the earlier callback, which is then never invoked. Every report path nulls
    /// it after invoking, so each callback fires at most once.
    /// </summary>
    System.Action<AdWatchResult> _callback;
    public bool IsReady { get { return _isReady; } }
    bool _isReady = false;

    public RewardBasedVideoAd rewardBasedVideo;
    public InterstitialAd interstitial;

    private string rewardVideo_adUnitId = "ca-mb-app-pub-XXXXXXXXXXXXXXXX/REWARDED_VIDEO_AD_UNIT_ID";
    private string interstitial_adUnitId = "ca-mb-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";

    protected MyGoogleAdx() { }

    void Awake()
    {
        // Keeps this object and its ad event subscriptions alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public void Init()
    {
        StartCoroutine(StartInit());
    }

    IEnumerator StartInit()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;        
        RequestRewardBasedVideo();
        RequestInterstitialAds();
        
        // This flag is set as soon as the requests are issued, not when an ad has loaded, so the
        // Show methods still check IsLoaded before showing.
        _isReady = true;

        yield return null;
    }

    public void ShowRewardedVideo(System.Action<AdWatchResult> callback)
    {
        _callback = callback;
        if (_isReady == false)
        {
            if (_callback != null)
            {
                _callback(AdWatchResult.Fail);
                _callback = null;
            }
            return; 
        }
        // If no video is loaded, a new load is requested and Fail is reported at once. The reload
        // sits inside the callback check, so a null callback triggers no reload.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            if (_callback != null)
            {
                RequestRewardBasedVideo();
                _callback(AdWatchResult.Fail);
                _callback = null;
            }
        }
    }

    public void ShowInterstitialAds(System.Action<AdWatchResult> callback)
    {
        _callback = callback;
        if (_isReady == false)
        {
            if (_callback != null)
            {
                _callback(AdWatchResult.Fail);
                _callback = null;
            }
            return;
        }
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            if (_callback != null)
            {
                RequestInterstitialAds();
                _callback(AdWatchResult.Fail);
                _callback = null;
            }
        }
    }

    public void RequestRewardBasedVideo()
    {
        // A video that is already loaded is kept. Otherwise LoadAd is queued through
        // Dispatcher.instance.ToMainThread.
        if (rewardBasedVideo.IsLoaded())
        {
            return;
        }

        Dispatcher.instance.ToMainThread(() =>
        {
            rewardBasedVideo.LoadAd(this.CreateAdRequest(), rewardVideo_adUnitId);
        });   
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // After a rewarded load failure, Show calls report Fail, because StartInit is the only
        // place that sets readiness back to true. The seven handlers added in StartInit are
        // removed, and on the main thread the interstitial is destroyed before MyGoogleAdmob's
        // Init runs.
        _isReady = false;
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
        Dispatcher.instance.ToMainThread(() =>
        {
            if (interstitial != null)
            {
                interstitial.Destroy();
            }

            Singleton<MyGoogleAdmob>.Instance.Init();
        });
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // 보상형 영상 광고 종료 후 다음 광고를 물러온다.
        RequestRewardBasedVideo();
        // If HandleRewardBasedVideoRewarded ran first, it has already reported Success and cleared
        // the callback, so Skip is sent only when the video closes with the callback still set.
        if (_callback != null)
        {
            _callback(AdWatchResult.Skip);
            _callback = null;
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, GoogleMobileAds.Api.Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        if (_callback != null)
        {
            _callback(AdWatchResult.Success);
            _callback = null;
        }
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
    }

    // 전면 광고 호출
    public void RequestInterstitialAds()
    {
        // A loaded interstitial is kept. Otherwise the old instance is destroyed and a new
        // InterstitialAd is created, subscribed and loaded, so every request builds a fresh
        // object.
        if (interstitial != null && interstitial.IsLoaded())
        {
            return;
        }
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        // Create an interstitial.
        interstitial = new InterstitialAd(interstitial_adUnitId);

        // Register for ad events.
        interstitial.OnAdLoaded += this.HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += this.HandleOnAdOpened;
        interstitial.OnAdClosed += this.HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;

        // Load an interstitial ad.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Works like the rewarded failure handler, except that the interstitial is not destroyed
        // here before MyGoogleAdmob's Init is queued.
        _isReady = false;
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
        Dispatcher.instance.ToMainThread(() =>
        {
            Singleton<MyGoogleAdmob>.Instance.Init();
        });
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        Dispatcher.instance.ToMainThread(() =>
        {
            // Pauses game time while the interstitial is on screen; HandleOnAdClosed sets it back
            // to 1.
            Time.timeScale = 0;
        });
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        Dispatcher.instance.ToMainThread(() =>
        {
            Time.timeScale = 1;
            RequestInterstitialAds();
        });
        // Any close counts as Success. The callback is invoked directly rather than inside the
        // dispatched block above.
        if (_callback != null)
        {
            _callback(AdWatchResult.Success);
            _callback = null;
        }
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
       
    }
    #endregion
}
