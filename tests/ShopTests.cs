// Jobs 4-6: the gunship shop, the currency shop, and back/quit/reset/store page/leaderboard in the main menu.
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test sets its balances through Menu, clicks through MainMenuManagerNew's button codes,
    /// and asserts on panels, texts and the saved keys the shop writes, such as "dollor", "gold"
    /// and the numbered isLocked strings.
    /// </summary>
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Btn handles navigation and shop actions. Buy handles store items and is used after a
        /// store tab is open.
        /// </summary>
        const string Btn = "MainMenuManagerNew.OnBtnClick", Buy = "MainMenuManagerNew.OnInApppurchaseBtnClick";

        // A returning player in the main menu with the given dollars and gold.
        static MainMenuManagerNew Menu(int dollars = 100000, int gold = 0)
        {
            PlayerPrefs.SetInt("tutorial", 1);
            PlayerPrefs.SetInt("dollor", dollars);
            PlayerPrefs.SetInt("gold", gold);
            // The keys above are saved before Start, so the loaded menu reads these balances. Find
            // then returns the manager of that scene.
            Start(0, 1.5f);
            return Find<MainMenuManagerNew>();
        }

        static int Gold => PlayerPrefs.GetInt("gold");
        /// <summary>
        /// Locked helicopter buttons are children of LockedHeliBtnsParent in helicopter order
        /// starting at 1, so helicopter 3 is child index 2. An active child means the helicopter is
        /// still offered in the shop.
        /// </summary>
        static bool Listed(MainMenuManagerNew mm, int heli) => mm.LockedHeliBtnsParent.transform.GetChild(heli - 1).gameObject.activeSelf;
        // From the menu to the gunship selection, where the helicopter arrows are.
        static void ToGunships() { foreach (var b in new[] { "9", "500", "32" }) Click(Btn, b); }
        /// <summary>
        /// Toasts are checked through the host log line they produce, so the text must match
        /// exactly.
        /// </summary>
        static bool Toasted(string text) => Host.Log.Contains("Toast Created: " + text);

        // ---- Job 4: gunship shop ----

        [Fact]
        public void GunshipShopShowsALockedHelicopterAndBuysItWithDollars()
        {
            // Helicopter 3 costs 30,000. Buying it from 100000 leaves 70000, sets "3isLocked" to
            // "no" and disables the buy button without showing the cash panel.
            var mm = Menu();
            Click(Btn, "6");
            Assert.True(Shown(mm.Shop_Bar));
            Assert.Equal("Gunship Shop", mm.EpisodesTitleTxt.text);
            Assert.True(Listed(mm, 3));

            // Shop selection codes are 800 plus the helicopter number, so 803 picks helicopter 3.
            Click(Btn, "803");
            Assert.Equal("Tomcat", mm.HeliNameTxt.text);
            Assert.Equal("30,000", mm.HeliPriceTxt.text);
            Assert.True(mm.BuyHeliBtn.interactable);

            Click(Btn, "25");
            Assert.Equal(70000, Dollars);
            Assert.Equal("no", PlayerPrefs.GetString("3isLocked"));
            Assert.False(mm.BuyHeliBtn.interactable);
            Assert.False(Shown(mm.NotEnoughCashPanel));
        }

        [Fact]
        public void BuyingAHelicopterWithTooFewDollarsShowsTheNotEnoughCashPanel()
        {
            // 29999 is one dollar short of 30000, so the purchase is refused, the balance and lock
            // stay, and the panel appears. The following click must dismiss it.
            var mm = Menu(dollars: 29999);
            Click(Btn, "6");
            Click(Btn, "803");
            Click(Btn, "25");
            Assert.True(Shown(mm.NotEnoughCashPanel));
            Assert.Equal(29999, Dollars);
            Assert.Equal("yes", PlayerPrefs.GetString("3isLocked"));

            Click(Btn, "27");
            Assert.False(Shown(mm.NotEnoughCashPanel));
        }

        [Fact]
        public void DollarsEqualToThePriceAreEnoughToBuy()
        {
            // Helicopter 12 costs exactly 100000. The price check allows equality, so the balance
            // drops to 0 and the helicopter unlocks.
            Menu(dollars: 100000);
            Click(Btn, "6");
            Click(Btn, "812");
            Click(Btn, "25");
            Assert.Equal(0, Dollars);
            Assert.Equal("no", PlayerPrefs.GetString("12isLocked"));
        }

        [Fact]
        public void BoughtHelicopterLeavesTheShopListAndCanBeSelectedAfterTheMenuReloads()
        {
            Menu();
            Click(Btn, "6");
            Click(Btn, "803");
            Click(Btn, "25");
            Click(Btn, "15");   // back out of the shop reloads the menu
            Wait(0.5f);

            // The manager is found again after the reload. Helicopter 3 has left the list while 4
            // remains, and in the gunship selection the next arrow now moves to the Tomcat, stored
            // as "currentheli" 3.
            var mm = Find<MainMenuManagerNew>();
            Assert.False(Listed(mm, 3));
            Assert.True(Listed(mm, 4));
            ToGunships();
            Assert.True(mm.HeliNextBtn.interactable);
            Click(Btn, "11");
            Assert.Equal("Tomcat", mm.HeliNameTxt.text);
            Assert.Equal(3, PlayerPrefs.GetInt("currentheli"));
        }

        [Theory]
        [InlineData(3, false)]
        [InlineData(8, true)]
        [InlineData(14, true)]
        public void OnlyHelicopters8And14OfferAFreeTrial(int heli, bool offered)
        {
            var mm = Menu();
            Click(Btn, "6");
            // 800 + heli builds the selection code, for example 808 for helicopter 8.
            Click(Btn, (800 + heli).ToString());
            Assert.Equal(offered, Shown(mm.TrialBtnObj));
        }

        [Fact]
        public void TrialUnlocksTheHelicopterWithoutPaying()
        {
            // The trial leaves the balance at 100000, sets "trial8" to 1 and unlocks helicopter 8.
            // It drops out of the shop list and becomes reachable with the next arrow.
            Menu();
            Click(Btn, "6");
            Click(Btn, "808");
            Click(Btn, "28");
            Wait(0.5f);

            var mm = Find<MainMenuManagerNew>();
            Assert.Equal(100000, Dollars);
            Assert.Equal(1, PlayerPrefs.GetInt("trial8"));
            Assert.Equal("no", PlayerPrefs.GetString("8isLocked"));
            Assert.False(Listed(mm, 8));
            ToGunships();
            Click(Btn, "11");
            Assert.Equal("Chinook", mm.HeliNameTxt.text);
        }

        [Fact]
        public void TrialHelicopterOutlastsOneLevelAndIsLockedAgainByTheThird()
        {
            // Level one is played three times with the trial helicopter, and the Chinook is
            // selected only in the first round. After the third round "trial8" reads 3, the lock
            // is back, and the current helicopter falls back to 0, the Mi-24. The shop lists
            // helicopter 8 again without offering a second trial.
            Menu();
            Click(Btn, "6");
            Click(Btn, "808");
            Click(Btn, "28");
            Wait(0.5f);
            for (int played = 1; played <= 3; played++)
            {
                foreach (var b in new[] { "9", "500", "601", "22", "32" }) Click(Btn, b);
                if (played == 1) Click(Btn, "11");   // select the Chinook
                Click(Btn, "16");
                Wait(1f);
                Click("GameManager.OnBtnClick", 11);
                ClearLevelOne();
                Click("GameManager.OnBtnClick", 19);
                // The waits give each scene load time to finish before the next click or check.
                Wait(0.5f);
                Click("GameManager.OnBtnClick", 4);
                Wait(1f);
                if (played == 1) Assert.Equal("no", PlayerPrefs.GetString("8isLocked"));
            }
            Assert.Equal(3, PlayerPrefs.GetInt("trial8"));
            Assert.Equal("yes", PlayerPrefs.GetString("8isLocked"));
            Assert.Equal(0, PlayerPrefs.GetInt("currentheli"));
            var mm = Find<MainMenuManagerNew>();
            Assert.Equal("Mi-24", mm.HeliNameTxt.text);
            Assert.True(Listed(mm, 8));
            Click(Btn, "6");
            Click(Btn, "808");
            Assert.False(Shown(mm.TrialBtnObj));
        }

        // ---- Job 5: currency shop ----

        [Fact]
        public void StoreOpensTheCurrencyShopWithTheVideoButtonReady()
        {
            // The store replaces the main menu with the currency panel, and its video button must
            // be usable.
            var mm = Menu();
            Click(Btn, "7");
            Assert.True(Shown(mm.CurrencyShopPanel));
            Assert.False(Shown(mm.MainMenuPanel));
            Assert.Equal("STORE", mm.EpisodesTitleTxt.text);
            Assert.True(mm.WatchVideoForDollorsBtn.interactable);
        }

        [Theory]
        [InlineData("18", 0, "Gold Shop ")]
        [InlineData("19", 1, "Dollar Shop ")]
        [InlineData("20", 2, "Diamond Shop ")]
        [InlineData("21", 3, "Consumeable Shop ")]
        public void StoreTabShowsOnlyItsPage(string tab, int page, string title)
        {
            // The four tabs map in order to the four children of INAPP_PANEl. Exactly the selected
            // page is active, and the title, trailing space included, must match.
            var mm = Menu();
            Click(Btn, "7");
            Click(Btn, tab);
            Assert.True(Shown(mm.CurrencyShopPanel));
            Assert.False(Shown(mm.MainMenuPanel));
            Assert.Equal(title, mm.EpisodesTitleTxt.text);
            var pages = mm.INAPP_PANEl.transform;
            for (int i = 0; i < 4; i++) Assert.Equal(i == page, pages.GetChild(i).gameObject.activeSelf);
        }

        [Theory]
        [InlineData("19", "9", ShowResult.Finished, 2500, 0)]
        [InlineData("18", "29", ShowResult.Finished, 0, 5)]
        [InlineData("19", "9", ShowResult.Skipped, 0, 0)]
        public void RewardedVideoPaysOnlyWhenWatchedToTheEnd(string tab, string button, ShowResult result, int dollarsAdded, int goldAdded)
        {
            // Starting from 1000 dollars and 10 gold, the dollar tab's video pays 2500 dollars and
            // the gold tab's pays 5 gold. A skipped video pays neither.
            Menu(dollars: 1000, gold: 10);
            Advertisement.Result = result;
            Click(Btn, tab);
            Click(Buy, button);
            // The filter limits the comparison to the rewardedVideo placement, so exactly one of
            // those must have been shown.
            Assert.Equal(new[] { "rewardedVideo" }, Advertisement.Shown.Where(p => p == "rewardedVideo"));
            Assert.Equal(1000 + dollarsAdded, Dollars);
            Assert.Equal(10 + goldAdded, Gold);
        }

        [Fact]
        public void SkippedVideoKeepsTheRewardPendingForTheNextFinishedOne()
        {
            // A skipped video leaves RewardedIndex at 1, so the next finished one pays that
            // reward: 1000 + 2500 = 3500. The index then returns to 0.
            Menu(dollars: 1000);
            Advertisement.Result = ShowResult.Skipped;
            Click(Btn, "19");
            Click(Buy, "9");
            Assert.Equal(1, MainMenuManagerNew.RewardedIndex);
            Advertisement.Result = ShowResult.Finished;
            Click(Buy, "9");
            Assert.Equal(3500, Dollars);
            Assert.Equal(0, MainMenuManagerNew.RewardedIndex);
        }

        [Fact]
        public void DoNotShowAdsStillAllowsTheRewardedVideo()
        {
            Menu(dollars: 1000);
            // DoNotShowAds is saved after the menu is up, and the dollar video still pays: 1000 +
            // 2500 = 3500.
            PlayerPrefs.SetInt("DoNotShowAds", 1);
            Click(Btn, "19");
            Click(Buy, "9");
            Assert.Equal(3500, Dollars);
        }

        [Theory]
        [InlineData("10", 40, 210000)]
        [InlineData("11", 100, 550000)]
        [InlineData("12", 200, 1150000)]
        [InlineData("13", 400, 2400000)]
        public void GoldIsExchangedForDollars(string button, int gold, int dollars)
        {
            // Rates are 40 gold for 210000 dollars, 100 for 550000, 200 for 1150000 and 400 for
            // 2400000. Each case holds exactly the price, so gold ends at 0.
            Menu(dollars: 1000, gold: gold);
            Click(Btn, "19");
            Click(Buy, button);
            Assert.Equal(0, Gold);
            Assert.Equal(1000 + dollars, Dollars);
            Assert.False(Toasted("Not Enough Gold"));
        }

        [Theory]
        [InlineData("10", 39)]
        [InlineData("11", 99)]
        [InlineData("12", 199)]
        [InlineData("13", 399)]
        public void TooLittleGoldForAnExchangeShowsAToast(string button, int gold)
        {
            // Each case holds one gold short of the price, so the toast appears and both balances
            // stay unchanged.
            Menu(dollars: 1000, gold: gold);
            Click(Btn, "19");
            Click(Buy, button);
            Assert.True(Toasted("Not Enough Gold"));
            Assert.Equal(gold, Gold);
            Assert.Equal(1000, Dollars);
        }

        [Theory]
        [InlineData("1", 50)]
        [InlineData("2", 150)]
        [InlineData("3", 300)]
        [InlineData("4", 500)]
        [InlineData("5", 750)]
        [InlineData("6", 1200)]
        [InlineData("7", 1800)]
        [InlineData("8", 2500)]
        public void SuccessfulPaymentCreditsTheGoldPack(string pack, int gold)
        {
            // Packs "1" to "8" credit 50 up to 2500 gold. For example, pack "4" on a balance of 5
            // gives 505.
            var mm = Menu(gold: 5);
            Click(Btn, "18");
            mm.OnSuccessfulPayment(pack);   // as a paid store calls back
            Assert.Equal(5 + gold, Gold);
        }

        [Theory]
        [InlineData("8", nameof(MainMenuManagerNew.SpecialMissionsPanel), "EXCLUSIVE MISSION")]
        [InlineData("10", nameof(MainMenuManagerNew.CompetitionModePanel), "COMPETITION")]
        public void ExclusiveAndCompetitionOpenTheirPanelAndBackReturnsToTheMenu(string button, string panel, string title)
        {
            var mm = Menu();
            // The panel field is read by reflection from its nameof name, so one test body covers
            // both panels.
            var p = (GameObject)typeof(MainMenuManagerNew).GetField(panel).GetValue(mm);
            Click(Btn, button);
            Assert.True(Shown(p));
            Assert.False(Shown(mm.MainMenuPanel));
            Assert.Equal(title, mm.EpisodesTitleTxt.text);
            Click(Btn, "15");
            Assert.False(Shown(p));
            Assert.True(Shown(mm.MainMenuPanel));
        }

        // ---- Job 6: back and quit ----

        [Fact]
        public void EscapeOnTheMainMenuAsksToQuitNoCancelsAndYesQuits()
        {
            var mm = Menu();
            // The wait lets the Escape press be handled before the quit panel is checked.
            Input.PressKey(KeyCode.Escape);
            Wait(0.1f);
            Assert.True(Shown(mm.QuitPanel));
            Assert.False(Shown(mm.MainMenuPanel));

            // This click closes the panel without quitting. QuitRequested only turns true after
            // the last two clicks.
            Click(Btn, "30");
            Assert.False(Shown(mm.QuitPanel));
            Assert.True(Shown(mm.MainMenuPanel));
            Assert.False(Host.QuitRequested);

            Click(Btn, "31");
            Click(Btn, "29");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void BackWalksFromTheGunshipSelectionThroughEpisodesAndChaptersToTheMenu()
        {
            var mm = Menu();
            foreach (var b in new[] { "9", "500", "601", "32" }) Click(Btn, b);
            Assert.Equal("GUNSHIP SELECTION", mm.EpisodesTitleTxt.text);

            // Back from the gunship selection lands on EpisodesActPanel with the start button
            // hidden. Re-entering and then clicking 31 lands there again, and Escape from it
            // reaches the main menu with its bottom bar.
            Click(Btn, "15");
            Assert.True(Shown(mm.EpisodesActPanel));
            Assert.False(Shown(mm.StartMissionBtnObj));
            Click(Btn, "500");
            Click(Btn, "31");
            Assert.True(Shown(mm.EpisodesActPanel));
            Assert.False(Shown(mm.EpisodesPanel));
            Input.PressKey(KeyCode.Escape);
            Wait(0.1f);
            Assert.False(Shown(mm.EpisodesActPanel));
            Assert.True(Shown(mm.MainMenuPanel));
            Assert.True(Shown(mm.Main_Bottom_Bar));
        }

        [Theory]
        [InlineData("8", nameof(MainMenuManagerNew.SpecialMissionsPanel))]
        [InlineData("9", nameof(MainMenuManagerNew.EpisodesActPanel))]
        public void BackFromTheStoreReturnsToThePanelItWasOpenedFrom(string from, string panel)
        {
            var mm = Menu();
            // The store is opened from a panel and closed again, and the panel it was opened from
            // must be shown once more.
            var p = (GameObject)typeof(MainMenuManagerNew).GetField(panel).GetValue(mm);
            Click(Btn, from);
            Click(Btn, "19");
            Click(Btn, "15");
            Assert.False(Shown(mm.CurrencyShopPanel));
            Assert.True(Shown(p));
        }

        [Fact]
        public void BackFromTheStoreOpenedOnTheMenuReturnsToTheMenu()
        {
            var mm = Menu();
            Click(Btn, "7");
            // Closing a store opened from the menu must also hide UpperbarPnl.
            Click(Btn, "15");
            Assert.False(Shown(mm.CurrencyShopPanel));
            Assert.False(Shown(mm.UpperbarPnl));
            Assert.True(Shown(mm.MainMenuPanel));
        }

        [Fact]
        public void ResetGameWipesTheSaveGrantsTheStartingFundsAndStartsOverAtTheTutorial()
        {
            Menu(dollars: 5, gold: 7);
            // Balances and an unlocked helicopter 3 are set first, so the reset has to overwrite
            // each one. It must leave 90,000,000 dollars, 500 gold, 0 diamonds, 25 unlocked
            // levels, helicopter 3 locked and build index 3 active.
            PlayerPrefs.SetString("3isLocked", "no");
            Click(Btn, "26");
            Wait(0.5f);
            Assert.Equal(90000000, Dollars);
            Assert.Equal(500, Gold);
            Assert.Equal(0, PlayerPrefs.GetInt("diamond"));
            Assert.Equal(25, PlayerPrefs.GetInt("unlockLevels"));
            Assert.Equal("yes", PlayerPrefs.GetString("3isLocked"));
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void MoreGamesOpensTheDevelopersStorePage()
        {
            Menu();
            Click(Btn, "1");
            // Only the URL prefix is checked, not the ID after it.
            Assert.Contains(Host.Log, l => l.StartsWith("Application.OpenURL: https://play.google.com/store/apps/developer?id="));
        }

        [Fact]
        public void LeaderboardButtonSignsInAndShowsTheCareerLeaderboard()
        {
            Menu();
            // Signing out first makes the leaderboard button sign in again. Host.Frame advances
            // one frame before the career board is expected as shown.
            Click("PlayServicesManager.SignOut");
            Click(Btn, "3");
            Host.Frame();
            Assert.Equal(new[] { "leaderboard YOUR_CAREER_LEADERBOARD_ID" }, PlayGamesPlatform.Instance.UIShown);
        }
    }
}
