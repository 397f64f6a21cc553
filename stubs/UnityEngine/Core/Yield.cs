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

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal LoadSceneMode mode;
        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal void Finish() { isDone = true; progress = 1f; }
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
        /// <summary>
        /// An invalid scene yields an empty array here, while Unity throws an ArgumentException for
        /// it.
        /// </summary>
        public GameObject[] GetRootGameObjects() => d == null ? new GameObject[0] : d.roots.ConvertAll(t => t.gameObject).ToArray();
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

        public static Scene GetActiveScene() => new Scene(Core.active);
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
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
    }
}
