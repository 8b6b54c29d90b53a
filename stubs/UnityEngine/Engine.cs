// Stand-in for the Unity player loop: the host's Engine API (frames, scenes, prefabs), script messages, Time,
// and UnityEngine.SceneManagement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
namespace UnityEngine
{
    internal sealed class SceneData
    {
        internal string name;
        internal int index;
    }

    /// <summary>
    /// The host's handle on the engine stand-in: register scenes, make prefabs, run frames.
    /// A frame: pending scene loads, Start, FixedUpdate + Physics per fixed step, Update, Invoke, coroutines,
    /// LateUpdate, end-of-frame coroutines, then Destroy.
    /// </summary>
    public static class Engine
    {
        /// <summary>Seconds of (unscaled) time per frame.</summary>
        public static float frameTime = 0.02f;
        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested;
        /// <summary>The names of the loaded scenes, in load order.</summary>
        public static string[] LoadedScenes { get { return loaded.Select(s => s.name).ToArray(); } }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        internal static readonly SceneData keep = new SceneData { name = "DontDestroyOnLoad", index = -1 };
        internal static SceneData active, building;
        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Queue<Tuple<string, LoadSceneMode, AsyncOperation>> pending = new Queue<Tuple<string, LoadSceneMode, AsyncOperation>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        internal static int hold;
        static double fixedAccum;

        /// <summary>A fresh world: every object is gone (scripts told as on a scene change), no scene loaded, time at 0, prefs re-read.
        /// Registered scenes and Resources stay.</summary>
        public static void Reset()
        {
            // Scene objects first go as a scene change takes them (OnDisable, OnDestroy), so scripts let go of static events.
            foreach (var g in objects.ToArray())
                if (g.tr.parent == null && !g.isAsset) DestroyNow(g);
            foreach (var g in objects) g.destroyed |= !g.isAsset;
            foreach (var c in components) c.destroyed |= !c.go.isAsset;
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            loaded.Clear(); pending.Clear();
            active = building = null;
            hold = 0; fixedAccum = 0;
            quitRequested = false;
            Time.Reset();
            SceneManager.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>Registers the builder of a scene; its build index is the registration order.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!sceneNames.Contains(name)) sceneNames.Add(name);
            builders[name] = build;
        }

        /// <summary>An asset GameObject (a prefab): in no scene, gets no messages, not found by Find*.
        /// Give a parent to make a child of a prefab.</summary>
        public static GameObject CreatePrefab(string name, Transform parent = null)
        {
            var g = new GameObject(name) { asset = true };
            if (parent != null) g.transform.SetParent(parent, false);
            return g;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            Time.Advance(frameTime);
            for (int n = pending.Count; n > 0; n--)
            {
                var p = pending.Dequeue();
                Load(p.Item1, p.Item2, p.Item3);
            }
            for (bool any = true; any; )
            {
                any = false;
                foreach (var c in components.ToArray())
                {
                    if (c.started || !c.active || c.destroyed) continue;
                    c.started = any = true;
                    if (Send(c, "Start") is IEnumerator e && c is MonoBehaviour m) m.StartCoroutine(e);
                }
            }
            fixedAccum += Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedAccum >= Time.fixedDeltaTime)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Pass("FixedUpdate");
                Physics.Simulate();
                Time.inFixed = false;
            }
            Pass("Update");
            foreach (var i in invokes.ToArray())
            {
                if (Time.time < i.Item3) continue;
                invokes.Remove(i);
                if (!i.Item1.destroyed) Send(i.Item1, i.Item2);
            }
            Resume(false);
            Pass("LateUpdate");
            Resume(true);
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            Sweep();
        }

        /// <summary>Sends a message (e.g. OnApplicationPause, OnApplicationQuit) to every active script.</summary>
        public static void SendMessageToAll(string name, object arg = null)
        {
            foreach (var c in components.ToArray())
                if (c.active && !c.destroyed) Send(c, name, arg);
        }

        static void Pass(string message)
        {
            foreach (var c in components.ToArray())
                if (c.active && c.started && !c.destroyed) Send(c, message);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                if (c.Ready(endOfFrame)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void Sweep()
        {
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        // Live objects of a type (GameObjects and components) on active objects in a scene, in creation order.
        internal static IEnumerable<Object> Live(Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)))
                foreach (var g in objects.ToArray())
                    if (g.activeInHierarchy && !g.isAsset) yield return g;
            foreach (var c in components.ToArray())
                if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy && !c.go.isAsset) yield return c;
        }

        // Finds a message by name on the class or a base (private or public) and calls it; returns its result.
        internal static object Send(Component c, string name, object arg = null)
        {
            var key = Tuple.Create(c.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = key.Item1; m == null && t != typeof(Component) && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        // Brings a component's messages up to date: Awake when its object is first active, then OnEnable/OnDisable
        // as its object's active state and its own enabled state change. Held back (hold > 0) during a scene build
        // and Instantiate, so fields can be set first.
        internal static void Sync(Component c)
        {
            if (hold > 0 || c.destroyed) return;
            if (!c.go.activeInHierarchy || c.go.isAsset)
            {
                if (!c.active) return;
                c.active = false;
                Send(c, "OnDisable");
                (c as MonoBehaviour)?.StopAll();
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                Sync(c);
                return;
            }
            bool on = !(c is Behaviour b) || b.enabled;
            if (on == c.active) return;
            c.active = on;
            Send(c, on ? "OnEnable" : "OnDisable");
        }

        internal static void SyncTree(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Sync(c);
            foreach (var t in g.tr.children.ToArray()) SyncTree(t.go);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var g = o as GameObject;
            var c = o as Component;
            if (g == null && c == null) { o.destroyed = true; return; }
            List<Component> all = g == null ? new List<Component> { c } : Tree(g).SelectMany(x => x.components).ToList();
            foreach (var x in all)
                if (x.active) { x.active = false; Send(x, "OnDisable"); }
            foreach (var x in all)
            {
                (x as MonoBehaviour)?.StopAll();
                if (x.awoken) Send(x, "OnDestroy");
                x.destroyed = true;
            }
            if (g == null) { c.go.components.Remove(c); return; }
            foreach (var x in Tree(g)) x.destroyed = true;
            g.tr.parent?.children.Remove(g.tr);
        }

        static List<GameObject> Tree(GameObject g)
        {
            var list = new List<GameObject> { g };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].tr.children.Select(t => t.go));
            return list;
        }

        internal static AsyncOperation RequestLoad(string name, LoadSceneMode mode)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            pending.Enqueue(Tuple.Create(name, mode, op));
            return op;
        }

        static void Load(string name, LoadSceneMode mode, AsyncOperation op)
        {
            var scene = new SceneData { name = name, index = sceneNames.IndexOf(name) };
            if (mode == LoadSceneMode.Single)
            {
                foreach (var g in objects.ToArray())
                    if (g.tr.parent == null && !g.asset && g.scene != keep) DestroyNow(g);
                loaded.Clear();
                active = scene;
                Time.levelLoad = Time.time;
            }
            loaded.Add(scene);
            if (active == null) active = scene;
            building = scene;
            hold++;
            try { builders[name](); }
            catch (Exception e) { Debug.LogException(e); }
            finally { hold--; building = null; }
            foreach (var c in components.ToArray()) Sync(c);
            op.done = true;
            SceneManager.Loaded(new Scene(name), mode);
            SendMessageToAll("OnLevelWasLoaded", scene.index);
            Sweep();
        }

        internal static bool Unload(string name)
        {
            var scene = loaded.FirstOrDefault(s => s.name == name);
            if (scene == null) return false;
            foreach (var g in objects.ToArray())
                if (g.tr.parent == null && !g.asset && g.scene == scene) DestroyNow(g);
            loaded.Remove(scene);
            if (active == scene) active = loaded.FirstOrDefault();
            Sweep();
            return true;
        }
    }

    public class Time
    {
        static double t, real;
        static float dt, udt;
        internal static double levelLoad;
        internal static bool inFixed;

        internal static void Reset()
        {
            t = real = levelLoad = 0;
            dt = udt = 0;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1;
        }
        internal static void Advance(float step)
        {
            frameCount++;
            udt = step;
            dt = step * timeScale;
            real += step;
            t += dt;
        }

        /// <summary>Scaled seconds of this frame (fixedDeltaTime inside FixedUpdate and physics).</summary>
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime { get { return udt; } }
        /// <summary>Simulated: the sum of unscaled frame times.</summary>
        public static float realtimeSinceStartup { get { return (float)real; } }
        public static float time { get { return (float)t; } }
        public static float timeScale { get; set; } = 1;
        public static float timeSinceLevelLoad { get { return (float)(t - levelLoad); } }
        public static int frameCount { get; private set; }
    }
}
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name { get { return sceneName; } }
        public bool isLoaded { get { string n = sceneName; return n != null && Engine.loaded.Exists(s => s.name == n); } }
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public class SceneManager
    {
        public static int sceneCount { get { return Engine.loaded.Count; } }
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void Reset() { sceneLoaded = null; }
        internal static void Loaded(Scene scene, LoadSceneMode mode)
        {
            try { sceneLoaded?.Invoke(scene, mode); }
            catch (Exception e) { Debug.LogException(e); }
        }
        public static Scene GetSceneByName(string name)
        {
            return Engine.loaded.Exists(s => s.name == name) ? new Scene(name) : default(Scene);
        }
        /// <summary>Takes effect at the start of the next frame, as in Unity.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestLoad(sceneName, mode); }
        public static bool UnloadScene(string sceneName) { return Engine.Unload(sceneName); }
    }
}
