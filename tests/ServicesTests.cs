// Jobs 8 (Play Games), 9 (ads), 10 (leaderboard) and 19 (sounds), through the splash, the menu and the level the start builds.
using System;
using System.Collections.Generic;
using System.IO;
using Example;
using GoogleMobileAds.Api;
using GooglePlayGames;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests drive the game through the GameTest helpers. They then read what
    /// PlayGamesPlatform.Instance, the ad SDK classes and PlayerPrefs recorded, so an assertion
    /// fails when a service call is skipped, repeated or sent to the wrong provider.
    /// </summary>
    public class ServicesTests : GameTest
    {
        /// <summary>
        /// These are the leaderboard IDs under which Games.Scores and Games.UIShown record the
        /// career and endless boards. The expected log and UI strings below are built from them.
        /// </summary>
        const string Career = "YOUR_CAREER_LEADERBOARD_ID", Endless = "YOUR_ENDLESS_LEADERBOARD_ID";
        static PlayGamesPlatform Games => PlayGamesPlatform.Instance;
        /// <summary>
        /// Psm is an expression-bodied property, so Find runs again on each access. After a scene
        /// reload it yields the manager in the current scene rather than one from an earlier load.
        /// </summary>
        static PlayServicesManager Psm => Find<PlayServicesManager>();

        /// <summary>
        /// Press and Level send a button code to the menu handler or the in-level handler.
        /// </summary>
        static void Press(string button) => Click("MainMenuManagerNew.OnBtnClick", button);
        static void Level(int button) => Click("GameManager.OnBtnClick", button);
        /// <summary>
        /// BackToTheMenu reloads build index 1 and waits half a second, so the reloaded scene's
        /// start-up runs before the next assertion.
        /// </summary>
        static void BackToTheMenu() { SceneManager.LoadScene(1); Wait(0.5f); }

        // ---- Play Games ----
        [Fact]
        public void SigningInAndOutSwitchesTheButtonsAndTheUserPanel()
        {
            // The local user is named and given a last-played time 3.5 days back before the menu
            // loads. The expected text "3 days" shows that the half day is dropped.
            Local.PlayerName = "Ace";
            ((PlayGamesLocalUser)Games.localUser).LastPlayed = DateTime.Now.AddDays(-3.5);
            ToMenu();
            var p = Psm;
            Assert.True(Shown(p.SignOutButton) && Shown(p.UserInfo) && !Shown(p.SignInButton));
            Assert.Equal("Ace", p.UserName.text);
            Assert.Equal("It has been 3 days", p.StatsResult.text);
            Assert.NotNull(p.UserImg.texture);
            // Signing out must swap both buttons and hide the user panel. Signing back in must
            // restore the signed-in layout checked above.
            Click("PlayServicesManager.SignOut");
            Assert.True(Shown(p.SignInButton) && !Shown(p.SignOutButton) && !Shown(p.UserInfo));
            Click("PlayServicesManager.SignIn");
            Assert.True(Shown(p.SignOutButton) && Shown(p.UserInfo) && !Shown(p.SignInButton));
        }

        /// <summary>
        /// When sign-in fails, the menu keeps the sign-in button, and every achievement,
        /// leaderboard and unlock request below must leave no record. When it succeeds, each
        /// request is recorded.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AchievementsAndLeaderboardsNeedASignedInPlayer(bool signsIn)
        {
            Local.SignInSucceeds = signsIn;
            ToMenu();
            Assert.Equal(!signsIn, Shown(Psm.SignInButton));
            foreach (var m in new[] { "ShowAchievementsUI", "ShowLeaderboardUICareer", "ShowLeaderboardUIEndless", "FirstCar" })
                Click("PlayServicesManager." + m);
            // Two incremental calls on the same ID add up: 2 + 3 gives the 5 steps asserted below.
            Psm.UnlockAchievementIncremental("steps", 2);
            Psm.UnlockAchievementIncremental("steps", 3);
            // The failing case sums all three collections, so a single stray entry in any of them
            // fails the test.
            if (signsIn)
            {
                Assert.Equal(new[] { "achievements", "leaderboard " + Career, "leaderboard " + Endless }, Games.UIShown);
                Assert.Equal(100, Games.Achievements["YOUR_FIRST_CAR_ACHIEVEMENT_ID"]);
                Assert.Equal(5, Games.AchievementSteps["steps"]);
            }
            else Assert.True(Games.UIShown.Count + Games.Achievements.Count + Games.AchievementSteps.Count == 0);
        }

        /// <summary>
        /// Sets up one full unlock, one incremental achievement at 5 steps and a career score of
        /// 1500. It then checks that opening each screen logs every entry with its progress or
        /// best.
        /// </summary>
        [Fact]
        public void TheScreensListEachUnlockAndEachBoardsBest()
        {
            ToMenu();
            Click("PlayServicesManager.FirstCar");
            Psm.UnlockAchievementIncremental("steps", 2);
            Psm.UnlockAchievementIncremental("steps", 3);
            Click("LeaderBoard.postLeaderboardScore", 1500);
            // The log is cleared after setup, so only the lines written by the two screens are
            // compared, in order.
            Host.Log.Clear();
            Click("PlayServicesManager.ShowAchievementsUI");
            Click("PlayServicesManager.ShowLeaderboardUICareer");
            Assert.Equal(new[] { "Showing achievements", "  YOUR_FIRST_CAR_ACHIEVEMENT_ID: 100%", "  steps: 5 steps",
                "Showing leaderboard " + Career, "  " + Career + ": best 1500" }, Host.Log);
        }

        [Fact]
        public void TheDaysSinceLastPlayedComeFromTheRunBefore()
        {
            // A temporary folder holds the PlayerPrefs file. The last-played file is expected to
            // appear beside it after the first run.
            string dir = Directory.CreateTempSubdirectory().FullName, prefs = Path.Combine(dir, "PlayerPrefs.json");
            // The finally block clears FilePath and deletes the folder even when an assertion
            // throws.
            try
            {
                PlayerPrefs.FilePath = prefs;
                ToMenu();
                // A first run has no earlier timestamp, so no day count is shown. The ?? handles a
                // text that was never set.
                Assert.DoesNotContain("It has been", Psm.StatsResult.text ?? "");
                string stored = Path.Combine(dir, "PlayGamesLastPlayed.txt");
                Assert.True(File.Exists(stored));
                // The stored time is rewritten 3.5 days back in round-trip ("o") format, so the
                // next run reads it as the previous visit.
                File.WriteAllText(stored, DateTime.Now.AddDays(-3.5).ToString("o"));
                // Host.Reset followed by Scenes.Register starts a second run. FilePath is set
                // again so that run loads the same PlayerPrefs file and the file beside it.
                Host.Reset();
                Scenes.Register();
                PlayerPrefs.FilePath = prefs;
                ToMenu();
                Assert.Equal("It has been 3 days", Psm.StatsResult.text);
            }
            finally { PlayerPrefs.FilePath = null; Directory.Delete(dir, true); }
        }

        /// <summary>
        /// Both boards get the same saved best and last-posted value. A best of 1200 over 900 must
        /// be posted to each board once and stored as the new last-posted value. A best of 900
        /// equal to 900 posts nothing and leaves 900 stored.
        /// </summary>
        [Theory]
        [InlineData(1200, 900, true)]
        [InlineData(900, 900, false)]
        public void ASavedBestIsPostedOnceWhenItBeatsTheLastPosted(int best, int lastPosted, bool posted)
        {
            foreach (var (game, board) in new[] { ("CareerHighestInGame", "HighestInCareerBoard"), ("EndlessHighestInGame", "HighestInEndlessBoard") })
            {
                PlayerPrefs.SetInt(game, best);
                PlayerPrefs.SetInt(board, lastPosted);
            }
            ToMenu();
            Assert.Equal(posted ? new long[] { best } : null, Games.Scores.GetValueOrDefault(Career));
            // The two extra menu loads check that no repeat is posted once the last-posted value
            // has caught up: each board still holds a single score.
            BackToTheMenu();
            BackToTheMenu();
            foreach (var board in new[] { Career, Endless })
                Assert.Equal(posted ? new long[] { best } : null, Games.Scores.GetValueOrDefault(board));
            Assert.Equal(posted ? best : lastPosted, PlayerPrefs.GetInt("HighestInCareerBoard"));
            Assert.Equal(posted ? best : lastPosted, PlayerPrefs.GetInt("HighestInEndlessBoard"));
        }

        // ---- Leaderboard ----
        [Fact]
        public void CompletingALevelPostsTheDollarsAsTheCareerBest()
        {
            // Plays level one from the menu, clears it and finishes it. The dollars saved
            // afterwards, above 100000 plus LevelReward, must become the career best and the
            // posted score.
            ToMenu();
            foreach (var b in new[] { "9", "500", "601", "22", "32", "16" }) Press(b);
            Wait(1.5f);
            Level(11);
            ClearLevelOne();
            Level(19);
            int dollars = PlayerPrefs.GetInt("dollor");
            Assert.True(dollars > 100000 + MainMenuManagerNew.LevelReward);
            Assert.Equal(dollars, PlayerPrefs.GetInt("CareerHighestInGame"));
            // The score is checked only after Level(4) and a half-second wait.
            Level(4);
            Wait(0.5f);
            Assert.Equal(new long[] { dollars }, Games.Scores[Career]);
        }

        [Fact]
        public void ALowerScoreKeepsTheCareerBestAndPostsNothingNew()
        {
            // 1500 is posted first. 1000 is lower, so the stored best stays 1500 and
            // Scores[Career] holds only the first value.
            ToMenu();
            Click("LeaderBoard.postLeaderboardScore", 1500);
            Click("LeaderBoard.postLeaderboardScore", 1000);
            Assert.Equal(1500, PlayerPrefs.GetInt("CareerHighestInGame"));
            Assert.Equal(new long[] { 1500 }, Games.Scores[Career]);
        }

        // ---- Ads ----
        [Fact]
        public void TheSplashLoadsAHiddenBannerThatTheCallbacksShowAndHide()
        {
            // The splash must leave exactly one banner, loaded but hidden until the show callback
            // runs.
            ToMenu();
            var banner = Assert.Single(BannerView.All);
            Assert.True(banner.Loaded && !banner.Visible);
            Click("AdCallBacks.ShowAdMobBanners");
            Assert.True(banner.Visible);
            Click("AdCallBacks.HideAdMobBanners");
            Assert.False(banner.Visible);
        }

        /// <summary>
        /// LoadError is set after the menu loads, so the interstitial loaded at start succeeds and
        /// the first click shows it. The reload after that show fails with "no fill", which leaves
        /// the second click nothing to show: 1 show instead of 2.
        /// </summary>
        [Theory]
        [InlineData(null, 2)]
        [InlineData("no fill", 1)]
        public void AnInterstitialIsReloadedAfterEachShow(string loadError, int shown)
        {
            ToMenu();
            MobileAds.LoadError = loadError;
            Click("AdCallBacks.ShowAdMobInterstial");
            Click("AdCallBacks.ShowAdMobInterstial");
            Assert.Equal(shown, InterstitialAd.Shown.Count);
        }

        [Fact]
        public void LevelInterShowsAnInterstitialEachTimeItIsEnabled()
        {
            ToMenu();
            // AddComponent on an active object enables the component once. The
            // deactivate-then-activate pair enables it again, which gives two interstitials.
            var inter = new GameObject("LevelInter");
            inter.AddComponent<LevelInter>();
            inter.SetActive(false);
            inter.SetActive(true);
            Assert.Equal(2, InterstitialAd.Shown.Count);
        }

        [Fact]
        public void RewardedVideoPrefersALoadedAdMobVideoToUnity()
        {
            ToMenu();
            // No AdMob video is loaded yet, so this first request falls back to Unity's
            // rewardedVideo placement.
            Click("AdsController.Rewarded_Video");
            Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
            // The AdMob call shows nothing itself. The next rewarded request then goes to AdMob,
            // and Unity's list stays at one.
            Click("AdCallBacks.ShowAdMobRewarded");
            Assert.Empty(RewardBasedVideoAd.Shown);
            Click("AdsController.Rewarded_Video");
            Assert.Single(RewardBasedVideoAd.Shown);
            Assert.Single(Advertisement.Shown);
        }

        /// <summary>
        /// RewardedIndex selects the reward. Index 1 pays 2500 dollars on top of 100000, and index
        /// 3 pays 5 gold. A skipped or failed video pays nothing and leaves the index as it was.
        /// </summary>
        [Theory]
        [InlineData(1, ShowResult.Finished, 102500, 0, 0)]
        [InlineData(3, ShowResult.Finished, 100000, 5, 0)]
        [InlineData(1, ShowResult.Skipped, 100000, 0, 1)]
        [InlineData(3, ShowResult.Failed, 100000, 0, 3)]
        public void AUnityRewardedVideoInTheMenuPaysOnlyWhenFinished(int index, ShowResult result, int dollars, int gold, int indexAfter)
        {
            ToMenu();
            MainMenuManagerNew.RewardedIndex = index;
            Advertisement.Result = result;
            Click("AdCallBacks.UnityRewardedVideo");
            Assert.Equal((dollars, gold, indexAfter), (PlayerPrefs.GetInt("dollor"), PlayerPrefs.GetInt("gold"), MainMenuManagerNew.RewardedIndex));
        }

        [Theory]
        [InlineData(ShowResult.Finished)]
        [InlineData(ShowResult.Skipped)]
        public void AUnityRewardedVideoInALevelRepairsOnlyWhenFinished(ShowResult result)
        {
            var gm = PlayLevel(1);
            // In a level, index 4 is reset to 0 whatever the result. Which flag gets set depends
            // on whether the video finished or was skipped.
            MainMenuManagerNew.RewardedIndex = 4;
            Advertisement.Result = result;
            Click("AdCallBacks.UnityRewardedVideo");
            Assert.Equal(0, MainMenuManagerNew.RewardedIndex);
            Assert.Equal(result == ShowResult.Finished, gm.IsAdsFor1Time);
            Assert.Equal(result == ShowResult.Skipped, gm.adsSkip);
        }

        [Fact]
        public void AFinishedVideoInALevelRefillsTheMissiles()
        {
            PlayLevel(1);
            // The weapons are found under the object tagged Player, and the fast rocket count is
            // read before any firing.
            var weapons = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<HeliWeapons>();
            int fast = weapons.RocketsFast;
            // Level(9), the one-second wait and Level(10) must use up fast rockets, as the next
            // assertion checks. A video at index 2 then brings the count back to its starting
            // value.
            Level(9);
            Wait(1f);
            Level(10);
            Assert.True(weapons.RocketsFast < fast);
            MainMenuManagerNew.RewardedIndex = 2;
            Click("AdCallBacks.UnityRewardedVideo");
            Assert.Equal(fast, weapons.RocketsFast);
        }

        [Fact]
        public void DoNotShowAdsBlocksEveryAdButTheRewardedOnes()
        {
            // A stored DoNotShowAds key, here with value 0, keeps the splash from loading a banner
            // and blocks every interstitial and plain video. Only the two rewarded calls still
            // show: one Heyzap incentivized ad and Unity's rewardedVideo placement.
            PlayerPrefs.SetInt("DoNotShowAds", 0);
            ToMenu();
            Assert.Empty(BannerView.All);
            foreach (var m in new[] { "ShowAdMobBanners", "ShowAdMobInterstial", "UnityVideo", "HeyZapInterstial", "HeyZapVideo", "UnityRewardedVideo", "HeyZapRewardedVideo" })
                Click("AdCallBacks." + m);
            Click("AdsController.HeyZap_Unity_Interstitial");
            Assert.Empty(InterstitialAd.Shown);
            Assert.Equal((0, 0, 1), (HZInterstitialAd.Shown, HZVideoAd.Shown, HZIncentivizedAd.Shown));
            Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
        }

        [Fact]
        public void HeyzapVideosRefetchWhenUsedUpButTheInterstitialDoesNot()
        {
            ToMenu();
            // Runs three rounds of the three Heyzap calls. The interstitial shows only in the
            // first round, while each video type shows twice.
            for (int i = 0; i < 3; i++)
                foreach (var m in new[] { "HeyZapInterstial", "HeyZapVideo", "HeyZapRewardedVideo" }) Click("AdCallBacks." + m);
            Assert.Equal((1, 2, 2), (HZInterstitialAd.Shown, HZVideoAd.Shown, HZIncentivizedAd.Shown));
        }

        [Theory]
        [InlineData("HeyZap_Unity_Interstitial")]
        [InlineData("Unity_HeyZap_Interstitial")]
        public void ACombinedInterstitialShowsTheBannerAndAUnityVideoFirst(string method)
        {
            ToMenu();
            // Either order of the combined call must show the banner and Unity's "video"
            // placement, and no Heyzap interstitial.
            Click("AdsController." + method);
            Assert.True(BannerView.All[0].Visible);
            Assert.Equal(new[] { "video" }, Advertisement.Shown);
            Assert.Equal(0, HZInterstitialAd.Shown);
        }

        [Fact]
        public void ResetStatusDeletesTheSaveAndLetsBannersBack()
        {
            // DoNotShowAds is 1 when the menu loads. ResetStatus deletes it along with the
            // dollars, after which a banner request and show must leave exactly one visible
            // banner.
            PlayerPrefs.SetInt("DoNotShowAds", 1);
            ToMenu();
            Click("AdCallBacks.ResetStatus");
            Assert.False(PlayerPrefs.HasKey("DoNotShowAds") || PlayerPrefs.HasKey("dollor"));
            Click("AdsController.RequestBanner");
            Click("AdCallBacks.ShowAdMobBanners");
            Assert.True(Assert.Single(BannerView.All).Visible);
        }

        // ---- Sounds ----
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void LevelMusicPlaysWhilePausedAndOnlyWithTheSoundOn(int sound)
        {
            // A "sound" value of 0 is the on state, since the expected playing flags equal sound
            // == 0.
            PlayerPrefs.SetInt("sound", sound);
            PlayLevel(1);
            var sm = Find<SoundManager>();
            // Music is silent during play. After Level(1) and a 0.1-second wait, music and the
            // click sound play only with sound on, and Level(5) stops the music again.
            Assert.False(sm.BgMusic.isPlaying);
            Level(1);
            Wait(0.1f);
            Assert.Equal(sound == 0, sm.BgMusic.isPlaying);
            Assert.Equal(sound == 0, sm.buttonclick.isPlaying);
            Level(5);
            Assert.False(sm.BgMusic.isPlaying);
        }
    }
}
