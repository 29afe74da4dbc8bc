// The prefabs the scripts load from Resources or spawn: the player's bullets and bombs (Bullets/*), missiles, the enemy
// rocket and shell (Bullets/BulletForEnemy), the allies' shell, explosion, flares, Supplies, BoundaryImage, a one-shot
// sound and the enemies the spawners make. Kept in fields for the scene builders.
using System;
using SWS;
using UnityEngine;

namespace Example
{
    public static class Prefabs
    {
        public static GameObject Explosion, Flares, Sound, EnemyShell, AllyShell, Rocket, Supplies, BoundaryImage, HeavyTank, Soldier, EnemyHeli;
        public static GameObject[] Missiles;

        // Enemy kinds: the name EnemyTankAI tells the kind by, the tag GameManager counts, box size, height of the centre,
        // rockets or bullets, seconds between shots (0: unarmed), and the health of the kinds EnemyTankAI gives none.
        internal static readonly (string name, string tag, Vector3 size, float y, bool rockets, float delay, float health)[] Kinds =
        {
            ("WatchTower", "watchtower", new Vector3(6, 20, 6), 10, false, 1f, 0),
            ("Heavy Tank", "tank", new Vector3(4, 3, 6), 1.5f, true, 4f, 0),
            ("Boss Tank", "tank", new Vector3(6, 4, 8), 2, true, 3f, 0),
            ("Warship Mediam", "warship", new Vector3(10, 6, 30), 3, false, 1f, 0),
            ("Warship HighPower", "warship", new Vector3(12, 8, 40), 4, true, 3f, 0),
            ("Enemy Heli", "enemyheli", new Vector3(3, 2, 6), 32, false, 1f, 0),
            ("Boats Bullet", "warship", new Vector3(3, 2, 8), 1, false, 1f, 0),
            ("Soldier", "tempenemy", new Vector3(1, 2, 1), 1, false, 1.5f, 0),
            ("Turret", "turret", new Vector3(4, 4, 4), 2, false, 1f, 0),
            ("Truck", "truck", new Vector3(3, 3, 7), 1.5f, false, 0, 200),
            ("Antenna", "antenna", new Vector3(2, 24, 2), 12, false, 0, 250),
            ("Oil Rig", "enemy", new Vector3(20, 16, 20), 8, false, 0, 900),
        };

        public static void Register()
        {
            Explosion = Host.Prefab("Explosion", go => go.AddComponent<SelfDestroy>().timeDelay = 2f);
            Flares = Host.Prefab("Flares", go => go.AddComponent<SelfDestroy>().timeDelay = 3f);
            Sound = Host.Prefab("SoundSource", go => { go.AddComponent<AudioSource>(); go.AddComponent<SelfDestroy>().timeDelay = 2f; });
            foreach (var n in new[] { "1", "2", "3", "4", "L1", "L2", "L3", "L4", "L5" })
                Resources.Register("Bullets/EnemyBullet" + n, Shot("EnemyBullet" + n, "bullet", 150f));
            foreach (var n in new[] { "Blue1", "Green2", "Pink3", "Redish4", "BlueO5", "GreenO6", "PinkO7", "RedishO8" })
                Resources.Register("Bullets/EnemyBulletB" + n, Shot("EnemyBulletB" + n, "bomb", 90f));
            Resources.Register("Bullets/BulletForEnemy", EnemyShell = Shell("BulletForEnemy"));
            AllyShell = Shell("AllyBullet");
            Resources.Register("Supplies", Supplies = Host.Prefab("Supplies", go =>
            {
                go.tag = "supplies";
                go.layer = 2;
                Build.Box(go, new Vector3(6, 6, 6), true);
            }));
            Resources.Register("BoundaryImage", BoundaryImage = Host.Prefab("BoundaryImage", go => go.AddComponent<SpriteRenderer>()));
            Rocket = Host.Prefab("EnemyRocket", go =>
            {
                go.tag = "enemymissile";
                go.AddComponent<AudioSource>();
                Flame(go, true);
                go.AddComponent<EnemyRocket>().Explosion = Explosion;
            });
            Missiles = new[] { Missile("Missile Fast", MissileScript.MissileTypes.ThinFastSpeed), Missile("Missile Medium", MissileScript.MissileTypes.mediamNormalSpeed),
                Missile("Missile Slow", MissileScript.MissileTypes.ThickSlowSpeed) };
            HeavyTank = Host.Prefab("Heavy Tank", go => Enemy(go, "Heavy Tank", true));
            Soldier = Host.Prefab("Soldier", go => Enemy(go, "Soldier"));
            EnemyHeli = Host.Prefab("Enemy Heli", go => Enemy(go, "Enemy Heli", true).GetComponent<splineMove>().loopType = splineMove.LoopType.pingPong);
        }

        // A player's bullet or bomb (BulletScript tells them by tag); PlayerAutoShooting moves its first child. Shots
        // are triggers on a kinematic body (so an enemy counts a hit once, in the shot's trigger message), kept out of
        // the aiming casts on the Ignore Raycast layer.
        static GameObject Shot(string name, string tag, float speed) => Host.Prefab(name, go =>
        {
            go.tag = tag;
            go.layer = 2;
            Build.Box(go, new Vector3(0.3f, 0.3f, 1f), true, true);
            go.AddComponent<BulletScript>().BulletOrBombSpeed = speed;
            Build.At("Tracer", go.transform, Vector3.zero);
        });

        static GameObject Shell(string name) => Host.Prefab(name, go =>
        {
            go.layer = 2;
            Build.Box(go, new Vector3(0.4f, 0.4f, 1f), true, true);
            go.AddComponent<ExplodingProjectile>().Explosion = Explosion;
        });

        // A trigger box with the two children (flame and trail) that missiles and rockets switch off when they end; on
        // Ignore Raycast, out of the missile's own collision ray and the aiming casts.
        static void Flame(GameObject go, bool kinematic)
        {
            go.layer = 2;
            Build.Box(go, new Vector3(0.5f, 0.5f, 2f), true, kinematic);
            var body = go.GetComponent<Rigidbody>() ?? go.AddComponent<Rigidbody>();
            body.useGravity = false;
            Build.At("Flame", go.transform, new Vector3(0, 0, -1));
            Build.At("Trail", go.transform, new Vector3(0, 0, -2));
        }

        static GameObject Missile(string name, MissileScript.MissileTypes type) => Host.Prefab(name, go =>
        {
            go.tag = "missile";
            Flame(go, false);
            var m = go.AddComponent<MissileScript>();
            m.CurrentMissile = type;
            m.Explosion = Explosion;
            m.layerMask = LayerMask.GetMask("Default", "enemy");
        });

        // An enemy of the given kind on go: box, kinematic body, mesh, and the children EnemyTankAI uses (model with the
        // soldier's animator first, fire point, explosion, smoke, and the top a watchtower loses last).
        internal static EnemyTankAI Enemy(GameObject go, string kind, bool moves = false)
        {
            var k = Array.Find(Kinds, x => x.name == kind);
            go.tag = k.tag;
            go.layer = LayerMask.NameToLayer("enemy");
            go.AddComponent<MeshRenderer>();
            Build.Box(go, k.size, false, true);
            var model = Build.At("Model", go.transform, Vector3.zero);
            model.AddComponent<MeshRenderer>();
            model.AddComponent<Animator>();
            var ai = go.AddComponent<EnemyTankAI>();
            ai.Firepoints = new[] { Build.At("Firepoint", go.transform, new Vector3(0, k.size.y / 2 + 2, 0)) };
            ai.Explosion = Build.At("Explosion", go.transform, Vector3.zero, false);
            ai.SmokeEffect = Build.At("Smoke", go.transform, Vector3.zero, false);
            Build.At("Top", go.transform, new Vector3(0, k.size.y / 2, 0)).AddComponent<MeshRenderer>();
            ai.IsFire = k.delay > 0;
            ai.fireDelayTime = k.delay;
            ai.currentWeapon = k.rockets ? EnemyTankAI.Weapon.Rocket : EnemyTankAI.Weapon.bullets;
            ai.Rocket = Rocket;
            ai.IsHasGuidedMissile = kind == "Boss Tank";
            ai.IsWarship = k.tag == "warship";
            ai.TotalHealth = k.health;
            if (moves)
            {
                var m = go.AddComponent<splineMove>();
                m.onStart = true;
                m.speed = 3f;
            }
            return ai;
        }
    }
}
