/*
 * Init hooks the shared rewarded-video object's reward and close events and starts loading both ad
 * kinds, once. Each Show call stores the caller's callback, then either shows a loaded ad or
 * requests a new one and answers Fail at once. Ad events then reach Answer, which hands the result
 * to the pending callback a single time. Init must run before RequestRewardBasedVideo, which uses
 * rewardBasedVideo unchecked.
 */
using UnityEngine;
using U3D.Threading;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob, the second ad network: MyGoogleAdx hands ads over to it when Adx fails to load. The
/// same calls as MyGoogleAdx through one pending callback, with AdMob's ad units.
/// </summary>
public class MyGoogleAdmob : Singleton<MyGoogleAdmob>
{
    System.Action<AdWatchResult> _callback;
    public bool IsReady { get { return _isReady; } }
    bool _isReady = false;

    public RewardBasedVideoAd rewardBasedVideo;
    public InterstitialAd interstitial;

    private string rewardVideo_adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_VIDEO_AD_UNIT_ID";
    private string interstitial_adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";

    protected MyGoogleAdmob() { }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Init()
    {
        if (_isReady)
        {
            return;
        }
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        RequestRewardBasedVideo();
        RequestInterstitialAds();
        _isReady = true;
    }

    public void ShowRewardedVideo(System.Action<AdWatchResult> callback)
    {
        // This replaces any earlier pending callback, which then gets no answer.
        _callback = callback;
        if (_isReady && rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            return;
        }
        if (_isReady)
        {
            RequestRewardBasedVideo();
        }
        // The load just requested can only serve a later call; this one fails now.
        Answer(AdWatchResult.Fail);
    }

    public void ShowInterstitialAds(System.Action<AdWatchResult> callback)
    {
        _callback = callback;
        if (_isReady && interstitial.IsLoaded())
        {
            interstitial.Show();
            return;
        }
        if (_isReady)
        {
            RequestInterstitialAds();
        }
        Answer(AdWatchResult.Fail);
    }

    public void RequestRewardBasedVideo()
    {
        if (!rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardVideo_adUnitId);
        }
    }

    public void RequestInterstitialAds()
    {
        // A loaded interstitial is kept; otherwise the old object is destroyed and a new one built
        // and loaded.
        if (interstitial != null && interstitial.IsLoaded())
        {
            return;
        }
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(interstitial_adUnitId);
        // The ad's events can arrive off the main thread, so Unity is touched on the main thread.
        interstitial.OnAdOpening += (sender, args) => Dispatcher.instance.ToMainThread(() => Time.timeScale = 0);
        interstitial.OnAdClosed += (sender, args) =>
        {
            Dispatcher.instance.ToMainThread(() =>
            {
                // Undoes the pause set when the ad opened, then preloads the next interstitial.
                Time.timeScale = 1;
                RequestInterstitialAds();
            });
            // Closing an interstitial counts as Success; this runs on the event's thread, outside
            // the dispatched block.
            Answer(AdWatchResult.Success);
        };
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // When the reward comes before the close, Answer clears the callback here, so the close's
        // Skip is dropped.
        Answer(AdWatchResult.Success);
    }

    void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        RequestRewardBasedVideo();
        // Closed before the reward: the video counts as skipped.
        Answer(AdWatchResult.Skip);
    }

    void Answer(AdWatchResult result)
    {
        if (_callback != null)
        {
            _callback(result);
            // Cleared after the call, so each stored callback gets at most one result.
            _callback = null;
        }
    }
}
