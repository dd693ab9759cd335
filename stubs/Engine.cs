// Stand-in for the Unity engine, not Unity itself: the host side (scenes, the frame loop, script
// messages, coroutines) and the static services the game's scripts call. Nothing is drawn; what a
// player would see or hear is printed as lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static TextWriter output = Console.Out;
        internal static bool quit, loading;
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly List<Action> builders = new List<Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static int level = -1, pendingLevel = -1;
        static double fixedTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Log(string line) => output.WriteLine(line);

        internal static void Reset(TextWriter writer)
        {
            output = writer;
            quit = false;
            sceneNames.Clear();
            builders.Clear();
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            level = pendingLevel = -1;
            Time.timeScale = 1;
            Time.time = fixedTime = 0;
            PlayerPrefs.values.Clear();
            Input.Reset();
            GUI.Reset();
        }

        internal static void AddScene(string name, Action build)
        {
            sceneNames.Add(name);
            builders.Add(build);
        }

        /// <summary>A template object outside the scene, as a prefab asset is.</summary>
        internal static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { inScene = false };
            objects.Remove(go);
            return go;
        }

        internal static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !quit; i--) Frame();
        }

        /// <summary>One frame at 60 per second.</summary>
        internal static void Frame()
        {
            if (quit) return;
            // Every frame here lasts exactly one sixtieth of a second times timeScale, whereas
            // Unity measures the real time since the previous frame.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            if (pendingLevel >= 0) Load();
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour b in Scripts().Where(b => !b.started).ToList())
                {
                    any = b.started = true;
                    Call(b, "Start");
                }
            }
            float frameDelta = Time.deltaTime;
            Time.deltaTime = 0.02f;
            for (fixedTime += frameDelta; fixedTime >= 0.02 - 1e-6; fixedTime -= 0.02)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step(0.02f);
            }
            Time.deltaTime = frameDelta;
            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToList())
                if (Time.time >= co.resumeAt - 1e-6) Resume(co);
            GUI.Frame();
            foreach (var d in doomed.Where(d => d.at <= Time.time + 1e-6).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            Input.EndFrame();
        }

        static void Load()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            level = pendingLevel;
            pendingLevel = -1;
            loading = true;
            builders[level]();
            loading = false;
            foreach (GameObject go in objects.ToList()) go.Awaken();
            Log("[scene] " + sceneNames[level]);
        }

        static IEnumerable<MonoBehaviour> Scripts() =>
            objects.ToList().SelectMany(o => o.components.ToList()).OfType<MonoBehaviour>().Where(b => b.awoken && !b.dead);

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Scripts().Where(b => b.started).ToList())
                if (!b.dead) Call(b, message);
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            if (c is MonoBehaviour) Call(c, "Awake");
        }

        /// <summary>The named method declared on the type or a base, public or not.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message; like the engine, a script's exception is printed and play goes on.</summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Log($"[error] {c.GetType().Name}.{name}: {e.InnerException?.Message}");
            }
        }

        internal static void Resume(Coroutine co)
        {
            bool more = false;
            if (!co.stopped && !co.owner.dead)
            {
                try
                {
                    more = co.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Log($"[error] {co.owner.GetType().Name} coroutine: {e.Message}");
                }
            }
            if (!more || co.stopped)
            {
                coroutines.Remove(co);
                return;
            }
            co.resumeAt = Time.time + (co.routine.Current is WaitForSeconds w ? w.seconds : 1e-3);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj != null) doomed.Add((obj, Time.time + delay));
        }

        static void Kill(Object obj)
        {
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (obj is GameObject go)
            {
                go.destroyed = true;
                objects.Remove(go);
                foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        /// <summary>
        /// Time.time is an internal double in this stub, so scripts cannot read it; Unity exposes
        /// it as a public read-only float.
        /// </summary>
        internal static double time;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.level;
        public static string loadedLevelName => Engine.sceneNames[Engine.level];
        public static int levelCount => Engine.sceneNames.Count;

        /// <summary>Loads at the start of the next frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        public static void LoadLevel(string name)
        {
            if (Engine.sceneNames.Contains(name)) LoadLevel(Engine.sceneNames.IndexOf(name));
            else Engine.Log("[error] no scene " + name);
        }

        public static void Quit()
        {
            Engine.Log("[quit]");
            Engine.quit = true;
        }
    }

    public static class Screen
    {
        static bool full;
        /// <summary>
        /// The screen size is fixed at 1024 by 768 here, whereas Unity reports the current window
        /// or screen size in pixels.
        /// </summary>
        public static int width => 1024;
        public static int height => 768;
        public static bool showCursor { get; set; }

        public static bool fullScreen
        {
            get => full;
            set
            {
                if (value != full) Engine.Log("[screen] fullScreen " + (value ? "on" : "off"));
                full = value;
            }
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class QualitySettings
    {
        /// <summary>
        /// The level always starts at index 3 here; Unity starts at the level chosen in the
        /// project's quality settings.
        /// </summary>
        static int current = 3;
        public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int GetQualityLevel() => current;
        public static void IncreaseLevel() => current = Math.Min(current + 1, names.Length - 1);
        public static void DecreaseLevel() => current = Math.Max(current - 1, 0);
    }
}
