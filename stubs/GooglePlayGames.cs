// Stands in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): an offline Social platform built on SocialPlatforms.Local.
// The local player's last sign-in time is kept in PlayGamesLastPlayed.txt beside PlayerPrefs.FilePath (in memory only when that is null),
// so the next run reads it as LastPlayed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { SuccessCached = -1, Success = 0, SignInRequired = 4 }

    public enum Gravity { TOP = 48, BOTTOM = 80, LEFT = 3, RIGHT = 5, CENTER_HORIZONTAL = 1 }

    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public class PlayerStats
    {
        public int DaysSinceLastPlayed { get; internal set; } = -1;
        public bool HasDaysSinceLastPlayed() { return DaysSinceLastPlayed != -1; }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : LocalUser
    {
        // Start of the session before the current one; a host or test may set it. The first sign-in of a run takes
        // it, unless set, from the file an earlier run stored; each sign-in stores its own time there.
        public DateTime? LastPlayed;
        DateTime? session;

        static string StoredPath => PlayerPrefs.FilePath == null ? null
            : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)), "PlayGamesLastPlayed.txt");

        protected override void SignedIn()
        {
            string path = StoredPath;
            if (session != null) LastPlayed = session;
            else if (LastPlayed == null && path != null && File.Exists(path)
                && DateTime.TryParse(File.ReadAllText(path).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var stored))
                LastPlayed = stored.ToLocalTime();
            session = DateTime.Now;
            if (path != null) File.WriteAllText(path, session.Value.ToString("o", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The real call fetches the stats from the Play Games servers. Here DaysSinceLastPlayed is
        /// worked out locally as the whole days since LastPlayed, so 36 hours gives 1.
        /// </summary>
        public void GetStats(Action<CommonStatusCodes, PlayerStats> callback)
        {
            PlayerStats stats = new PlayerStats();
            if (!authenticated) { callback(CommonStatusCodes.SignInRequired, stats); return; }
            if (LastPlayed != null) stats.DaysSinceLastPlayed = (int)(DateTime.Now - LastPlayed.Value).TotalDays;
            callback(CommonStatusCodes.Success, stats);
        }
    }

    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance { get { if (instance == null) instance = new PlayGamesPlatform(); return instance; } }

        public readonly Dictionary<string, int> AchievementSteps = new Dictionary<string, int>();
        public Gravity PopupGravity { get; private set; } = Gravity.TOP;
        public string DefaultLeaderboard { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance != null) { Debug.Log("PlayGamesPlatform already initialized. Ignoring this call."); return; }
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        protected override LocalUser CreateUser() { return new PlayGamesLocalUser(); }

        public void SetGravityForPopups(Gravity gravity) { PopupGravity = gravity; }
        public void SetDefaultLeaderboardForUI(string leaderboardId) { DefaultLeaderboard = leaderboardId; }
        public void SignOut() { ((LocalUser)localUser).SignOut(); }

        /// <summary>
        /// The real call sends the steps to the Play Games servers. This stub only adds them to
        /// AchievementSteps, in memory, and only while the user is signed in.
        /// </summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok)
            {
                int old;
                AchievementSteps.TryGetValue(achievementID, out old);
                AchievementSteps[achievementID] = old + steps;
            }
            if (callback != null) callback(ok);
        }

        public override void ShowAchievementsUI()
        {
            base.ShowAchievementsUI();
            if (localUser.authenticated)
                foreach (var a in AchievementSteps) Debug.Log("  " + a.Key + ": " + a.Value + " steps");
        }

        public override void ShowLeaderboardUI()
        {
            if (DefaultLeaderboard == null) base.ShowLeaderboardUI();
            else ShowLeaderboards("leaderboard " + DefaultLeaderboard, new[] { DefaultLeaderboard });
        }

        internal static new void ResetState() { instance = null; }
    }
}
