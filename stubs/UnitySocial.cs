// Stands in for UnityEngine.Social and UnityEngine.SocialPlatforms: an offline platform whose player signs in locally; scores and achievements are kept in memory,
// and its screens print what they hold, one line each: an achievement with its progress, a leaderboard with its best score.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active { get { if (active == null) active = new Local(); return active; } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
        internal static void ResetState() { active = null; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's IUserProfile also declares isFriend and state; this stub keeps only the name, id and
    /// image.
    /// </summary>
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    /// <summary>
    /// Unity's ILocalUser also has friends, underage, LoadFriends and an Authenticate overload
    /// whose callback also gets an error string; only the one-argument sign-in is here.
    /// </summary>
    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    /// <summary>
    /// Unity's ISocialPlatform also declares creating and loading of leaderboards, scores,
    /// achievements and users; this stub offers only these five members.
    /// </summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public class LocalUser : ILocalUser
    {
        public string userName { get; private set; } = "";
        public string id { get; private set; } = "";
        public Texture2D image { get; private set; }
        public bool authenticated { get; private set; }

        // Sign-in is asynchronous: it completes, and the callback runs, in the next frame.
        public virtual void Authenticate(Action<bool> callback) => Host.Later(() =>
        {
            if (!authenticated && Local.SignInSucceeds)
            {
                authenticated = true;
                userName = Local.PlayerName;
                id = Local.PlayerId;
                if (image == null) image = new Texture2D(96, 96);
                SignedIn();
            }
            if (callback != null) callback(authenticated);
        });

        protected virtual void SignedIn() { }
        internal void SignOut() { authenticated = false; }
    }

    public class Local : ISocialPlatform
    {
        // The offline player; a host or test may change these before signing in.
        public static string PlayerName = "Player", PlayerId = "local-1";
        public static bool SignInSucceeds = true;

        public readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public readonly List<string> UIShown = new List<string>();
        LocalUser user;

        public ILocalUser localUser { get { if (user == null) user = CreateUser(); return user; } }
        protected virtual LocalUser CreateUser() { return new LocalUser(); }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok)
            {
                if (!Scores.ContainsKey(board)) Scores[board] = new List<long>();
                Scores[board].Add(score);
                Debug.Log("Score " + score + " posted to " + board);
            }
            if (callback != null) callback(ok);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok)
            {
                double old;
                Achievements.TryGetValue(achievementID, out old);
                Achievements[achievementID] = Math.Max(old, progress);
            }
            if (callback != null) callback(ok);
        }

        public virtual void ShowAchievementsUI()
        {
            if (!ShowUI("achievements")) return;
            foreach (var a in Achievements) Debug.Log("  " + a.Key + ": " + a.Value.ToString(CultureInfo.InvariantCulture) + "%");
        }

        public virtual void ShowLeaderboardUI() { ShowLeaderboards("leaderboards", Scores.Keys); }

        // Lists each of the boards that holds a score, with the best one.
        protected void ShowLeaderboards(string what, IEnumerable<string> boards)
        {
            if (!ShowUI(what)) return;
            foreach (string board in boards.ToArray())
                if (Scores.TryGetValue(board, out var scores)) Debug.Log("  " + board + ": best " + scores.Max());
        }

        protected bool ShowUI(string what)
        {
            if (!localUser.authenticated) return false;
            UIShown.Add(what);
            Debug.Log("Showing " + what);
            return true;
        }

        internal static void ResetState() { PlayerName = "Player"; PlayerId = "local-1"; SignInSucceeds = true; }
    }
}
