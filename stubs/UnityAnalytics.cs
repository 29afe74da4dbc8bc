// Stands in for Unity Analytics (UnityEngine.Analytics, with DataPrivacy): events are logged and kept in memory, nothing is sent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public static bool enabled { get; set; } = true;
        public static readonly List<string> Events = new List<string>();

        public static AnalyticsResult CustomEvent(string customEventName)
        {
            if (string.IsNullOrEmpty(customEventName)) throw new ArgumentException("Cannot set custom event name to an empty or null string");
            if (!enabled) return AnalyticsResult.AnalyticsDisabled;
            Events.Add(customEventName);
            Debug.Log("Analytics event: " + customEventName);
            return AnalyticsResult.Ok;
        }

        internal static void ResetState() { enabled = true; Events.Clear(); }
    }

    public static class DataPrivacy
    {
        // The player's opt-out as the privacy service would report it; a host or test may change it.
        public static bool OptOut;
        public static bool Initialized { get; private set; }

        public static void Initialize() { Initialized = true; Debug.Log("DataPrivacy initialised"); }

        public static void FetchOptOutStatus(Action<bool> optOutAction = null)
        {
            Analytics.enabled = !OptOut;
            Debug.Log("DataPrivacy opt-out status: " + OptOut);
            if (optOutAction != null) optOutAction(OptOut);
        }

        internal static void ResetState() { OptOut = false; Initialized = false; }
    }
}
