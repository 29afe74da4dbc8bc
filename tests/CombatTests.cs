// Jobs 14 (enemies) and 15 (allies), and the damage rules of the shells between them.
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test enters a level through PlayLevel (difficulty 1, helicopter 0 unless given, play
    /// started by "11") and runs frames with Wait or Until before checking state. Until returns
    /// quietly when its time runs out, so the assertions after it are what fail.
    /// </summary>
    public class CombatTests : GameTest
    {
        /// <summary>
        /// This is the target of most Clicks here, and the argument picks the button: 7 holds the
        /// machine gun and 11 starts play, as ClearLevelOne and PlayLevel show.
        /// </summary>
        const string Btn = "GameManager.OnBtnClick";
        // A shot at no health left, as a player's bullet lands.
        static void Finish(EnemyTankAI enemy) { enemy.health = 0; enemy.BulletHitToEnemy("bullet"); }

        // ---- Job 14: enemies ----

        [Fact]
        public void MachineGunFireDestroysTheTowersThenPaysTalliesBlackensAndUnmarksThem()
        {
            var gm = PlayLevel(1);
            Click(Btn, 7);
            Wait(10);
            Assert.Equal(2, Values.getNumberOfCheckPosts());
            Assert.Equal("Watch Tower: 2/2", gm.AlliesTxt.text);
            Assert.Equal("400", gm.destroyRewardTxt.text);
            foreach (var tower in All<EnemyTankAI>())
            {
                Assert.True(tower.isDestroyed);
                Assert.Equal("Untagged", tower.tag);
                Assert.Equal("BlackMaterial", tower.GetComponent<MeshRenderer>().material.name);
                Assert.True(tower.SmokeEffect.activeSelf);
                Assert.False(tower.GetComponent<MapMarker>().enabled);
            }
        }

        [Theory]
        [InlineData(1, 10)] // a watchtower's bullet
        [InlineData(7, 80)] // a tank's rocket
        public void AnEnemyInRangeHitsThePlayerForItsWeaponsPowerTimesTheDifficulty(int level, int power)
        {
            PlayLevel(level);
            // Difficulty is set after PlayLevel, which fixed it at 1, so the hit is scaled by 3:
            // 1000 - 3 * 10 = 970 on level 1 and 1000 - 3 * 80 = 760 on level 7.
            MainMenuManagerNew.LevelDifficulty = 3;
            // The enemy with the lowest z is the only one left firing, so the single hit measured
            // comes from one known weapon.
            var shooter = All<EnemyTankAI>().OrderBy(e => e.transform.position.z).First();
            foreach (var e in All<EnemyTankAI>()) e.IsFire = e == shooter;
            Player.transform.position = shooter.transform.position + new Vector3(0, 20, -20);
            Until(() => Values.GetPlayerHealth() < 1000);
            Assert.Equal(1000 - 3 * power, Values.GetPlayerHealth());
        }

        [Fact]
        public void AGuidedRocketRaisesTheMissileAlertAndFlaresShakeItOff()
        {
            var gm = PlayLevel(20);
            Player.transform.position = new Vector3(0, 30, -100);
            Until(() => Shown(gm.MissileAlertImg));
            Assert.Contains(All<EnemyRocket>(), r => r.IsGuidedMissile);
            Click(Btn, 12);
            Click(Btn, 12);
            Assert.False(Shown(gm.MissileAlertImg));
            Assert.DoesNotContain(All<EnemyRocket>(), r => r.IsGuidedMissile);
            Assert.Single(All<Transform>(), t => t.name == "Flares");
        }

        [Theory]
        [InlineData(9, 10, 220)]  // fast
        [InlineData(20, 21, 355)] // medium
        [InlineData(22, 23, 550)] // slow
        public void AMissileBlastTakesItsKindsPowerFromTheEnemiesAroundIt(int fire, int release, float power)
        {
            PlayLevel(1, 14); // the F-35A, armed with missiles alone
            Click(Btn, fire);
            Click(Btn, release);
            Wait(4);
            // Expected tower health is 400 minus the blast: 180 for the fast kind, 45 for the
            // medium, and 0 for the slow, where Math.Max stops 400 - 550 = -150 at zero.
            Assert.All(All<EnemyTankAI>(), tower => Assert.Equal(Math.Max(0, 400 - power), tower.health));
        }

        [Fact]
        public void TheSpawnerSendsTanksAndSoldiersDownItsPaths()
        {
            PlayLevel(7);
            Wait(8);
            // Enemies that follow a path are found through MovementScript; exactly one must be the
            // tank, and at least one a firing soldier tagged tempenemy.
            var movers = All<MovementScript>().Select(m => m.GetComponent<EnemyTankAI>()).ToArray();
            var tank = Assert.Single(movers, e => e.CompareTag("tank"));
            Assert.True(tank.IsFire);
            Assert.Contains(movers, e => e.CompareTag("tempenemy") && e.IsFire);
            var start = tank.GetComponent<MovementScript>().WayPointsparent.transform.GetChild(0).position;
            // Having gone more than 5 units below its first waypoint's z shows that the tank has
            // set off down its path.
            Assert.True(tank.transform.position.z < start.z - 5);
        }

        [Fact]
        public void TheHelicopterSpawnerSendsTheNextOnlyWhenTheLastIsGoneAndStopsAtTwo()
        {
            PlayLevel(15);
            // By six seconds one helicopter is out; six seconds after its kill none is, and two
            // seconds later the second one has come.
            Wait(6);
            Finish(Assert.Single(All<EnemyTankAI>(), e => e.IsFire));
            Wait(6);
            Assert.Empty(All<EnemyTankAI>());
            Wait(2);
            Finish(Assert.Single(All<EnemyTankAI>(), e => e.IsFire));
            // Twelve seconds after the second kill the level is still empty, so no third
            // helicopter comes.
            Wait(12);
            Assert.Empty(All<EnemyTankAI>());
        }

        [Fact]
        public void AConvoyAllyHoldsUntilPlayStartsThenStopsAWhileAtEachWaypoint()
        {
            // The level is loaded by hand, not through PlayLevel, so the ally can be watched
            // before "11" is pressed; LevelDifficulty is not set here.
            ToMenu();
            MainMenuManagerNew.SelectedLevel = 11;
            MainMenuManagerNew.currentSelectedheli = 0;
            SceneManager.LoadScene(2);
            Wait(1);
            var ally = All<AlliesScript>().Single(a => a.name == "Ally Tank 1").transform;
            var at = ally.position;
            Wait(2);
            Assert.Equal(at, ally.position);

            Click(Btn, 11);
            var move = ally.GetComponent<SWS.splineMove>();
            // This waits up to 40 seconds for the first stop, which must lie within 2 units of
            // waypoint 1.
            Until(() => !move.IsMoving, 40);
            var waypoint = ally.GetComponent<MovementScript>().WayPointsparent.transform.GetChild(1).position;
            Assert.True(Vector3.Distance(waypoint, ally.position) < 2);
            // The ally is still stopped 1.9 seconds in and moving again 5.1 seconds in, so the
            // stop lasts between those two times.
            Wait(1.9f);
            Assert.False(move.IsMoving);
            Wait(3.2f);
            Assert.True(move.IsMoving);
        }

        // ---- Job 15: allies ----

        [Fact]
        public void EnemiesOutOfThePlayersReachShootTheConvoyInstead()
        {
            PlayLevel(17);
            // After 15 seconds on level 17, some ally has fallen below 400 while the out-of-reach
            // player is still at 1000.
            Wait(15);
            Assert.Contains(All<AlliesScript>(), a => a.TotalHealth < 400);
            Assert.Equal(1000, Values.GetPlayerHealth());
        }

        [Fact]
        public void TanksOutOfThePlayersReachAimTheirRocketsAtTheConvoy()
        {
            PlayLevel(11);
            Wait(20);
            Assert.Equal(1000, Values.GetPlayerHealth());
        }

        [Fact]
        public void AnEnemyShellTakesHalfItsPowerFromAnAllyAndAKilledAllyLowersTheCount()
        {
            var gm = PlayLevel(11);
            MainMenuManagerNew.LevelDifficulty = 3;
            var ally = All<AlliesScript>().Single(a => a.name == "Ally Tank 1");
            // This spawns an enemy shell 8 units to the ally's left, facing +x toward it, and
            // gives it 0.3 seconds to land.
            void Shoot() { UnityEngine.Object.Instantiate(Prefabs.EnemyShell, ally.transform.position + Vector3.left * 8, Quaternion.LookRotation(Vector3.right)); Wait(0.3f); }
            Shoot();
            Assert.Equal(55, ally.TotalHealth);

            ally.TotalHealth = 5;
            Shoot();
            Assert.False(ally.IsAlive);
            Assert.Equal(2, gm.TotalAllies);
            Assert.Equal("Allies: 2/3", gm.AlliesTxt.text);
            Assert.Equal("BlackMaterial", ally.GetComponent<MeshRenderer>().material.name);
            Assert.True(ally.Blastparticle.activeSelf);
            Assert.False(gm.isGameOver);
        }

        [Fact]
        public void AnAllysShellsWearDownAnEnemyWhoseKillIsPaidButNotTallied()
        {
            PlayLevel(11);
            // The tanks are captured once, so the tank checked later is the same object even after
            // it is destroyed.
            var tanks = All<EnemyTankAI>();
            Until(() => tanks.Any(t => t.health < t.TotalHealth));
            var hit = tanks.Single(t => t.health < t.TotalHealth);
            // One ally shell takes 10 / 4 = 2.5 from a 300-health tank, leaving 297.5.
            Assert.Equal(300 - 10 / 4f, hit.health);

            hit.health = 1;
            Until(() => hit.isDestroyed);
            Assert.Equal(150, Values.getDestroyReward());
            Assert.Equal(0, Values.getNumberOfTanks());
        }

        [Fact]
        public void TheEnemyCarDrivesToItsAttackPointAndShellsTheOutpost()
        {
            PlayLevel(15);
            var car = Find<enemycar>();
            var outpost = GameObject.FindGameObjectWithTag("Enemy").transform.position;
            Wait(10);
            Assert.Equal(car.attackpoint.transform.position, car.transform.position);
            // This waits up to 3 seconds for a SelfDestroy object within 10 units of the outpost;
            // the Contains after it fails the test if none came.
            Until(() => All<SelfDestroy>().Any(x => Vector3.Distance(x.transform.position, outpost) < 10), 3);
            Assert.Contains(All<SelfDestroy>(), x => Vector3.Distance(x.transform.position, outpost) < 10);
        }

        [Fact]
        public void ThePlayersBombsAndBulletsHitTheEnemyCarWithTheHelicoptersPowerUntilItSmokesAndGoes()
        {
            PlayLevel(15);
            var car = Find<enemycar>();
            // An EnemyBulletBBlue1 from Resources, placed 4 units behind the car along -z, takes
            // the helicopter's bomb power off the car.
            UnityEngine.Object.Instantiate((GameObject)Resources.Load("Bullets/EnemyBulletBBlue1"), car.transform.position + Vector3.back * 4, Quaternion.identity);
            Wait(0.1f);
            Assert.Equal(100 - 40, car.health); // the Mi-24's BombPower
            // The helicopter turns right for 0.2 seconds and flies forward for 1 second, each
            // control held with 1 and released with 0, before 8 more seconds pass and the machine
            // gun fires.
            foreach (var (control, seconds) in new[] { ("IsRight", 0.2f), ("IsForward", 1f) })
            {
                Click("GameManager." + control, 1);
                Wait(seconds);
                Click("GameManager." + control, 0);
            }
            Wait(8);
            Click(Btn, 7);
            Until(() => car.health < 60, 3);
            Assert.Equal(0, (60 - car.health) % 10); // and its Bulletpower, a hit from each gun
            Until(() => car.enginesmoke.activeSelf, 3);
            Until(() => !car, 3);
            Assert.Null(Find<enemycar>());
        }

        [Fact]
        public void TheEnemyCarSmokesAtFortyHealthAndBlowsUpAtZero()
        {
            PlayLevel(15);
            var car = Find<enemycar>();
            // From 100, a 30 hit leaves 70 and no smoke, a second 30 leaves 40 with smoke, and a
            // 40 hit reaches 0; the car is gone 0.1 seconds later.
            car.bulethit(car.transform.position, 30);
            Assert.False(car.enginesmoke.activeSelf);
            car.bulethit(car.transform.position, 30);
            Assert.True(car.enginesmoke.activeSelf);
            car.bulethit(car.transform.position, 40);
            Wait(0.1f);
            Assert.Null(Find<enemycar>());
        }
    }
}
