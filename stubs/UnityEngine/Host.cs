// Stand-in for the parts of the Unity player the scripts never call: the host (tests, example) steps frames,
// draws, feeds touches/tilt/keys/mouse, sets the screen and platform, and registers scenes and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class UnityHost
    {
        internal static bool stepping;
        static string tempPrefs;

        // Empties the scene and every service: time 0, timeScale 1, input cleared, 800x480 Android, fresh prefs file, new activity.
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            foreach (Object o in Resources.assets.Values) o.destroyed = true;
            GameObject.all.Clear();
            MonoBehaviour.routines.Clear();
            MonoBehaviour.timers.Clear();
            Resources.assets.Clear();
            Application.scenes.Clear();
            Time.now = Time.real = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.Clear();
            SetScreen(800, 480);
            Application.platform = RuntimePlatform.Android;
            Application.loadedLevelName = "";
            Application.pendingLevel = null;
            Application.quit = false;
            Debug.log.Clear();
            Debug.errors.Clear();
            GL.lines.Clear();
            Gizmos.cubes.Clear();
            Random.seed = 0;
            if (tempPrefs != null) File.Delete(tempPrefs);
            PlayerPrefs.path = tempPrefs = Path.Combine(Path.GetTempPath(), "unity-prefs-" + Guid.NewGuid().ToString("N") + ".txt");
            AndroidActivity.Reset();
            stepping = false;
        }

        // One frame: time advances by dt (scaled) and real time by dt; Start, Update, coroutines, Invoke timers, then a pending level load.
        public static void Frame(float dt = 1 / 30f)
        {
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.real += dt;
            Step(() => { RunStarts(); Each("Update"); MonoBehaviour.RunRoutines(); MonoBehaviour.RunTimers(); });
        }

        // Frames of dt until the given seconds have passed.
        public static void Run(float seconds, float dt = 1 / 30f) { for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt); }

        // One physics step: FixedUpdate, then each live Rigidbody moves by Time.fixedDeltaTime.
        public static void FixedFrame() => Step(() =>
        {
            RunStarts();
            Each("FixedUpdate");
            foreach (GameObject g in GameObject.all.ToArray())
                if (g.activeInHierarchy) g.GetComponent<Rigidbody>()?.Step(Time.fixedDeltaTime);
        });

        // Rendering callbacks: OnPostRender on scripts beside a Camera, OnDrawGizmos, OnGUI.
        public static void Draw() => Step(() =>
        {
            foreach (MonoBehaviour m in Live()) if (Usable(m) && m.started && m.camera != null) m.Message("OnPostRender");
            Each("OnDrawGizmos");
            Each("OnGUI");
        });

        // Input for the next frame: it holds through that Frame and the Draw after it.
        public static void SetTouches(params Touch[] touches) { Input.touchList = (Touch[])touches.Clone(); Input.touchFrame = Time.frameCount; }
        public static void PressKey(KeyCode key) { Input.keys[key] = Time.frameCount; }
        public static void SetMouse(Vector3 position, bool down = false, bool up = false)
        {
            Input.mousePosition = position;
            if (down) Input.downFrame = Time.frameCount;
            if (up) Input.upFrame = Time.frameCount;
        }
        // Tilt, kept until changed.
        public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        // Application.LoadLevel(name) runs build after clearing the scene.
        public static void RegisterScene(string name, Action build) { Application.scenes[name] = build; }
        // Resources.Load(path) gives the object; a GameObject becomes a prefab (out of the scene, not woken).
        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject g) g.MakeAsset();
            Resources.assets[path] = asset;
        }
        // A new empty prefab under path, named by its last segment; add children (parent first) and components to it.
        public static GameObject Prefab(string path)
        {
            var g = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            RegisterResource(path, g);
            return g;
        }

        public static RuntimePlatform Platform { get => Application.platform; set => Application.platform = value; }
        public static bool QuitCalled => Application.quit;
        // File PlayerPrefs reads (on next use) and Save writes.
        public static string PrefsPath { get => PlayerPrefs.path; set => PlayerPrefs.path = value; }
        // Debug.Log/LogError lines, and errors alone (LogError and exceptions thrown by scripts the engine called).
        public static IReadOnlyList<string> Log => Debug.log;
        public static IReadOnlyList<string> Errors => Debug.errors;

        static void Step(Action body)
        {
            stepping = true;
            try { body(); }
            finally { stepping = false; }
            if (Application.pendingLevel != null) Application.Load(Application.pendingLevel);
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in GameObject.all)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is MonoBehaviour m && m.isEnabled) list.Add(m);
            return list;
        }

        static bool Usable(MonoBehaviour m) => !m.destroyed && m.isEnabled && m.gameObject.activeInHierarchy;
        static void Each(string method) { foreach (MonoBehaviour m in Live()) if (Usable(m) && m.started) m.Message(method); }
        static void RunStarts()
        {
            foreach (MonoBehaviour m in Live())
                if (Usable(m) && !m.started) { m.started = true; m.Message("Start"); }
        }
    }
}
