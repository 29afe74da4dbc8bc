// Scene 1 "MainMenu" with the older menu (start option --old-menu): MainMenuManager and its panels, sound toggle,
// 10 helicopters bought with coins and their upgrade store, 20 level buttons browsed one at a time, the privacy panel.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Mk = Example.Build;
using P = Example.MainMenuScene;

namespace Example
{
    public static class OldMenuScene
    {
        const int HeliCount = 10, Levels = 20, Upgrades = 4;

        public static void Build()
        {
            var om = Mk.Go<MainMenuManager>("MainMenuManager");
            var btn = (om, "OnButtonClick");
            Example.Build.Sound();
            var canvas = Mk.Ui("Canvas", null);
            // Commands.Show lists only panels under objects tagged Canvas, so without this tag
            // none of the menu panels below would appear in its output.
            canvas.tag = "Canvas";
            var c = canvas.transform;

            var main = P.Part(om, c, "MainMenuPanel").transform;
            var sound = P.Part(om, main, "Sound:2", btn).transform;
            P.Part(om, sound, "SoundOn").AddComponent<Text>().text = "SOUND ON";
            P.Part(om, sound, "SoundOff").AddComponent<Text>().text = "SOUND OFF";
            P.Parts(om, main, "Play:1 MoreGames:4 Rate:5 Quit:6 Privacy:24 RemoveAdsBtn:3 BuyAllHeliBtn:17 UnlockAllLevelsBtn:18", btn);

            var heliPanel = P.Part(om, c, "vehicleGunSelpanel").transform;
            P.Parts(om, heliPanel, "TotalCoinsTxt CurrentHeliPrice LeftBtn:10 RightBtn:9 HeliPlayBtnObj:13 UpgradeBtnObj:25 WatchAdBtn:16 Back:11", btn);
            P.Part(om, heliPanel, "HeliLockImg").AddComponent<Text>().text = "LOCKED";
            P.Part(om, P.Part(om, heliPanel, "HeliBuyBtnObj").transform, "HeliBuyBtn:14", btn);
            // Commands.Show marks a text "locked" when that text's parent button is not
            // interactable, so these labels carry each button's locked state into the listing.
            foreach (var (b, label) in new[] { (om.HeliPlayBtnObj, "SELECT"), (om.UpgradeBtnObj, "UPGRADE"), (om.HeliBuyBtn.gameObject, "BUY") })
                Mk.Text("Label", b.transform, label);
            var specs = Mk.Ui("HeliSpecs", heliPanel).transform;
            var models = Mk.Go("HeliParent").transform;
            om.Helis = new GameObject[HeliCount];
            om.HeliSpecs = new GameObject[HeliCount];
            for (int i = 0; i < HeliCount; i++)
            {
                // The stats are appended after each entry before splitting, so a bare name such as
                // "Apache" gives armour 1800, speed 267 and turn 43. An entry that already holds
                // its own three numbers keeps them, because only indices 0 to 3 are read.
                var h = (P.Helis[i] + ":1800:267:43").Split(':');
                om.Helis[i] = Mk.Go(h[0], models);
                om.HeliSpecs[i] = Mk.Text("Spec" + i, specs, h[0] + " | armour " + h[1] + " | speed " + h[2] + " | turn " + h[3]).gameObject;
            }
            // Prices rise by 5000 per helicopter: 0, 5000, up to 45000 for the tenth, so the first
            // helicopter costs nothing.
            om.Heliprice = Enumerable.Range(0, HeliCount).Select(i => i * 5000).ToArray();

            var levels = P.Part(om, c, "LevelSelectionPanel").transform;
            P.Parts(om, levels, "levelLeftBtn:10 LevelRightBtn:9 PlayLevel:12 lvlnbr Back:11", btn);
            // Level numbers run from 1 to 20 while the arrays are zero-based, so LevelButtons[l -
            // 1] is the button for level l.
            om.LevelButtons = Enumerable.Range(1, Levels).Select(l =>
            {
                var b = P.Part(om, levels, "Level" + l + ":" + l, (om, "OnLevelSelectionBtnClick"));
                Mk.Text("Label", b.transform, "LEVEL " + l);
                return b.GetComponent<Button>();
            }).ToArray();
            om.LevelBtnsObj = om.LevelButtons.Select(b => b.gameObject).ToArray();

            // Upgrade store: per helicopter, 4 steps of stealth, bullet power and missile power; step 0 is what it has.
            var store = P.Part(om, c, "StorePannel").transform;
            P.Parts(om, store, "coinsInStoreTxt TotalMissilesTxt StealthUpdateSlider StealthUpdateBtn:26 StealthPricetxt BulletUpdateSlider "
                + "BulletPowerUpdateBtn:27 BulletPwrPricePxt MissileUpdateSlider MissilePowerUpdateBtn:28 MissilePwrPriceTxt BuyMissiles:31 Back:11", btn);
            // With Upgrades at 4, each slider runs from 0 to 3, the same range as the step index
            // into the Prices arrays below.
            foreach (var s in new[] { om.StealthUpdateSlider, om.BulletUpdateSlider, om.MissileUpdateSlider }) s.maxValue = Upgrades - 1;
            // Value grows linearly per step and price is k times (1500 + 500 × heli). For
            // helicopter 2, stealth values are 10, 20, 30 and 40, with prices 0, 2500, 5000 and
            // 7500. Step 0 is always free.
            Func<int, int, int, Prices[]> steps = (heli, start, gain) =>
                Enumerable.Range(0, Upgrades).Select(k => new Prices { values = start + gain * k, price = k * (1500 + 500 * heli) }).ToArray();
            om.plyrs = Enumerable.Range(0, HeliCount).Select(i => new PlayerStore
                { stlth = steps(i, 10, 10), bultpwr = steps(i, 20, 10), mislpwr = steps(i, 50, 25) }).ToArray();

            // This panel starts inactive, so Commands.Show leaves it out until the menu switches
            // it on.
            var cash = P.Part(om, c, "notEnoughCashPnl", active: false).transform;
            Mk.Text("Message", cash, "Not enough coins");
            P.Parts(om, cash, "Ok:29", btn);
            var quit = P.Part(om, c, "Quitpanel").transform;
            Mk.Text("Message", quit, "Do you really want to quit?");
            P.Parts(om, quit, "Yes:7 No:8", btn);
            Mk.Text("Message", P.Part(om, c, "LoadingPanel").transform, "Loading...");

            var privacy = P.Part(om, c, "PrivacyPanelMain").transform;
            var page1 = P.Part(om, privacy, "PrivacyImg1").transform;
            Mk.Text("Message", page1, "We use analytics and ads to keep this game free.");
            P.Parts(om, page1, "ReadPolicy:19 Next:20", btn);
            var page2 = P.Part(om, privacy, "PrivacyImg2").transform;
            Mk.Text("Message", page2, "Do you agree to personalised data collection?");
            P.Parts(om, page2, "Accept:21 Decline:22", btn);
            // Close sits on the privacy panel itself rather than on either page, so it stays
            // reachable whichever page is showing.
            P.Parts(om, privacy, "Close:23", btn);
        }
    }
}
