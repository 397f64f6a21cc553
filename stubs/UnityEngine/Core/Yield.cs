// Stand-in for UnityEngine coroutine yield types and scene management (not the real library): waits, AsyncOperation, SceneManager, Scene.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int kind, from;
        internal float until;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float wait, until = -1f;
        public WaitForSecondsRealtime(float time) { wait = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + wait;
                if (Time.realtimeSinceStartup < until - 1e-5f) return true;
                until = -1f; return false;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> pred;
        public WaitUntil(Func<bool> predicate) { pred = predicate; }
        public override bool keepWaiting => !pred();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> pred;
        public WaitWhile(Func<bool> predicate) { pred = predicate; }
        public override bool keepWaiting => pred();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal LoadSceneMode mode;
        internal bool unload;
        internal SceneData scene;
        Action<AsyncOperation> onDone;
        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else onDone += value; }
            remove { onDone -= value; }
        }
        internal void Finish() { isDone = true; progress = 1f; onDone?.Invoke(this); onDone = null; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal readonly SceneData d;
        internal Scene(SceneData d) { this.d = d; }
        public string name => d?.name;
        public int handle => d?.handle ?? 0;
        public int buildIndex => d?.buildIndex ?? -1;
        public bool isLoaded => d != null && d.loaded;
        public int rootCount => d?.roots.Count ?? 0;
        public bool IsValid() => d != null;
        public GameObject[] GetRootGameObjects() => d == null ? new GameObject[0] : d.roots.ConvertAll(t => t.gameObject).ToArray();
        public static bool operator ==(Scene a, Scene b) => a.d == b.d;
        public static bool operator !=(Scene a, Scene b) => a.d != b.d;
        public override bool Equals(object o) => o is Scene s && s.d == d;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        internal static void RaiseLoaded(Scene s, LoadSceneMode m) { if (sceneLoaded != null) Core.Guard(() => sceneLoaded(s, m)); }
        internal static void RaiseUnloaded(Scene s) { if (sceneUnloaded != null) Core.Guard(() => sceneUnloaded(s)); }
        internal static void ClearHandlers() { sceneLoaded = null; sceneUnloaded = null; }

        public static int sceneCount => Core.scenes.Count;
        public static Scene GetActiveScene() => new Scene(Core.active);
        public static bool SetActiveScene(Scene scene)
        {
            if (scene.d == null || !scene.d.loaded || !Core.scenes.Contains(scene.d)) return false;
            Core.active = scene.d; return true;
        }
        public static Scene GetSceneAt(int index) => new Scene(Core.scenes[index]);
        public static Scene GetSceneByName(string name) => new Scene(Core.scenes.Find(s => s.name == name));
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (StubEngine.SceneInBuild != null && !StubEngine.SceneInBuild(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation { sceneName = sceneName, mode = mode };
            Core.pendingOps.Add(op);
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (scene.d == null || !Core.scenes.Contains(scene.d)) { Debug.LogError("Scene to unload is invalid"); return null; }
            var op = new AsyncOperation { unload = true, scene = scene.d };
            Core.pendingOps.Add(op);
            return op;
        }
    }
}
