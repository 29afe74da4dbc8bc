// Stands in for Unity Ads (UnityEngine.Advertisements): offline; placements are ready once initialised and a show reports Advertisement.Result.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public const string DefaultPlacement = "video";
        // The outcome the next shows report; a host or test may change it.
        public static ShowResult Result = ShowResult.Finished;
        public static readonly List<string> Shown = new List<string>();
        public static string GameId { get; private set; }
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            GameId = gameId; isInitialized = true;
            Debug.Log("Unity Ads initialised: " + gameId);
        }

        /// <summary>
        /// The placement id is ignored: every placement is ready as soon as Initialize has run,
        /// whereas Unity Ads reports readiness per placement once its ad has loaded.
        /// </summary>
        public static bool IsReady(string placementId = null) { return isInitialized; }

        public static void Show(string placementId = null, ShowOptions showOptions = null)
        {
            ShowResult result = ShowResult.Failed;
            if (IsReady(placementId))
            {
                result = Result;
                Shown.Add(placementId ?? DefaultPlacement);
                Debug.Log("Unity Ads shown: " + (placementId ?? DefaultPlacement) + " (" + result + ")");
            }
            // The callback runs at once inside Show, not after the viewer closes the ad as in
            // Unity Ads.
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
        }

        internal static void ResetState() { GameId = null; isInitialized = false; Result = ShowResult.Finished; Shown.Clear(); }
    }
}
