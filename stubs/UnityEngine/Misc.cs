// Stand-in for Unity 4's UnityEngine Time, Application, Screen, Input, KeyCode, Debug, PlayerPrefs and Resources:
// written from the game's calls and Unity's documented behaviour; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        static double realtime;
        static float scale = 1f;

        internal static void Reset() { timeD = 0; realtime = 0; scale = 1f; }
        internal static void Advance()
        {
            // Summed in double from the decimal step, so 50 frames make exactly 1 second.
            timeD += 0.02 * scale;
            realtime += 0.02;
        }

        /// <summary>Scaled seconds since start.</summary>
        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get { return Engine.Step * scale; } }
        public static float timeScale { get { return scale; } set { scale = value; } }
        public static float realtimeSinceStartup { get { return (float)realtime; } }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Always false here, where Unity reports true when running inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        /// <summary>At the end of the frame every object not kept is destroyed and the scene is built.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.RequestLoad(name);
            return new AsyncOperation();
        }

        /// <summary>OnApplicationQuit to all, PlayerPrefs saved, the host told to stop.</summary>
        public static void Quit()
        {
            if (Engine.QuitRequested) return;
            Engine.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    /// <summary>
    /// Empty here, with no isDone or progress as Unity's AsyncOperation has.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1024 by 768, where Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>Input as the host sets it through Engine.SetMouse / SetAcceleration / SetKey.</summary>
    public static class Input
    {
        internal static Vector3 mousePos;
        internal static bool mouseDown;
        internal static Vector3 accel = new Vector3(0, 0, -1);
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal static void Reset()
        {
            mousePos = Vector3.zero;
            mouseDown = false;
            accel = new Vector3(0, 0, -1);
            keys.Clear();
        }

        public static Vector3 mousePosition { get { return mousePos; } }
        /// <summary>
        /// Only button 0 is reported; Unity also reports the right (1) and middle (2) buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
        /// <summary>
        /// Always 0, unlike Unity, which counts the current touches on a touch device.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Vector3 acceleration { get { return accel; } }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log: " + message); }
        public static void LogError(object message) { Engine.Print("error: " + message); }
    }

    /// <summary>Kept in a text file (env PLAYERPREFS_FILE, default playerprefs.txt): "key=type:value" lines, escaped.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath
        {
            get
            {
                string f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(f) ? "playerprefs.txt" : f;
            }
        }

        static PlayerPrefs() { Load(); }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq <= 0 || line.Length < eq + 3) continue;
                string key = Unescape(line.Substring(0, eq));
                char kind = line[eq + 1];
                string v = Unescape(line.Substring(eq + 3));
                if (kind == 'i' && int.TryParse(v, out int i)) values[key] = i;
                else if (kind == 's') values[key] = v;
            }
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                char kind = kv.Value is int ? 'i' : 's';
                sb.Append(Escape(kv.Key)).Append('=').Append(kind).Append(':').Append(Escape(kv.Value.ToString())).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n == 'e' ? '=' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }

        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }
    }

    /// <summary>Loads Resources/&lt;path&gt;.png (a Texture2D sized from its header) or .json/.txt (a TextAsset) beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            bool wantsTexture = typeof(Texture).IsAssignableFrom(systemTypeInstance);
            bool wantsText = typeof(TextAsset).IsAssignableFrom(systemTypeInstance);
            if (wantsTexture && File.Exists(basePath + ".png"))
            {
                byte[] head = new byte[24];
                using (FileStream fs = File.OpenRead(basePath + ".png")) fs.ReadExactly(head, 0, 24);
                int w = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
                int h = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
                Texture2D tex = new Texture2D(w, h);
                tex.name = Path.GetFileName(path);
                return tex;
            }
            if (wantsText)
                foreach (string ext in new[] { ".json", ".txt" })
                    if (File.Exists(basePath + ext))
                    {
                        TextAsset ta = new TextAsset(File.ReadAllText(basePath + ext));
                        ta.name = Path.GetFileName(path);
                        return ta;
                    }
            return null;
        }

        /// <summary>
        /// Frees nothing and returns an empty operation, unlike Unity, which unloads assets no
        /// longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
