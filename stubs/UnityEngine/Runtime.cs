// Stand-in for the Unity engine's runtime services: Time, Application, Screen, Cursor, SystemInfo,
// Debug (to the console), Gizmos (nothing is drawn here) and the script attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        private static float _timeScale = 1f;

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = Math.Max(0f, value); }
        }

        internal static bool inFixedStep;
        public static float unscaledDeltaTime { get; private set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : unscaledDeltaTime * _timeScale;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This comes from game time like unscaledTime, growing by FrameTime per Step. In Unity it
        /// follows the wall clock.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            time += step * _timeScale;
        }

        internal static void Reset()
        {
            _timeScale = 1f;
            fixedDeltaTime = 0.02f;
            unscaledDeltaTime = 0f;
            time = 0f;
            unscaledTime = 0f;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        English = 10
    }

    public enum LogType
    {
        Error = 0,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;

        /// <summary>
        /// These are fixed values here. Unity reports whether the editor is running, whether play
        /// mode is on, and the platform actually in use.
        /// </summary>
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>
        /// The folder for saves and options: the one that the environment variable
        /// UNITY_PERSISTENT_DATA_PATH names, else a folder in the user's local application data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PartyGame");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Asks the player to load the scene at the end of this frame.</summary>
        public static void LoadLevel(string name)
        {
            // This only records the name. Unlike Unity, nothing is loaded until the Player calls
            // ClearScene and SceneLoaded.
            PlayerLoop.RequestLevel(name);
        }

        public static void Quit()
        {
            // This only raises a flag. Unlike a Unity player, the process does not exit.
            PlayerLoop.QuitRequested = true;
        }

        /// <summary>
        /// Writes the screen as a PNG file. Nothing is rendered here, so the picture is the
        /// screen's size in black.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            int width = Screen.width, height = Screen.height;
            var raw = new MemoryStream();
            using (var zlib = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                    zlib.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            WritePngChunk(png, "IHDR", header);
            WritePngChunk(png, "IDAT", raw.ToArray());
            WritePngChunk(png, "IEND", new byte[0]);
            File.WriteAllBytes(filename, png.ToArray());
        }

        private static void WritePngChunk(Stream png, string type, byte[] data)
        {
            var head = new byte[8];
            WriteBigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++)
                head[4 + i] = (byte)type[i];
            png.Write(head, 0, 8);
            png.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            WriteBigEndian(tail, 0, crc ^ 0xFFFFFFFF);
            png.Write(tail, 0, 4);
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable here but read-only in Unity, where Screen.SetResolution changes them.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This gives the machine name, not the per-device identifier that Unity derives.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }

    public static class Debug
    {
        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log)
                Console.Out.WriteLine(text);
            else
                Console.Error.WriteLine(type + ": " + text);
            // The stack trace passed to the log callback is always empty here, whereas Unity
            // passes one.
            Application.logCallback?.Invoke(text, string.Empty, type);
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception);
        }

        /// <summary>Editor drawing: nothing is drawn here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f)
        {
        }
    }

    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>AddComponent adds the required component first when the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type type)
        {
            m_Type0 = type;
        }
    }
}
