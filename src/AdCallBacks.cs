/*
 * Forwards parameterless calls, such as the one from LevelInter, to the matching AdsController
 * method and then logs the call when Ad_Ids.ShowDebugs is on. The DoNotShowAds checks live in
 * AdsController, so these wrappers add no rules of their own. Each wrapper reaches
 * AdsController.Instance anew on every call.
 */
using UnityEngine;

public class AdCallBacks : MonoBehaviour
{
    public static AdCallBacks GlobalRefrence;

    public static AdCallBacks Instance
    {
        get
        {
            // check if the GlobalRefrence is not assigned
            if (GlobalRefrence == null)
            {
                // This is null when no active AdCallBacks exists, and the search then repeats on
                // each access.
                GlobalRefrence = FindObjectOfType<AdCallBacks>();
            }
            return GlobalRefrence;
        }
    }
    public void ShowAdMobBanners()
    {
        // The log comes after the call, so it is skipped if the forwarded call throws.
        AdsController.Instance.ShowAdMobBanner();
        if (Ad_Ids.Instance.ShowDebugs)
            Debug.Log("<color=green>Calling :- ShowAdMobBanners </color>");
    }
    public void HideAdMobBanners()
    {
        AdsController.Instance.HideAdMobBanner();
        if (Ad_Ids.Instance.ShowDebugs)
            Debug.Log("<color=green>Calling :- HideAdMobBanners </color>");
    }
    public void ShowAdMobInterstial()
    {
        AdsController.Instance.ShowAdmobInterstitial();
        if (Ad_Ids.Instance.ShowDebugs)
            Debug.Log("<color=green>Calling :- ShowAdMobInterstial </color>");
    }
    public void ShowAdMobRewarded()
    {
        AdsController.Instance.ShowAdMobRewardedVideo();

        if (Ad_Ids.Instance.ShowDebugs)
            Debug.Log("<color=green>Calling :- ShowAdMobRewarded </color>");
    }
    public void UnityVideo()
    {
        AdsController.Instance.UnityVideo();
        if (Ad_Ids.Instance.ShowDebugs)
            Debug.Log("<color=green>Calling :- UnityVideo </color>");
    }
    public void UnityRewardedVideo()
    {
        AdsController.Instance.ShowUnityRewardedvideo();
        if (Ad_Ids.Instance.ShowDebugs)
            Debug.Log("<color=green>Calling :- UnityRewardedVideo </color>");
    }

    public void HeyZapInterstial()
    {
        AdsController.Instance.ShowHeyZapInterstial();
        if (Ad_Ids.Instance.ShowDebugs)
            Debug.Log("<color=green>Calling :- HeyZapInterstial </color>");
    }
    public void HeyZapVideo()
    {
        AdsController.Instance.ShowHeyZapVideo();
        if (Ad_Ids.Instance.ShowDebugs)
            Debug.Log("<color=green>Calling :- HeyZapVideo </color>");
    }
    public void HeyZapRewardedVideo()
    {
        AdsController.Instance.HeyZapRewardedVideo();
        if (Ad_Ids.Instance.ShowDebugs)
            Debug.Log("<color=green>Calling :- HeyZapRewardedVideo </color>");
    }

    public void ResetStatus()
    {
        // Deletes every PlayerPrefs key, including DoNotShowAds, the posted leaderboard bests and
        // the saved dollor and gold. After this, ads return and both leaderboards are posted again
        // on the next check.
        PlayerPrefs.DeleteAll();
    }



}
