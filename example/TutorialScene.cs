// Scene 3 "GamePlayTutorial": the gameplay parts (GamePlayScene.Common) with the TutorialManager and its panels, and the
// training ground laid out ahead in the order the steps ask for it: stars, three watchtowers, five tanks, a turret
// carrying the mission plan, and a warship carrying an enemy helicopter.
using System;
using SWS;
using UnityEngine;
using B = Example.Build;

namespace Example
{
    /// <summary>
    /// Builds the tutorial on top of the shared gameplay scene: each panel, objective and target is
    /// placed where the TutorialManager's steps look for it, and all targets hang under one
    /// Training Ground root that Finish receives together with the spawn point.
    /// </summary>
    public static class TutorialScene
    {
        /// <summary>
        /// Each pair is a TutorialManager field name and the text of the Label placed under the
        /// object the loop gets for that field on the canvas.
        /// </summary>
        static readonly (string field, string text)[] Panels =
        {
            ("ButtonHelpPanel1", "Hold the arrows to turn"), ("ButtonHelpPanel2", "Forward flies ahead, Nitro boosts"),
            ("ClickToCompleteBox", "Tap to complete"), ("buyMoreMissilesPanel", "Out of missiles: get more"), ("loadingPanel", "Loading..."),
        };
        /// <summary>
        /// Each pair works like Panels, but the objects go on the HUD rather than on the canvas.
        /// </summary>
        static readonly (string field, string text)[] Objectives =
        {
            ("objective1", "Destroy the 3 watchtowers"), ("Objective2", "Destroy the 5 tanks with missiles"),
            ("Objective3", "Collect the mission plan"), ("Objective4", "Destroy the warship and its helicopter"),
        };

        public static void Build()
        {
            var p = GamePlayScene.Common();
            var gm = p.Gm;
            // The tutorial reuses the GameManager's own panels and buttons rather than making its
            // own, so its calibration panel is the GameManager's message panel.
            var tm = gm.gameObject.AddComponent<TutorialManager>();
            tm.gameManager = gm;
            tm.valuesSettingScript = gm.GetComponent<ValuesSettingScript>();
            tm.gamePlaypanel = gm.GamePlayePanel;
            tm.CalibrationPanel = gm.MessagePanel;
            tm.bulletFireButton = gm.BulletFireBtnObject;
            tm.BombFireButton = gm.BombFireBtnObject;
            tm.MissileFireButton = gm.MediumMissileBtn;
            tm.NitroBtnObj = gm.NitroButton;
            tm.buyMissileArrow = gm.BuyMissileArrow;
            tm.ForwardBtnObj = p.Forward;
            // The inner call gives the GeneralMessagePanel under the canvas; its transform then
            // holds GeneralMessageTxt.
            B.Fields(tm, B.Fields(tm, p.Canvas, "GeneralMessagePanel").transform, "GeneralMessageTxt");
            foreach (var (field, text) in Panels) B.Text("Label", B.Fields(tm, p.Canvas, field).transform, text);
            foreach (var (field, text) in Objectives) B.Text("Label", B.Fields(tm, p.Hud, field).transform, text);
            // TutorialManager.Start leaves these as the scene has them.
            tm.buyMoreMissilesPanel.SetActive(false);
            tm.loadingPanel.SetActive(false);
            tm.Objective3.SetActive(false);

            var root = B.Go("Training Ground", null, null, null, false);
            var spawn = B.Go("PlayerPosition", root.transform, GamePlayScene.Spawn);
            tm.RingObj = B.Go("Stars", root.transform);
            // The stars run straight ahead of the spawn, 20 units apart. Star 1 is 25 units along
            // z from the spawn, and Star 5 is 25 + 20 × 4 = 105.
            for (int i = 0; i < 5; i++) B.Go<SpriteRenderer>("Star " + (i + 1), tm.RingObj.transform, GamePlayScene.Spawn + new Vector3(0, 0, 25 + 20 * i));
            tm.PositionToCheckPosts = B.Go("CheckPostsView", root.transform, new Vector3(0, 30, 0)).transform;
            // Each watchtower stands at height 10. For i = 0 it is at (-4, 80), for i = 1 at (4,
            // 80), and for i = 2 at (0, 100) in x and z, one behind the gap between the first two.
            for (int i = 0; i < 3; i++) GamePlayScene.Target(root.transform, "WatchTower", new Vector3(i == 2 ? 0 : 8 * i - 4, 10, i == 2 ? 100 : 80));
            for (int i = 0; i < 5; i++)
                GamePlayScene.Target(root.transform, "Heavy Tank", new Vector3(6 * Mathf.Cos(i * 1.2566f), 1.5f, 170 + 6 * Mathf.Sin(i * 1.2566f)));
            GamePlayScene.Target(root.transform, "Turret", new Vector3(0, 26, 240), false, true);
            // The warship lets its helicopter go when first hit (EnemyTankAI.OnHit); until then the helicopter sleeps.
            var ship = GamePlayScene.Target(root.transform, "Warship Mediam", new Vector3(0, 3, 330));
            ship.IsHaveHeli = true;
            var heli = Prefabs.Enemy(B.Go("Enemy Heli", ship.transform, new Vector3(0, 8, 330)), "Enemy Heli", true);
            // With its script, collider and spline mover off, the helicopter neither acts nor
            // moves, and bullet rays and triggers cannot reach it.
            heli.enabled = false;
            heli.GetComponent<BoxCollider>().enabled = false;
            var patrol = heli.GetComponent<splineMove>();
            patrol.enabled = false;
            patrol.loopType = splineMove.LoopType.loop;
            // The patrol loops around a 16 × 40 rectangle at height 32, which spans z 310 to 350
            // around the ship's z of 330.
            patrol.pathContainer = GamePlayScene.Path("HeliPatrol", root.transform, new Vector3(-8, 32, 310), new Vector3(8, 32, 310), new Vector3(8, 32, 350), new Vector3(-8, 32, 350));

            // The arrow over the helicopter GameManager will pick, pointing at the nearest star.
            int sel = MainMenuManagerNew.SelectedLevel == 0 ? gm.CurrentHeli : MainMenuManagerNew.currentSelectedheli;
            // Clamp keeps the index inside Helis: a selection of -1 gives helicopter 0, and a
            // selection past the end gives the last one.
            var arrow = B.At("DirectionArrow", p.Helis[Math.Clamp(sel, 0, p.Helis.Length - 1)].transform, new Vector3(0, 2, 3));
            B.At("Arrow", arrow.transform, Vector3.zero);
            arrow.AddComponent<DirForPlayer>().ParentObj = tm.RingObj;
            tm.HeliDirectionArrow = arrow;
            B.Fill(tm, p.Hud);
            GamePlayScene.Finish(p, new[] { root }, new[] { spawn });
        }
    }
}
