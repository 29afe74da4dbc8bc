// Gameplay jobs 11-12: the level start (level root, helicopter at its spawn, targets, mission message, fire buttons,
// "11") and flying (throttle, nitro, turns, tilt and the chase camera, calibration, height limits, map edge, engine).
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test drives the helicopter through GameManager buttons and faked tilt input, then
    /// reads the controller, the chase camera and GameManager fields.
    /// </summary>
    public class FlightTests : GameTest
    {
        /// <summary>
        /// This is the point the level 1 and level 2 starts are checked against.
        /// </summary>
        static readonly Vector3 Spawn = new Vector3(0, 30, -150);
        /// <summary>
        /// Heli and Cam are looked up again on each access, so they follow whichever scene is
        /// loaded.
        /// </summary>
        static HeliController Heli => Find<HeliController>();
        static CameraSmoothFollow Cam => Find<CameraSmoothFollow>();

        // The level picked in the menu, loaded but not yet started with "11".
        static GameManager LoadLevel(int level, int heli = 0)
        {
            // These are the same steps as PlayLevel up to the scene load; button 11 is left to the
            // caller, so the level stays at its mission message.
            ToMenu();
            (MainMenuManagerNew.SelectedLevel, MainMenuManagerNew.currentSelectedheli, MainMenuManagerNew.LevelDifficulty) = (level, heli, 1);
            // Scene 2 is the level scene, and one second lets it build the chosen level.
            SceneManager.LoadScene(2);
            Wait(1);
            return Find<GameManager>();
        }

        [Fact]
        public void StartingALevelShowsItsTargetsAndTheChosenHelicopterAtTheSpawnAndElevenStartsPlay()
        {
            // Level 2 is loaded with helicopter 12.
            var gm = LoadLevel(2, 12);
            Assert.True(GameObject.Find("Level 2").activeSelf);
            // GameObject.Find returns only active objects, so this shows the level 1 root is
            // absent or inactive.
            Assert.Null(GameObject.Find("Level 1"));
            // Single fails if zero or several objects carry the Player tag.
            var player = GameObject.FindGameObjectsWithTag("Player").Single();
            Assert.Equal("F-22 Raptor", player.name);
            Assert.True(Vector3.Distance(Spawn, player.transform.position) < 1.5f);
            // These are the same totals the mission message lists: 2 checkposts, 3 tanks and 1
            // warship.
            Assert.Equal((2, 3, 1), (gm.totalCheckPosts, gm.totalTanks, gm.TotalWarships));
            Assert.StartsWith("Mission: 2       Destroy \n2 enemy checkposts \n3 Enemy Tanks. \n1 Warships", gm.messageTxt.text);
            Assert.Equal("Level: 2", gm.CurrentLevelTxt.text);
            Assert.True(Shown(gm.MessagePanel));
            Assert.False(Shown(gm.GamePlayePanel));

            // Button 11 moves the game from its starting state to GamePlay and swaps the message
            // panel for the gameplay panel.
            Click("GameManager.OnBtnClick", 11);
            Assert.Equal(GameManager.GameState.GamePlay, gm.CurrentGameState);
            Assert.False(Shown(gm.MessagePanel));
            Assert.True(Shown(gm.GamePlayePanel));
            // The expected texts pair each label with these totals exactly as the game writes
            // them.
            Assert.Equal("Watch Tower: 0/2", gm.AlliesTxt.text);
            Assert.Equal("Tanks: 0/3", gm.checkpostsTxt.text);
        }

        [Theory]
        [InlineData(4, "Mission: 4       Stay in these Checkpoints at least for 5 seconds \n Good Luck")]
        [InlineData(14, "\n3 checkpints.  Good Luck")]
        public void TheMissionMessageTellsTheLevelsObjective(int level, string text)
        {
            // Only the end of the message is compared, so a mission header does not need to match.
            Assert.EndsWith(text, LoadLevel(level).messageTxt.text);
        }

        // Shown fire buttons take the slots from the right in the order gun, bomb, medium, fast, slow.
        [Theory]
        [InlineData(0, "gun bomb medium fast slow nitro")]
        [InlineData(1, "gun medium fast nitro")]
        [InlineData(2, "gun bomb medium")]
        [InlineData(6, "gun bomb nitro")]
        [InlineData(14, "medium fast slow nitro")]
        public void FireButtonsAreLaidOutForTheHelicoptersWeapons(int heli, string shown)
        {
            var gm = LoadLevel(1, heli);
            var buttons = new[] { ("gun", gm.BulletFireBtnObject), ("bomb", gm.BombFireBtnObject), ("medium", gm.MediumMissileBtn),
                ("fast", gm.FastMissileBtn), ("slow", gm.SlowMissileBtn), ("nitro", gm.NitroButton) };
            // All six buttons are listed in a fixed order, and the string is the names of the
            // shown ones.
            Assert.Equal(shown, string.Join(" ", buttons.Where(b => b.Item2.activeSelf).Select(b => b.Item1)));
            // Take(5) leaves nitro out. The n shown fire buttons must take the anchors of the
            // first n slots in rt, so helicopter 1's gun, medium and fast use slots 0, 1 and 2.
            var fire = buttons.Take(5).Where(b => b.Item2.activeSelf).Select(b => ((RectTransform)b.Item2.transform).anchorMin);
            Assert.Equal(gm.rt.Take(fire.Count()).Select(r => r.anchorMin), fire);
        }

        [Theory]
        [InlineData("IsForward", 1, 11f)]
        [InlineData("IsBackword", -1, 9.5f)]
        public void ThrottleMovesTheHelicopterAndTheChaseCameraFollowsBehind(string button, int direction, float cameraDistance)
        {
            PlayLevel(1);
            Click("GameManager." + button, 1);
            Wait(2);
            var heli = Heli.transform.position;
            // Multiplying by direction folds both cases into one check: forward must gain more
            // than 3 in z, and backward must lose more than 3.
            Assert.True((heli.z - Spawn.z) * direction > 3);
            // The camera distance is expected to settle at 11 going forward and 9.5 going back.
            Assert.Equal(cameraDistance, Cam.distance, 1);
            // The camera trails exactly distance behind the helicopter in z, and stays above it.
            Assert.Equal(heli.z - Cam.distance, Cam.transform.position.z, 1);
            Assert.True(Cam.transform.position.y > heli.y);
        }

        [Theory]
        [InlineData("IsRight", 1)]
        [InlineData("IsLeft", -1)]
        public void TurnButtonsTurnTheHelicopterAndTheCameraWithIt(string button, int direction)
        {
            PlayLevel(1);
            Click("GameManager." + button, 1);
            Wait(1);
            // DeltaAngle maps 0..360 into -180..180, so a left turn to 330 reads -30, and
            // direction -1 makes it 30.
            Assert.True(Mathf.DeltaAngle(0, Heli.transform.eulerAngles.y) * direction > 30);
            Assert.True(Mathf.DeltaAngle(0, Cam.transform.eulerAngles.y) * direction > 30);
        }

        [Fact]
        public void TiltRaisesTheChaseCameraAndSixCalibratesTheTiltToZero()
        {
            PlayLevel(1);
            // The faked tilt has x 0.2 for left-right and y 0.5 for up-down.
            Input.SetAcceleration(new Vector3(0.2f, 0.5f, 0));
            Wait(1);
            // After a second of this tilt the camera height rounds to 10.
            Assert.Equal(10f, Cam.height, 0);

            // Button 6 zeroes FinalCamVal while LeftRight keeps the current 0.2 x reading.
            Click("GameManager.OnBtnClick", 6);
            Assert.Equal(0f, Heli.FinalCamVal);
            Assert.Equal(0.2f, Heli.LeftRight);
            Wait(2);
            // Two seconds after calibrating, the camera height eases down to about 4.
            Assert.Equal(4f, Cam.height, 0);
        }

        [Fact]
        public void CalibrationPutsTheCameraBackToItsStartHeightAndDistance()
        {
            PlayLevel(1);
            Input.SetAcceleration(new Vector3(0, 0.5f, 0));
            Click("GameManager.IsForward", 1);
            Wait(1);
            // Here calibration is called on the camera itself, after tilt and throttle have moved
            // it; it must restore height 5 and distance 10.
            Cam.calibration();
            Assert.Equal((5f, 10f), (Cam.height, Cam.distance));
        }

        [Fact]
        public void NitroSpeedsUpAndDrainsItsBarThenStopsAndRefills()
        {
            var gm = PlayLevel(1);
            Click("GameManager.IsForward", 1);
            Wait(1);
            float z = Heli.transform.position.z;
            Wait(1);
            // The cruise value is the distance covered in the second second, at steady forward
            // speed.
            float cruise = Heli.transform.position.z - z;
            Click("GameManager.IsNitro", 1);
            z = Heli.transform.position.z;
            Wait(1);
            // With nitro the same second must cover more than one and a half times that distance.
            Assert.True(Heli.transform.position.z - z > 1.5f * cruise);
            // Precision 1 rounds to one decimal, so any fill from 0.75 to 0.85 passes.
            Assert.Equal(0.8f, gm.NitroRefillImg.fillAmount, 1);
            Assert.True(Heli.NitroAfterBurner.activeSelf);

            // By 5.5 s after the press the nitro has stopped by itself. Releasing it then lets the
            // bar refill to about 0.25 in a second.
            Wait(4.5f);
            Assert.False(Heli.IsNitro);
            Click("GameManager.IsNitro", 0);
            Wait(1);
            Assert.Equal(0.25f, gm.NitroRefillImg.fillAmount, 1);
        }

        [Fact]
        public void NitroStartsOnlyWhenTheBarIsAboveFifteenPercent()
        {
            var gm = PlayLevel(1);
            Click("GameManager.IsNitro", 1);
            // Holding for 5.5 s empties the bar. The press right after release must start neither
            // nitro nor forward flight.
            Wait(5.5f);
            Click("GameManager.IsNitro", 0);
            Click("GameManager.IsNitro", 1);
            Assert.False(Heli.IsNitro || Heli.IsForward);
            Click("GameManager.IsNitro", 0);
            Wait(1);
            // One second of refill lifts the bar past 0.15, and the same press now sets both
            // flags.
            Assert.True(gm.NitroRefillImg.fillAmount > 0.15f);
            Click("GameManager.IsNitro", 1);
            Assert.True(Heli.IsNitro && Heli.IsForward);
        }

        // Tilting forward raises the ceiling to the level's maximum; tilting back lowers it, but the probe below keeps
        // the helicopter above the ground.
        [Theory]
        [InlineData(-0.5f, 59.5f, 61.5f)]
        [InlineData(1.5f, 10f, 14f)]
        public void HeightStaysWithinTheLevelsLimits(float tilt, float low, float high)
        {
            PlayLevel(1);
            Input.SetAcceleration(new Vector3(0, tilt, 0));
            Click("GameManager.IsForward", 1);
            // Twelve seconds of forward flight lets the height settle. The level's ceiling itself
            // must stay within 8..61.
            Wait(12);
            Assert.InRange(Heli.MaxHeight, 8f, 61f);
            // Tilt -0.5 climbs to about 60, while tilt 1.5 is held between 10 and 14.
            Assert.InRange(Heli.transform.position.y, low, high);
        }

        // Knocked nose-down, the body is levelled again; the rotor pivot takes its heading and stays a true rotation.
        [Fact]
        public void TheRotorPivotTakesTheBodysHeadingAsATrueRotation()
        {
            PlayLevel(1);
            Heli.transform.rotation = Quaternion.Euler(30, 60, 0);
            // Two frames give the controller time to level the body and update the pivot.
            Wait(2 * Host.FrameLength);
            var q = Heli.transform.GetChild(0).Find("HeliPivot").rotation;
            // A unit-length quaternion shows the pivot holds a proper rotation. Its yaw must then
            // match the body's within 3 degrees.
            Assert.Equal(1f, Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w), 3);
            Assert.InRange(Mathf.DeltaAngle(Heli.transform.eulerAngles.y, q.eulerAngles.y), -3f, 3f);
        }

        // Low over the map's centre (controls off, so no lift throws it up), the forward probe sees nothing: only the
        // ground 10 below sets the ceiling, 10 + 16 - 10.
        [Fact]
        public void AProbeThatMissesCountsAsNoHit()
        {
            PlayLevel(1);
            // With controls off, nothing moves the helicopter during the one frame that runs the
            // height code.
            Heli.EnableControls = false;
            Heli.transform.position = new Vector3(0, 10, -5);
            Wait(Host.FrameLength);
            Assert.Equal(16f, Heli.HeliMaxHeight, 1);
        }

        [Fact]
        public void NearingTheMapEdgeShowsTheBoundaryWarning()
        {
            PlayLevel(1);
            var warning = Find<PlayerHeightSetting>().BoundryImage;
            Assert.False(warning.activeSelf);
            // At z 493 the helicopter is near the map's edge.
            Heli.transform.position = new Vector3(0, 30, 493);
            Wait(0.2f);
            Assert.True(warning.activeSelf);
            // The warning image is placed at z 499.
            Assert.Equal(499f, warning.transform.position.z, 1);
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void TheEngineSoundPlaysInFlightWhenSoundIsOn(int sound, bool playing)
        {
            // The sound pref reads inverted: 0 means on and 1 means off.
            PlayerPrefs.SetInt("sound", sound);
            LoadLevel(1);
            var engine = Heli.GetComponent<AudioSource>();
            // The engine stays silent at the mission message until button 11 is pressed.
            Assert.False(engine.isPlaying);
            Click("GameManager.OnBtnClick", 11);
            Assert.Equal(playing, engine.isPlaying);
            // The engine volume must be 0.4 times the engine force.
            if (playing) Assert.Equal(Heli.GetEngineForceValue() * 0.4f, engine.volume, 3);
        }
    }
}
