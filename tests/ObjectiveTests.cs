// Job 16: objectives (checkpoints, supplies, rings, stars, escorts) and outcomes (complete, trial lock, game over).
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ObjectiveTests : GameTest
    {
        /// <summary>
        /// Every button press in these tests goes through this one handler name, and the number
        /// passed to Click chooses which button it stands for.
        /// </summary>
        const string Btn = "GameManager.OnBtnClick";
        /// <summary>
        /// Moves the player straight onto the target's position and then waits 0.2 seconds so that
        /// trigger and update code can react before the next assertion runs.
        /// </summary>
        static void FlyTo(Component target) { Player.transform.position = target.transform.position; Wait(0.2f); }

        [Fact]
        public void HoldingEachCheckpointFiveSecondsClearsItAndThenTheLevel()
        {
            var gm = PlayLevel(14);
            // The Slider sits on the first child of the timer bar object, so a change to the order
            // of that object's children breaks this lookup.
            var timer = gm.targetWaitTimerbar.transform.GetChild(0).GetComponent<Slider>();
            Assert.Equal(3, gm.TargetsCounter);
            foreach (var point in All<TargetCountScript>())
            {
                FlyTo(point);
                Wait(1);
                Assert.True(Shown(timer.gameObject));
                // A checkpoint takes five seconds to clear: the 0.2 seconds of FlyTo plus the 1
                // second here come to 1.2 of 5, a fill of 0.24, which falls inside this range.
                Assert.InRange(timer.value, 0.2f, 0.3f);
                Wait(4);
                // Unity's overloaded equality reports a destroyed object as null, so this passes
                // once the checkpoint has been removed after its full five seconds.
                Assert.True(point == null);
            }
            Assert.Equal(0, gm.TargetsCounter);
            Assert.False(Shown(timer.gameObject));
            Assert.True(Shown(gm.GameCompleteButton));
        }

        [Fact]
        public void LeavingACheckpointEarlyResetsItsTimer()
        {
            var gm = PlayLevel(14);
            var timer = gm.targetWaitTimerbar.transform.GetChild(0).GetComponent<Slider>();
            var point = All<TargetCountScript>()[0];
            FlyTo(point);
            Wait(3);
            // Moving 40 units to the left is far enough to leave the checkpoint, and that is
            // expected to hide the timer and set it back to zero.
            Player.transform.position += Vector3.left * 40;
            Wait(0.2f);
            Assert.False(Shown(timer.gameObject));
            Assert.Equal(0, timer.value);
            FlyTo(point);
            Wait(3);
            // The second visit lasts only 3.2 seconds, under five, so the count stays at 3 only if
            // the timer restarted from zero rather than keeping the first 3.2 seconds.
            Assert.Equal(3, gm.TargetsCounter);
        }

        [Fact]
        public void FlyingIntoEverySupplyCollectsItAndThenTheLevel()
        {
            var gm = PlayLevel(6);
            Assert.Equal(4, gm.RequiredSupples);
            // The crates are collected by tag before the loop begins, so each array entry still
            // refers to its own crate even as earlier crates are destroyed.
            foreach (var crate in GameObject.FindGameObjectsWithTag("supplies"))
            {
                FlyTo(crate.transform);
                Assert.True(crate == null);
            }
            Assert.Equal(0, gm.RequiredSupples);
            Assert.True(Shown(gm.GameCompleteButton));
        }

        [Fact]
        public void ADestroyedSupplyCarrierDropsItsCrateAboveIt()
        {
            var gm = PlayLevel(20);
            Assert.Equal(2, gm.RequiredSupples);
            var carrier = All<EnemyTankAI>().First(e => e.isHaveSupplies);
            var at = carrier.transform.position;
            // Health is set to zero before the bomb hit so that this single hit destroys the
            // carrier and makes it drop its crate.
            carrier.health = 0;
            carrier.BulletHitToEnemy("bomb");
            // Assert.Single also checks that only the carrier's drop exists at this moment, with
            // no other supply crate in the scene.
            var crate = Assert.Single(GameObject.FindGameObjectsWithTag("supplies"));
            // A carrier below the level's lowest flying height (12) drops it 4 above that height.
            Assert.Equal(new Vector3(at.x, 16, at.z), crate.transform.position);
        }

        [Fact]
        public void FlyingThroughTheRingReadiesTheNextUntilAllAreFlown()
        {
            var gm = PlayLevel(1);
            var rings = gm.Rings.transform;
            FlyTo(rings.GetChild(0));
            Assert.Equal(1, gm.CurrentRing);
            Assert.False(rings.GetChild(0).gameObject.activeSelf);
            // Once the first ring has been flown, the second child is expected to be named "ring"
            // and tinted red, which marks it as the active ring.
            Assert.Equal("ring", rings.GetChild(1).name);
            Assert.Equal(Color.red, rings.GetChild(1).GetComponent<SpriteRenderer>().color);
            for (int i = 1; i < rings.childCount; i++) FlyTo(rings.GetChild(i));
            // CurrentRing counts the rings flown, so after every child has been flown it equals
            // childCount and the whole ring group is switched off.
            Assert.Equal(rings.childCount, gm.CurrentRing);
            Assert.False(gm.Rings.activeSelf);
        }

        [Fact]
        public void TheArrowPointsAtTheNearestStarAndStarsFlownIntoAreCollected()
        {
            Start(0, 3); // a first-time player lands in the tutorial
            var tm = Find<TutorialManager>();
            var stars = tm.RingObj.transform;
            var beside = stars.GetChild(3);
            // Placing the player 6 units to the right of the fourth star makes that star the
            // nearest one, which the arrow must then point at.
            Player.transform.position = beside.position + Vector3.right * 6;
            Click("TutorialManager.OnHideBtn", 1);
            Wait(0.1f);
            var arrow = tm.HeliDirectionArrow.transform.GetChild(0);
            // The arrow counts as on target when its forward direction lies within 5 degrees of
            // the direction from the arrow to the star.
            Assert.InRange(Vector3.Angle(arrow.forward, beside.position - arrow.position), 0, 5);

            FlyTo(beside);
            Assert.True(beside == null);
            // Five stars are present at the start, so four children remain after one is collected.
            Assert.Equal(4, stars.childCount);
            while (stars.childCount > 0) FlyTo(stars.GetChild(0));
            Assert.False(tm.HeliDirectionArrow.activeSelf);
        }

        [Fact]
        public void FinishingALevelPaysTheRewardUnlocksTheNextAndPostsTheCareerBest()
        {
            var gm = PlayLevel(1);
            MainMenuManagerNew.LevelReward = 1000;
            int before = Dollars;
            ClearLevelOne();
            Assert.True(Shown(gm.GameCompleteButton));
            Click(Btn, 19);
            Wait(2.5f);
            // The expected total adds the level reward (1000) and the destroy reward (400) and
            // takes away the ammo cost; with an ammo cost of 150 the total rises by 1250.
            int ammo = (int)Values.GetTotalAmmoCost(), total = before + 1000 + 400 - ammo;
            Assert.True(Shown(gm.GameCompletePanel));
            Assert.Equal(("+1000", "+400", "-" + ammo, (1400 - ammo).ToString(), total.ToString()),
                (gm.RewardGoldTxt.text, gm.DestroyRewardTxtLevComp.text, gm.AmmoCostTxt.text, gm.TotalLevelRewardCompleteTxt.text, gm.TotalDollorGameCmpltTxt.text));
            Assert.Equal(total, Dollars);
            // Finishing level 1 sets the unlocked level count to 2.
            Assert.Equal(2, PlayerPrefs.GetInt("unlockLevels"));
            Assert.Equal(total, PlayerPrefs.GetInt("CareerHighestInGame"));

            Click(Btn, 4); // home: the menu's Play Games manager posts the new best
            Wait(1.5f);
            Assert.Contains(total, PlayGamesPlatform.Instance.Scores["YOUR_CAREER_LEADERBOARD_ID"]);
        }

        [Theory]
        [InlineData(1, "no")]
        [InlineData(2, "yes")]
        public void TheTrialChinookLocksAgainWhenItsTrialCountReachesThree(int trial, string locked)
        {
            PlayLevel(1, 8);
            ClearLevelOne();
            // These prefs are written after the level is cleared but before the completion button
            // is pressed, so that press reads them; a trial count of 2 becomes 3, which locks the
            // helicopter and sets the current helicopter back to 0.
            PlayerPrefs.SetInt("trial8", trial);
            PlayerPrefs.SetString("8isLocked", "no");
            PlayerPrefs.SetInt("currentheli", 8);
            Click(Btn, 19);
            Assert.Equal(trial + 1, PlayerPrefs.GetInt("trial8"));
            Assert.Equal(locked, PlayerPrefs.GetString("8isLocked"));
            Assert.Equal(locked == "yes" ? 0 : 8, PlayerPrefs.GetInt("currentheli"));
        }

        [Fact]
        public void NoHealthLeftOffersARevivalVideoAndSkippingItFailsWithTheMoneySums()
        {
            var gm = PlayLevel(1);
            Click(Btn, 7);
            Wait(2);
            Click(Btn, 8);
            var towers = All<EnemyTankAI>();
            towers[0].health = 0;
            towers[0].BulletHitToEnemy("bullet");
            // The player is put 20 units above and 20 units behind the remaining tower so that
            // tower keeps firing until the player's health runs out.
            Player.transform.position = towers[1].transform.position + new Vector3(0, 20, -20);
            Until(() => Shown(gm.RewardedAdsShowPanel), 120);
            // The game is paused while the revival offer is on screen, and the fail panel appears
            // only after the offer is turned down.
            Assert.Equal(GameManager.GameState.GamePause, gm.CurrentGameState);
            Assert.False(Shown(gm.GameFailPanel));

            // These sums are read before button 13 turns down the revival, because the panel texts
            // and the dollar balance that follow are checked against them.
            int before = Dollars, ammo = (int)Values.GetTotalAmmoCost(), reward = Values.getDestroyReward();
            Assert.Equal(200, reward);
            Click(Btn, 13);
            Wait(2.5f);
            Assert.True(Shown(gm.GameFailPanel));
            Assert.True(Player.GetComponent<HeliController>().Explosion1.activeSelf);
            // A failed level still pays the destroy reward, here 200, minus the ammo cost.
            Assert.Equal(before + reward - ammo, Dollars);
            Assert.Equal(("+" + reward, "-" + ammo, (reward - ammo).ToString(), Dollars.ToString()),
                (gm.DestroyRewardGameOverTxt.text, gm.AmmoCostGameOvrTxt.text, gm.TotalLevelRewardFailTxt.text, gm.TotalDollorGameOvrTxt.text));
        }

        [Theory]
        [InlineData(11, 3)] // every ally lost
        [InlineData(17, 2)] // fewer than four left
        public void LosingTooManyAlliesFailsTheEscort(int level, int losses)
        {
            var gm = PlayLevel(level);
            var allies = All<AlliesScript>();
            // The check at the top of each pass makes sure that only the last loss ends the game
            // and no earlier one does.
            for (int i = 0; i < losses; i++)
            {
                Assert.False(gm.isGameOver);
                // 1000 damage is enough to destroy an ally with a single hit.
                allies[i].EnemyBulletHitToPlayer(1000);
                Wait(0.1f);
            }
            Assert.Equal(GameManager.GameState.GameFail, gm.CurrentGameState);
            Wait(2);
            Assert.True(Shown(gm.GameFailPanel));
        }

        [Theory]
        [InlineData(3)]  // a warship sails into its goal zone
        [InlineData(16)] // a tank reaches the end of its path
        public void AnEnemyReachingItsGoalFailsTheLevel(int level)
        {
            var gm = PlayLevel(level);
            // The level is still being played at 60 seconds but has failed by 130 seconds, so the
            // enemy takes somewhere between those times to reach its goal.
            Wait(60);
            Assert.Equal(GameManager.GameState.GamePlay, gm.CurrentGameState);
            Wait(70);
            Assert.Equal(GameManager.GameState.GameFail, gm.CurrentGameState);
            Wait(2);
            Assert.True(Shown(gm.GameFailPanel));
        }

        [Fact]
        public void UndefendedAlliesFallToTheEnemysFireAndFailTheEscortWithTheMoneySums()
        {
            var gm = PlayLevel(17);
            // Level 17 starts with five allies, and the next line checks that the counter text
            // shows the first loss as 4/5.
            Until(() => gm.TotalAllies < 5, 60);
            Wait(0.1f);
            Assert.Equal("Allies: 4/5", gm.AlliesTxt.text);
            Until(() => gm.CurrentGameState == GameManager.GameState.GameFail, 60);
            Assert.True(gm.TotalAllies < 4);
            Wait(2.5f);
            Assert.True(Shown(gm.GameFailPanel));
            // The game-over dollar text shows the saved balance.
            Assert.Equal(Dollars.ToString(), gm.TotalDollorGameOvrTxt.text);
        }

        [Fact]
        public void AnAllyReachingTheEndOfItsRouteCompletesAnEscort()
        {
            var gm = PlayLevel(11);
            var routes = All<MovementScript>();
            // An ally's MovementScript turns itself off when it reaches the end of its route, so a
            // disabled script marks an arrival.
            Until(() => routes.Any(m => !m.enabled), 120);
            Wait(0.1f);
            Assert.True(Shown(gm.GameCompleteButton));
        }

        [Fact]
        public void Level17CompletesWhenFourProtectedAlliesArriveEachCountedOnce()
        {
            var gm = PlayLevel(17);
            // Defended: the gun, then the fast missiles, on the soldiers and turrets ahead of the convoy.
            foreach (var (fire, seconds, release) in new[] { (7, 10, 8), (9, 6, 10) })
            {
                Click(Btn, fire);
                Wait(seconds);
                Click(Btn, release);
            }
            var routes = All<AlliesScript>().Select(a => a.GetComponent<MovementScript>()).ToArray();
            Until(() => routes.Any(m => !m.enabled), 120);
            Wait(1);
            // MinimumAlliesReachTarget starts at 4 and drops by one for each ally that arrives;
            // waiting a full second and still reading 3 shows the first arrival was counted only
            // once.
            Assert.Equal(3, gm.MinimumAlliesReachTarget);
            Assert.False(Shown(gm.GameCompleteButton));
            Until(() => routes.Count(m => !m.enabled) == 4, 60);
            Wait(0.1f);
            Assert.Equal(0, gm.MinimumAlliesReachTarget);
            Assert.True(Shown(gm.GameCompleteButton));
        }
    }
}
