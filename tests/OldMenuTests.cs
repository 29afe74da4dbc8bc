// Job 7: the older menu (MainMenuManager), built as scene 1 when the scenes are registered with the old menu.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class OldMenuTests : GameTest
    {
        /// <summary>
        /// Set by Menu, so each test must call Menu before it reads any panel through this field.
        /// </summary>
        MainMenuManager m;

        /// <summary>
        /// xUnit creates a new instance for each test, so the scenes are registered again before
        /// every test.
        /// </summary>
        public OldMenuTests() => Example.Scenes.Register(true);

        void Menu(int coins = 0, int level = 0)
        {
            // The coins and level prefs are written before the scene starts, so the menu reads
            // them when it starts up.
            PlayerPrefs.SetInt("coins", coins);
            PlayerPrefs.SetInt("level", level);
            Start(0, 1.5f);
            m = Find<MainMenuManager>();
        }
        static void Press(int button) => Click("MainMenuManager.OnButtonClick", button);
        // A tap that a hidden or locked button refuses: the reason, or null when it was pressed.
        static string Tap(int button) { string refused = Example.Commands.Click("MainMenuManager.OnButtonClick", button.ToString()); Wait(0.04f); return refused; }
        static void Escape() { Input.PressKey(KeyCode.Escape); Wait(0.07f); }

        [Fact]
        public void ChoosingAHelicopterAndAnUnlockedLevelStartsThatLevel()
        {
            Menu(coins: 700, level: 1);
            Press(1);
            Assert.True(Shown(m.vehicleGunSelpanel));
            Assert.False(Shown(m.MainMenuPanel));
            Assert.Equal("700", m.TotalCoinsTxt.text);
            Press(13);
            Assert.True(Shown(m.LevelSelectionPanel));
            // The default stats with no upgrades bought are stealth 10, bullet power 20 and
            // missile power 50.
            Assert.Equal((10, 20, 50), (MainMenuManager.stealthOfPlayer, MainMenuManager.BulletPowerOfPlayer, MainMenuManager.MissilePowerOfPlayer));
            Press(9);
            Assert.True(Shown(m.LevelBtnsObj[1]));
            Assert.False(Shown(m.LevelBtnsObj[0]));
            Press(12);
            Assert.True(Shown(m.LoadingPanel));
            // The saved level index starts at 0 while SelectedLevel starts at 1, so the second
            // level is saved as 1 and selected as 2.
            Assert.Equal(1, PlayerPrefs.GetInt("cLevel"));
            Assert.Equal(2, MainMenuManager.SelectedLevel);
            Wait(0.5f);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(2, Find<GameManager>().CurrentLvl);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void SoundButtonFlipsTheSavedSettingAndItsLabel(int saved)
        {
            PlayerPrefs.SetInt("sound", saved);
            Menu();
            Assert.Equal(saved == 0, Shown(m.SoundOn));
            Assert.Equal(saved == 1, Shown(m.SoundOff));
            Press(2);
            Assert.Equal(1 - saved, PlayerPrefs.GetInt("sound"));
            Assert.Equal(saved == 1, Shown(m.SoundOn));
            Assert.Equal(saved == 0, Shown(m.SoundOff));
        }

        [Theory]
        [InlineData(6000, true)]
        [InlineData(4999, false)]
        public void BuyingALockedHelicopterTakesItsPriceOnlyWhenTheCoinsReach(int coins, bool bought)
        {
            Menu(coins);
            Press(1);
            Press(9);
            Assert.True(Shown(m.HeliLockImg));
            Assert.False(Shown(m.HeliPlayBtnObj));
            Assert.Equal("5000", m.CurrentHeliPrice.text);
            // Buying succeeds with 6000 coins, which reach the 5000 price and leave 1000, while
            // 4999 coins leave the buy button locked.
            Assert.Equal(bought ? null : "HeliBuyBtn is locked", Tap(14));
            Assert.Equal(bought ? coins - 5000 : coins, PlayerPrefs.GetInt("coins"));
            Assert.Equal(bought ? 1 : 0, PlayerPrefs.GetInt("heli1"));
            Assert.Equal(bought, Shown(m.HeliPlayBtnObj));
            Assert.Equal(!bought, Shown(m.HeliLockImg));
        }

        [Fact]
        public void HelicopterBrowsingStopsAtBothEnds()
        {
            Menu();
            Press(1);
            Assert.Equal("LeftBtn is locked", Tap(10));
            Assert.Equal(0, MainMenuManager.SelectedHeli);
            // Nine presses to the right go from helicopter 0 to helicopter 9, the last one, so the
            // next press to the right is refused.
            for (int i = 0; i < 9; i++) Press(9);
            Assert.Equal("RightBtn is locked", Tap(9));
            Assert.Equal(9, MainMenuManager.SelectedHeli);
            Assert.True(m.LeftBtn.interactable);
            Assert.True(Shown(m.Helis[9]) && Shown(m.HeliSpecs[9]) && !Shown(m.Helis[8]));
            for (int i = 0; i < 9; i++) Press(10);
            Assert.True(m.RightBtn.interactable);
            // Helicopter 0 is playable without being bought, so coming back to it shows the play
            // button and hides the buy button.
            Assert.True(Shown(m.HeliPlayBtnObj));
            Assert.False(Shown(m.HeliBuyBtnObj));
        }

        [Fact]
        public void ALockedLevelDoesNotStartButTheUnlockedOneDoes()
        {
            Menu(level: 0);
            Press(1);
            Press(13);
            // With only the first level unlocked, the left button on the first level page is
            // disabled, and the second level's button stays unusable.
            Assert.False(m.levelLeftBtn.interactable);
            Press(9);
            Assert.False(m.LevelButtons[1].interactable);
            Press(12);
            Assert.False(Shown(m.LoadingPanel));
            Press(10);
            Assert.True(Shown(m.LevelBtnsObj[0]) && m.LevelButtons[0].interactable);
            // The level button argument starts at 1, so button 1 saves level index 0.
            Click("MainMenuManager.OnLevelSelectionBtnClick", 1);
            Assert.Equal(0, PlayerPrefs.GetInt("cLevel"));
            Wait(0.5f);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        }

        [Theory]
        [InlineData(26, "stealth")]
        [InlineData(27, "bulletpower")]
        [InlineData(28, "missilepower")]
        public void StoreUpgradesSpendCoinsStepByStepUpToTheLast(int button, string key)
        {
            Menu(coins: 10000);
            Press(1);
            Press(25);
            Assert.True(Shown(m.StorePannel));
            Assert.False(Shown(m.vehicleGunSelpanel));
            // Buttons 26 to 28 map to indexes 0 to 2 in these arrays.
            var upgrade = new[] { m.StealthUpdateBtn, m.BulletPowerUpdateBtn, m.MissilePowerUpdateBtn }[button - 26].gameObject;
            var price = new[] { m.StealthPricetxt, m.BulletPwrPricePxt, m.MissilePwrPriceTxt }[button - 26];
            Assert.Equal("1500", price.text);
            Press(button);
            // The first upgrade costs 1500, leaving 8500 of the 10000 coins, and the price goes up
            // to 3000.
            Assert.Equal((8500, 1, "3000"), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("0" + key), price.text));
            Press(button);
            Press(button);
            // The price rises by 1500 for each level, so the second and third upgrades cost 3000
            // and 4500, which brings 8500 down to 1000; after the third level the upgrade button
            // is hidden.
            Assert.Equal((1000, 3), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("0" + key)));
            Assert.Equal("1000", m.coinsInStoreTxt.text);
            Assert.False(Shown(upgrade));
        }

        [Fact]
        public void AnUpgradeWithTooFewCoinsShowsTheNotEnoughCoinsPanel()
        {
            Menu(coins: 1499);
            Press(1);
            Press(25);
            Press(26);
            Assert.True(Shown(m.notEnoughCashPnl));
            Assert.Equal((1499, 0), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("0stealth")));
            Press(29);
            Assert.False(Shown(m.notEnoughCashPnl));
            Assert.True(Shown(m.StorePannel));
        }

        [Theory]
        [InlineData(200, true)]
        [InlineData(199, false)]
        public void BuyingMissilesTurns200CoinsIntoTenMissiles(int coins, bool bought)
        {
            Menu(coins);
            Press(1);
            Press(25);
            Press(31);
            // 200 coins are exactly enough for the purchase, leaving 0 coins and raising the
            // missile count from 40 to 50; 199 coins leave both unchanged and show the
            // not-enough-coins panel.
            Assert.Equal(bought ? 0 : coins, PlayerPrefs.GetInt("coins"));
            Assert.Equal(bought ? "50" : "40", m.TotalMissilesTxt.text);
            Assert.Equal(!bought, Shown(m.notEnoughCashPnl));
        }

        [Fact]
        public void ThePrivacyPanelGreetsTheFirstStartAndWalksItsPages()
        {
            Menu();
            Assert.True(Shown(m.PrivacyPanelMain) && Shown(m.PrivacyImg1) && !Shown(m.PrivacyImg2));
            Press(19);
            Assert.Contains(Host.Log, l => l.StartsWith("Application.OpenURL: http://privacy.example/"));
            Press(20);
            Assert.True(Shown(m.PrivacyImg2) && !Shown(m.PrivacyImg1));
            // The opt-out flag is set before button 22 is pressed, so that press finds it set and
            // turns analytics off.
            UnityEngine.Analytics.DataPrivacy.OptOut = true;
            Press(22);
            Assert.False(Shown(m.PrivacyPanelMain));
            Assert.False(UnityEngine.Analytics.Analytics.enabled);
            Press(24);
            Assert.True(Shown(m.PrivacyPanelMain) && Shown(m.PrivacyImg1) && !Shown(m.PrivacyImg2));
            Press(23);
            Assert.False(Shown(m.PrivacyPanelMain));
            // Starting the menu again without the panel showing proves the privacy choice was
            // saved across starts.
            Start(0, 1.5f);
            Assert.False(Shown(Find<MainMenuManager>().PrivacyPanelMain));
        }

        [Fact]
        public void TheQuitPanelCancelsOrQuits()
        {
            Menu();
            Press(6);
            Assert.True(Shown(m.Quitpanel) && !Shown(m.MainMenuPanel));
            Press(8);
            Assert.True(Shown(m.MainMenuPanel) && !Shown(m.Quitpanel));
            // Cancelling the quit panel must not request a quit; only button 7 does.
            Assert.False(Host.QuitRequested);
            Press(6);
            Press(7);
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void BackWalksFromTheStoreAndTheLevelsToTheQuitPanel()
        {
            Menu();
            Press(1);
            Press(25);
            Press(11);
            Assert.True(Shown(m.vehicleGunSelpanel) && !Shown(m.StorePannel));
            Press(13);
            // Each Escape press steps back one screen, and from the main menu Escape opens the
            // quit panel and then closes it again.
            Escape();
            Assert.True(Shown(m.vehicleGunSelpanel) && !Shown(m.LevelSelectionPanel));
            Escape();
            Assert.True(Shown(m.MainMenuPanel) && !Shown(m.vehicleGunSelpanel));
            Escape();
            Assert.True(Shown(m.Quitpanel) && !Shown(m.MainMenuPanel));
            Escape();
            Assert.True(Shown(m.MainMenuPanel) && !Shown(m.Quitpanel));
        }
    }
}
