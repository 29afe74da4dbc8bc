/*
 * Drives three ad networks from one persistent object: AdMob banners, interstitials and rewarded
 * video, Unity Ads default and rewarded placements, and Heyzap interstitial, video and
 * incentivized ads. Each network has an Initialize method, run at start-up by InitializeAds, that
 * loads its first ads. The show methods then check readiness, and most of them fetch a replacement
 * when nothing is ready. A DoNotShowAds PlayerPrefs key, checked by presence only, blocks banners,
 * interstitials and plain videos but not rewarded ads. Rewards are handed out only for Unity
 * rewarded video, and the reward is chosen by MainMenuManagerNew.RewardedIndex.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using Heyzap;

public class AdsController : MonoBehaviour
{


    /// <summary>
    /// Set by the first Awake or by Instance; the object it points to survives scene loads.
    /// </summary>
    private static AdsController _instance;

    BannerView bannerView;//admob banner
    BannerView bannerViewLeft;
    InterstitialAd interstitial;//admob interstitial
    RewardBasedVideoAd rewardBasedVideo;

    public static AdsController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsController>();
                // An instance found here before its own Awake has run is also kept across scene
                // loads.
                DontDestroyOnLoad(_instance.gameObject);

            }

            return _instance;
        }
    }

    void Awake()
    {
        // The first instance to wake becomes the singleton, and any later copy destroys its whole
        // GameObject, so one controller owns the ad objects.
        if (_instance == null)
        {
            _instance = this;
            // Passing the component keeps its whole GameObject across scene loads.
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }
    }

    // commom Ad Mob
    //====================================================================================================\\
    // Call This Method to Init Ad Mob
    public void InitializeAdMob()
    {

        // The SDK is initialised with the app id before any ad object is created or loaded.
        MobileAds.Initialize(Ad_Ids.Instance.AppId);

        // This adds handlers with += to the shared RewardBasedVideoAd.Instance, so each extra
        // InitializeAdMob call makes every rewarded event run its handler once more. It runs even
        // with DoNotShowAds set, so rewarded ads still work then.
        InitializeAdMobRewardedVideo();
        if (PlayerPrefs.HasKey("DoNotShowAds") == false)
        {
            RequestBanner();//Load Banner Ad
            RequestInterstitial();//Load Interstial Add
        }
    }
    // Work with BANNERs
    //====================================================================================================\\
    public void RequestBanner()
    {
        if (PlayerPrefs.HasKey("DoNotShowAds") == false)
        {
            // The previous banner is destroyed before it is replaced, so repeated calls don't
            // stack banners.
            if (bannerView != null)
                bannerView.Destroy();

            // Create a 320x50 banner at the top of the screen.
            bannerView = new BannerView(Ad_Ids.Instance.AdmobBannerId, AdSize.Banner, AdPosition.Top);
            AdRequest request = new AdRequest.Builder().Build();// Load a banner ad.
            bannerView.LoadAd(request);
        }
    }
    public void RequestBannerLeft()
    {
        if (PlayerPrefs.HasKey("DoNotShowAds") == false)
        {
            if (bannerViewLeft != null)
                bannerViewLeft.Destroy();

            // Create a 300x250 banner at the top left of the screen.
            bannerViewLeft = new BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.MediumRectangle, AdPosition.TopLeft);
            AdRequest request = new AdRequest.Builder().Build();// Load a banner ad.
            bannerViewLeft.LoadAd(request);
        }
    }
    public void HideAdMobBanner()
    {
        // Does nothing before RequestBanner has created a banner.
        if (bannerView != null)
            bannerView.Hide();
    }
    public void ShowAdMobBanner()
    {
        // This only shows the banner and does not request one, so RequestBanner must have run
        // first.
        if (PlayerPrefs.HasKey("DoNotShowAds") == false)
            bannerView.Show();
    }
    // Work with INterstitials
    //====================================================================================================\\
    public void RequestInterstitial()
    {
        if (PlayerPrefs.HasKey("DoNotShowAds") == false)
        {
            // An AdMob interstitial is loaded and shown once, so the old object is destroyed and a
            // new one is built, with the handlers attached to the new object each time.
            if (interstitial != null)
            {
                interstitial.Destroy();
            }
            // Initialize an InterstitialAd.
            interstitial = new InterstitialAd(Ad_Ids.Instance.AdmobInterstitialId);

            // Called when an ad request has successfully loaded.
            interstitial.OnAdLoaded += HandleInterstitialLoaded;

            // Called when an ad request failed to load.
            interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;

            // Called when an ad is shown.
            interstitial.OnAdOpening += HandleInterstitialOpened;

            // Called when the ad is closed.
            interstitial.OnAdClosed += HandleInterstitialClosed;

            // Called when the ad click caused the user to leave the application.
            interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();

            // Load the interstitial with the request.
            interstitial.LoadAd(request);
        }
    }
    public void ShowAdmobInterstitial()
    {
        // Nothing happens while the ad is still loading. After a show, the next interstitial is
        // requested at once so that a later call can find one ready.
        if (PlayerPrefs.HasKey("DoNotShowAds") == false)
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                RequestInterstitial();
            }
    }


    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    // Work with RewardedVideo
    //====================================================================================================\\
    public void InitializeAdMobRewardedVideo()
    {
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }
    // Work with RewardedVideo
    //====================================================================================================\\
    public void RequestRewardBasedVideo()
    {
        // Create an empty ad request.

        AdRequest request = new AdRequest.Builder().Build();
        // The ad unit id goes with the load call because the rewarded object is one shared
        // instance and is not built per unit.
        this.rewardBasedVideo.LoadAd(request, Ad_Ids.Instance.AdmobRewardedVideoID);
    }

    public bool IsAdmobRewardedVideoReady()
    {
        // Used by Rewarded_Video to give AdMob first choice.
        if (rewardBasedVideo.IsLoaded())
        {
            return true;
        }
        return false;
    }

    public void ShowAdMobRewardedVideo()
    {
        // When nothing is loaded, this starts a load instead of showing, so the caller must call
        // again later. Nothing here reloads after a show, so the next load also comes from this
        // branch.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            RequestRewardBasedVideo();
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(
            "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The AdMob reward is only logged here, and no currency is granted for this network.
        string type = args.Type;
        double amount = args.Amount;
        print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }


    // Common Unity

    public void InitializeUnityAds()
    {
        // The guard keeps Unity Ads from being initialised twice.
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(Ad_Ids.Instance.unityid);
        }
    }
    public bool IsUnityRewardedVideoReady()
    {
        // rewardedVideo is the placement name that ShowUnityRewardedvideo also uses.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            return true;
        }
        return false;
    }

    public void UnityVideo()
    {
        if (!PlayerPrefs.HasKey("DoNotShowAds"))
        {
            // Without a placement name, IsReady and Show use the default placement.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
    }

    public void ShowUnityRewardedvideo()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // HandleShowResult receives the outcome when the ad closes.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    void HandleShowResult(ShowResult result)
    {
        // MainMenuManagerNew.RewardedIndex, set before the ad, picks the reward and is reset to 0
        // once it is handled. Example: index 1 with 1000 dollor saved leaves 3500, and index 3
        // adds 5 gold. A missing key reads as 0, and any other index leaves everything unchanged.
        switch (result)
        {
            case ShowResult.Finished:
                {
                    if (MainMenuManagerNew.RewardedIndex==1)
                    {
                        PlayerPrefs.SetInt("dollor", PlayerPrefs.GetInt("dollor") + 2500);
                        MainMenuManagerNew.RewardedIndex = 0;
                    }
                    else if (MainMenuManagerNew.RewardedIndex == 2)
                    {
                        // Needs an active GameManager in the scene, because FindObjectOfType
                        // returns the first one it finds.
                        FindObjectOfType<GameManager>().OnBtnClick(30);
                        MainMenuManagerNew.RewardedIndex = 0;
                    }
                    else if (MainMenuManagerNew.RewardedIndex == 3)
                    {
                        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 5);
                        MainMenuManagerNew.RewardedIndex = 0;
                    }
                    else if (MainMenuManagerNew.RewardedIndex == 4)
                    {
                        MainMenuManagerNew.RewardedIndex = 0;
                        FindObjectOfType<GameManager>().isRewardedVideoWatched = true;
                    }
                }
                break;
            // A skip changes state only for index 4: it marks the video as not watched and sets
            // adsSkip. For other indexes, and on Failed, RewardedIndex keeps its value.
            case ShowResult.Skipped:

                if (MainMenuManagerNew.RewardedIndex == 4)
                {
                    MainMenuManagerNew.RewardedIndex = 0;
                    GameManager gm = FindObjectOfType<GameManager>();
                    gm.isRewardedVideoWatched = false;
                    gm.adsSkip = true;
                }
                break;
            case ShowResult.Failed:
                break;

        }
    }



    // Common Heyzap

    public void InitializeHeyZap()
    {
        // Start must run before any fetch. The three fetches below preload one interstitial, one
        // incentivized ad and one video ad.
        HeyzapAds.Start(Ad_Ids.Instance.heyzappid, HeyzapAds.FLAG_NO_OPTIONS);

        // IMMEDIATELY after HeyzapAds.start, add your callbacks so you don't miss any callbacks.
        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {

            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
            }
        };
        HZIncentivizedAd.SetDisplayListener(listener);


        HZInterstitialAd.Fetch();
        HZIncentivizedAd.Fetch();
        HZVideoAd.Fetch();
    }
    public void HeyZapBanner()
    {
    }

    public void ShowHeyZapInterstial()
    {
        // Unlike the video and rewarded shows, no fetch follows when nothing is available.
        if (PlayerPrefs.HasKey("DoNotShowAds") == false)
            if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
            }
    }

    public void ShowHeyZapVideo()
    {
        if (PlayerPrefs.HasKey("DoNotShowAds") == false)
        {
            if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
            }
            else
            {
                // With no video ready, this call shows nothing and only starts a fetch so that a
                // later call can show one.
                HZVideoAd.Fetch();
            }
        }
    }

    public bool IsHeyZapRewardedAvailable()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            return true;
        }
        return false;
    }

    public void HeyZapRewardedVideo()
    {
        // There is no DoNotShowAds check here, so rewarded ads still show with that key set.
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
        else
        {
            HZIncentivizedAd.Fetch();
        }
    }


    #region EXTRA_METHODS

    public void Rewarded_Video()
    {

        // Tries AdMob, then Unity, then Heyzap. The Heyzap branch runs even when it has nothing
        // ready, and then it only fetches. Only the Unity branch goes through HandleShowResult, so
        // only that branch applies RewardedIndex rewards.
        if (IsAdmobRewardedVideoReady())
            ShowAdMobRewardedVideo();
        else if (IsUnityRewardedVideoReady())
            ShowUnityRewardedvideo();
        else
            HeyZapRewardedVideo();
    }

    public void HeyZap_Unity_Interstitial()
    {
        // The banner is shown first, and ShowAdMobBanner applies its own DoNotShowAds check.
        ShowAdMobBanner();
        if (PlayerPrefs.HasKey("DoNotShowAds") == false)
        {
            // Unity's default placement wins when it is ready; otherwise a Heyzap interstitial
            // shows. With neither ready, nothing is shown or fetched.
            if (Advertisement.IsReady())
                UnityVideo();
            else if (HZInterstitialAd.IsAvailable())
                ShowHeyZapInterstial();
        }
    }

    public void Unity_HeyZap_Interstitial()
    {
        // Runs the same steps in the same order as HeyZap_Unity_Interstitial.
        ShowAdMobBanner();

        if (PlayerPrefs.HasKey("DoNotShowAds") == false)
        {
            if (Advertisement.IsReady())
                UnityVideo();
            else if (HZInterstitialAd.IsAvailable())
                ShowHeyZapInterstial();
        }
    }
    #endregion
}
