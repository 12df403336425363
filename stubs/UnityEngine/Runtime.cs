// Stand-in for Unity's runtime services (application, scenes, resources, time, input, screen, prefs, log)
// and its small enums and attributes. The host drives them through UnityHost.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }
    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11 }
    public enum SendMessageOptions { DontRequireReceiver = 1 }
    [Flags] public enum HideFlags { HideAndDontSave = 13 }
    public enum Space { World = 0, Self = 1 }
    public enum TouchPhase { Began = 0, Moved = 1, Ended = 3, Canceled = 4 }

    public sealed class AddComponentMenu : Attribute
    {
        internal readonly string menu;
        public AddComponentMenu(string menuName) { menu = menuName; }
    }

    public class YieldInstruction { }
    public class AsyncOperation : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Application
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingLevel;
        internal static bool quit;

        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Fixed to Android here unless the host changes it, unlike Unity, which reports the
        /// platform that is running.
        /// </summary>
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;

        // Inside a host step the load waits for the step's end, as Unity loads at the end of the frame.
        public static void LoadLevel(string name)
        {
            if (UnityHost.stepping) pendingLevel = name;
            else Load(name);
        }

        internal static void Load(string name)
        {
            pendingLevel = null;
            foreach (GameObject g in GameObject.all.ToArray())
                if (g.transform.parent == null && !g.keep) Object.Destroy(g);
            loadedLevelName = name;
            // An unknown scene name still clears the scene and loads it empty, unlike Unity, which
            // logs an error and leaves the current scene.
            if (scenes.TryGetValue(name, out Action build)) build();
            else Debug.Log("Level '" + name + "' has no registered builder; loaded empty");
        }

        /// <summary>
        /// Only a flag is set, and the process keeps running, unlike a Unity player, which closes.
        /// </summary>
        public static void Quit() { quit = true; PlayerPrefs.Save(); }
    }

    public sealed class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Unregistered paths are art: a blank texture named by the path (so "as GameObject" is null, as for a missing prefab).
        public static Object Load(string path)
        {
            if (!assets.TryGetValue(path, out Object o)) assets[path] = o = new Texture2D { name = path };
            return o;
        }

        /// <summary>
        /// Nothing is unloaded here, unlike Unity, which frees unreferenced assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public sealed class Time
    {
        internal static double now, real;
        internal static int frameCount;

        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at Unity's default 0.02 with no setter, unlike Unity, where it can be assigned.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float realtimeSinceStartup => (float)real;
        public static float timeScale { get; set; } = 1f;
    }

    public struct Touch
    {
        public Touch(int fingerId, TouchPhase phase, Vector2 position) { this.fingerId = fingerId; this.phase = phase; this.position = position; }
        public int fingerId { get; }
        public TouchPhase phase { get; }
        public Vector2 position { get; }
    }

    // Per-frame input set between frames holds through the next frame (and its Draw); mouse position and tilt persist.
    public sealed class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static int touchFrame = -9, downFrame = -9, upFrame = -9;
        internal static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();

        internal static bool Current(int frame) => Time.frameCount - frame <= 1;
        internal static void Clear() { touchList = new Touch[0]; touchFrame = downFrame = upFrame = -9; keys.Clear(); mousePosition = acceleration = Vector3.zero; }

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static Touch[] touches => Current(touchFrame) ? (Touch[])touchList.Clone() : new Touch[0];
        public static int touchCount => Current(touchFrame) ? touchList.Length : 0;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.TryGetValue(key, out int frame) && Current(frame);
        /// <summary>
        /// Only button 0 is tracked, so other buttons always report false, unlike Unity, which
        /// tracks the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Current(downFrame);
        public static bool GetMouseButtonUp(int button) => button == 0 && Current(upFrame);
    }

    public sealed class Screen
    {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 480;
    }

    public sealed class Debug
    {
        internal static readonly List<string> log = new List<string>(), errors = new List<string>();

        public static void Log(object message) { log.Add(Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogError(object message)
        {
            string text = Convert.ToString(message, CultureInfo.InvariantCulture);
            log.Add("Error: " + text);
            errors.Add(text);
        }
    }

    // int/float/string values by key, kept in a text file (type, key, value per line) read on first use.
    public sealed class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file;

        internal static string path { get => file; set { file = value; values = null; } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (file != null && File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] p = line.Split('\t');
                        string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                                    : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static void Save()
        {
            if (file == null) return;
            var lines = new List<string>();
            foreach (var pair in Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(value));
            }
            File.WriteAllLines(file, lines);
        }
    }
}
