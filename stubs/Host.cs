// Stand-in for the Unity player loop and scene system: UnityEngine.Host (the example/test host API, not Unity's),
// Time, AsyncOperation, ResourceRequest and UnityEngine.SceneManagement (scenes are builders the host registers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> s_prefabs = new Dictionary<string, Func<GameObject>>();
        internal static int s_buildDepth;
        internal static SceneData s_buildScene;
        static List<Action> s_later = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        static string s_persistent, s_madeTemp;

        public static string DataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string PersistentDataPath
        {
            get { if (s_persistent == null) NewTempFolder(); return s_persistent; }
            set => s_persistent = value;
        }
        public static List<string> OpenedUrls { get; } = new List<string>();
        public static float AnimatorClipLength { get; set; } = 0.5f;
        public static int FrameCount { get; private set; }

        public static void RegisterScene(string name, Action build) => s_scenes[name] = build;
        public static void RegisterPrefab(string key, Func<GameObject> build) => s_prefabs[key] = build;
        public static void Later(Action a) => s_later.Add(a);
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetMouse(Vector3 pos, bool pressed) { Input.mousePosition = pos; Input.s_held = pressed; }
        public static void SetTouches(params Touch[] t) => Input.touches = t ?? new Touch[0];

        public static void Reset()
        {
            foreach (var g in s_objects)
            {
                g.m_destroyed = true;
                foreach (var c in g.m_components) c.m_destroyed = true;
            }
            s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_later.Clear();
            s_scenes.Clear(); s_prefabs.Clear();
            s_buildDepth = 0; s_buildScene = null;
            SceneManager.s_loaded.Clear(); SceneManager.s_active = null;
            FrameCount = 0; Time.deltaTime = 0;
            Input.touches = new Touch[0]; Input.mousePosition = default; Input.s_held = Input.s_prev = Input.s_down = false;
            SetScreen(1080, 1920);
            OpenedUrls.Clear();
            AnimatorClipLength = 0.5f;
            QualitySettings.vSyncCount = 1;
            GoogleMobileAds.Api.RewardBasedVideoAd.s_instance = null;
            GoogleMobileAds.Api.BannerView.Made.Clear();
            NewTempFolder();
        }

        static void NewTempFolder()
        {
            try { if (s_madeTemp != null) Directory.Delete(s_madeTemp, true); } catch (IOException) { }
            s_persistent = s_madeTemp = Path.Combine(Path.GetTempPath(), "escape10a-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(s_persistent);
        }

        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        public static bool RunUntil(Func<bool> condition, int maxFrames = 1200)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        public static void Frame(float deltaTime = 1f / 60f)
        {
            FrameCount++;
            Time.deltaTime = deltaTime;
            Input.s_down = Input.Held && !Input.s_prev;
            Input.s_prev = Input.Held;

            var later = s_later;
            s_later = new List<Action>();
            foreach (var a in later) a();

            s_behaviours.RemoveAll(b => b.m_destroyed);
            var list = s_behaviours.ToArray();
            // Only Awake, Start, Update and OnDestroy are invoked by name in this stub. Unity also
            // calls OnEnable, OnDisable, LateUpdate, FixedUpdate and other messages, and none of
            // those ever runs here.
            foreach (var b in list)
                if (Live(b) && b.m_awoken && !b.m_started)
                {
                    b.m_started = true;
                    if (Call(b, "Start") is IEnumerator e) StartCoroutine(b, e);
                }
            foreach (var b in list)
                if (Live(b) && b.m_started) Call(b, "Update");

            foreach (var c in s_coroutines.ToArray())
            {
                if (!c.m_done && (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy)) c.m_done = true;
                if (!c.m_done && Ready(c)) Step(c);
            }
            s_coroutines.RemoveAll(c => c.m_done);

            foreach (var g in s_objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.m_components)
                        if (c is Animator an && an.enabled) an.Advance(deltaTime);
                        else if (c is AudioSource au) au.Advance(deltaTime);
        }

        static bool Live(Behaviour b) => !b.m_destroyed && b.enabled && b.gameObject.activeInHierarchy;

        // Unity finds Awake/Start/Update by name: private and `new`-hidden ones too; the most derived one runs.
        internal static object Call(Component c, string name)
        {
            var type = c.GetType();
            if (!s_methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                s_methods[(type, name)] = m;
            }
            // Exceptions from Awake, Start, Update or OnDestroy are rethrown here and escape
            // Host.Frame or the call that woke the object. Unity instead logs the exception and
            // carries on with the other scripts.
            try { return m?.Invoke(c, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static void Wake(Component c)
        {
            if (c.m_awoken || c.m_destroyed) return;
            c.m_awoken = true;
            if (c is MonoBehaviour) Call(c, "Awake");
        }
        internal static void WakeTree(GameObject g)
        {
            if (s_buildDepth > 0 || !g.activeInHierarchy) return;
            foreach (var c in g.m_components.ToArray()) Wake(c);
            foreach (var ch in g.transform.m_children.ToArray()) WakeTree(ch.gameObject);
        }
        internal static void WakeAll()
        {
            foreach (var g in s_objects.ToArray())
                if (g.transform.m_parent == null) WakeTree(g);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_owner = owner };
            c.m_stack.Push(routine);
            Step(c);
            if (!c.m_done) s_coroutines.Add(c);
            return c;
        }
        static bool Ready(Coroutine c)
        {
            if (c.m_frame >= FrameCount) return false;
            return c.m_wait is AsyncOperation a ? a.isDone : !(c.m_wait is Coroutine w) || w.m_done;
        }
        static void Step(Coroutine c)
        {
            while (!c.m_done)
            {
                if (c.m_stack.Count == 0) { c.m_done = true; return; }
                var e = c.m_stack.Peek();
                if (!e.MoveNext()) { c.m_stack.Pop(); continue; }
                if (e.Current is IEnumerator n) { c.m_stack.Push(n); continue; }
                c.m_wait = e.Current;
                c.m_frame = FrameCount;
                return;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class AsyncOperation
    {
        internal volatile bool m_isDone;
        public bool isDone => m_isDone;
    }

    public class ResourceRequest : AsyncOperation { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal class SceneData { internal string name; }

    // a scene is the objects its registered builder creates; unloading destroys them
    public static class SceneManager
    {
        internal static readonly List<SceneData> s_loaded = new List<SceneData>();
        internal static SceneData s_active;

        /// <summary>
        /// Unlike Unity, where LoadScene finishes during the next frame, the builder runs
        /// synchronously here. Its objects are created and sent Awake before this method returns.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Host.s_scenes.TryGetValue(sceneName, out var build)) throw new ArgumentException("Scene '" + sceneName + "' is not registered with Host.RegisterScene");
            if (mode == LoadSceneMode.Single) foreach (var d in s_loaded.ToArray()) Unload(d);
            var data = new SceneData { name = sceneName };
            s_loaded.Add(data);
            if (mode == LoadSceneMode.Single || s_active == null) s_active = data;
            var prev = Host.s_buildScene;
            Host.s_buildScene = data;
            Host.s_buildDepth++;
            try { build(); }
            finally { Host.s_buildDepth--; Host.s_buildScene = prev; }
            Host.WakeAll();
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var d = s_loaded.Find(x => x.name == sceneName);
            if (d != null) Unload(d);
            // The scene is removed at once and the returned operation is already done. In Unity
            // the unload is asynchronous, and isDone becomes true only on a later frame.
            return new AsyncOperation { m_isDone = true };
        }

        static void Unload(SceneData d)
        {
            foreach (var g in Host.s_objects.ToArray())
                if (!g.m_destroyed && g.transform.m_parent == null && g.m_scene == d) g.DestroyTree(true);
            s_loaded.Remove(d);
            if (s_active == d) s_active = s_loaded.Count > 0 ? s_loaded[0] : null;
        }
    }
}
