// Stand-in for the Google Mobile Ads plugin's legacy API (GoogleMobileAds.Api): rewarded video and
// interstitial ads. A requested ad loads at once: OnAdLoaded is raised on the next frame of the
// player loop. Showing a loaded ad raises, one frame apart, opening (and started, for a rewarded
// ad), rewarded (rewarded ads only) and closed; the ad is used up by showing it. With setting
// GOOGLE_ADS_FAIL=1 (environment variable, read at each load), or with no network, loads fail:
// OnAdFailedToLoad on the next frame. Every event is written to the log.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    // The shared behaviour of both kinds of ad: loading, showing and raising events on later frames.
    public abstract class AdBase
    {
        protected string adUnitId;
        protected bool loaded, destroyed;
        int generation;

        private protected AdBase() { }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected abstract string Kind { get; }

        protected void Load(string unitId)
        {
            adUnitId = unitId;
            loaded = false;
            int gen = ++generation;
            bool fail = Environment.GetEnvironmentVariable("GOOGLE_ADS_FAIL") == "1"
                || Application.internetReachability == NetworkReachability.NotReachable;
            Later(() =>
            {
                if (gen != generation) return;
                if (fail) Raise("OnAdFailedToLoad", OnAdFailedToLoad, new AdFailedToLoadEventArgs { Message = "No fill" });
                else { loaded = true; Raise("OnAdLoaded", OnAdLoaded, EventArgs.Empty); }
            });
        }

        public bool IsLoaded() => loaded && !destroyed;

        public void Show()
        {
            if (!IsLoaded()) { Debug.Log("GoogleMobileAds: " + Kind + " Show: no ad loaded"); return; }
            loaded = false;
            ++generation;
            Later(() =>
            {
                Raise("OnAdOpening", OnAdOpening, EventArgs.Empty);
                Opened();
                Later(() => Watched(() => Later(() => Raise("OnAdClosed", OnAdClosed, EventArgs.Empty))));
            });
        }

        protected virtual void Opened() { }
        protected virtual void Watched(Action next) => next();

        protected void Later(Action a) => EngineLoop.RunOnMainThread(() => { if (!destroyed) a(); });

        protected void Raise<T>(string name, EventHandler<T> handler, T args) where T : EventArgs
        {
            Debug.Log("GoogleMobileAds: " + Kind + " " + name + (args is AdFailedToLoadEventArgs f ? " " + f.Message : "")
                + (args is Reward r ? " " + r.Type + " " + r.Amount : ""));
            try { handler?.Invoke(this, args); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class RewardBasedVideoAd : AdBase
    {
        static RewardBasedVideoAd _instance;

        static RewardBasedVideoAd() { EngineLoop.ResetHooks += () => _instance = null; }

        public static RewardBasedVideoAd Instance => _instance ??= new RewardBasedVideoAd();

        RewardBasedVideoAd() { }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        protected override string Kind => "RewardBasedVideoAd";

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        protected override void Opened() => Raise("OnAdStarted", OnAdStarted, EventArgs.Empty);
        protected override void Watched(Action next)
        {
            Raise("OnAdRewarded", OnAdRewarded, new Reward { Type = "coins", Amount = 1 });
            next();
        }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        protected override string Kind => "InterstitialAd";

        public void LoadAd(AdRequest request) => Load(adUnitId);

        public void Destroy() { destroyed = true; loaded = false; Debug.Log("GoogleMobileAds: InterstitialAd Destroy"); }
    }
}
