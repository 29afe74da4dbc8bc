// Stand-in for UnityEngine.Debug: log lines go through Host.Print; the scene-view drawing calls draw nothing here.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.Print(message);
        public static void LogError(object message) => Host.Print(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
