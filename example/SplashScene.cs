// Scene 0 "Splash": the ad layer (AdsController and AdCallBacks on one object that outlives the scene), InitializeAds
// that starts the three ad networks and loads the menu, and a canvas with the splash panel.
using UnityEngine;
using Mk = Example.Build;

namespace Example
{
    public static class SplashScene
    {
        public static void Build()
        {
            var ads = Mk.Go("AdsController");
            ads.AddComponent<AdsController>();
            ads.AddComponent<AdCallBacks>();
            Mk.Go<InitializeAds>("InitializeAds");
            var canvas = Mk.Ui("Canvas", null);
            canvas.tag = "Canvas";
            Mk.Text("Title", Mk.Ui("SplashPanel", canvas.transform).transform, "Loading...");
        }
    }
}
