// Cameras and movers (job 20) and the minimap (job 21): in the gameplay scene where it holds them, else on objects built here.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test either plays a level through PlayLevel and finds the component in the loaded
    /// scene, or builds bare GameObjects and adds the component itself. It then advances time with
    /// Wait and compares positions and angles within tolerances.
    /// </summary>
    public class ComponentTests : GameTest
    {
        /// <summary>
        /// Builds an object at pos, turned yaw degrees about the vertical axis, so a yaw of 90
        /// points its forward along +x.
        /// </summary>
        static GameObject Go(string name, Vector3 pos, float yaw = 0) =>
            new GameObject(name) { transform = { position = pos, rotation = Quaternion.Euler(0, yaw, 0) } };
        /// <summary>
        /// Passes when the two points lie closer than tolerance. The failure message prints the
        /// actual vector, so a miss shows where the object really ended up.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) => Assert.True(Vector3.Distance(expected, actual) < tolerance, $"{actual}");
        /// <summary>
        /// Gives the angle in degrees between the eye's forward and the direction from the eye to
        /// point; 0 means it looks straight at the point.
        /// </summary>
        static float LookError(Transform eye, Vector3 point) => Vector3.Angle(eye.forward, point - eye.position);

        [Fact]
        public void Cam2StaysJustBehindTheFlyingHelicopterWithItsViewWidenedBySpeed()
        {
            PlayLevel(1);
            var cam = Find<Cam2>();
            // Holding forward for two seconds gets the helicopter moving, so the field of view is
            // checked away from its resting end of 50.
            Click("GameManager.IsForward", 1);
            Wait(2f);
            var flat = cam.transform.position - Player.transform.position;
            // Only the horizontal gap is compared, to two decimals: the camera must stay 1.3 units
            // from the helicopter in x and z whatever its height.
            Assert.Equal(1.3f, new Vector2(flat.x, flat.z).magnitude, 2);
            // The camera aims at a point heightOffset above the helicopter, and must do so within
            // half a degree.
            Assert.InRange(LookError(cam.transform, Player.transform.position + Vector3.up * cam.heightOffset), 0f, 0.5f);
            float speed = Player.GetComponent<Rigidbody>().velocity.magnitude;
            // The expected field of view runs from 50 at rest to 70 at speed 50, where speed*3/150
            // reaches 1. For example, speed 25 gives Lerp(50, 70, 0.5) = 60. Lerp clamps its
            // factor, so faster speeds stay at 70.
            Assert.Equal(Mathf.Lerp(50f, 70f, speed * 3f / 150f), cam.GetComponent<Camera>().fieldOfView, 2);
        }

        [Fact]
        public void MissileCameraTakesItsTargetsHeadingFromBehind()
        {
            // The target at height 20 faces +x (yaw 90), so "behind" lies on its -x side.
            var target = Go("Missile", new Vector3(0, 20, 0), 90);
            var cam = Go("MissileCamera", new Vector3(0, 25, -10)).AddComponent<missileFollowCamera>();
            cam.target = target.transform;
            Wait(4f);
            // After four seconds the camera should have settled 10 units behind the target along
            // its heading, at its own height of 25, which is (-10, 25, 0).
            Near(new Vector3(-10, 25, 0), cam.transform.position, 0.1f);
            // The camera's rotation must match the target's to one decimal place of a degree.
            Assert.Equal(0f, Quaternion.Angle(target.transform.rotation, cam.transform.rotation), 1);
        }

        // Both followers, their fields set as a scene file sets them (the standard-assets one's are serialized privates).
        [Theory]
        [InlineData(typeof(SmoothFollow))]
        [InlineData(typeof(UnityStandardAssets.Utility.SmoothFollow))]
        public void SmoothFollowDampsYawAndHeightThenLooksAtTheTarget(System.Type follower)
        {
            var target = Go("Target", Vector3.zero, 90);
            // AddComponent(Type) returns a plain Component, so the fields below are set by
            // reflection, not through a typed reference.
            var cam = Go("Camera", new Vector3(0, 10, -10)).AddComponent(follower);
            // One lookup with both Public and NonPublic flags reaches the fields on either type.
            // Both types get the same target, distance 10, height 5, rotation damping 3 and height
            // damping 2.
            foreach (var (field, value) in new (string, object)[] { ("target", target.transform), ("distance", 10f), ("height", 5f), ("rotationDamping", 3f), ("heightDamping", 2f) })
                follower.GetField(field, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(cam, value);
            // A single frame is run so the damped yaw and height can be predicted as one linear
            // step each.
            Wait(Host.FrameLength);
            // In one frame of length f the yaw moves from 0 toward 90 by 90*3*f, and the height
            // falls from 10 toward the wanted 5 by 5*2*f. For a 1/30 s frame that gives a yaw of 9
            // and a height of about 9.667.
            float yaw = 90 * 3f * Host.FrameLength, height = 10 - 5 * 2f * Host.FrameLength;
            // The camera then sits 10 behind the target along that yaw, at that height. With a yaw
            // of 9 this is about (-1.56, 9.667, -9.88).
            Near(new Vector3(0, height, 0) - Quaternion.Euler(0, yaw, 0) * Vector3.forward * 10, cam.transform.position);
            // Last, the camera must look at the target's origin within a tenth of a degree.
            Assert.InRange(LookError(cam.transform, Vector3.zero), 0f, 0.1f);
        }

        [Fact]
        public void CameraShakeShakesTheMainCameraForHalfASecondThenSwitchesOff()
        {
            // The MainCamera tag lets the shake find this object as the main camera. The start
            // point (1, 2, 3) is kept to check that the camera returns to it.
            var cam = Go("Main Camera", new Vector3(1, 2, 3));
            cam.tag = "MainCamera";
            var shake = new GameObject("CameraShake");
            // Nothing is configured on the shake; the test relies on the component starting by
            // itself once added.
            shake.AddComponent<CameraShake2>();
            Wait(0.1f);
            // Mid-shake the camera must be off its start by more than 0.0001 but no more than 0.7.
            Assert.InRange(Vector3.Distance(new Vector3(1, 2, 3), cam.transform.position), 0.0001f, 0.7f);
            Wait(0.45f);
            // By 0.55 s the shake object has switched itself off and the camera is back exactly at
            // (1, 2, 3).
            Assert.Equal((false, new Vector3(1, 2, 3)), (shake.activeSelf, cam.transform.position));
        }

        // A second: Cameraa orbits the ship at 20 degrees a second, carGoShipFollow keeps to the ship's x and z, the rest spin.
        [Theory]
        [InlineData(rotateAround.Objct.Cameraa, 14.397f, 1.580f, 20, 0)]
        [InlineData(rotateAround.Objct.carGoShipFollow, 5, 5, 0, 0)]
        [InlineData(rotateAround.Objct.HeliRoter, 15, 5, 280, 0)]
        [InlineData(rotateAround.Objct.HeliTailRotor, 15, 5, 0, 300)]
        [InlineData(rotateAround.Objct.missile, 15, 5, 0, 80)]
        [InlineData(rotateAround.Objct.RadarNeedle, 15, 5, 0, 260)]
        [InlineData(rotateAround.Objct.radarRoter, 15, 5, 0, 140)]
        public void RotateAroundMovesEachPartItsOwnWay(rotateAround.Objct choice, float x, float z, float yaw, float roll)
        {
            // The part starts 10 units along +x from the ship's plan position (5, 5), and its
            // height of 8 must hold in every case.
            var mover = Go("Part", new Vector3(15, 8, 5)).AddComponent<rotateAround>();
            (mover.currentObj, mover.Obj) = (choice, Go("Ship", new Vector3(5, 1, 5)));
            Wait(1f);
            // For Cameraa the point is the ship's plan position plus (10, 0, 0) turned 20 degrees:
            // 5 + 10cos20 = 14.397 and 5 - 10sin20 = 1.580. For carGoShipFollow it is the ship's
            // (5, 5), and the spinning parts stay at (15, 5).
            Near(new Vector3(x, 8, z), mover.transform.position, 0.05f);
            // Precision 0 rounds the angle to whole degrees. Yaw and roll are the angles turned in
            // that one second, so HeliRoter's 280 is its yaw per second.
            Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, yaw, roll), mover.transform.rotation), 0);
        }

        [Fact]
        public void TempscriptCirclesTheCubeLookingAtItsTop()
        {
            var cube = Go("Cube", new Vector3(4, 7, -2));
            var orbiter = Go("Orbiter", new Vector3(14, 7, -2)).AddComponent<tempscript>();
            orbiter.cube = cube;
            Wait(1f);
            // After one second at 50 degrees a second about the cube, the 10-unit +x offset
            // becomes about (6.43, 0, -7.66), so the orbiter is at (10.43, 7, -9.66).
            Near(new Vector3(4, 7, -2) + Quaternion.Euler(0, 50, 0) * new Vector3(10, 0, 0), orbiter.transform.position, 0.05f);
            // The orbiter must face a point 2 units above the cube, within a tenth of a degree.
            Assert.InRange(LookError(orbiter.transform, new Vector3(4, 9, -2)), 0f, 0.1f);
        }

        // Sky and water materials are named Sky0..7 and Water0..7 in the scene.
        [Theory]
        [InlineData(1, 0)]
        [InlineData(8, 7)]
        [InlineData(9, 6)]
        [InlineData(12, 4)]
        public void EachLevelHasItsSkyWaterAndFog(int level, int set)
        {
            PlayLevel(level);
            // Levels do not take sets in order: the rows pair level 1 with set 0, 8 with 7, 9 with
            // 6 and 12 with 4.
            Assert.Equal("Sky" + set, RenderSettings.skybox.name);
            Assert.Equal("Water" + set, GameObject.Find("Water").GetComponent<Renderer>().material.name);
            // Fog red rises by 0.05 per set from 0.5, so set 7 gives 0.85.
            Assert.Equal(0.5f + 0.05f * set, RenderSettings.fogColor.r, 3);
        }

        [Fact]
        public void TheFpsCounterShowsTheFrameRate()
        {
            PlayLevel(1);
            // Waiting past one second lets the counter publish a reading. The drawn GUI must then
            // hold a label reading exactly "FPS: 30".
            Wait(1.1f);
            Assert.Contains(GUI.Drawn, d => d.kind == "label" && d.text == "FPS: 30");
        }

        [Theory]
        [InlineData(0f, 3f)]
        [InlineData(1.5f, 1.5f)]
        public void SelfDestroyRemovesItsObjectAfterItsDelayOrThreeSeconds(float delay, float life)
        {
            var go = new GameObject("Explosion");
            // A delay of 0 is expected to fall back to a three-second life, as the first data row
            // shows.
            go.AddComponent<SelfDestroy>().timeDelay = delay;
            Wait(life - 0.1f);
            // The check runs 0.1 s before the life ends and again 0.1 s after it. A destroyed
            // UnityEngine.Object converts to false.
            Assert.True(go);
            Wait(0.2f);
            Assert.False(go);
        }

        [Fact]
        public void ExitClosesTheInstructionsPanel()
        {
            var gm = PlayLevel(1);
            // The instructions panel is still up after play has started.
            Assert.True(Shown(gm.InstructionsPanel));
            Click("PanelDeactive.Exit");
            Assert.False(Shown(gm.InstructionsPanel));
        }

        [Theory]
        [InlineData("warship", true)]
        [InlineData("Player", false)]
        public void OnlyAWarshipReachingItsGoalEndsTheLevel(string tag, bool over)
        {
            // On level 3 the goal is moved onto the last object carrying the given tag. After 2.5
            // s, isGameOver and the fail panel must both match the expected outcome.
            var gm = PlayLevel(3);
            var goal = Find<EnemyTargetGameOver>();
            goal.transform.position = GameObject.FindGameObjectsWithTag(tag).Last().transform.position;
            Wait(2.5f);
            Assert.Equal((over, over), (gm.isGameOver, Shown(gm.GameFailPanel)));
        }

        // The 200x200 map has radius 100; 250 world units reach its edge.
        [Fact]
        public void TheMinimapMarksEnemiesAndAlliesAroundThePlayerAndTurnsItsArrowWithTheHeading()
        {
            PlayLevel(11);
            // Markers are the Image children of the inner map whose names end in " Marker".
            var markers = Find<InnerMap>().GetComponentsInChildren<UnityEngine.UI.Image>().Where(i => i.name.EndsWith(" Marker")).ToArray();
            // Enemies are paired with red, allies with green and the player with white. Level 11
            // must give seven units and seven markers.
            var units = Object.FindObjectsOfType<EnemyTankAI>().Select(e => (e.transform, Color.red))
                .Concat(Object.FindObjectsOfType<AlliesScript>().Select(a => (a.transform, Color.green))).Append((Player.transform, Color.white)).ToArray();
            Assert.Equal((7, 7), (units.Length, markers.Length));
            foreach (var (unit, color) in units)
            {
                // A world offset scales by 100/250 = 0.4, and world z becomes map y. An enemy 50
                // ahead in z therefore sits at map (0, 20).
                var offset = (unit.position - Player.transform.position) * (100f / 250f);
                Assert.Contains(markers, m => m.color == color && Vector3.Distance(new Vector3(offset.x, offset.z, 0), m.transform.localPosition) < 0.1f);
            }
            Player.transform.rotation = Quaternion.Euler(0, 90, 0);
            Wait(0.1f);
            // The heading is checked first so the arrow test below does not pass on an unturned
            // player.
            Assert.InRange(Player.transform.eulerAngles.y, 80f, 100f);
            // The arrow turns the opposite way to the heading: a yaw of 90 puts the arrow's z at
            // 270.
            Assert.Equal(360f - Player.transform.eulerAngles.y, Find<MapArrow>().transform.eulerAngles.z, 1);
        }

        [Fact]
        public void TheMapArrowTurnsWithTheHeadingOnALevelWithNoMarkedTarget()
        {
            // Level 14 has no marked target, and the arrow must still follow the heading.
            PlayLevel(14);
            Player.transform.rotation = Quaternion.Euler(0, 90, 0);
            Wait(0.1f);
            Assert.Equal(360f - Player.transform.eulerAngles.y, Find<MapArrow>().transform.eulerAngles.z, 1);
        }

        [Fact]
        public void AFarEnemyIsHeldAtTheRimOfTheMapsShorterSide()
        {
            PlayLevel(5);
            // A 300x160 map has 160 as its shorter side, giving a rim radius of 80.
            Find<InnerMap>().GetComponent<RectTransform>().sizeDelta = new Vector2(300, 160);
            var truck = Object.FindObjectsOfType<EnemyTankAI>().First();
            // At 2000 ahead the truck maps to 800, far past the rim.
            truck.transform.position = Player.transform.position + new Vector3(0, 0, 2000);
            Wait(0.1f);
            // The marker is held at y 75, which is 80 less 5, half the 10-wide marker checked in
            // the same condition.
            Assert.Contains(Find<InnerMap>().GetComponentsInChildren<RectTransform>(), r => r.name == truck.name + " Marker"
                && Vector3.Distance(new Vector3(0, 80 - 5, 0), r.localPosition) < 0.01f && r.sizeDelta.x == 10);
        }
    }
}
