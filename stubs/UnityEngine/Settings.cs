// A stand-in of the Unity engine, written for this project: Unity can't run here. Time runs a fixed
// 1/60 s a frame, keys come from the Engine, and log lines and opened addresses are recorded.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return 1f / 60; }
        }

        public static float time
        {
            get { return Engine.FrameCount / 60f; }
        }
    }

    public enum KeyCode
    {
        W,
        A,
        S,
        D,
        O,
        P
    }

    /// <summary>One key at a time: the one the Engine holds this frame.</summary>
    public static class Input
    {
        internal static KeyCode? Held;
        internal static KeyCode? Before;

        public static bool GetKeyDown(KeyCode key)
        {
            return Held == key && Before != key;
        }

        public static bool GetKey(KeyCode key)
        {
            return Held == key;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Before == key && Held != key;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Record("log", message.ToString());
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
        {
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>Opens nothing; the address is recorded.</summary>
        public static void OpenURL(string url)
        {
            Engine.Record("url", url);
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }
}
