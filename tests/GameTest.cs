// Shared start for the tests: a clean engine with the example's scenes, driven as the player drives the start.
using System;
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
            Host.Reset();
            Host.Echo = false;
            PlayerPrefs.FilePath = null;
            Scenes.Register();
        }

        // Every test ends with no exception thrown by the game's code.
        public virtual void Dispose() => Assert.Empty(Host.Errors.Select(e => e.GetType().Name + ": " + e.Message + e.StackTrace));

        protected static void Start(int scene, float seconds = 0.5f) { Host.Start(scene); Host.Run(seconds); }
        protected static void Click(string target, object arg = null) { Commands.Click(target, arg?.ToString()); Host.Frame(); }
        protected static void Wait(float seconds) => Host.Run(seconds);
        protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
        protected static bool Shown(GameObject panel) => panel.activeInHierarchy;
    }
}
