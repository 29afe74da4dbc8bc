// The tutorial (job 18, scene 3): a first-time player is led through its steps, each battle step waiting for its
// targets, and sent back to the menu at the end.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class TutorialTests : GameTest
    {

        // A first-time player reaches the tutorial from the menu, calibrates and taps the panel's close button n times.
        static TutorialManager Tutorial(int closes = 0)
        {
            // The same launch as the first test, which checks that it opens scene 3 with the
            // calibration panel shown and the gameplay panel hidden.
            Start(0, 2f);
            // Button 11 ends calibration, so the first close after it brings up the "Try to move"
            // message. From there, closes count the tutorial's steps, as the theory's data and its
            // comment above rely on.
            Click("GameManager.OnBtnClick", 11);
            for (int i = 0; i < closes; i++) Click("TutorialManager.OnPannelCloseBtnClick");
            return Find<TutorialManager>();
        }

        // Hits each enemy with the tag, as the player's weapons do, until it is destroyed (a frame first, for those a
        // hit has just released).
        static void Destroy(string tag)
        {
            Wait(0.1f);
            // ToArray fixes the set of tagged enemies before any hit lands. The while loop then
            // keeps hitting with "bomb" until isDestroyed, so the test never needs to know how
            // many hits an enemy takes.
            foreach (var e in Object.FindObjectsOfType<EnemyTankAI>().Where(e => e.CompareTag(tag)).ToArray())
                while (!e.isDestroyed) e.BulletHitToEnemy("bomb");
        }

        /// <summary>
        /// A hidden message panel reads as "", so assertions can check "no message on screen" by
        /// comparing with an empty string.
        /// </summary>
        static string Message(TutorialManager tm) => Shown(tm.GeneralMessagePanel) ? tm.GeneralMessageTxt.text : "";

        [Fact]
        public void AFirstTimePlayerIsTrainedStepByStepAndSentBackToTheMenu()
        {
            Start(0, 2f);
            Assert.Equal(3, Scene);
            var tm = Find<TutorialManager>();
            Assert.Equal((true, false), (Shown(tm.CalibrationPanel), Shown(tm.gamePlaypanel)));

            Click("GameManager.OnBtnClick", 11);
            Click("TutorialManager.OnPannelCloseBtnClick");
            Assert.Equal("Try to move and get all stars, Arrow will help you.", Message(tm));
            // The second close starts play: the message panel is gone, the gameplay panel and tilt
            // icon show, and the game state is GamePlay.
            Click("TutorialManager.OnPannelCloseBtnClick");
            Assert.Equal(("", true, true), (Message(tm), Shown(tm.gamePlaypanel), Shown(tm.TiltIconAniObj)));
            Assert.Equal(GameManager.GameState.GamePlay, tm.gameManager.CurrentGameState);
            // After seven seconds the tilt hint gives way to the forward-button arrow.
            Wait(7f);
            Assert.Equal((false, true), (Shown(tm.TiltIconAniObj), Shown(tm.forwardBtnArrow)));

            // Button 1 clears that arrow. Each star is then collected by putting the player on it
            // and waiting 0.1 s, one star at a time.
            Click("TutorialManager.OnHideBtn", 1);
            foreach (var star in tm.RingObj.GetComponentsInChildren<SpriteRenderer>())
            {
                Player.transform.position = star.transform.position;
                Wait(0.1f);
            }
            // With every star collected, the ring has no children left, the second help panel
            // replaces gameplay, and the player stands within one unit of PositionToCheckPosts.
            Assert.Equal((0, true, false), (tm.RingObj.transform.childCount, Shown(tm.ButtonHelpPanel2), Shown(tm.gamePlaypanel)));
            Assert.InRange(Vector3.Distance(tm.PositionToCheckPosts.position, Player.transform.position), 0f, 1f);

            Click("TutorialManager.OnPannelCloseBtnClick");
            Assert.StartsWith("Tapping the attack button", Message(tm));
            // After the attack-button text, seven more closes reach the final message. The
            // tutorial pref is already 1 before the last close.
            for (int i = 0; i < 7; i++) Click("TutorialManager.OnPannelCloseBtnClick");
            Assert.Equal("Your training is complete. Lets get back to game.", Message(tm));
            Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));

            // The last close, plus half a second, loads scene 1 and shows the main menu panel.
            Click("TutorialManager.OnPannelCloseBtnClick");
            Wait(0.5f);
            Assert.Equal((1, true), (Scene, Shown(Find<MainMenuManagerNew>().MainMenuPanel)));
        }

        // Closes to the step: 5 watchtowers, 9 tanks (5 and 6 run on to 8), 12 the warship and its helicopter.
        [Theory]
        [InlineData(5, "watchtower", 1.5f, "Lets go to the battle field")]
        [InlineData(7, "tank", 2f, "Excellent!")]
        [InlineData(10, "warship enemyheli", 1.5f, "Your training is complete")]
        public void ABattleStepMovesOnOnlyOnceItsTargetsAreDestroyed(int closes, string tags, float delay, string next)
        {
            var tm = Tutorial(closes);
            // delay + 1 seconds lets the step start: no message is shown while its gameplay panel
            // is up.
            Wait(delay + 1);
            Assert.Equal(("", true), (Message(tm), Shown(tm.gamePlaypanel)));

            foreach (var tag in tags.Split(' ')) Destroy(tag);
            // The next message appears `delay` seconds after the last target falls. For the tank
            // row (2 s), nothing shows at 1.9 s and "Excellent!" shows by 2.1 s.
            Wait(delay - 0.1f);
            Assert.Equal("", Message(tm));
            Wait(0.2f);
            Assert.StartsWith(next, Message(tm));
            Assert.False(Shown(tm.gamePlaypanel));
        }

        [Fact]
        public void TheMissionPlanStepMovesOnOnceTheTurretsCrateIsPickedUp()
        {
            var tm = Tutorial(9);
            Assert.True(Shown(tm.Objective3));
            // Destroying the turret alone leaves Objective3 up even two seconds later.
            Destroy("turret");
            Wait(2f);
            Assert.True(Shown(tm.Objective3));

            // Standing on the supplies crate for 1.1 s drops RequiredSupples to 0 and swaps
            // Objective3 for Objective4.
            Player.transform.position = GameObject.FindGameObjectWithTag("supplies").transform.position;
            Wait(1.1f);
            Assert.Equal((0, false, true), (tm.gameManager.RequiredSupples, Shown(tm.Objective3), Shown(tm.Objective4)));
        }

        [Fact]
        public void RunningOutOfMissilesOffersMoreWhichRefillEight()
        {
            var tm = Tutorial(7);
            var weapons = Find<HeliWeapons>();
            Assert.Equal(3, weapons.RocketsMedium);
            // Holding button 20 for 2.5 s before releasing with 21 spends all three medium
            // missiles.
            Click("GameManager.OnBtnClick", 20);
            Wait(2.5f);
            Click("GameManager.OnBtnClick", 21);
            Assert.Equal(0, weapons.RocketsMedium);
            Wait(2f);
            Assert.Equal((true, false), (Shown(tm.buyMoreMissilesPanel), Shown(tm.gamePlaypanel)));

            // Buying gives eight missiles, hides the offer and its arrow, and brings back the
            // gameplay panel.
            Click("TutorialManager.buyMoreMissiles");
            Assert.Equal(8, weapons.RocketsMedium);
            Assert.Equal((false, true, false), (Shown(tm.buyMoreMissilesPanel), Shown(tm.gamePlaypanel), Shown(tm.buyMissileArrow)));
        }

        [Theory]
        [InlineData(1, "forwardBtnArrow")]
        [InlineData(2, "NitroBtnArrow")]
        [InlineData(3, "BulletFireArrow")]
        [InlineData(4, "BombFireArrow")]
        [InlineData(5, "missileFireArrow")]
        public void HideTakesAwayItsArrow(int button, string arrowField)
        {
            var tm = Tutorial();
            // The arrow is looked up by its public field name, so each row names the field that
            // its hide button clears.
            var arrow = (GameObject)typeof(TutorialManager).GetField(arrowField).GetValue(tm);
            arrow.SetActive(true);
            Click("TutorialManager.OnHideBtn", button);
            Assert.False(Shown(arrow));
            // Only hide button 1 also shows the helicopter direction arrow.
            Assert.Equal(button == 1, Shown(tm.HeliDirectionArrow));
        }

        [Fact]
        public void HidingTheGunArrowBringsTheBombButtonEightSecondsLater()
        {
            var tm = Tutorial(5);
            Assert.True(Shown(tm.BulletFireArrow));
            Click("TutorialManager.OnHideBtn", 3);
            // The bomb button appears between 7.8 and 8.1 s after the gun arrow is hidden, and the
            // gun button is hidden then. Eight seconds later the gun button returns.
            Wait(7.8f);
            Assert.False(Shown(tm.BombFireButton));
            Wait(0.3f);
            Assert.Equal((true, true, false), (Shown(tm.BombFireButton), Shown(tm.BombFireArrow), Shown(tm.bulletFireButton)));
            Wait(8f);
            Assert.True(Shown(tm.bulletFireButton));
        }
    }
}
