// Stand-in for the Unity engine's Input: key and mouse state that the Player and the tests set
// (SetKey, PressKey), read by the game with the engine's calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> _downFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> _upFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> _releaseFrame = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>Holds the key down, or lets it go, from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down == _held.Contains(key))
                return;
            if (down)
            {
                _held.Add(key);
                _downFrame[key] = Time.frameCount + 1;
            }
            else
            {
                _held.Remove(key);
                _upFrame[key] = Time.frameCount + 1;
            }
        }

        /// <summary>The key goes down for the next frame and up the frame after.</summary>
        public static void PressKey(KeyCode key)
        {
            SetKey(key, true);
            _releaseFrame[key] = Time.frameCount + 2;
        }

        internal static void BeginFrame()
        {
            foreach (var release in _releaseFrame.Where(r => r.Value <= Time.frameCount).ToList())
            {
                _releaseFrame.Remove(release.Key);
                _held.Remove(release.Key);
                _upFrame[release.Key] = Time.frameCount;
            }
        }

        internal static void Reset()
        {
            _held.Clear();
            _downFrame.Clear();
            _upFrame.Clear();
            _releaseFrame.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) => _held.Contains(key) && _downFrame[key] <= Time.frameCount;
        public static bool GetKeyDown(KeyCode key) => _downFrame.TryGetValue(key, out int f) && f == Time.frameCount;
        /// <summary>The key by the engine's name for it ("escape", "left shift", "a").</summary>
        public static bool GetKeyDown(string name) => GetKeyDown(KeyByName(name));
        public static bool GetKeyUp(KeyCode key) => _upFrame.TryGetValue(key, out int f) && f == Time.frameCount;
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static bool anyKey => _held.Any(GetKey);
        public static bool anyKeyDown => _downFrame.Values.Any(f => f == Time.frameCount);

        private static KeyCode KeyByName(string name)
        {
            // Names are matched against this enum's member names, case ignored and spaces removed,
            // so "left shift" finds LeftShift. Engine names that differ from those members, such
            // as "up" for the up arrow, throw here, unlike Unity, which accepts them.
            if (System.Enum.TryParse(name.Replace(" ", string.Empty), true, out KeyCode key))
                return key;
            throw new System.ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    /// <summary>The engine's key codes, with its numbers.</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Exclaim = 33,
        DoubleQuote = 34,
        Hash = 35,
        Dollar = 36,
        Ampersand = 38,
        Quote = 39,
        LeftParen = 40,
        RightParen = 41,
        Asterisk = 42,
        Plus = 43,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58,
        Semicolon = 59,
        Less = 60,
        Equals = 61,
        Greater = 62,
        Question = 63,
        At = 64,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        Caret = 94,
        Underscore = 95,
        BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        KeypadEquals = 272,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300,
        CapsLock = 301,
        ScrollLock = 302,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
    }
}
