// Part of the UnityEngine stand-in: Input (no device: only the player's taps, no touches), Touch,
// TouchPhase, KeyCode, Screen (a fixed 960x640 screen) and SystemInfo.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3
    }

    /// <summary>The player has no keyboard, touch screen or accelerometer; its mouse only taps
    /// (Tap), with the left button.</summary>
    public static class Input
    {
        static Vector3 position;
        static int downFrame = -1, upFrame = -1;

        static Input() { EngineLoop.Resetting += () => { position = Vector3.zero; downFrame = upFrame = -1; }; }

        /// <summary>Not Unity API: the player's tap at a screen point; the left button goes down in
        /// the next frame and comes up in the one after.</summary>
        public static void Tap(Vector3 screenPosition)
        {
            position = screenPosition;
            downFrame = Time.frameCount + 1;
            upFrame = downFrame + 1;
        }

        public static Vector3 mousePosition { get { return position; } }
        public static bool GetMouseButton(int button) { return button == 0 && Time.frameCount >= downFrame && Time.frameCount < upFrame; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == downFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == upFrame; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static Vector3 acceleration { get { return Vector3.zero; } }
    }

    public static class Screen
    {
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public static class SystemInfo
    {
        static string uniqueId;

        /// <summary>From UNITY_DEVICE_ID when set, otherwise a stable hash of the machine and user.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uniqueId == null)
                {
                    string id = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
                    if (string.IsNullOrEmpty(id))
                    {
                        byte[] hash = System.Security.Cryptography.SHA1.HashData(
                            System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                        id = Convert.ToHexString(hash).ToLowerInvariant();
                    }
                    uniqueId = id;
                }
                return uniqueId;
            }
        }
        public static string deviceModel { get { return "Stand-in Player"; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static int graphicsMemorySize { get { return 0; } }
    }
}
