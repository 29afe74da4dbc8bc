// Shared start for the tests: a clean engine with the example's scenes, driven as the player drives the start.
using System;
using System.Globalization;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class GameTest : IDisposable
    {
        protected GameTest()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Host.Reset();
            Host.Echo = false;
            PlayerPrefs.FilePath = null;
            Scenes.Register();
        }

        // Every test ends with no exception thrown by the game's code.
        public virtual void Dispose() => Assert.Empty(Host.Errors.Select(e => e.GetType().Name + ": " + e.Message + e.StackTrace));

        protected static void Start(int scene, float seconds = 0.5f) { Host.Start(scene); Host.Run(seconds); }
        // A press the player can make: a hidden or locked button fails the test.
        protected static void Click(string target, object arg = null) { Assert.Null(Commands.Click(target, arg?.ToString())); Host.Frame(); }
        protected static void Wait(float seconds) => Host.Run(seconds);
        protected static void Until(Func<bool> done, float seconds = 20) { for (float t = 0; t < seconds && !done(); t += Host.FrameLength) Host.Frame(); }
        protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
        protected static bool Shown(GameObject panel) => panel.activeInHierarchy;
        protected static int Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");
        protected static ValuesSettingScript Values => ValuesSettingScript.instance;
        protected static int Dollars => PlayerPrefs.GetInt("dollor");
        protected static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();

        // Holds the machine gun on level 1's two watchtowers, from the spawn, until the complete button shows.
        protected static void ClearLevelOne()
        {
            Click("GameManager.OnBtnClick", 7);
            Wait(10);
            Click("GameManager.OnBtnClick", 8);
        }

        // A returning player (tutorial done) in the main menu.
        protected static void ToMenu() { PlayerPrefs.SetInt("tutorial", 1); Start(0, 1.5f); }

        // From the menu into a level with a helicopter, as "16" does once they are picked; "11" starts play.
        protected static GameManager PlayLevel(int level, int heli = 0)
        {
            ToMenu();
            MainMenuManagerNew.SelectedLevel = level;
            MainMenuManagerNew.currentSelectedheli = heli;
            MainMenuManagerNew.LevelDifficulty = 1;
            UnityEngine.SceneManagement.SceneManager.LoadScene(2);
            Wait(1);
            Click("GameManager.OnBtnClick", 11);
            return Find<GameManager>();
        }
    }
}
