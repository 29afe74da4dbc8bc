/*
 * Schedules the main menu load, initialises all three ad networks, then hides the AdMob banner
 * that was just requested.
 */
using UnityEngine;

public class InitializeAds : MonoBehaviour
{
    void Start()
    {
        // Invoke counts scaled time, so the timeScale reset below lets the 0.75 s delay run out.
        Invoke("LoadMainMenu", 0.75f);          //calling the method for loading a scene
        Time.timeScale = 1;
        AdsController.Instance.InitializeAdMob();   //initializing AdMOb
        AdsController.Instance.InitializeUnityAds();        //initializing Unity ads
        AdsController.Instance.InitializeHeyZap();  //initializing HeyZap
        AdsController.Instance.HideAdMobBanner();
        if (Ad_Ids.Instance.ShowDebugs)
            Debug.Log("<color=green> Ads Initialized </color>");
    }
    public void LoadMainMenu()
    {
        Application.LoadLevel(1);
    }
}
