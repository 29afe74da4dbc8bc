// Registers the game's four scenes by build index and name, and the prefabs the scripts load or spawn.
using System;
using UnityEngine;

namespace Example
{
    public static class Scenes
    {
        public static void Register(bool oldMenu = false)
        {
            Prefabs.Register();
            Scene(0, "Splash", SplashScene.Build);
            Scene(1, "MainMenu", oldMenu ? OldMenuScene.Build : MainMenuScene.Build);
            Scene(2, "GamePlay", GamePlayScene.Build);
            Scene(3, "GamePlayTutorial", TutorialScene.Build);
        }

        // The start notes the frame each scene was built in, for the clicks that follow.
        static void Scene(int index, string name, Action build) =>
            Host.RegisterScene(index, name, () => { build(); Commands.LoadedAt = Time.frameCount; });
    }
}
