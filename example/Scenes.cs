// Registers the game's four scenes by build index and name, and the prefabs the scripts load or spawn.
using UnityEngine;

namespace Example
{
    public static class Scenes
    {
        public static void Register(bool oldMenu = false)
        {
            Prefabs.Register();
            Host.RegisterScene(0, "Splash", SplashScene.Build);
            Host.RegisterScene(1, "MainMenu", oldMenu ? OldMenuScene.Build : MainMenuScene.Build);
            Host.RegisterScene(2, "GamePlay", GamePlayScene.Build);
            Host.RegisterScene(3, "GamePlayTutorial", TutorialScene.Build);
        }
    }
}
