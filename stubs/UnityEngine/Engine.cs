// Stand-in for the Unity engine's player loop, scene loading, time, input, player prefs and application calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // What the host (the example program or a test) drives: scene builders, frames, lookup by name.
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string scene, loading;
        private static bool building;
        internal static readonly object[] none = new object[0];

        public static void Register(string name, Action build) => builders[name] = build;

        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        // One frame of FrameTime real time.
        public static void Frame()
        {
            // deltaTime is always FrameTime times timeScale, not the measured frame time that
            // Unity gives.
            Time.deltaTime = FrameTime * Time.timeScale;
            foreach (var r in routines)
            {
                r.wait -= Time.deltaTime;
                r.ready = r.wait <= 0;
            }
            if (loading != null) Load();
            // The loop calls only Awake, Start, Update and LateUpdate; Unity's OnEnable,
            // OnDisable, FixedUpdate and OnDestroy never come from it.
            foreach (var b in Live()) if (!b.started) { b.started = true; Call(b, "Start", none); }
            foreach (var b in Live()) if (b.started) Call(b, "Update", none);
            foreach (var r in routines.ToArray()) if (r.ready && routines.Contains(r)) Step(r);
            foreach (var b in Live()) if (b.started) Call(b, "LateUpdate", none);
            foreach (var o in doomed.ToArray()) Kill(o);
            doomed.Clear();
            Input.Reset();
        }

        private static void Load()
        {
            foreach (var o in objects) o.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear();
            components.Clear();
            routines.Clear();
            doomed.Clear();
            scene = loading;
            loading = null;
            Console.WriteLine("load scene " + scene);
            building = true;
            builders[scene]();
            building = false;
            AwakeAll();
        }

        private static IEnumerable<MonoBehaviour> Live() =>
            components.ToArray().OfType<MonoBehaviour>().Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);

        internal static void AwakeAll()
        {
            if (building) return;
            foreach (var b in components.ToArray().OfType<MonoBehaviour>())
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake", none);
                }
        }

        // Calls a script's method by name, private or public; false when it has none.
        internal static bool Call(Component c, string method, object[] args)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            return m != null;
        }

        private static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
            {
                components.Remove(c);
                c.gameObject.components.Remove(c);
            }
            if (o is not GameObject go) return;
            foreach (var child in go.transform.Children) Kill(child.gameObject);
            go.transform.SetParent(null);
            foreach (var part in go.components.ToArray()) Kill(part);
            objects.Remove(go);
            routines.RemoveAll(r => r.owner != null && r.owner.destroyed);
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public bool stopsWithObject, ready;
            public float wait;
        }

        // Runs the routine to its first yield at once; a coroutine stops with its object.
        internal static void Begin(MonoBehaviour owner, IEnumerator body, bool stopsWithObject)
        {
            var r = new Routine { owner = owner, body = body, stopsWithObject = stopsWithObject };
            routines.Add(r);
            Step(r);
        }

        private static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            // Any other yielded value, including a nested IEnumerator, just waits one frame, where
            // Unity runs the nested routine to its end first.
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
            r.ready = false;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        // Set by the host for one frame.
        public static KeyCode? keyDown;
        public static float mouseX, mouseY;
        public static bool mouseHeld;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        /// <summary>
        /// Each mouse axis returns the host's value as is, and any other axis name gives 0, where
        /// Unity throws for an axis missing from its input settings.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse X" ? mouseX : axis == "Mouse Y" ? mouseY : 0;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        internal static void Reset()
        {
            keyDown = null;
            mouseX = mouseY = 0;
            mouseHeld = false;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Takes effect before the next frame.
        public static void LoadScene(string name) =>
            Engine.loading = Engine.builders.ContainsKey(name) ? name : throw new ArgumentException("no scene " + name);

        /// <summary>
        /// The index is ignored and the current scene is returned, where Unity rejects an index
        /// outside the loaded scenes.
        /// </summary>
        public static Scene GetSceneAt(int index) => new Scene { name = Engine.scene };
    }
}
