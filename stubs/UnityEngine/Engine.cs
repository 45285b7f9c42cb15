// Stand-in for the Unity player loop that the host (example/) drives: object registry, messages found
// by name, coroutines, Invoke, frames at a fixed 60 per second of game time, and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static void Log(string line) { Out.WriteLine(line); Out.Flush(); }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        class Inv { public MonoBehaviour mb; public string name; public float time; }
        static readonly List<Inv> invokes = new List<Inv>();
        public static bool Building;
        public static bool QuitRequested;
        internal static int ActiveSceneHandle;

        /// <summary>Scenes by build index: a name and the code that builds its objects.</summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        static int pendingScene = -1;
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        public static int CurrentScene = -1;

        public static void Reset()
        {
            foreach (var g in objects.ToList()) Destroy(g);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); asyncLoads.Clear(); Scenes.Clear();
            pendingScene = -1; CurrentScene = -1; QuitRequested = false;
            Time.time = 0; Time.timeScale = 1; Time.frameCount = 0; Time.unscaledTime = 0;
            Physics.Reset(); Input.Reset();
            SceneManagement.SceneManager.ClearHandlers();
        }

        internal static void Register(GameObject g) => objects.Add(g);
        public static IEnumerable<GameObject> AllObjects() => objects.Where(o => !o.destroyed).ToList();
        internal static IEnumerable<Object> Find(Type t)
        {
            foreach (var g in objects.ToList())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (t.IsInstanceOfType(g)) { yield return g; continue; }
                foreach (var c in g.components.ToList())
                    if (!c.destroyed && t.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- lifecycle ----
        internal static void ComponentAdded(Component c)
        {
            if (c is Collider col) Physics.colliders.Add(col);
            if (c is Rigidbody rb) Physics.bodies.Add(rb);
            if (c is SpringJoint j) Physics.joints.Add(j);
            if (!Building && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }
        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }
        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            if (Building) return;
            foreach (var t in g.transform.Descendants(true).ToList())
            {
                if (!t.gameObject.activeSelf) continue;
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) Wake(mb);
                    else { StopCoroutines(mb, c => true); if (mb.enabled && mb.awoken) Send(mb, "OnDisable"); }
                }
            }
        }
        /// <summary>After a scene is built: Awake and OnEnable on every active object, in creation order.</summary>
        public static void WakeAll()
        {
            foreach (var g in objects.ToList())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) if (!mb.awoken) Wake(mb);
        }
        /// <summary>
        /// Takes effect at once, because children, OnDisable, OnDestroy and removal from the
        /// registry all happen inside this call; Unity's Object.Destroy completes only after the
        /// current Update loop.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                if (g.destroyed) return;
                foreach (var c in g.transform.children.ToList()) Destroy(c.gameObject);
                if (g.activeInHierarchy) foreach (var mb in g.components.OfType<MonoBehaviour>()) if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
                foreach (var mb in g.components.OfType<MonoBehaviour>()) if (mb.awoken) Send(mb, "OnDestroy");
                foreach (var c in g.components) Kill(c);
                g.destroyed = true;
                g.transform.parentField?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c) { if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy"); Kill(c); c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }
        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); invokes.RemoveAll(i => i.mb == mb); }
            if (c is Collider col) Physics.colliders.Remove(col);
            if (c is Rigidbody rb) Physics.bodies.Remove(rb);
            if (c is SpringJoint j) Physics.joints.Remove(j);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        public static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
            {
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            return methods[(t, name)] = m;
        }
        /// <summary>Calls a message by name, as Unity does; returns false when the component has no such method.</summary>
        public static bool Send(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null || mb.destroyed) return false;
            var ps = m.GetParameters();
            object[] a = ps.Length == 0 ? null : ps.Select((p, i) => i < args.Length ? args[i] : (p.HasDefaultValue ? p.DefaultValue : null)).ToArray();
            try { m.Invoke(mb, a); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }
        public static void SendToAll(GameObject g, string name, params object[] args)
        {
            if (g == null || g.destroyed) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabled || name.StartsWith("OnTrigger") || name.StartsWith("OnCollision")) Send(mb, name, args);
        }
        public static Action<Exception> OnException;
        internal static void LogException(Exception e)
        {
            Log("[exception] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            OnException?.Invoke(e);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, System.Collections.IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, methodName = name, root = e };
            c.stack.Push(e);
            coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == mb && !c.done && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }
        static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.waiting = null;
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); c.done = true; break; }
                if (c.done) break;
                if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
                object y = top.Current;
                if (y is System.Collections.IEnumerator inner && !(y is CustomYieldInstruction)) { c.stack.Push(inner); continue; }
                if (y is Coroutine other && other.done) continue;
                if (y is WaitForSeconds w) c.waiting = Time.time + w.seconds;
                else c.waiting = y;
                return;
            }
            coroutines.Remove(c);
        }
        static bool Ready(Coroutine c, int phase)
        {
            if (c.done || c.lastFrame == Time.frameCount && phase == 0) return false;
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) return false;
            switch (c.waiting)
            {
                case null: return phase == 0;
                case float t: return phase == 0 && Time.time >= t;
                case WaitForEndOfFrame _: return phase == 2;
                case WaitForFixedUpdate _: return phase == 1;
                case Coroutine o: return phase == 0 && o.done;
                case CustomYieldInstruction cy: return phase == 0 && !cy.keepWaiting;
                default: return phase == 0;
            }
        }
        static void RunCoroutines(int phase) { foreach (var c in coroutines.ToList()) if (Ready(c, phase)) Step(c); }

        // ---- invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float t) => invokes.Add(new Inv { mb = mb, name = name, time = Time.time + t });
        internal static void CancelInvoke(MonoBehaviour mb, string name) => invokes.RemoveAll(i => i.mb == mb && (name == null || i.name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => invokes.Any(i => i.mb == mb && (name == null || i.name == name));
        static void RunInvokes()
        {
            foreach (var i in invokes.OrderBy(i => i.time).ToList())
            {
                if (!invokes.Contains(i) || i.time > Time.time) continue;
                invokes.Remove(i);
                if (!i.mb.destroyed) Send(i.mb, i.name);
            }
        }

        // ---- frames ----
        public const float FrameTime = 1f / 60f;
        public static event Action BeforeUpdate;
        /// <summary>One frame: physics, Start, Update, coroutines, Invoke, LateUpdate, end of frame, scene loads.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            // deltaTime is always exactly one sixtieth of a second times timeScale and is never
            // measured from elapsed real time, as it is in Unity.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.unscaledDeltaTime = FrameTime;
            Time.time += Time.deltaTime;
            Time.unscaledTime += FrameTime;
            // Physics advances once per frame by the scaled frame time and no FixedUpdate message
            // is ever sent; Unity sends FixedUpdate and steps physics at fixedDeltaTime, which can
            // happen several times or not at all in one frame.
            if (Time.deltaTime > 0) { Physics.Step(Time.deltaTime); RunCoroutines(1); }
            var live = Behaviours();
            foreach (var mb in live) if (!mb.started && Alive(mb)) { mb.started = true; Send(mb, "Start"); }
            BeforeUpdate?.Invoke();
            live = Behaviours();
            foreach (var mb in live) if (mb.started && Alive(mb)) Send(mb, "Update");
            RunCoroutines(0);
            RunInvokes();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (var mb in live) if (mb.started && Alive(mb)) Send(mb, "LateUpdate");
            RunCoroutines(2);
            Input.EndFrame();
            SceneLoads();
        }
        static bool Alive(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        static List<MonoBehaviour> Behaviours() => objects.ToList().Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        public static void Run(float seconds) { int n = (int)Math.Round(seconds / FrameTime); for (int i = 0; i < n && !QuitRequested; i++) Frame(); }

        // ---- scenes ----
        internal static void RequestScene(int index) { pendingScene = index; }
        static void SceneLoads()
        {
            var ready = asyncLoads.FirstOrDefault(a => a.allowSceneActivation);
            if (ready != null) { asyncLoads.Remove(ready); pendingScene = ready.sceneIndex; }
            if (pendingScene < 0) return;
            int idx = pendingScene; pendingScene = -1;
            LoadNow(idx);
        }
        public static void LoadNow(int index)
        {
            foreach (var g in objects.Where(g => !g.persistent && g.transform.parent == null).ToList()) Destroy(g);
            asyncLoads.Clear();
            CurrentScene = index;
            ActiveSceneHandle = index;
            Log("[scene] loaded " + Scenes[index].name + " (build index " + index + ")");
            Building = true;
            try { Scenes[index].build(); }
            finally { Building = false; }
            WakeAll();
            SceneManagement.SceneManager.RaiseLoaded(index);
        }
        public static int SceneIndex(string name) => Scenes.FindIndex(s => s.name == name);
    }

    public static class Time
    {
        /// <summary>
        /// fixedDeltaTime starts at one sixtieth of a second here, while Unity's default is 0.02.
        /// </summary>
        public static float time, deltaTime, unscaledDeltaTime, unscaledTime, timeScale = 1, fixedDeltaTime = Engine.FrameTime;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object m) => Engine.Log("[log] " + m);
        public static void LogWarning(object m) => Engine.Log("[warning] " + m);
        public static void LogError(object m) => Engine.Log("[error] " + m);
        public static void LogException(Exception e) => Engine.LogException(e);
    }
}
