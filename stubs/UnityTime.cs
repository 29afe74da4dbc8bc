// Stand-in for UnityEngine.Time: the host's frame clock, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static float frameDelta, scaledTime, unscaled;
        internal static bool inFixed;
        /// <summary>
        /// This is a constant here, while Unity lets fixedDeltaTime be set.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta * timeScale;
        public static float unscaledDeltaTime => frameDelta;
        public static float time => scaledTime;
        public static float unscaledTime => unscaled;
        public static float realtimeSinceStartup => unscaled;
        internal static void ResetState() { frameDelta = scaledTime = unscaled = 0; timeScale = 1; frameCount = 0; inFixed = false; }
    }
}
