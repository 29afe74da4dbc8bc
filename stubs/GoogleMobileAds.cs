// Stands in for the Google Mobile Ads SDK (GoogleMobileAds.Api): offline ads whose loads and shows raise the SDK's events at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }
        // When set, every load fails with this message instead of loading.
        public static string LoadError;

        /// <summary>
        /// In the real SDK, Initialize starts the native SDK. This stub only stores the id and logs
        /// it.
        /// </summary>
        public static void Initialize(string appId) { AppId = appId; Debug.Log("MobileAds initialised: " + appId); }

        internal static void ResetState() { AppId = null; LoadError = null; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public static readonly AdSize MediumRectangle = new AdSize(300, 250);
        public int Width { get; private set; }
        public int Height { get; private set; }
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        public static readonly List<BannerView> All = new List<BannerView>();
        public string AdUnitId { get; private set; }
        public AdSize Size { get; private set; }
        public AdPosition Position { get; private set; }
        public bool Loaded { get; private set; }
        public bool Visible { get; private set; }
        public bool Destroyed { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId; Size = adSize; Position = position;
            All.Add(this);
        }

        // A banner shows itself as soon as it has loaded.
        public void LoadAd(AdRequest request)
        {
            if (Destroyed || MobileAds.LoadError != null) return;
            // A real banner loads over the network and reports through events. This stub has no
            // banner events and loads at once unless LoadError is set.
            Loaded = true; Show();
        }

        public void Show() { if (!Destroyed) Set(true); }
        public void Hide() { Set(false); }
        void Set(bool visible)
        {
            if (Visible != visible) Debug.Log("AdMob banner " + (visible ? "shown: " : "hidden: ") + AdUnitId);
            Visible = visible;
        }
        public void Destroy() { Destroyed = true; Visible = false; Loaded = false; }

        internal static void ResetState() { All.Clear(); }
    }

    public class InterstitialAd
    {
        public static readonly List<string> Shown = new List<string>();
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public string AdUnitId { get; private set; }
        bool loaded, destroyed;

        public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            if (MobileAds.LoadError != null)
            {
                if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = MobileAds.LoadError });
                return;
            }
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded && !destroyed; }

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Shown.Add(AdUnitId);
            Debug.Log("AdMob interstitial shown: " + AdUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            // In the real SDK, OnAdClosed fires only when the user dismisses the ad. Here it fires
            // in the same call, straight after OnAdOpening.
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy() { destroyed = true; loaded = false; }

        internal static void ResetState() { Shown.Clear(); }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance { get { if (instance == null) instance = new RewardBasedVideoAd(); return instance; } }
        public static readonly List<string> Shown = new List<string>();

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        // The reward the ad unit is set up to give.
        public string RewardType = "coins";
        public double RewardAmount = 1;
        string adUnitId;
        bool loaded;

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (MobileAds.LoadError != null)
            {
                if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = MobileAds.LoadError });
                return;
            }
            this.adUnitId = adUnitId;
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Shown.Add(adUnitId);
            Debug.Log("AdMob rewarded video shown: " + adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            // The real SDK raises OnAdRewarded only when the user watches the video through. This
            // stub always grants the reward, using the RewardType and RewardAmount fields.
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = RewardType, Amount = RewardAmount });
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        internal static void ResetState() { instance = null; Shown.Clear(); }
    }
}
