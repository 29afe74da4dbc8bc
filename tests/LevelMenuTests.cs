// The in-level menus (job 17): pause and the app pause, restart, next, home, settings, buying missiles, the videos that
// refill missiles or revive, repair and skip.
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test starts a level, presses GameManager buttons by number, and reads panels, time
    /// scale, saved prefs and the weapon counts.
    /// </summary>
    public class LevelMenuTests : GameTest
    {
        static void Btn(int number) => Click("GameManager.OnBtnClick", number);
        static HeliWeapons Weapons => Find<HeliWeapons>();
        /// <summary>
        /// The missile counts in order fast, medium, slow, read live from the helicopter's weapons.
        /// </summary>
        static (int, int, int) Missiles => (Weapons.RocketsFast, Weapons.RocketsMedium, Weapons.RocketsSlow);

        [Fact]
        public void PauseStopsTheLevelAndShowsTheSavingsUntilResume()
        {
            var gm = PlayLevel(1);
            Btn(1);
            // Button 1 pauses: the pause panel replaces the gameplay panel and time stops.
            Assert.Equal((true, false, 0f), (Shown(gm.GamePausePanel), Shown(gm.GamePlayePanel), Time.timeScale));
            // The pause panel shows the saved 100000 without thousands separators.
            Assert.Equal("100000", gm.TotalDollorGamePauseTxt.text);
            float time = Time.time;
            Wait(1);
            // With timeScale 0, Time.time does not advance through a second of Wait.
            Assert.Equal(time, Time.time);

            // Button 5 resumes play and restores normal time.
            Btn(5);
            Assert.Equal((false, true, 1f), (Shown(gm.GamePausePanel), Shown(gm.GamePlayePanel), Time.timeScale));
            Assert.Equal(GameManager.GameState.GamePlay, gm.CurrentGameState);
        }

        [Fact]
        public void TheAppPausePausesALevelInPlay()
        {
            var gm = PlayLevel(1);
            // The app being paused sends the level to the same pause state as button 1.
            Host.Broadcast("OnApplicationPause", true);
            Assert.Equal((true, 0f), (Shown(gm.GamePausePanel), Time.timeScale));
        }

        [Theory]
        [InlineData(800, true)]
        [InlineData(790, false)]
        public void ResumingWithTwentyPercentHealthOrLessSoundsTheAlarm(float damage, bool alarm)
        {
            PlayLevel(1);
            Btn(1);
            // The starting health is 1000, so damage 800 leaves 200 (20 %) and sets off the alarm,
            // while 790 leaves 210 and does not.
            ValuesSettingScript.instance.SetPlayerDamage(damage);
            Btn(5);
            Assert.Equal(alarm, Find<SoundManager>().HeliAlarmSound.isPlaying);
        }

        [Fact]
        public void RestartReloadsTheLevelAtItsMissionMessageWhichTheAppPauseLeavesAlone()
        {
            var gm = PlayLevel(2);
            // Button 2 reloads the level, and a new GameManager replaces the old one.
            Btn(2);
            Wait(0.1f);
            var again = Find<GameManager>();
            Assert.NotSame(gm, again);
            Assert.Equal((2, 2, true), (Scene, again.CurrentLvl, Shown(again.MessagePanel)));
            Assert.Equal(GameManager.GameState.GameStarting, again.CurrentGameState);
            // During the starting state the app pause neither opens the pause panel nor stops
            // time.
            Host.Broadcast("OnApplicationPause", true);
            Assert.Equal((false, 1f), (Shown(again.GamePausePanel), Time.timeScale));
        }

        [Fact]
        public void NextReturnsToTheMenuWithTheFollowingLevelChosen()
        {
            PlayLevel(4);
            Btn(3);
            // Button 3 on level 4 selects level 5 and logs it as the last analytics event.
            Assert.Equal((5, "Next btn pressed at 5"), (MainMenuManagerNew.SelectedLevel, Analytics.Events[^1]));
            Wait(0.2f);
            Assert.Equal(1, Scene);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void HomeReturnsToTheMenuAndFromTheTutorialMarksItDone(bool tutorial)
        {
            // Starting without the tutorial pref lands in scene 3; PlayLevel lands in scene 2.
            if (tutorial) Start(0, 2f);
            else PlayLevel(1);
            Assert.Equal(tutorial ? 3 : 2, Scene);
            Btn(4);
            Wait(0.5f);
            Assert.Equal(1, Scene);
            // The tutorial pref reads 1 after the return from either scene.
            Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
        }

        [Fact]
        public void SettingsShowTheSensitivitiesAndSaveThemForTheHelicopter()
        {
            var gm = PlayLevel(1);
            Btn(1);
            // Button 15 opens the settings from the pause panel. The sliders start at 13 and 1.15.
            Btn(15);
            Assert.Equal((true, false), (Shown(gm.SettingPanel), Shown(gm.GamePausePanel)));
            Assert.Equal((13f, 1.15f), (gm.UpDownSlider.value, gm.LeftRightSlider.value));

            (gm.UpDownSlider.value, gm.LeftRightSlider.value) = (7f, 2f);
            // Button 16 saves the sliders to the udsens and lrsens prefs and to the controller,
            // then returns to the pause panel.
            Btn(16);
            Assert.Equal((false, true), (Shown(gm.SettingPanel), Shown(gm.GamePausePanel)));
            Assert.Equal((7f, 2f), (PlayerPrefs.GetFloat("udsens"), PlayerPrefs.GetFloat("lrsens")));
            var heli = Find<HeliController>();
            Assert.Equal((7f, 2f), (heli.upDownSens, heli.LeftRightSens));

            (gm.UpDownSlider.value, gm.LeftRightSlider.value) = (1f, 1f);
            // Reopening the settings reloads the saved 7 and 2 over the unsaved slider changes.
            Btn(15);
            Assert.Equal((7f, 2f), (gm.UpDownSlider.value, gm.LeftRightSlider.value));
        }

        // The helicopter starts with 30 fast, 25 medium and 20 slow missiles; here one of each is left.
        [Theory]
        [InlineData(24, 200, 3, 1, 1)]
        [InlineData(25, 400, 30, 25, 20)]
        [InlineData(26, 600, 1, 1, 3)]
        public void BuyingMissilesWithEnoughDollarsPaysForThem(int button, int price, int fast, int medium, int slow)
        {
            var gm = PlayLevel(1);
            (Weapons.RocketsFast, Weapons.RocketsMedium, Weapons.RocketsSlow) = (1, 1, 1);
            // The buy arrow is forced on to check which purchases hide it.
            gm.BuyMissileArrow.SetActive(true);
            Btn(button);
            // Button 24 costs 200 and adds 2 fast missiles. Button 26 costs 600 and adds 2 slow.
            // Button 25 costs 400 and refills all three to 30/25/20.
            Assert.Equal((fast, medium, slow), Missiles);
            Assert.Equal(100000 - price, PlayerPrefs.GetInt("dollor"));
            Assert.Equal(fast.ToString(), gm.RemainingFastMissilesTxt.text);
            // Only button 25 hides the arrow, and no purchase opens the video panel.
            Assert.Equal((button != 25, false), (Shown(gm.BuyMissileArrow), Shown(gm.Watch_Video_Panel)));
        }

        [Theory]
        [InlineData(24)]
        [InlineData(25)]
        [InlineData(26)]
        public void BuyingMissilesWithTooFewDollarsOffersAVideoAndPauses(int button)
        {
            // 150 dollars is below every price.
            PlayerPrefs.SetInt("dollor", 150);
            var gm = PlayLevel(1);
            var before = Missiles;
            Btn(button);
            // The video offer pauses the level and leaves both the missiles and the dollars
            // untouched.
            Assert.Equal((true, false, 0f), (Shown(gm.Watch_Video_Panel), Shown(gm.GamePlayePanel), Time.timeScale));
            Assert.Equal((before, 150), (Missiles, PlayerPrefs.GetInt("dollor")));

            // Button 27 closes the offer and falls back to the pause panel.
            Btn(27);
            Assert.Equal((false, true), (Shown(gm.Watch_Video_Panel), Shown(gm.GamePausePanel)));
        }

        [Fact]
        public void WatchingTheVideoForMissilesRefillsThem()
        {
            PlayerPrefs.SetInt("dollor", 150);
            PlayLevel(1);
            (Weapons.RocketsFast, Weapons.RocketsMedium, Weapons.RocketsSlow) = (0, 0, 0);
            // Button 24 with too few dollars opens the video offer, and button 28 watches it.
            Btn(24);
            Btn(28);
            // Exactly one rewarded video was shown, and it refilled all three kinds in full.
            Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
            Assert.Equal((30, 25, 20), Missiles);
            Assert.Equal(0, MainMenuManagerNew.RewardedIndex);
        }

        [Fact]
        public void AVideoRevivesADownedHelicopterOnlyOnce()
        {
            var gm = PlayLevel(1);
            var values = ValuesSettingScript.instance;
            // Damage of 5000 downs the helicopter, which brings up the revive offer and stops
            // time.
            values.SetPlayerDamage(5000);
            Wait(0.1f);
            Assert.Equal((true, 0f), (Shown(gm.RewardedAdsShowPanel), Time.timeScale));

            // Button 14 watches the video, which leaves the level at the pause panel.
            Btn(14);
            Assert.Equal((false, true), (Shown(gm.RewardedAdsShowPanel), Shown(gm.GamePausePanel)));
            Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown);
            Btn(5);
            // After resuming, health is back to the full 1000.
            Assert.Equal(1000f, values.GetPlayerHealth());

            // A second downing skips the offer and goes to the fail panel.
            values.SetPlayerDamage(5000);
            Wait(2.5f);
            Assert.Equal((false, true), (Shown(gm.RewardedAdsShowPanel), Shown(gm.GameFailPanel)));
        }

        [Fact]
        public void SkippingTheReviveVideoEndsTheLevel()
        {
            var gm = PlayLevel(1);
            ValuesSettingScript.instance.SetPlayerDamage(5000);
            Wait(0.1f);
            // Button 13 declines the video and restarts time. The fail panel follows 2.5 s later
            // with no ad shown.
            Btn(13);
            Assert.Equal((false, 1f), (Shown(gm.RewardedAdsShowPanel), Time.timeScale));
            Wait(2.5f);
            Assert.True(Shown(gm.GameFailPanel));
            Assert.Empty(Advertisement.Shown);
        }

        // Mi-24 has 1000 health; the arrow shows under 75 %, a repair needs one saved and health under 90 %.
        [Theory]
        [InlineData(1, 300, 1000, 0)]
        [InlineData(1, 50, 950, 1)]
        [InlineData(0, 300, 700, 0)]
        public void RepairSpendsASavedRepairOnlyUnderNinetyPercent(int repairs, float damage, float health, int left)
        {
            PlayerPrefs.SetInt("repair", repairs);
            var gm = PlayLevel(1);
            ValuesSettingScript.instance.SetPlayerDamage(damage);
            Wait(0.1f);
            // Damage 300 leaves 700, below 750, so the arrow shows.
            Assert.Equal(damage > 250, Shown(gm.RepairArrow));
            // Button 29 repairs: 300 damage with one saved repair returns to 1000 and uses it up,
            // while 950 is at or above 900, so the repair is kept.
            Btn(29);
            Assert.Equal((health, left), (ValuesSettingScript.instance.GetPlayerHealth(), PlayerPrefs.GetInt("repair")));
            Assert.Equal(left.ToString(), gm.EmergencyRepairTxt.text);
            // The arrow reflects the health after the press, not before it.
            Assert.Equal(health < 750, Shown(gm.RepairArrow));
        }
    }
}
