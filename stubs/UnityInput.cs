// Stand-in for UnityEngine's Input, KeyCode, Screen and Handheld. The host queues the player's input for the next
// frame (PressKey, SetMouse, SetAcceleration); the host's loop applies it in BeginFrame and ends one-frame flags in EndFrame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<KeyCode> pressQueue = new List<KeyCode>(), releaseQueue = new List<KeyCode>();
        static readonly bool[] buttons = new bool[3], nextButtons = new bool[3], buttonDown = new bool[3], buttonUp = new bool[3];
        static Vector3 accel, nextAccel, mouse, nextMouse;

        public static Vector3 acceleration => accel;
        public static Vector3 mousePosition => mouse;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => button >= 0 && button < 3 && buttons[button];
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && buttonDown[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && buttonUp[button];

        // Host side: a key tap is down in the coming frame and up in the one after.
        public static void PressKey(KeyCode key) => pressQueue.Add(key);
        // Host side: the mouse (or a touch) at a screen position, the button held or not, from the coming frame on.
        public static void SetMouse(Vector3 position, bool held, int button = 0)
        {
            nextMouse = position;
            nextButtons[button] = held;
        }
        // Host side: the device's tilt from the coming frame on.
        public static void SetAcceleration(Vector3 value) => nextAccel = value;

        public static void BeginFrame()
        {
            accel = nextAccel;
            mouse = nextMouse;
            for (int i = 0; i < 3; i++)
            {
                buttonDown[i] = nextButtons[i] && !buttons[i];
                buttonUp[i] = !nextButtons[i] && buttons[i];
                buttons[i] = nextButtons[i];
            }
            foreach (var key in releaseQueue) if (held.Remove(key)) up.Add(key);
            releaseQueue.Clear();
            foreach (var key in pressQueue) if (held.Add(key)) { down.Add(key); releaseQueue.Add(key); }
            pressQueue.Clear();
        }

        public static void EndFrame()
        {
            down.Clear();
            up.Clear();
            for (int i = 0; i < 3; i++) buttonDown[i] = buttonUp[i] = false;
        }

        internal static void ResetState()
        {
            held.Clear(); down.Clear(); up.Clear(); pressQueue.Clear(); releaseQueue.Clear();
            for (int i = 0; i < 3; i++) buttons[i] = nextButtons[i] = buttonDown[i] = buttonUp[i] = false;
            accel = nextAccel = mouse = nextMouse = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
        internal static void ResetState() { width = 1280; height = 720; sleepTimeout = SleepTimeout.SystemSetting; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Handheld
    {
        // How many times the game asked the device to vibrate, for the host and tests to read.
        public static int vibrations { get; private set; }
        public static void Vibrate() => vibrations++;
        internal static void ResetState() => vibrations = 0;
    }
}
