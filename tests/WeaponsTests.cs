// Gameplay job 13: the fire buttons, the aim from the chase camera, missile lock-on, ammo counts, refills and costs, the
// crosshair, the Chinook's auto-fire turret, and what a player's bullet or bomb does to the enemy it hits.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WeaponsTests : GameTest
    {
        static HeliWeapons Weapons => Find<HeliWeapons>();
        /// <summary>
        /// The running total of ammo spent, which the tests below compare against per-weapon
        /// prices.
        /// </summary>
        static float AmmoCost => ValuesSettingScript.instance.GetTotalAmmoCost();
        static EnemyTankAI[] Enemies => Object.FindObjectsOfType<EnemyTankAI>();
        /// <summary>
        /// Sends a button and then the button numbered one higher, a press followed by its release;
        /// for example, 7 fires and 8 releases the gun.
        /// </summary>
        static void Press(int button) { Click("GameManager.OnBtnClick", button); Click("GameManager.OnBtnClick", button + 1); }
        /// <summary>
        /// The names of the textures drawn by GUI, used to tell which crosshair is showing.
        /// </summary>
        static string[] Textures => GUI.Drawn.Where(d => d.kind == "texture").Select(d => d.texture.name).ToArray();

        // Level 1's two watchtowers stand ahead of the spawn; the aim finds one of them a frame after play starts.
        static GameManager Aimed(int heli = 0)
        {
            // heli picks the helicopter; index 4 is the one whose bomb power is tested below.
            var gm = PlayLevel(1, heli);
            Wait(0.2f);
            return gm;
        }

        [Fact]
        public void TheMachineGunFiresAVolleyAtTheAimedTowerAndCountsItsRoundAndCost()
        {
            var gm = Aimed();
            var tower = Weapons.currentHitObject.GetComponent<EnemyTankAI>();
            // One press spawns two bullets but counts a single round, 50 to 49, at a cost of 1.
            // The tower's health then drops from 400 to 380.
            Press(7);
            Assert.Equal(2, Object.FindObjectsOfType<BulletScript>().Length);
            Assert.Equal("49", gm.CurrentBulletsTxt.text);
            Assert.Equal(1f, AmmoCost);
            Wait(1.5f);
            Assert.Equal(380f, tower.health);
        }

        /// <summary>
        /// Each row gives a fire button, the remaining bombs, fast, medium and slow counts, and the
        /// cost. The starting counts are 10 30 25 20, so button 20 leaves "10 30 24 20" and costs
        /// 75.
        /// </summary>
        [Theory]
        [InlineData(17, "9 30 25 20", 8f)]
        [InlineData(9, "10 29 25 20", 50f)]
        [InlineData(20, "10 30 24 20", 75f)]
        [InlineData(22, "10 30 25 19", 100f)]
        public void BombsAndEachMissileKindSpendTheirOwnAmmoAndCost(int button, string left, float cost)
        {
            var gm = Aimed();
            Press(button);
            Wait(0.1f);
            Assert.Equal(left, string.Join(" ", gm.RemainingBombsTxt.text, gm.RemainingFastMissilesTxt.text, gm.RemainingMediumMissilesTxt.text, gm.RemainingSlowMissilesTxt.text));
            Assert.Equal(cost, AmmoCost);
        }

        [Fact]
        public void AMissileFliesAtTheAimedTargetAsTheKindTheButtonChose()
        {
            Aimed();
            var tower = Weapons.currentHitObject;
            // Button 22 launches the ThickSlowSpeed kind aimed at the current target, which has no
            // health left three seconds later.
            Press(22);
            var missile = Find<MissileScript>();
            Assert.Equal(MissileScript.MissileTypes.ThickSlowSpeed, missile.CurrentMissile);
            Assert.Same(tower, missile.target);
            Wait(3);
            Assert.Equal(0f, tower.GetComponent<EnemyTankAI>().health);
        }

        [Fact]
        public void ABombHitsTheAimedEnemyForTheHelicoptersBombPower()
        {
            Aimed(4);
            var tower = Weapons.currentHitObject.GetComponent<EnemyTankAI>();
            Press(17);
            Wait(2);
            // Helicopter 4's bomb takes 55 from the tower's 400.
            Assert.Equal(400f - 55f, tower.health);
        }

        [Fact]
        public void AnEmptyGunRefillsWithoutFiringAndThenFiresAgain()
        {
            Aimed();
            // The gun is pressed and never released, so it keeps firing. After 5.2 s all 50 rounds
            // are spent at 1 each, the refill bar is below full, and the cost stays at 50 for
            // another 1.5 s. Firing resumes after three seconds.
            Click("GameManager.OnBtnClick", 7);
            Wait(5.2f);
            Assert.Equal(50f, AmmoCost);
            Assert.True(Weapons.BulletRefillImage.fillAmount < 1);
            Wait(1.5f);
            Assert.Equal(50f, AmmoCost);
            Wait(1.5f);
            Assert.True(AmmoCost > 50f);
        }

        [Theory]
        [InlineData(0, 25, false)]
        [InlineData(0, 0, true)]
        public void AnEmptyMissileKindFiresNothingAndAllEmptyPointsToTheShop(int fast, int others, bool arrow)
        {
            var gm = Aimed();
            (Weapons.RocketsFast, Weapons.RocketsMedium, Weapons.RocketsSlow) = (fast, others, others);
            Click("GameManager.OnBtnClick", 9);
            Wait(1);
            Assert.Null(Find<MissileScript>());
            Assert.Equal(0f, AmmoCost);
            Assert.Equal(arrow, gm.BuyMissileArrow.activeSelf);
        }

        // Level 6 has no enemies; tilted back, the camera looks up past the helicopter into open sky.
        [Fact]
        public void AimedAtOpenSkyTheGunsFireAlongTheAim()
        {
            PlayLevel(6);
            // A y acceleration of -1 tilts the camera back. After firing, the first gun pivot
            // points within 10 degrees of the camera's forward.
            Input.SetAcceleration(new Vector3(0, -1, 0));
            Wait(2);
            Click("GameManager.OnBtnClick", 7);
            Assert.Equal(49, Weapons.Bullets);
            Assert.InRange(Vector3.Angle(Find<CameraSmoothFollow>().transform.forward, Weapons.FireBulletsPivot[0].transform.forward), 0f, 10f);
        }

        [Fact]
        public void GunsHoldFireWhileTheCameraLooksAwayFromTheHeading()
        {
            Aimed();
            var cam = Find<CameraSmoothFollow>();
            // Turning the helicopter to 120 degrees makes IsFireAngleOk false, so the press fires
            // nothing. The release (button 8) sets IsFireAngleOk back to true.
            Find<HeliController>().transform.rotation = Quaternion.Euler(0, 120, 0);
            Click("GameManager.OnBtnClick", 7);
            Assert.False(cam.IsFireAngleOk);
            Assert.Equal(50, Weapons.Bullets);
            Click("GameManager.OnBtnClick", 8);
            Assert.True(cam.IsFireAngleOk);
        }

        // Level 9 has two enemy helicopters ahead at the player's height, warships below them.
        [Fact]
        public void AnEnemyHelicopterAheadInRangeIsLockedAndTheMissileGoesForIt()
        {
            PlayLevel(9);
            // The lock mark is drawn at 0.35 of its texture's width, so a GUI rect of that width
            // means a lock is shown.
            float lockSize = Weapons.TargetLockedTexture.width * 0.35f;
            Wait(0.2f);
            Assert.DoesNotContain(GUI.Drawn, d => d.rect.width == lockSize);
            Click("GameManager.IsForward", 1);
            Wait(1.6f);
            Assert.Contains(GUI.Drawn, d => d.rect.width == lockSize);
            // The aim rests on the warship, yet the medium missile targets the locked enemy
            // helicopter.
            Assert.Equal("Warship Mediam", Weapons.currentHitObject.name);
            Press(20);
            Assert.Equal("Enemy Heli", Find<MissileScript>().target.name);
        }

        [Theory]
        [InlineData(8, true)]
        [InlineData(9, false)]
        public void OnlyTheChinooksTurretFiresByItselfAtEnemiesAhead(int heli, bool fires)
        {
            PlayLevel(9, heli);
            Click("GameManager.IsForward", 1);
            Wait(2);
            // No button is pressed, so any enemy below its TotalHealth was hit by the helicopter
            // firing by itself.
            Assert.Equal(fires, Enemies.Any(e => e.health < e.TotalHealth));
        }

        [Fact]
        public void TheCrosshairShowsWhetherTheAimIsOnAnEnemy()
        {
            Aimed();
            Assert.Contains("aim2", Textures);
            // Turning right for 1.5 s leaves nothing aimed at, and the crosshair switches from
            // aim2 to aim1.
            Click("GameManager.IsRight", 1);
            Wait(1.5f);
            Assert.Null(Weapons.currentHitObject);
            Assert.Contains("aim1", Textures);
        }
    }
}
