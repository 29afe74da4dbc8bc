// Stands in for the Heyzap ads SDK: offline; Fetch makes one ad available and Show uses it up.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static string PublisherId { get; private set; }
        public static bool Started { get; private set; }

        /// <summary>
        /// The options argument is ignored here, unlike the SDK, which reads its flags.
        /// </summary>
        public static void Start(string publisherId, int options)
        {
            PublisherId = publisherId; Started = true;
            Debug.Log("Heyzap started: " + publisherId);
        }

        internal static void ResetState() { PublisherId = null; Started = false; }
    }

    public static class HZInterstitialAd
    {
        static bool available;
        public static int Shown { get; private set; }
        public static void Fetch() { if (HeyzapAds.Started) available = true; }
        public static bool IsAvailable() { return available; }
        public static void Show()
        {
            if (!available) return;
            available = false; Shown++;
            Debug.Log("Heyzap interstitial shown");
        }
        internal static void ResetState() { available = false; Shown = 0; }
    }

    public static class HZVideoAd
    {
        static bool available;
        public static int Shown { get; private set; }
        public static void Fetch() { if (HeyzapAds.Started) available = true; }
        public static bool IsAvailable() { return available; }
        public static void Show()
        {
            if (!available) return;
            available = false; Shown++;
            Debug.Log("Heyzap video shown");
        }
        internal static void ResetState() { available = false; Shown = 0; }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        const string Tag = "default";
        static AdDisplayListener listener;
        static bool available;
        public static int Shown { get; private set; }
        // Whether the viewer watches a shown ad to the end; a host or test may change it.
        public static bool Completes = true;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void Fetch()
        {
            available = HeyzapAds.Started;
            // The listener hears the result at once, inside Fetch, whereas the SDK reports it only
            // after its network request ends.
            Tell(available ? "available" : "fetch_failed");
        }

        public static bool IsAvailable() { return available; }

        public static void Show()
        {
            if (!available) { Tell("failed"); return; }
            available = false; Shown++;
            Debug.Log("Heyzap incentivized ad shown");
            Tell("show");
            Tell(Completes ? "incentivized_result_complete" : "incentivized_result_incomplete");
            Tell("hide");
        }

        static void Tell(string state) { if (listener != null) listener(state, Tag); }

        internal static void ResetState() { listener = null; available = false; Shown = 0; Completes = true; }
    }
}
