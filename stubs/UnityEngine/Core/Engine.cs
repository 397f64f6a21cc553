// Stand-in for the Unity player loop (not the real library): StubEngine frame driver, FixedUpdate at fixed steps, lifecycle by reflection, coroutines, Invoke, Destroy queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StubEngine
    {
        public static float FrameStep = 1f / 30;
        public static Action<string> SceneBuilder;
        public static Func<string, bool> SceneInBuild; // a scene not in the build is refused with an error line
        public static Dictionary<string, Func<Object>> Prefabs = new Dictionary<string, Func<Object>>();
        public static SystemLanguage Language = SystemLanguage.English;
        public static int ScreenWidth = 1334, ScreenHeight = 750;
        static int seed = 1;
        public static int Seed { get => seed; set { seed = value; Random.InitState(value); } }
        public static Vector3 PointerPosition;
        public static bool PointerDown;
        public static Action<string> Output = Console.WriteLine;
        public static event Action<float> Ticked;
        public static event Action Resetting;

        static string resRoot, dataPath, prefsFile;
        public static string ResourcesRoot { get => resRoot ??= FindResources(); set => resRoot = value; }
        public static string DataPath { get => dataPath ??= Path.Combine(Directory.GetCurrentDirectory(), "gamedata"); set => dataPath = value; }
        public static string PrefsFile { get => prefsFile ?? Path.Combine(DataPath, "playerprefs.txt"); set => prefsFile = value; }
        static string FindResources()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string p = Path.Combine(d.FullName, "Assets", "Resources");
                    if (Directory.Exists(p)) return p;
                }
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");
        }

        public static void Print(string line) => Output?.Invoke(line);
        public static void AddPersistentTicker(Action<float> ticker) => Core.persistentTickers.Add(ticker);

        public static void Step()
        {
            Time.Advance(FrameStep);
            Core.RunPendingScenes();
            foreach (var mb in Core.Live())
                if (!mb.started && mb.awoken && mb.onEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    if (Core.Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            while (Time.NextFixedStep()) Core.CallAll("FixedUpdate");
            Core.CallAll("Update");
            Core.RunCoroutines(false);
            Core.RunInvokes();
            float dt = Time.deltaTime;
            foreach (var t in Core.persistentTickers.ToArray()) Core.Guard(() => t(dt));
            if (Ticked != null) foreach (Action<float> t in Ticked.GetInvocationList()) Core.Guard(() => t(dt));
            Core.CallAll("LateUpdate");
            Core.RunCoroutines(true);
            Core.RunDestroyQueue();
            Input.EndFrame();
        }
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }
        public static void RunSeconds(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-5f) Step();
        }

        public static void Reset()
        {
            foreach (var s in Core.AllScenes()) foreach (var r in s.roots.ToArray()) Core.MarkDestroyed(r.gameObject);
            Core.scenes.Clear(); Core.Ddol.roots.Clear(); Core.active = null; Core.building = null; Core.deferring = 0;
            Core.behaviours.Clear(); Core.pendingAwake.Clear(); Core.coroutines.Clear(); Core.invokes.Clear();
            Core.destroyQueue.Clear(); Core.timedDestroy.Clear(); Core.pendingOps.Clear();
            Resources.cache.Clear(); PlayerPrefs.loaded = null;
            SceneManager.ClearHandlers();
            Ticked = null;
            Time.ResetClock(); Input.EndFrame(); Random.InitState(seed); PointerPosition = Vector3.zero;
            Resetting?.Invoke();
        }

        public static void SetFocus(bool focus)
        {
            foreach (var mb in Core.Live())
            {
                Core.Call(mb, "OnApplicationFocus", focus);
                Core.Call(mb, "OnApplicationPause", !focus);
            }
        }
    }

    internal sealed class SceneData
    {
        static int nextHandle;
        public readonly int handle = ++nextHandle;
        public string name;
        public readonly List<Transform> roots = new List<Transform>();
    }

    internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float due, rate; }

    internal static class Core
    {
        internal static readonly List<Action<float>> persistentTickers = new List<Action<float>>();
        internal static readonly List<SceneData> scenes = new List<SceneData>();
        internal static readonly SceneData Ddol = new SceneData { name = "DontDestroyOnLoad" };
        internal static SceneData active, building;
        internal static int deferring, assetDepth;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(Object obj, float due)> timedDestroy = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                StubEngine.Print("[error] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        // ---- scenes and object registry
        internal static SceneData NewObjectScene()
        {
            if (assetDepth > 0) return null;
            if (building != null) return building;
            if (active == null) { active = new SceneData { name = "Untitled" }; scenes.Add(active); }
            return active;
        }
        internal static IEnumerable<SceneData> AllScenes() { foreach (var s in scenes.ToArray()) yield return s; yield return Ddol; }
        internal static List<GameObject> AllLive()
        {
            var res = new List<GameObject>();
            void Walk(Transform t) { res.Add(t.gameObject); foreach (var c in t.children) Walk(c); }
            foreach (var s in AllScenes()) foreach (var r in s.roots) Walk(r);
            return res;
        }
        internal static List<Object> FindAll(Type type)
        {
            var res = new List<Object>();
            foreach (var g in AllLive())
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) res.Add(g);
                foreach (var c in g.comps) if (!c.destroyed && type.IsInstanceOfType(c)) res.Add(c);
            }
            return res;
        }
        internal static void MoveToScene(GameObject go, SceneData s, bool asRoot = true)
        {
            var old = go.sceneData;
            if (asRoot) { old?.roots.Remove(go.transform); s.roots.Add(go.transform); }
            void Set(GameObject g) { g.sceneData = s; foreach (var c in g.transform.children) Set(c.gameObject); }
            Set(go);
            if (old == null && s != null) Attach(go);
        }
        // An asset hierarchy becomes live (instantiated clone or reparented): register its behaviours and wake them.
        internal static void Attach(GameObject root)
        {
            void Walk(GameObject g) { foreach (var c in g.comps.ToArray()) Register(c); foreach (var t in g.transform.children.ToArray()) Walk(t.gameObject); }
            Walk(root);
            if (deferring == 0 && root.activeInHierarchy) Propagate(root, true);
        }
        static bool Register(Component c)
        {
            if (!(c is MonoBehaviour mb)) return false;
            behaviours.Add(mb);
            if (deferring > 0) { mb.pendingAwake = true; pendingAwake.Add(mb); }
            return true;
        }
        internal static void Attached(Component c)
        {
            if (Register(c) && deferring == 0 && c.go.activeInHierarchy) Activate((MonoBehaviour)c);
        }
        internal static List<MonoBehaviour> Live() => behaviours.FindAll(b => !b.destroyed);

        // ---- lifecycle
        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.pendingAwake) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabledField && !mb.onEnabled && !mb.destroyed && mb.go.activeInHierarchy) { mb.onEnabled = true; Call(mb, "OnEnable"); }
        }
        internal static void Disable(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
            if (stopCoroutines) mb.StopAllCoroutines();
        }
        internal static void Propagate(GameObject go, bool activating)
        {
            foreach (var c in go.comps.ToArray())
                if (c is MonoBehaviour mb) { if (activating) Activate(mb); else Disable(mb, true); }
            foreach (var t in go.transform.children.ToArray())
                if (t.gameObject.selfActive) Propagate(t.gameObject, activating);
        }
        internal static void FlushPendingAwake()
        {
            var list = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (var mb in list) mb.pendingAwake = false;
            foreach (var mb in list) if (!mb.destroyed && mb.go.activeInHierarchy) Activate(mb);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var bt = t; bt != null && m == null && bt != typeof(Object); bt = bt.BaseType)
                foreach (var mi in bt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; if (mi.GetParameters().Length == 0) break; }
            return methods[(t, name)] = m;
        }
        static readonly HashSet<string> Lifecycle = new HashSet<string>
            { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy", "OnApplicationQuit" };
        internal static object Call(object target, string name, object arg = null)
        {
            var m = FindMethod(target.GetType(), name);
            // Here a lifecycle method that takes a parameter is skipped without any message,
            // whereas Unity logs a script error for such a method.
            if (m == null || m.GetParameters().Length > 0 && Lifecycle.Contains(name)) return null;
            object r = null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            Guard(() => r = m.Invoke(target, args));
            return r;
        }
        internal static void CallAll(string name)
        {
            foreach (var mb in Live())
                if (mb.started && mb.onEnabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, name);
        }
        internal static bool Send(GameObject g, string method, object value)
        {
            if (!g.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in g.comps.ToArray())
                if (!c.destroyed && FindMethod(c.GetType(), method) != null) { any = true; Call(c, method, value); }
            return any;
        }

        // ---- coroutines and invokes
        internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.go.activeInHierarchy || mb.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine);
            mb.coroutines.Add(co); coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCo(Coroutine co) { co.done = true; co.owner.coroutines.Remove(co); coroutines.Remove(co); }
        static void Advance(Coroutine co)
        {
            co.wait = null; co.kind = 0;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more = false;
                bool ok = true;
                Guard(() => { ok = false; more = top.MoveNext(); ok = true; });
                if (co.done) return;
                if (!ok) { StopCo(co); return; }
                if (!more) { co.stack.Pop(); if (co.stack.Count == 0) { StopCo(co); return; } continue; }
                object y = top.Current;
                if (y is IEnumerator e) { co.stack.Push(e); continue; }
                co.wait = y;
                // Every yielded value other than WaitForEndOfFrame or a nested enumerator counts
                // as a frame wait here. So WaitForFixedUpdate resumes after Update on a later
                // frame, whereas Unity resumes it right after the next fixed step.
                co.kind = y is WaitForEndOfFrame ? 2 : 1;
                co.from = Time.frameCount;
                if (y is WaitForSeconds ws) co.until = Time.time + ws.seconds;
                return;
            }
        }
        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.until - 1e-5f && Time.frameCount > co.from;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return Time.frameCount > co.from;
            }
        }
        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { StopCo(co); continue; }
                if (endOfFrame ? co.kind == 2 : co.kind == 1 && Ready(co)) Advance(co);
            }
        }
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.time + time, rate = rate });
        internal static void RunInvokes()
        {
            foreach (var iv in invokes.ToArray())
            {
                if (!invokes.Contains(iv)) continue;
                if (iv.owner.destroyed) { invokes.Remove(iv); continue; }
                if (Time.time < iv.due - 1e-5f) continue;
                if (iv.rate > 0) iv.due += iv.rate; else invokes.Remove(iv);
                Call(iv.owner, iv.method);
            }
        }

        // ---- destroy
        internal static void QueueDestroy(Object o, float t)
        {
            if (t > 0) timedDestroy.Add((o, Time.time + t));
            else if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
        }
        internal static void RunDestroyQueue()
        {
            foreach (var td in timedDestroy.ToArray())
                if (Time.time >= td.due - 1e-5f) { timedDestroy.Remove(td); QueueDestroy(td.obj, 0); }
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0]; destroyQueue.RemoveAt(0);
                DestroyNow(o, true);
            }
        }
        internal static void DestroyNow(Object o, bool callbacks)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (callbacks && go.sceneData != null)
                {
                    if (go.activeInHierarchy) Propagate(go, false);
                    void Bye(GameObject g)
                    {
                        foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                        foreach (var t in g.transform.children.ToArray()) Bye(t.gameObject);
                    }
                    Bye(go);
                }
                var tr = go.transform;
                if (tr.parentT != null) tr.parentT.children.Remove(tr); else go.sceneData?.roots.Remove(tr);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                if (c is MonoBehaviour mb && callbacks && c.go.sceneData != null)
                {
                    Disable(mb, true);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.go.comps.Remove(c);
                MarkComp(c);
            }
            else o.destroyed = true;
        }
        static void MarkComp(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); invokes.RemoveAll(i => i.owner == mb); behaviours.Remove(mb); }
        }
        internal static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.comps) MarkComp(c);
            foreach (var t in g.transform.children) MarkDestroyed(t.gameObject);
        }

        // ---- scene loading (runs at the start of a frame)
        internal static void RunPendingScenes()
        {
            while (pendingOps.Count > 0)
            {
                var op = pendingOps[0];
                if (!op.allowSceneActivation) { op.progress = 0.9f; return; }
                pendingOps.RemoveAt(0);
                Load(op.sceneName, op.mode);
                op.Finish();
            }
        }
        static void Unload(SceneData s)
        {
            if (!scenes.Contains(s)) return;
            StubEngine.Print("[scene] unload " + s.name);
            foreach (var r in s.roots.ToArray()) DestroyNow(r.gameObject, true);
            scenes.Remove(s);
            if (active == s) active = scenes.Count > 0 ? scenes[0] : null;
            SceneManager.RaiseUnloaded(new Scene(s));
        }
        static void Load(string name, LoadSceneMode mode)
        {
            StubEngine.Print("[scene] load " + name + " (" + mode + ")");
            if (mode == LoadSceneMode.Single) foreach (var s in scenes.ToArray()) Unload(s);
            var sd = new SceneData { name = name };
            scenes.Add(sd);
            if (mode == LoadSceneMode.Single || active == null) active = sd;
            var prev = building;
            building = sd; deferring++;
            try { StubEngine.SceneBuilder?.Invoke(name); }
            catch { if (--deferring == 0) pendingAwake.Clear(); building = prev; throw; }
            deferring--; building = prev;
            if (deferring == 0) FlushPendingAwake();
            SceneManager.RaiseLoaded(new Scene(sd), mode);
        }
    }
}
