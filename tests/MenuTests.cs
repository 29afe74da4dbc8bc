// The start, the first run, the main menu (chapters, episodes, levels, difficulties, gunship selection, mission start),
// the toast and the helicopter list CSVReading seeds.
using System.Linq;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test drives the menu scene through numbered MainMenuManagerNew buttons and checks
    /// panels, texts, static selections and prefs.
    /// </summary>
    public class MenuTests : GameTest
    {
        static void Btn(int number) => Click("MainMenuManagerNew.OnBtnClick", number);

        // A returning player in the main menu with levels 1..unlockLevels open; with helis, a save where only
        // helicopter 0 and those are unlocked.
        static MainMenuManagerNew ReturningPlayer(int unlockLevels = 1, params int[] helis)
        {
            PlayerPrefs.SetInt("tutorial", 1);
            PlayerPrefs.SetInt("unlockLevels", unlockLevels);
            // The keys 0isLocked to 20isLocked cover all 21 helicopters, and "no" marks one as
            // unlocked.
            if (helis.Length > 0)
                for (int i = 0; i <= 20; i++) PlayerPrefs.SetString(i + "isLocked", i == 0 || helis.Contains(i) ? "no" : "yes");
            // 1.5 s from the start scene is enough to reach the menu, scene 1.
            Start(0, 1.5f);
            Assert.Equal(1, Scene);
            return Find<MainMenuManagerNew>();
        }

        // Goes through chapters, the level's episode and the level, as the player taps them.
        static void OpenLevel(int level)
        {
            Btn(9);
            // Each episode holds five levels: level 7 opens button 500 + 6/5 = 501, then button
            // 607.
            Btn(500 + (level - 1) / 5);
            Btn(600 + level);
        }

        [Fact]
        public void StartInitialisesTheAdNetworksHidesTheBannerAndOpensTheMenuAfterThreeQuartersOfASecond()
        {
            PlayerPrefs.SetInt("tutorial", 1);
            // At 0.6 s the start scene is still up, with the ad libraries initialised and every
            // banner hidden.
            Start(0, 0.6f);
            Assert.Equal(0, Scene);
            Assert.NotNull(MobileAds.AppId);
            Assert.True(Advertisement.isInitialized);
            Assert.True(HeyzapAds.Started);
            Assert.NotEmpty(BannerView.All);
            Assert.All(BannerView.All, b => Assert.False(b.Visible));

            Wait(0.3f);
            // By 0.9 s the menu scene is loaded, with its main panel and an ads controller
            // present.
            Assert.Equal(1, Scene);
            Assert.True(Shown(Find<MainMenuManagerNew>().MainMenuPanel));
            Assert.NotNull(Find<AdsController>());
        }

        [Fact]
        public void AFirstRunGoesToTheTutorialWithTheStartingDollars()
        {
            // Without the tutorial pref, the first run goes to scene 3 and seeds 100000 dollars
            // and one unlocked level.
            Start(0, 2f);
            Assert.Equal(3, Scene);
            Assert.Equal(100000, PlayerPrefs.GetInt("dollor"));
            Assert.Equal(1, PlayerPrefs.GetInt("unlockLevels"));
        }

        [Fact]
        public void ALaterRunStaysInTheMenuAndKeepsItsDollars()
        {
            PlayerPrefs.SetInt("dollor", 2500);
            PlayerPrefs.SetInt("gold", 1234);
            var mm = ReturningPlayer();
            Wait(0.5f);
            Assert.Equal(1, Scene);
            Assert.True(Shown(mm.MainMenuPanel));
            Assert.False(Shown(mm.LoadingPanel));
            // GameTest sets the invariant culture, so grouped numbers read with commas, as in
            // "2,500". Diamonds have no saved value and show 0.
            Assert.Equal("2,500", mm.TotalDollorsMainMenuTxt.text);
            Assert.Equal("1,234", mm.TotalGoldMainMenuTxt.text);
            Assert.Equal("0", mm.TotalDiamondsMainMenuTxt.text);
        }

        [Theory]
        [InlineData(0, 3)]
        [InlineData(1, 1)]
        public void TheTutorialMessageBoxTrainsOrOnlyCloses(int choice, int scene)
        {
            var mm = ReturningPlayer();
            Assert.True(Shown(mm.TutorialMessageBox));
            // Choice 0 loads scene 3, while choice 1 only closes the box and stays in scene 1.
            Click("MainMenuManagerNew.GoToTutorialScene", choice);
            Assert.False(Shown(mm.TutorialMessageBox));
            Wait(0.2f);
            Assert.Equal(scene, Scene);
        }

        [Fact]
        public void ChoosingALevelDifficultyAndGunshipStartsTheMissionAfterAnInterstitial()
        {
            var mm = ReturningPlayer();
            Assert.Equal("100,000", mm.TotalDollorsMainMenuTxt.text);
            Btn(9);
            Assert.True(Shown(mm.EpisodesActPanel));
            Assert.False(Shown(mm.MainMenuPanel));
            Assert.Equal("CHAPTER - ACT 1", mm.EpisodeActTitleTxt.text);
            Assert.Equal("100,000", mm.TotalDollorsUpperbarTxt.text);

            Btn(500);   // the episode opens on its first level
            Assert.True(Shown(mm.EpisodesPanel));
            Assert.False(Shown(mm.EpisodesActPanel));
            Assert.Equal("EPISODE 1", mm.EpisodesTitleTxt.text);
            Assert.Equal("Border Watch", mm.MissionDescriptionTxt.text);
            Assert.Equal("Destroy every enemy watchtower along the border.", mm.MissionObjectivesTxt.text);
            Assert.Equal("10,000", mm.missionRewardsTxt.text);

            // Button 22 picks easy, which is difficulty 1. Button 32 opens gunship selection with
            // helicopter 0 shown.
            Btn(22);
            Assert.Equal(1f, MainMenuManagerNew.LevelDifficulty);
            Btn(32);
            Assert.True(Shown(mm.CentreBarMainMenuPnl));
            Assert.True(Shown(mm.StartMissionBtnObj));
            Assert.Equal("GUNSHIP SELECTION", mm.EpisodesTitleTxt.text);
            Assert.Equal("Mi-24", mm.HeliNameTxt.text);
            Assert.True(Shown(mm.AllHelis[0]));

            Btn(16);
            // Button 16 shows one interstitial, then loads scene 2 with level 1 and its 10000
            // reward.
            Assert.Single(InterstitialAd.Shown);
            Wait(0.5f);
            Assert.Equal(2, Scene);
            Assert.Equal(1, MainMenuManagerNew.SelectedLevel);
            Assert.Equal(10000, MainMenuManagerNew.LevelReward);
        }

        [Fact]
        public void LevelsAndEpisodesPastTheUnlockedLevelAreLocked()
        {
            var mm = ReturningPlayer(7);
            Btn(9);
            var levels = mm.EpisodesPages.SelectMany(p => p.GetComponentsInChildren<Button>(true)).ToArray();
            // With 7 levels unlocked, only the first 7 of the 20 level buttons respond.
            Assert.Equal(20, levels.Length);
            for (int i = 0; i < levels.Length; i++) Assert.Equal(i < 7, levels[i].interactable);
            for (int e = 0; e < mm.EpisodesActAllBtns.Length; e++)
            {
                var episode = mm.EpisodesActAllBtns[e];
                // Level 7 falls in episode 1, so episodes 0 and 1 open and later ones are locked.
                // Only episode 0, wholly below level 7, counts as done.
                Assert.Equal(e <= 1, episode.GetComponent<Button>().interactable);
                Assert.Equal(e > 1, episode.transform.GetChild(1).gameObject.activeSelf);   // lock
                Assert.Equal(e < 1, episode.transform.GetChild(2).gameObject.activeSelf);   // done
            }
        }

        [Fact]
        public void ActPagesTurnBetweenTheTwoActs()
        {
            var mm = ReturningPlayer();
            Btn(9);
            Assert.True(Shown(mm.EpisodesActPages[0]));
            Assert.False(mm.EpisodeActPrevPageBtn.interactable);
            Assert.True(mm.EpisodeActNextPageBtn.interactable);

            // Button 13 turns to act 2 and button 14 turns back, each disabling the button that
            // would go past the end.
            Btn(13);
            Assert.True(Shown(mm.EpisodesActPages[1]));
            Assert.False(Shown(mm.EpisodesActPages[0]));
            Assert.Equal("CHAPTER - ACT 2", mm.EpisodeActTitleTxt.text);
            Assert.False(mm.EpisodeActNextPageBtn.interactable);
            Assert.True(mm.EpisodeActPrevPageBtn.interactable);

            Btn(14);
            Assert.True(Shown(mm.EpisodesActPages[0]));
            Assert.False(Shown(mm.EpisodesActPages[1]));
            Assert.Equal("CHAPTER - ACT 1", mm.EpisodeActTitleTxt.text);
            Assert.False(mm.EpisodeActPrevPageBtn.interactable);
            Assert.True(mm.EpisodeActNextPageBtn.interactable);
        }

        [Fact]
        public void TheSelectedLevelIsHighlightedAndPaysTenfoldOnlyWhenItIsTheNewest()
        {
            var mm = ReturningPlayer(3);
            OpenLevel(3);
            // Level 3 is the newest of three unlocked and shows 20,000, while level 2 below shows
            // 1,500.
            Assert.Equal("20,000", mm.missionRewardsTxt.text);
            Assert.Equal(20000, MainMenuManagerNew.LevelReward);

            Btn(602);
            Assert.Equal("Coastal Assault", mm.MissionDescriptionTxt.text);
            Assert.Equal("1,500", mm.missionRewardsTxt.text);
            Assert.Equal(1500, MainMenuManagerNew.LevelReward);
            var page = mm.EpisodesPages[0].transform;
            // After choosing level 2, page children 1 and 2 take ButtonHighlightColor entries 3
            // and 2.
            Assert.Equal(mm.ButtonHighlightColor[3], page.GetChild(1).GetComponent<Image>().color);
            Assert.Equal(mm.ButtonHighlightColor[2], page.GetChild(2).GetComponent<Image>().color);
        }

        [Theory]
        [InlineData(1, true, false, false)]
        [InlineData(4, true, true, false)]
        [InlineData(9, true, true, true)]
        public void ALevelOffersOnlyTheDifficultiesItsMissionAllows(int level, bool easy, bool normal, bool hard)
        {
            var mm = ReturningPlayer(10);
            OpenLevel(level);
            // Level 1 offers easy only, level 4 adds normal, and level 9 has all three.
            Assert.Equal(easy, Shown(mm.difficultyEasyBtn.gameObject));
            Assert.Equal(normal, Shown(mm.difficultyNormalBtn.gameObject));
            Assert.Equal(hard, Shown(mm.difficultyhardBtn.gameObject));
        }

        [Theory]
        [InlineData(22, 10, 1f, 55000)]
        [InlineData(23, 10, 1.5f, 82500)]
        [InlineData(24, 10, 2f, 110000)]
        [InlineData(24, 9, 2f, 10000)]
        public void ADifficultySetsTheLevelDifficultyAndItsReward(int button, int level, float difficulty, int reward)
        {
            var mm = ReturningPlayer(10);
            OpenLevel(level);
            Btn(button);
            // Level 10 is the newest here. Its 55,000 scales by the difficulty: 1.5 gives 82,500
            // and 2 gives 110,000. Hard on level 9 gives 10,000.
            Assert.Equal(difficulty, MainMenuManagerNew.LevelDifficulty);
            Assert.Equal(reward, MainMenuManagerNew.LevelReward);
            Assert.Equal(reward.ToString("#,##0"), mm.missionRewardsTxt.text);
            var buttons = new[] { mm.difficultyEasyBtn, mm.difficultyNormalBtn, mm.difficultyhardBtn };
            for (int i = 0; i < 3; i++)
                Assert.Equal(mm.ButtonClick[i == button - 22 ? 0 : 1], buttons[i].GetComponent<Image>().sprite);
        }

        [Fact]
        public void ReselectingALevelKeepsItsDifficultyButAnotherLevelGoesBackToEasy()
        {
            var mm = ReturningPlayer(10);
            OpenLevel(9);
            Btn(24);
            Btn(609);
            // Picking the same level again keeps hard and its 10,000.
            Assert.Equal(2f, MainMenuManagerNew.LevelDifficulty);
            Assert.Equal("10,000", mm.missionRewardsTxt.text);

            Btn(608);
            // Another level resets to easy, with level 8's 4,500 and the easy sprite.
            Assert.Equal(1f, MainMenuManagerNew.LevelDifficulty);
            Assert.Equal("4,500", mm.missionRewardsTxt.text);
            Assert.Equal(mm.ButtonClick[0], mm.difficultyEasyBtn.GetComponent<Image>().sprite);
        }

        [Fact]
        public void WithOneHelicopterUnlockedTheSwipeButtonsAreOff()
        {
            var mm = ReturningPlayer();
            OpenLevel(1);
            Btn(32);
            // With only helicopter 0 unlocked, neither swipe button responds.
            Assert.False(mm.HeliNextBtn.interactable);
            Assert.False(mm.HeliPrevBtn.interactable);
        }

        [Fact]
        public void SwipingSkipsLockedHelicoptersAndShowsTheirStats()
        {
            var mm = ReturningPlayer(1, 3, 5);
            OpenLevel(1);
            Btn(32);
            Assert.True(mm.HeliNextBtn.interactable);
            Assert.False(mm.HeliPrevBtn.interactable);

            // Button 11 skips the locked 1 and 2 and lands on 3, with only that model shown.
            Btn(11);
            Assert.Equal("Tomcat", mm.HeliNameTxt.text);
            Assert.Equal(new[] { 3 }, Enumerable.Range(0, mm.AllHelis.Length).Where(i => Shown(mm.AllHelis[i])));
            Assert.True(mm.HeliPrevBtn.interactable);

            Btn(11);
            Assert.Equal("Cross-air", mm.HeliNameTxt.text);
            // Helicopter 5's stats are shown. Being the last unlocked one, it disables next and is
            // saved as currentheli.
            Assert.Equal(("Lv.  1", "1,200", "230", "40"), (mm.HeliLVTxt.text, mm.HeliHPTxt.text, mm.HleiTopSpeedTxt.text, mm.HeliTurnRateTxt.text));
            Assert.False(mm.HeliNextBtn.interactable);
            Assert.Equal(5, MainMenuManagerNew.currentSelectedheli);
            Assert.Equal(5, PlayerPrefs.GetInt("currentheli"));

            // Button 12 walks back through 3 to 0, saving each in turn.
            Btn(12);
            Assert.Equal("Tomcat", mm.HeliNameTxt.text);
            Assert.True(mm.HeliNextBtn.interactable);
            Btn(12);
            Assert.Equal("Mi-24", mm.HeliNameTxt.text);
            Assert.False(mm.HeliPrevBtn.interactable);
            Assert.Equal(0, PlayerPrefs.GetInt("currentheli"));
        }

        [Fact]
        public void TheChosenHelicopterIsShownAgainOnTheNextVisit()
        {
            PlayerPrefs.SetInt("currentheli", 5);
            PlayerPrefs.SetInt("tempcurrentheli", 2);
            var mm = ReturningPlayer(1, 3, 5);
            OpenLevel(1);
            Btn(32);
            // The saved currentheli of 5 decides the shown helicopter; the locked 2 in
            // tempcurrentheli does not.
            Assert.Equal("Cross-air", mm.HeliNameTxt.text);
            Assert.True(Shown(mm.AllHelis[5]));
            Assert.False(mm.HeliNextBtn.interactable);
            Assert.True(mm.HeliPrevBtn.interactable);
            Btn(12);
            Assert.Equal("Tomcat", mm.HeliNameTxt.text);
        }

        [Fact]
        public void AToastOffAndroidIsPrinted()
        {
            ReturningPlayer();
            Click("ShowToast.MakeAToast", "Video Not Ready");
            // Off Android the toast only writes a log line.
            Assert.Contains("Toast Created: Video Not Ready", Host.Log);
        }

        [Fact]
        public void AFreshSaveListsTwentyOneHelicoptersWithOnlyTheFirstUnlocked()
        {
            var mm = ReturningPlayer();
            var props = Find<CSVReading>().HeliProps;
            Assert.Equal(21, props.Count);
            Assert.Equal(("Mi-24", "Ralvario11"), (props[0].HeliName, props[20].HeliName));
            // Each of the 21 helicopters starts locked except the first.
            Assert.Equal(new[] { "no" }.Concat(Enumerable.Repeat("yes", 20)), props.Select(h => h.isLocked));
            // The save writes 31 keys, 0isLocked to 30isLocked, even past the 21 helicopters.
            Assert.Equal(new[] { "no" }.Concat(Enumerable.Repeat("yes", 30)), Enumerable.Range(0, 31).Select(i => PlayerPrefs.GetString(i + "isLocked")));
            // Every shop button under LockedHeliBtnsParent is shown on a fresh save.
            Assert.All(mm.LockedHeliBtnsParent.GetComponentsInChildren<Button>(true), b => Assert.True(b.gameObject.activeSelf));
        }

        [Fact]
        public void AnExistingSaveKeepsItsUnlockedHelicoptersOutOfTheShopList()
        {
            var mm = ReturningPlayer(1, 3);
            var props = Find<CSVReading>().HeliProps;
            Assert.Equal("no", props[3].isLocked);
            Assert.Equal("yes", props[1].isLocked);
            // The shop children are offset by one from helicopter numbers: child 2 stands for the
            // unlocked 3 and is hidden, while child 0, for the still-locked 1, shows.
            Assert.False(mm.LockedHeliBtnsParent.transform.GetChild(2).gameObject.activeSelf);
            Assert.True(mm.LockedHeliBtnsParent.transform.GetChild(0).gameObject.activeSelf);
        }
    }
}
