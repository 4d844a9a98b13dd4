// Stand-in for Unity's player loop (EngineLoop: activation, Start/Update, coroutines, Invoke, Destroy, scene load) and its statics: Time, Random, Mathf, Debug, Application, Screen, Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public static class EngineLoop
    {
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal sealed class Invocation { internal MonoBehaviour owner; internal string name; internal double at; }
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        internal static bool loading, inFrame;
        internal static int pendingScene = -1;
        internal static double now;   // scaled game time
        const double Eps = 1e-6;

        // One frame: Start of due scripts, Update, coroutines, Invoke calls, destroys, then a pending scene load.
        public static void Frame(float dt = 0.02f)
        {
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            inFrame = true;
            try
            {
                RunStarts();
                // Only Update is called on scripts each frame. Unity also calls FixedUpdate and
                // LateUpdate within a frame, and this loop never calls them.
                RunUpdates();
                RunCoroutines();
                RunInvokes();
                FlushDestroys();
            }
            finally { inFrame = false; }
            if (pendingScene >= 0)
            {
                int s = pendingScene;
                pendingScene = -1;
                SceneManagement.SceneManager.Load(s);
            }
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            int n = (int)Math.Ceiling(Math.Round(seconds / dt, 6));
            for (int i = 0; i < n; i++) Frame(dt);
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var m in pendingStarts.ToArray())
                {
                    if (m.m_Destroyed) { pendingStarts.Remove(m); continue; }
                    if (!m.isActiveAndEnabled) continue;
                    pendingStarts.Remove(m);
                    m.started = any = true;
                    if (Call(m, "Start") is IEnumerator e) StartCoroutine(m, e, null);
                }
            }
        }

        static void RunUpdates()
        {
            var list = new List<MonoBehaviour>();
            foreach (var r in roots.ToArray()) CollectUpdates(r.gameObject, list);
            foreach (var m in list) if (!m.m_Destroyed && m.isActiveAndEnabled) Call(m, "Update");
        }
        static void CollectUpdates(GameObject g, List<MonoBehaviour> list)
        {
            if (!g.m_ActiveSelf) return;
            foreach (var c in g.components)
                if (c is MonoBehaviour m && m.m_Enabled && m.started && FindMethod(m.GetType(), "Update", 0) != null) list.Add(m);
            foreach (var ch in g.transform.children) CollectUpdates(ch.gameObject, list);
        }

        // ---- activation ----
        internal static void ActivationChanged(GameObject g, bool was)
        {
            bool isNow = g.activeInHierarchy;
            if (!was && isNow) Wake(g);
            else if (was && !isNow) Sleep(g);
        }

        // Awake (once) then OnEnable for each script, then the active children, depth first.
        internal static void Wake(GameObject g)
        {
            if (loading || g.m_Destroyed || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour m)
                {
                    WakeScript(m);
                    if (!g.activeInHierarchy) return;   // it deactivated itself
                }
            foreach (var ch in g.transform.children.ToArray())
                if (ch.gameObject.m_ActiveSelf) Wake(ch.gameObject);
        }

        internal static void WakeScript(MonoBehaviour m)
        {
            if (loading || m.m_Destroyed) return;
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
                if (!m.gameObject.activeInHierarchy) return;
            }
            if (m.m_Enabled && !m.onEnabled)
            {
                m.onEnabled = true;
                if (!m.started && !m.startQueued) { m.startQueued = true; pendingStarts.Add(m); }
                Call(m, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour m)
        {
            if (!m.onEnabled) return;
            m.onEnabled = false;
            Call(m, "OnDisable");
        }

        // OnDisable and the end of the coroutines of every script on it and on its active children.
        internal static void Sleep(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour m) { StopCoroutines(m, _ => true); Disable(m); }
            foreach (var ch in g.transform.children.ToArray())
                if (ch.gameObject.m_ActiveSelf) Sleep(ch.gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour m)
        {
            if (loading || m.m_GameObject is null || !m.awoken || !m.gameObject.activeInHierarchy) return;
            if (m.m_Enabled) WakeScript(m); else Disable(m);
        }

        // ---- script calls ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        // A method of the script's class or its bases, any access, with argc parameters (else the other count of 0/1).
        internal static MethodInfo FindMethod(Type t, string name, int argc)
        {
            if (methods.TryGetValue((t, name, argc), out var mi)) return mi;
            mi = Find(t, name, argc) ?? Find(t, name, 1 - argc);
            return methods[(t, name, argc)] = mi;
        }
        static MethodInfo Find(Type t, string name, int argc)
        {
            for (var k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (var m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) return m;
            return null;
        }

        internal static object Call(MonoBehaviour m, string name)
        {
            var mi = FindMethod(m.GetType(), name, 0);
            return mi == null ? null : Call(m, mi, null);
        }
        // Exceptions are logged and kept; the loop goes on.
        internal static object Call(MonoBehaviour m, MethodInfo mi, object arg)
        {
            try { return mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, mi.GetParameters().Length == 1 ? new[] { arg } : null, null); }
            catch (Exception e) { Report(e); return null; }
        }
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
        internal static void Log(string text, LogType type, string stackTrace)
        {
            Application.RaiseLog(text, stackTrace, type);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine, string name)
        {
            if (m.m_GameObject is null || !m.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
                return null;
            }
            if (routine == null) return null;
            var c = new Coroutine { owner = m, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs the coroutine to its next yield.
        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            c.wait = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); c.done = true; return; }
            if (c.done) return;   // stopped while it ran
            if (!more) { c.done = true; return; }
            var y = c.routine.Current;
            if (y is IEnumerator nested) y = StartCoroutine(c.owner, nested, null);
            if (y is WaitForSeconds w) c.resumeAt = now + w.seconds;
            c.wait = y;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return now >= c.resumeAt - Eps;
                case WaitUntil u: return u.predicate();
                case Coroutine n: return n.done;
                case WWW w: return w.isDone;
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.frame >= Time.frameCount) continue;
                bool ready;
                try { ready = Ready(c); }
                catch (Exception e) { Report(e); c.done = true; continue; }
                if (ready) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour m, Predicate<Coroutine> which)
        {
            foreach (var c in coroutines) if (c.owner == m && !c.done && which(c)) c.done = true;
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.at > now + Eps || !invokes.Remove(i) || i.owner.m_Destroyed) continue;
                Call(i.owner, i.name);
            }
        }

        // ---- destroy ----
        internal static void Destroy(Object o)
        {
            if (o is null || o.m_Destroyed || o.m_PendingDestroy) return;
            o.m_PendingDestroy = true;
            pendingDestroys.Add(o);
        }

        static void FlushDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                var list = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        /// <summary>
        /// Neither path calls OnDestroy, which Unity calls on every destroyed script. A script on a
        /// destroyed GameObject gets only OnDisable, from Sleep, and only if that object was active
        /// in the hierarchy. A destroyed component gets OnDisable and nothing more.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            switch (o)
            {
                case GameObject g:
                    if (g.activeInHierarchy) Sleep(g);
                    g.transform.siblings.Remove(g.transform);
                    MarkDestroyed(g);
                    break;
                case Transform t:
                    t.m_PendingDestroy = false;
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour m) Disable(m);
                    c.m_GameObject.components.Remove(c);
                    Kill(c);
                    break;
                default:
                    o.m_Destroyed = true;
                    break;
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            g.m_Destroyed = true;
            foreach (var c in g.components) Kill(c);
            foreach (var ch in g.transform.children) MarkDestroyed(ch.gameObject);
        }

        // Cleans up before flagging it, so that == still tells it from other destroyed objects.
        static void Kill(Component c)
        {
            if (c is MonoBehaviour m)
            {
                StopCoroutines(m, _ => true);
                invokes.RemoveAll(i => i.owner == m);
                if (m.startQueued) pendingStarts.Remove(m);
            }
            c.m_Destroyed = true;
        }

        // ---- scene ----
        // Destroys the whole scene (no callbacks), builds the new one without waking it, then wakes it in hierarchy order.
        internal static void LoadScene(Action build)
        {
            coroutines.Clear();
            invokes.Clear();
            pendingStarts.Clear();
            pendingDestroys.Clear();
            foreach (var r in roots) MarkDestroyed(r.gameObject);
            roots.Clear();
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var r in roots.ToArray()) if (r.gameObject.m_ActiveSelf) Wake(r.gameObject);
        }

        internal static GameObject[] RootObjects() => roots.ConvertAll(r => r.gameObject).ToArray();

        internal static T FindFirst<T>(Func<T, bool> match) where T : Behaviour
        {
            foreach (var r in roots) { var f = FindIn(r.gameObject, match); if (!(f is null)) return f; }
            return null;
        }
        static T FindIn<T>(GameObject g, Func<T, bool> match) where T : Behaviour
        {
            if (!g.m_ActiveSelf) return null;
            foreach (var c in g.components) if (c is T t && t.m_Enabled && match(t)) return t;
            foreach (var ch in g.transform.children) { var f = FindIn(ch.gameObject, match); if (!(f is null)) return f; }
            return null;
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        // Excludes max; returns min when max <= min.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        // Includes max.
        public static float Range(float min, float max) => min + value * (max - min);
        public static float value => rng.Next((1 << 24) + 1) / (float)(1 << 24);
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static float Round(float f) => (float)Math.Round(f);
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => EngineLoop.Log(Text(message), LogType.Log, "");
        public static void LogWarning(object message) => EngineLoop.Log(Text(message), LogType.Warning, "");
        public static void LogError(object message) => EngineLoop.Log(Text(message), LogType.Error, "");
        public static void LogException(Exception exception) =>
            EngineLoop.Log(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? "");
        static string Text(object m) => m?.ToString() ?? "Null";
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
        public static bool runInBackground { get; set; }
        // UNITY_PERSISTENT_DATA_PATH if set, else <current dir>/save; created if missing.
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>
        /// The width and height change at once and the fullscreen flag is ignored. Unity applies a
        /// resolution change only after the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Input
    {
        /// <summary>
        /// This property is settable, so a host can place the pointer. In Unity it is read-only and
        /// follows the real mouse.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
    }
}
