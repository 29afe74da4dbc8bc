// Scene 1 "MainMenu": MainMenuManagerNew (with ShowToast) and its panels under the canvas, CSVReading, SoundManager,
// PlayServicesManager, LeaderBoard, the 20 missions on 4 episodes of 5 levels (2 act pages), the 21 helicopter models
// and the gunship shop list, laid out the way the menu script walks them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Mk = Example.Build;

namespace Example
{
    /// <summary>
    /// Builds the main menu scene: each UI object is named after the public field it fills, and
    /// buttons send their number to the menu script as its argument.
    /// </summary>
    public static class MainMenuScene
    {
        // The helicopters CSVReading lists (name[:hp:top speed:turn rate], 1800:267:43 when left out).
        internal static readonly string[] Helis = ("Mi-24:1000:250:45,Scorpian:1200:230:40,Sikorsky:1500:260:35,Tomcat,"
            + "Apache WAH:2000:200:35,Cross-air:1200:230:40,Concorde,Reaper,Chinook,Nighthawk,Osprey,Lockheed SR-71,F-22 Raptor,"
            + "Glider,F-35A,B-2 Spirit,Northrop,Thunderbolt,Fighting Falcon,Flicker,Ralvario11").Split(',');
        // Mission name | objectives, level 1 to 20.
        static readonly string[] Missions = {
            "Border Watch|Destroy every enemy watchtower along the border.",
            "Coastal Assault|Destroy the watchtowers, tanks and warships on the coast.",
            "Harbour Strike|Sink the warships in the harbour.",
            "Checkpoints|Hold each checkpoint for 5 seconds.",
            "Supply Lines|Destroy the enemy trucks.",
            "Air Drop|Collect all the supplies.",
            "Tank Factory|Destroy 15 tanks rolling out of the factory.",
            "Fortress|Destroy the watchtowers, turrets, tanks and enemy helicopters.",
            "Sea and Sky|Shoot down the enemy helicopters and sink the warships.",
            "Storm Front|Shoot down the enemy helicopters and sink the cargo ships.",
            "Escort|Protect the allied convoy on its way to the base.",
            "Convoy Cover|Protect the convoy and destroy the enemy tanks.",
            "Blackout|Destroy the enemy antennas.",
            "Recon|Fly through the checkpoints.",
            "Rescue Run|Escort the allies to safety.",
            "Highway|Destroy the trucks on the highway.",
            "Last Stand|Bring at least 4 allies to the target.",
            "Armada|Sink 12 warships.",
            "Oil Rigs|Destroy the enemy oil rigs.",
            "Final Strike|Destroy the enemy command base." };
        /// <summary>
        /// 4 episodes of 5 levels make the 20 levels that Missions describes; at 2 episodes per act
        /// there are 2 act pages.
        /// </summary>
        const int Episodes = 4, LevelsPerEpisode = 5, EpisodesPerAct = 2;

        public static void Build()
        {
            var mmGo = Mk.Go("MainMenuManager");
            var mm = mmGo.AddComponent<MainMenuManagerNew>();
            mmGo.AddComponent<ShowToast>();
            // The click targets the Parts calls share: with btn a spec such as "GoldShop:18" sends
            // mm.OnBtnClick("18"), and with shop it sends mm.OnInApppurchaseBtnClick with the
            // spec's argument.
            var (btn, shop) = ((mm, "OnBtnClick"), (mm, "OnInApppurchaseBtnClick"));
            Mk.Go<CSVReading>("CSVReading");
            Mk.Sound();
            var psm = Mk.Go<PlayServicesManager>("PlayServicesManager");
            // No method is given here, so a spec such as "SignInButton:SignIn" calls psm.SignIn
            // with no argument (see Part).
            var ps = (psm, (string)null);
            Mk.Go<LeaderBoard>("LeaderBoard");

            var canvas = Mk.Ui("Canvas", null);
            canvas.tag = "Canvas";
            var c = canvas.transform;

            // Part stores each panel in mm's field of the same name, so later rows can reach it
            // through that field.
            var main = Part(mm, c, "MainMenuPanel").transform;
            var top = Part(mm, main, "Main_UPer_Bar").transform;
            // Names with no colon only make a field's object; a name with a colon also becomes a
            // wired button.
            Parts(mm, top, "TotalDiamondsMainMenuTxt TotalDollorsMainMenuTxt TotalGoldMainMenuTxt GoldShop:18 DollarShop:19", btn);
            Parts(psm, top, "SignInButton:SignIn SignOutButton:SignOut", ps);
            Parts(psm, Part(psm, top, "UserInfo").transform, "UserImg UserName StatsResult", ps);
            Part(mm, main, "MainMiddlePanel");
            Parts(mm, Part(mm, main, "Main_Bottom_Bar").transform,
                "Campaign:9 GunshipShop:6 Store:7 Exclusive:8 Competition:10 Leaderboard:3 MoreGames:1 ResetGame:26", btn);
            // This depends on the row above, since that row is what sets mm.Main_Bottom_Bar.
            Parts(psm, mm.Main_Bottom_Bar.transform, "Achievements:ShowAchievementsUI", ps);
            var centre = Part(mm, main, "CentreBarMainMenuPnl").transform;
            Parts(mm, centre, "HeliNameTxt HeliLVTxt HeliHPTxt HleiTopSpeedTxt HeliTurnRateTxt HeliPrevBtn:12 HeliNextBtn:11 "
                + "TrialBtnObj:28 StartMissionBtnObj:16", btn);
            Parts(mm, Part(mm, centre, "HeliPrice").transform, "HeliPriceTxt BuyHeliBtn:25", btn);

            Parts(mm, Part(mm, c, "UpperbarPnl").transform, "EpisodesTitleTxt TotalDollorsUpperbarTxt TotalGoldInUpperBarTxt AddGold:18 AddDollars:19 Back:15", btn);

            // Act pages of episode buttons (child 1 the lock, child 2 the done mark), episode pages of level buttons (child 1 the lock).
            var acts = Part(mm, c, "EpisodesActPanel").transform;
            Parts(mm, acts, "EpisodeActTitleTxt EpisodeActPrevPageBtn:14 EpisodeActNextPageBtn:13", btn);
            var episodes = Part(mm, c, "EpisodesPanel").transform;
            // Episodes / EpisodesPerAct = 4 / 2 = 2 act pages.
            mm.EpisodesActPages = new GameObject[Episodes / EpisodesPerAct];
            mm.EpisodesActAllBtns = new GameObject[Episodes];
            mm.EpisodesPages = new GameObject[Episodes];
            for (int e = 0; e < Episodes; e++)
            {
                // A new act page starts at e = 0 and e = 2, so episodes 0 and 1 go on page 0 and
                // episodes 2 and 3 go on page 1; the page must exist before the next line puts a
                // button on it.
                if (e % EpisodesPerAct == 0) mm.EpisodesActPages[e / EpisodesPerAct] = Mk.Ui("ActPage" + (e / EpisodesPerAct + 1), acts);
                // Episode buttons send OnBtnClick with "500" to "503". Their three texts are added
                // in order, so Label is child 0, Lock child 1 and Done child 2.
                var eb = mm.EpisodesActAllBtns[e] = Part(mm, mm.EpisodesActPages[e / EpisodesPerAct].transform, "Episode" + (e + 1) + ":" + (500 + e), btn);
                Mk.Text("Label", eb.transform, "EPISODE " + (e + 1));
                Mk.Text("Lock", eb.transform, "LOCKED");
                Mk.Text("Done", eb.transform, "DONE").gameObject.SetActive(false);
                var page = mm.EpisodesPages[e] = Mk.Ui("EpisodePage" + (e + 1), episodes);
                // Episode e holds levels e*5+1 to (e+1)*5; for e = 2 that is levels 11 to 15,
                // whose buttons send "611" to "615".
                for (int l = e * LevelsPerEpisode + 1; l <= (e + 1) * LevelsPerEpisode; l++)
                {
                    var lb = Part(mm, page.transform, "Level" + l + ":" + (600 + l), btn);
                    Mk.Text("Label", lb.transform, "LEVEL " + l);
                    // Added after Label, so the lock is child 1.
                    Mk.Ui("Lock", lb.transform);
                }
            }
            // These come after the four episode pages, so the pages stay children 0 to 3 of
            // EpisodesPanel.
            Parts(mm, episodes, "MissionDescriptionTxt MissionObjectivesTxt missionRewardsTxt difficultyEasyBtn:22 difficultyNormalBtn:23 "
                + "difficultyhardBtn:24 SelectGunship:32", btn);
            foreach (var (b, label) in new[] { (mm.difficultyEasyBtn.gameObject, "EASY"), (mm.difficultyNormalBtn.gameObject, "NORMAL"),
                (mm.difficultyhardBtn.gameObject, "HARD"), (mm.TrialBtnObj, "FREE TRIAL"), (mm.StartMissionBtnObj, "START MISSION"), (mm.BuyHeliBtn.gameObject, "BUY") })
                Mk.Text("Label", b.transform, label);
            // Level i+1 gets difficulty 1 for levels 1 to 3, 2 for levels 4 to 8 and 3 after that.
            // Rewards grow by 500 a level; for i = 4 they are 3000, 4500 and 6000.
            mm.missionDetails = Missions.Select((m, i) => new MissionDetails
            {
                Mission = m.Split('|')[0], Objectives = m.Split('|')[1], DifficultyLevel = i < 3 ? 1 : i < 8 ? 2 : 3,
                Rewards1 = 1000 + 500 * i, Rewards2 = (1000 + 500 * i) * 3 / 2, Rewards3 = (1000 + 500 * i) * 2
            }).ToArray();

            // The gunship shop list: Shop_Bar/Scroll/Viewport/Content/List, one button per helicopter past the first.
            var shopBar = Part(mm, c, "Shop_Bar").transform;
            // Content sits three levels below Shop_Bar, under Scroll and then Viewport.
            var content = Mk.Ui("Content", Mk.Ui("Viewport", Mk.Ui("Scroll", shopBar).transform).transform);
            content.AddComponent<Image>().rectTransform.sizeDelta = new Vector2(220, 160);
            mm.ContentImgSize = content;
            mm.LockedHeliBtnsParent = Mk.Ui("List", content.transform);
            // Starts at 1, so Heli1 to Heli20 exist and send "801" to "820"; each label is the
            // name before the first colon.
            for (int i = 1; i < Helis.Length; i++)
                Mk.Text("Label", Part(mm, mm.LockedHeliBtnsParent.transform, "Heli" + i + ":" + (800 + i), btn).transform, Helis[i].Split(':')[0]);

            // Currency shop: child 0 the four tabs, child 1 the four in-app pages.
            var store = Part(mm, c, "CurrencyShopPanel").transform;
            Parts(mm, Mk.Ui("Tabs", store).transform, "GoldTab:18 DollarTab:19 DiamondTab:20 ConsumableTab:21", btn);
            var inapp = Part(mm, store, "INAPP_PANEl").transform;
            var gold = Mk.Ui("GoldPage", inapp).transform;
            Mk.Text("Packs", gold, "50 | 150 | 300 | 500 | 750 | 1,200 | 1,800 | 2,500 gold");
            // On this page the one button sends OnInApppurchaseBtnClick("29").
            Parts(mm, gold, "WatchVideoForGold:29", shop);
            var dollar = Mk.Ui("DollarPage", inapp).transform;
            Mk.Text("Rates", dollar, "40 gold: 210,000 $ | 100 gold: 550,000 $ | 200 gold: 1,150,000 $ | 400 gold: 2,400,000 $");
            Parts(mm, dollar, "WatchVideoForDollorsBtn:9 Gold40:10 Gold100:11 Gold200:12 Gold400:13", shop);
            // Only the gold page starts visible; the other three in-app pages start hidden.
            dollar.gameObject.SetActive(false);
            Mk.Ui("DiamondPage", inapp, false);
            Mk.Ui("ConsumablePage", inapp, false);

            Mk.Text("Message", Part(mm, c, "SpecialMissionsPanel").transform, "Exclusive missions arrive with the next update");
            Mk.Text("Message", Part(mm, c, "CompetitionModePanel").transform, "Competition mode opens soon");
            var quit = Part(mm, c, "QuitPanel", active: false).transform;
            Mk.Text("Message", quit, "Do you really want to quit?");
            Parts(mm, quit, "Yes:29 No:30", btn);
            var tutorial = Part(mm, c, "TutorialMessageBox").transform;
            Mk.Text("Message", tutorial, "Learn to fly in the training mission?");
            // Both buttons call GoToTutorialScene, with "0" for Train and "1" for Later.
            foreach (var (b, label) in new[] { ("Train:0", "TRAIN"), ("Later:1", "LATER") })
                Mk.Text("Label", Part(mm, tutorial, b, (mm, "GoToTutorialScene")).transform, label);
            var cash = Part(mm, c, "NotEnoughCashPanel").transform;
            Mk.Text("Message", cash, "Not enough dollars");
            Parts(mm, cash, "Ok:27", btn);
            Mk.Text("Message", Part(mm, c, "LoadingPanel").transform, "Loading...");
            // Part still makes the object when mm has no field of this name; the field is then
            // left alone.
            Part(mm, c, "InfoTextForDeveloper", active: false);

            // The helicopter models the menu turns on one at a time, and their stats.
            var models = Mk.Go("HeliCopterParent").transform;
            mm.HeliCopterParent = models.gameObject;
            // One object per Helis entry, in the same order, so an index picks the same helicopter
            // in AllHelis and heliProperties.
            mm.AllHelis = Helis.Select(h => Mk.Go(h.Split(':')[0], models)).ToArray();
            // The default stats are appended and only the first four parts are read. "Tomcat"
            // becomes Tomcat, 1800, 267, 43, while "Mi-24:1000:250:45" keeps its own values and
            // ignores the appended ones.
            mm.heliProperties = Helis.Select(h => (h + ":1800:267:43").Split(':')).Select(h => new HeliProperties
                { HeliLVNumber = 1, HeliName = h[0], HeliHorsePower = int.Parse(h[1]), HeliTopSpeed = int.Parse(h[2]), HeliTurnRate = int.Parse(h[3]) }).ToArray();
            mm.EnvironmentParent = Mk.Go("EnvironmentParent");

            // Both sprites are built in code (MakeSprite) and differ only by name.
            mm.ButtonClick = new[] { MakeSprite("ButtonSelected"), MakeSprite("ButtonNormal") };
            mm.ButtonHighlightColor = new[] { Color.white, new Color(0.5f, 0.5f, 0.5f), Color.white, Color.yellow };
        }

        internal static Sprite MakeSprite(string name)
        {
            // The rect covers the whole 64x64 texture and the pivot is its centre.
            var s = UnityEngine.Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }

        // One UI object under parent for "Name[:arg]": it fills owner's field Name (the object itself, or a new component of the
        // field's type); with an arg it is a button that sends click's method with arg (or, where click names no method, the
        // method arg names).
        internal static GameObject Part(MonoBehaviour owner, Transform parent, string spec, (MonoBehaviour target, string method) click = default, bool active = true)
        {
            // s[0] is both the object's name and the owner's field name; s[1], when present, is
            // the click argument or the method name.
            var s = spec.Split(':');
            var go = Mk.Ui(s[0], parent, active);
            var f = owner.GetType().GetField(s[0]);
            object value = go;
            if (f != null && f.FieldType != typeof(GameObject))
            {
                // Wire adds an Image only when it has to make the Button itself, so a Button made
                // here is given its Image first.
                if (f.FieldType == typeof(Button)) go.AddComponent<Image>();
                // For a component field, the field holds the new component instead of the object.
                value = go.AddComponent(f.FieldType);
            }
            // With no method in click, s[1] becomes the method and no argument is sent; otherwise
            // s[1] is the argument passed to click.method.
            if (s.Length > 1) Mk.Wire(go, click.target, click.method ?? s[1], click.method == null ? null : s[1]);
            f?.SetValue(owner, value);
            return go;
        }
        internal static void Parts(MonoBehaviour owner, Transform parent, string specs, (MonoBehaviour, string) click)
        {
            // Specs are separated by single spaces, and every spec in the string uses the same
            // click target.
            foreach (var s in specs.Split(' ')) Part(owner, parent, s, click);
        }
    }
}
