// Stand-in for the Unity engine (UnityEngine.Input): keys, mouse buttons and axes are set by the host
// (the example from typed lines, a test by its own call through EngineHost). A key pressed for a frame
// is "down" in that frame and held until it is released.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
        public Vector3 rotationRate { get; internal set; }
        public Vector3 gravity { get; internal set; } = new Vector3(0, -1, 0);
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }
        public static Vector2 mouseScrollDelta { get; internal set; }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool multiTouchEnabled { get; set; }
        /// <summary>
        /// Always zero in this stub, unlike Unity, which reports the touches on the screen.
        /// </summary>
        public static int touchCount => 0;
        public static Vector3 acceleration => Vector3.zero;
        public static string inputString { get; internal set; } = "";
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;

        internal static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        internal static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
        internal static void SetAxis(string name, float value) => axes[name] = value;
        internal static void EndFrame() { down.Clear(); up.Clear(); inputString = ""; mouseScrollDelta = Vector2.zero; }
        internal static void ResetAll() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); mousePosition = Vector3.zero; inputString = ""; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        /// <summary>
        /// An axis the host never set gives 0 in this stub, unlike Unity, which throws for an axis
        /// not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0f;
        /// <summary>
        /// True in every frame the axis is non-zero in this stub, unlike Unity, which gives true
        /// only in the frame the button is pressed.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => GetAxis(buttonName) != 0f;
        /// <summary>
        /// Always false in this stub, unlike Unity, which gives true in the frame the button is
        /// released.
        /// </summary>
        public static bool GetButtonUp(string buttonName) => false;

        /// <summary>Key names as Unity's string overloads take them ("a", "space", "left shift", "up", "[1]"...).</summary>
        public static KeyCode Parse(string name)
        {
            name = name.Trim().ToLowerInvariant();
            switch (name)
            {
                case "space": return KeyCode.Space;
                case "return": case "enter": return KeyCode.Return;
                case "escape": return KeyCode.Escape;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "tab": return KeyCode.Tab;
                case "backspace": return KeyCode.Backspace;
            }
            if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return KeyCode.A + (name[0] - 'a');
            if (name.Length == 1 && name[0] >= '0' && name[0] <= '9') return KeyCode.Alpha0 + (name[0] - '0');
            if (name.Length == 3 && name[0] == '[' && char.IsDigit(name[1])) return KeyCode.Keypad0 + (name[1] - '0');
            if (Enum.TryParse(name, true, out KeyCode k)) return k;
            throw new ArgumentException($"Input Key named: {name} is unknown");
        }
    }
}
