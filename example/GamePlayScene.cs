// Scene 2 "GamePlay": the GameManager with its panels and HUD, the chase camera, the 21 gameplay helicopters and one
// root per level 1..20 with its spawn point and the targets its objective counts. The parts the tutorial shares
// (Common, Finish) are internal here.
using System;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using B = Example.Build;

namespace Example
{
    public static class GamePlayScene
    {
        internal static readonly Vector3 Spawn = new Vector3(0f, 30f, -150f);

        internal sealed class Parts
        {
            public GameManager Gm;
            public Transform Canvas, Hud;
            public GameObject[] Helis;
            public GameObject Forward;
        }

        // A row per level: kind*count groups (enemy kinds as in Prefabs.Kinds; "~" moves it along a path to its goal,
        // "$" makes it drop supplies), and the level's other parts: Checkpoint (held 5 s), Supply, Ally (escorted
        // convoy), Spawner (tanks and soldiers), Custom (enemy helicopters one by one), Car (an enemy car attacking an
        // outpost). The enemies stand in pairs down the line ahead of the spawn point, where the aim from the chase camera
        // finds them.
        static readonly string[] Levels =
        {
            "WatchTower*2", "WatchTower*2,Heavy Tank*3,Warship Mediam", "Warship Mediam*2,Warship HighPower~", "Checkpoint*3,Warship Mediam*5",
            "Truck*4", "Supply*4", "Heavy Tank*5,Spawner", "WatchTower*2,Turret*2,Heavy Tank*2,Enemy Heli",
            "Enemy Heli*2,Warship Mediam*2,Boats Bullet*2", "Enemy Heli,Warship HighPower,Checkpoint*2", "Ally*3,Heavy Tank*3", "Ally*3,Heavy Tank*3",
            "Antenna*3", "Checkpoint*3", "Ally*3,Car,Custom", "Truck*3,Heavy Tank~",
            "Ally*5,Soldier*4,Turret*2", "Warship Mediam*8,Warship HighPower*4", "Oil Rig$*2,Oil Rig", "Checkpoint*2,Heavy Tank$*2,Boss Tank",
        };

        // The 21 helicopters CSVReading lists: gun, bomb pivots, missile kinds (Fast, Medium, Slow), nitro. HeliWeapons
        // has bullets and bombs for the first ten alone, so the rest fly with missiles.
        static readonly (string name, int guns, int bombs, string missiles, bool nitro)[] Helis =
        {
            ("Mi-24", 2, 1, "FMS", true), ("Scorpian", 2, 0, "FM", true), ("Sikorsky", 1, 1, "M", false), ("Tomcat", 2, 2, "FS", true),
            ("Apache WAH", 2, 1, "FMS", true), ("Cross-air", 4, 0, "FMS", true), ("Concorde", 2, 2, "", true), ("Reaper", 2, 1, "MS", true),
            ("Chinook", 2, 2, "FMS", true), ("Nighthawk", 2, 1, "FMS", true), ("Osprey", 0, 0, "MS", false), ("Lockheed SR-71", 0, 0, "FM", true),
            ("F-22 Raptor", 0, 0, "FMS", true), ("Glider", 0, 0, "S", false), ("F-35A", 0, 0, "FMS", true), ("B-2 Spirit", 0, 0, "MS", true),
            ("Northrop", 0, 0, "FM", true), ("Thunderbolt", 0, 0, "FMS", false), ("Fighting Falcon", 0, 0, "FM", true), ("Flicker", 0, 0, "F", true),
            ("Ralvario11", 0, 0, "FMS", true),
        };

        // Where the GameManager's panels, texts and buttons sit: a parent (the canvas or a field made by an earlier row)
        // and the fields made under it.
        static readonly string[] Ui =
        {
            "Canvas: InstructionsPanel MessagePanel GamePlayePanel GamePausePanel SettingPanel GameFailPanel GameCompletePanel Watch_Video_Panel RewardedAdsShowPanel LoadingImg",
            "MessagePanel: messageTxt",
            "GamePausePanel: TotalGoldGamePauseTxt TotalDollorGamePauseTxt",
            "SettingPanel: UpDownSlider LeftRightSlider",
            "GameFailPanel: DestroyRewardGameOverTxt AmmoCostGameOvrTxt TotalLevelRewardFailTxt TotalRewardGameCompleteTxt TotalGoldGameOvrTxt TotalDollorGameOvrTxt",
            "GameCompletePanel: RewardGoldTxt DestroyRewardTxtLevComp AmmoCostTxt TotalLevelRewardCompleteTxt TotalGoldGameCmpltTxt TotalDollorGameCmpltTxt",
            "RewardedAdsShowPanel: RewardedBtn",
            "GamePlayePanel: CurrentLevelTxt destroyRewardTxt playerHealthSlider TargetTextsActObj RemainingChkPts targetWaitTimerbar BulletFireBtnObject BombFireBtnObject MediumMissileBtn FastMissileBtn SlowMissileBtn NitroButton FlareLoadingImg MissileAlertImg EmergencyRepairBtn BuyMissileArrow RepairArrow GameCompleteButton",
        };
        static readonly string[] FireButtons = { "BulletFireBtnObject", "BombFireBtnObject", "MediumMissileBtn", "FastMissileBtn", "SlowMissileBtn" };
        static readonly string[] ButtonTexts = { "CurrentBulletsTxt", "RemainingBombsTxt", "RemainingMediumMissilesTxt", "RemainingFastMissilesTxt", "RemainingSlowMissilesTxt" };
        // The texts GameManager.Update writes, in the order of the target slots under TargetTextsActObj.
        static readonly string[] Slots = { "AlliesTxt", "checkpostsTxt", "TanksTxt", "enemiesTxt", "EnemyHeliTxt", "warshipsTxt", "AntinasTxt", "TrucksTxt", "TurretsTxt", "RemainingCheckPointsTxt" };
        // Titles on the panels and labels on the buttons and arrows.
        static readonly (string field, string text)[] Texts =
        {
            ("InstructionsPanel", "Tilt to climb or dive, hold a fire button to shoot"), ("MessagePanel", "Hold the device as you will play and tap Play"),
            ("GamePausePanel", "Paused"), ("SettingPanel", "Settings"), ("GameFailPanel", "Mission Failed"), ("GameCompletePanel", "Mission Complete"),
            ("Watch_Video_Panel", "Not enough cash: watch a video"), ("RewardedAdsShowPanel", "Watch a video to repair"), ("LoadingImg", "Loading..."),
            ("GameCompleteButton", "Mission done: tap to finish"), ("MissileAlertImg", "Missile alert: drop flares"), ("BuyMissileArrow", "Buy missiles"), ("RepairArrow", "Repair"),
        };

        public static void Build()
        {
            var p = Common();
            var roots = new GameObject[Levels.Length];
            var spawns = new GameObject[Levels.Length];
            for (int i = 0; i < Levels.Length; i++) roots[i] = Level(i, Levels[i], out spawns[i]);
            Finish(p, roots, spawns);
        }

        // What both gameplay scenes hold besides their levels.
        internal static Parts Common()
        {
            var p = new Parts();
            // The splash scene's controller outlives the load and this copy gives way to it (AdsController.Awake).
            B.Go<AdsController>("AdsController");
            var cam = B.Go("Main Camera", null, Spawn + new Vector3(0, 5, -10), "MainCamera");
            cam.AddComponent<Camera>();
            var follow = cam.AddComponent<CameraSmoothFollow>();
            (follow.distance, follow.height) = (10f, 5f);
            B.Go<CameraShake2>("CameraShake").camTransform = cam.transform;
            B.Go<missileFollowCamera>("MissileCamera", null, null, "cam2").gameObject.AddComponent<Camera>().enabled = false;
            B.Go<Cam2>("Cam2").gameObject.AddComponent<Camera>().enabled = false;

            B.Sound();

            var gm = p.Gm = B.Go<ValuesSettingScript>("GameManager").gameObject.AddComponent<GameManager>();
            gm.gameObject.AddComponent<ShowToast>();
            (gm.CurrentLvl, gm.CurrentHeli, gm.flares) = (1, 0, Prefabs.Flares);

            var canvas = p.Canvas = B.Ui("Canvas", null).transform;
            canvas.gameObject.tag = "Canvas";
            canvas.gameObject.AddComponent<MobileUtilsScript>();
            foreach (var row in Ui)
            {
                var parts = row.Split(':');
                B.Fields(gm, parts[0] == "Canvas" ? canvas : B.Of(gm, parts[0]), parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            var hud = p.Hud = gm.GamePlayePanel.transform;
            // HeliWeapons reads each fire button's refill image two children down.
            var fills = FireButtons.Select(b => B.Ui<Image>("Fill", B.Ui("Refill", B.Of(gm, b)).transform)).ToArray();
            for (int i = 0; i < FireButtons.Length; i++)
            {
                B.Fields(gm, B.Of(gm, FireButtons[i]), ButtonTexts[i]);
                B.Of(gm, FireButtons[i]).localPosition = new Vector3(560 - 110 * i, -260, 0);
            }
            B.Fields(gm, gm.NitroButton.transform, "NitroRefillImg");
            B.Fields(gm, gm.EmergencyRepairBtn.transform, "EmergencyRepairTxt");
            for (int i = 0; i < Slots.Length; i++) B.Fields(gm, B.Ui("Target" + i, gm.TargetTextsActObj.transform).transform, Slots[i]);
            B.Ui<Slider>("Timer", gm.targetWaitTimerbar.transform);
            gm.destroyRewardTxt.gameObject.AddComponent<Animator>();
            var slots = B.Ui("FireSlots", hud).transform;
            gm.rt = Enumerable.Range(0, 5).Select(i =>
            {
                var r = (RectTransform)B.Ui("FireSlot" + i, slots).transform;
                r.anchorMin = r.anchorMax = new Vector2(0.95f - 0.1f * i, 0.12f);
                return r;
            }).ToArray();
            (gm.UpDownSlider.minValue, gm.UpDownSlider.maxValue, gm.LeftRightSlider.minValue, gm.LeftRightSlider.maxValue) = (1f, 20f, 0.5f, 3f);
            foreach (var (field, text) in Texts) B.Text("Label", B.Of(gm, field), text);
            B.Wire(gm.GameCompleteButton, gm, "OnBtnClick", "19");
            gm.GameCompleteButton.SetActive(false);
            gm.InstructionsPanel.AddComponent<PanelDeactive>();
            p.Forward = B.Ui("ForwardBtn", hud);
            var map = B.Ui<Image>("MiniMap", canvas);
            map.rectTransform.sizeDelta = new Vector2(200, 200);
            map.gameObject.AddComponent<InnerMap>();
            B.Ui<Image>("MapArrow", map.transform).gameObject.AddComponent<MapArrow>();

            // The world all levels share: water and sky per level, the ground, the map's edges and a row of rings.
            var env = gm.Environment = B.Go("Environment", null, null, null, false);
            var water = B.Go<MeshRenderer>("Water", env.transform);
            var sky = env.AddComponent<GeneraliseMaterials>();
            sky.DayWater = water.gameObject;
            sky.skyboxesAndValues = Enumerable.Range(0, 8).Select(i => new GeneraliseMaterials.SkyboxesAndValues
            {
                SkyboxMaterial = new Material { name = "Sky" + i }, Watermaterial = new Material { name = "Water" + i }, FogColor = new Color(0.5f + 0.05f * i, 0.6f, 0.7f),
            }).ToArray();
            B.Box(B.Go("Ground", env.transform, new Vector3(0, -0.5f, 0)), new Vector3(1000, 1, 1000));
            for (int k = 0; k < 4; k++)
            {
                var dir = Quaternion.Euler(0, 90 * k, 0) * Vector3.forward;
                var wall = B.Go("Boundary", env.transform, dir * 500 + Vector3.up * 100, "boundry");
                wall.transform.rotation = Quaternion.LookRotation(-dir);
                B.Box(wall, k % 2 == 0 ? new Vector3(1000, 200, 2) : new Vector3(2, 200, 1000));
            }
            gm.Rings = B.Go("Rings", env.transform);
            for (int i = 0; i < 6; i++)
            {
                // The first ring is the one to fly through; GameManager.ChangeActiveRing readies the next.
                var ring = B.Go(i == 0 ? "ring" : "Ring " + i, gm.Rings.transform, Spawn + new Vector3(0, 0, 30 + 25 * i));
                ring.layer = 2;
                var sprite = ring.AddComponent<SpriteRenderer>();
                if (i == 0) { B.Box(ring, new Vector3(10, 10, 2), true); sprite.color = Color.red; }
            }
            gm.Helis = p.Helis = Enumerable.Range(0, Helis.Length).Select(i => Heli(i, fills[0])).ToArray();
            return p;
        }

        internal static void Finish(Parts p, GameObject[] levels, GameObject[] spawns)
        {
            p.Gm.levels = levels;
            p.Gm.PlayerPosition = spawns;
            B.Fill(p.Gm, p.Hud);
        }


        // A helicopter as GameManager and its scripts walk it: the body (child 0) holds HeliPivot and HeliWeapons; the
        // Particles, explosion, after-burner and height probes are children of the root, which is tagged Player.
        static GameObject Heli(int i, Image bulletFill)
        {
            var (name, guns, bombs, missiles, nitro) = Helis[i];
            var h = B.Go(name, null, Spawn, "Player", false);
            // Ignore Raycast: the aiming rays cast from the camera behind it pass through it.
            h.layer = 2;
            B.Box(h, new Vector3(3, 2.5f, 8));
            var body = h.AddComponent<Rigidbody>();
            (body.mass, body.drag, body.angularDrag) = (6f, 0.5f, 2f);
            var model = B.At("Body", h.transform, Vector3.zero);
            var pivot = B.At("HeliPivot", model.transform, Vector3.zero);
            B.At("MainRotor", pivot.transform, new Vector3(0, 1.5f, 0)).AddComponent<rotateAround>().currentObj = rotateAround.Objct.HeliRoter;
            B.At("TailRotor", pivot.transform, new Vector3(0, 1, -4)).AddComponent<rotateAround>().currentObj = rotateAround.Objct.HeliTailRotor;
            var w = B.At("HeliWeapons", model.transform, Vector3.zero).AddComponent<HeliWeapons>();
            w.FireBulletsPivot = Pivots("Gun", guns, w.transform, new Vector3(0, -1.2f, 3));
            w.FireBombPivot = Pivots("Bomb", bombs, w.transform, new Vector3(0, -1.5f, 0));
            w.FireStingMissilePivot = Pivots("MissilePivot", missiles.Length > 0 ? 2 : 0, w.transform, new Vector3(0, -0.8f, 1));
            w.WeaponsPivot = w.FireBulletsPivot.Concat(w.FireBombPivot).Concat(w.FireStingMissilePivot).ToArray();
            (w.IsFastMissile, w.IsMidiumMissile, w.IsSlowMissile) = (missiles.Contains('F'), missiles.Contains('M'), missiles.Contains('S'));
            (w.AllMissiles, w.AutoDetectEnemies, w.BulletRefillImage) = (Prefabs.Missiles, true, bulletFill);
            (w.BulletReloadTime, w.BombReloadTime, w.RocketReloadTime, w.maxDistance) = (0.1f, 0.5f, 0.6f, 300f);
            w.layerMask = LayerMask.GetMask("enemy");
            w.TargetLockedTexture = w.TargetLockOnTexture = Resources.Load("aim2") as Texture2D;
            B.At("Particles", h.transform, Vector3.zero, false);
            var hc = h.AddComponent<HeliController>();
            hc.Explosion1 = B.At("Explosion", h.transform, Vector3.zero, false);
            hc.NitroAfterBurner = B.At("AfterBurner", h.transform, new Vector3(0, 0, -4));
            (hc.EnableControls, hc.HaveNitroBtn, hc.IsHaveAfterBurner, hc.bulletShootSoundIndex) = (true, nitro, nitro, i % 2);
            (hc.MaxSpeed, hc.MaxAngle, hc.MaxEngineForce, hc.Acceleration) = (25 + i, 30, 100, 1);
            (hc.RotationSpeed, hc.HeliRotSpeed, hc.TiltSpeed, hc.StabilizationForce) = (1.2f, 1, 10, 1);
            // Three probes: below, ahead and below, ahead.
            var height = B.At("HeightSetting", h.transform, Vector3.zero).AddComponent<PlayerHeightSetting>();
            height.layerMask = LayerMask.GetMask("Default");
            foreach (var d in new[] { Vector3.down, new Vector3(0, -1, 1), Vector3.forward }) B.At("Probe", height.transform, d);
            h.AddComponent<Crosshair>();
            // The player's white dot in the middle of the minimap, which keeps the map's arrow on its heading.
            h.AddComponent<MapMarker>().markerColor = Color.white;
            h.AddComponent<AudioSource>().clip = B.Clip("Engine");
            h.AddComponent<HeliSounds>();
            if (name == "Chinook")
            {
                // The Chinook's door gun fires by itself at enemies near it.
                var gun = B.At("AutoGun", h.transform, new Vector3(0, -1, 2)).AddComponent<PlayerAutoShooting>();
                (gun.RayOriginobj, gun.GunMeshParentObj) = (gun.gameObject, B.At("GunMesh", gun.transform, Vector3.zero));
                gun.FirePointPiviotObj = B.At("Muzzle", gun.GunMeshParentObj.transform, new Vector3(0, 0, 1));
                gun.layerMask = LayerMask.GetMask("enemy");
            }
            return h;
        }

        // n pivots side by side, 1.5 apart, around centre.
        static GameObject[] Pivots(string name, int n, Transform parent, Vector3 centre) =>
            Enumerable.Range(0, n).Select(j => B.At(name + j, parent, centre + Vector3.right * (1.5f * j - 0.75f * (n - 1)))).ToArray();

        static GameObject Level(int index, string row, out GameObject spawn)
        {
            var root = B.Go("Level " + (index + 1), null, null, null, false);
            spawn = B.Go("PlayerPosition", root.transform, Spawn);
            float z = -70, next = z;
            int count = 0;
            foreach (var group in row.Split(','))
            {
                var part = group.Split('*');
                string kind = part[0].TrimEnd('~', '$');
                int n = part.Length > 1 ? int.Parse(part[1]) : 1;
                for (int i = 0; i < n; i++)
                {
                    var ahead = Spawn + new Vector3(0, 0, 50 + 40 * i);
                    switch (kind)
                    {
                        case "Checkpoint":
                            var point = B.Go("Checkpoint " + i, root.transform, ahead, "target");
                            point.layer = 2;
                            B.Box(point, new Vector3(20, 20, 20), true);
                            point.AddComponent<TargetCountScript>();
                            break;
                        case "Supply":
                            UnityEngine.Object.Instantiate(Prefabs.Supplies, ahead, Quaternion.identity, root.transform);
                            break;
                        case "Ally": Ally(root.transform, i, n); break;
                        case "Spawner": Spawner(root.transform); break;
                        case "Custom": Custom(root.transform); break;
                        case "Car": Car(root.transform); break;
                        default:
                            var k = Array.Find(Prefabs.Kinds, x => x.name == kind);
                            if (count % 2 == 0) z = next;
                            next = Math.Max(next, z + k.size.z + 12);
                            var pos = new Vector3((count++ % 2 == 0 ? -1 : 1) * (k.size.x / 2 + 1), k.y, z + k.size.z / 2);
                            Target(root.transform, kind, pos, part[0].EndsWith("~"), part[0].EndsWith("$"));
                            break;
                    }
                }
            }
            return root;
        }

        // An enemy in a level; a mover drives 250 ahead, where a warship ends the game (EnemyTargetGameOver) and a tank
        // does through MovementScript.
        internal static EnemyTankAI Target(Transform parent, string kind, Vector3 pos, bool moves = false, bool supplies = false)
        {
            var ai = Prefabs.Enemy(B.Go(kind, parent, pos), kind, moves);
            ai.isHaveSupplies = supplies;
            if (moves)
            {
                var path = Path("Path", parent, pos, pos + Vector3.forward * 250);
                var move = ai.GetComponent<splineMove>();
                (move.pathContainer, move.speed) = (path, 2f);
                ai.gameObject.AddComponent<MovementScript>().WayPointsparent = path.gameObject;
                if (ai.CompareTag("warship"))
                    B.Box(B.Go("Goal", parent, pos + Vector3.forward * 250), new Vector3(40, 20, 40), true).gameObject.AddComponent<EnemyTargetGameOver>();
            }
            return ai;
        }

        internal static PathManager Path(string name, Transform parent, params Vector3[] points)
        {
            var path = B.Go<PathManager>(name, parent);
            for (int i = 0; i < points.Length; i++) B.Go("Waypoint " + i, path.transform, points[i]);
            return path;
        }

        // The convoy the player escorts: allies one behind another on a shared path, each counted by ProtectMe.
        static void Ally(Transform parent, int i, int n)
        {
            var path = parent.Find("ConvoyPath")?.GetComponent<PathManager>()
                ?? Path("ConvoyPath", parent, new Vector3(-30, 1.5f, -120), new Vector3(-30, 1.5f, -40), new Vector3(-30, 1.5f, 40), new Vector3(-30, 1.5f, 120));
            var go = B.Go("Ally Tank " + (i + 1), parent, new Vector3(-30, 1.5f, -130 - 10 * i));
            go.AddComponent<MeshRenderer>();
            B.Box(go, new Vector3(4, 3, 6), false, true);
            var ally = go.AddComponent<AlliesScript>();
            (ally.TotalHealth, ally.ProtectMe, ally.AlliesBullet) = (60, true, Prefabs.AllyShell);
            ally.firePivot = new[] { B.At("FirePivot", go.transform, new Vector3(0, 3.5f, 0)) };
            ally.Blastparticle = B.At("Blast", go.transform, Vector3.zero, false);
            var move = go.AddComponent<splineMove>();
            (move.pathContainer, move.onStart, move.moveToPath, move.speed) = (path, true, true, 5f);
            var ms = go.AddComponent<MovementScript>();
            (ms.IsAlly, ms.WayPointsparent) = (true, path.gameObject);
        }

        // Level 7's spawner: tanks (counted as tanks) and soldiers come down two paths toward the player.
        static void Spawner(Transform parent)
        {
            var s = B.Go<EnemiesSpawning>("EnemySpawner", parent);
            (s.EnemyTank, s.EnemySoldier, s.targetTag, s.tempEnemy) = (Prefabs.HeavyTank, Prefabs.Soldier, "tank", "tempenemy");
            s.SpawnPoints = new[] { -40, 40 }.Select(x => Path("SpawnPath", parent, new Vector3(x, 1.5f, 150), new Vector3(x / 4, 1.5f, 60), new Vector3(x / 10, 1.5f, 0)).gameObject).ToArray();
        }

        // Enemy helicopters, one after another, patrolling the line ahead.
        static void Custom(Transform parent)
        {
            var s = B.Go<CustomEnemySpawning>("HeliSpawner", parent);
            s.EnemyPrefab = Prefabs.EnemyHeli;
            s.WayPointOrPointToSpawn = Path("HeliPatrol", parent, new Vector3(-5, 32, 40), new Vector3(5, 32, 140)).gameObject;
            (s.TotalEnemiesToSpawn, s.TimeDelayToSpawn) = (2, 5);
        }

        // An enemy car that drives to its attack point and shells the outpost tagged "Enemy".
        static void Car(Transform parent)
        {
            var outpost = B.Go("Outpost", parent, new Vector3(40, 5, 90), "Enemy");
            B.Box(outpost, new Vector3(10, 10, 10));
            var go = B.Go("Enemy Car", parent, new Vector3(40, 1.5f, -40));
            go.layer = LayerMask.NameToLayer("enemy");
            B.Box(go, new Vector3(3, 2, 5), false, true);
            go.AddComponent<MapMarker>();
            go.AddComponent<UnityEngine.AI.NavMeshAgent>();
            var car = go.AddComponent<enemycar>();
            car.attackpoint = B.Go("AttackPoint", parent, new Vector3(40, 1.5f, 20));
            car.cargun = B.At("Gun", go.transform, new Vector3(0, 1.5f, 0));
            car.firingpositionmain = B.At("Barrel", car.cargun.transform, new Vector3(0, 0, 1));
            car.firingposition = B.At("Muzzle", car.firingpositionmain.transform, new Vector3(0, 0, 2));
            car.enginesmoke = B.At("EngineSmoke", go.transform, Vector3.zero, false);
            (car.explosion, car.bullet, car.accuracy) = (Prefabs.Explosion, Prefabs.EnemyShell, 2f);
        }
    }
}
