// Stand-in for UnityEngine static services (not the real library): Time, Random, Debug, PlayerPrefs (file), Resources (folder + registered prefabs), Application, Screen, Input, LayerMask, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float frameTime, frameDelta;
        static bool inFixed;
        // Inside FixedUpdate the clock is the fixed one, as in the engine.
        public static float time => inFixed ? fixedTime : frameTime;
        public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Advanced by the simulated frame step, not by the wall clock as in Unity, so it does not
        /// track real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step; unscaledTime += step; realtimeSinceStartup += step;
            frameDelta = step * timeScale; frameTime += frameDelta;
        }
        // Enters the next fixed step due by the frame's time, or leaves the fixed clock when none is due.
        internal static bool NextFixedStep()
        {
            inFixed = fixedTime + fixedDeltaTime <= frameTime + 1e-5f;
            if (inFixed) fixedTime += fixedDeltaTime;
            return inFixed;
        }
        internal static void ResetClock() { frameTime = frameDelta = fixedTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; inFixed = false; }
    }

    public static class Random
    {
        /// <summary>
        /// A fixed seed of 1 gives the same sequence on every run; Unity seeds its generator
        /// differently at each start.
        /// </summary>
        static System.Random rng = new System.Random(1);
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>
        /// The maximum is never returned here because NextDouble is below 1, unlike Unity, where
        /// the float Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        static string S(object o) => o?.ToString() ?? "Null";
        public static void Log(object message) => StubEngine.Print("[log] " + S(message));
        public static void LogWarning(object message) => StubEngine.Print("[warn] " + S(message));
        public static void LogError(object message) => StubEngine.Print("[error] " + S(message));
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, (char type, string value)> loaded;
        static Dictionary<string, (char type, string value)> Data
        {
            get
            {
                if (loaded != null) return loaded;
                loaded = new Dictionary<string, (char, string)>();
                if (File.Exists(StubEngine.PrefsFile))
                    foreach (var line in File.ReadAllLines(StubEngine.PrefsFile))
                    {
                        var p = line.Split('\t');
                        if (p.Length == 3 && p[1].Length == 1) loaded[Unesc(p[0])] = (p[1][0], Unesc(p[2]));
                    }
                return loaded;
            }
        }
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Every Set writes the whole file at once, while Unity keeps changes in memory until Save
        /// is called or the application quits.
        /// </summary>
        static void Set(string key, char type, string value) { Data[key] = (type, value); Save(); }
        static string Get(string key, char type) => Data.TryGetValue(key, out var v) && v.type == type ? v.value : null;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString());
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Get(key, 'f') is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void Save()
        {
            string f = StubEngine.PrefsFile;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(f)));
            var sb = new StringBuilder();
            foreach (var kv in Data) sb.Append(Esc(kv.Key)).Append('\t').Append(kv.Value.type).Append('\t').Append(Esc(kv.Value.value)).Append('\n');
            File.WriteAllText(f, sb.ToString());
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            path = path.Replace('\\', '/').Trim('/');
            var o = Fetch(path, type);
            if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            if (o != null) return type.IsInstanceOfType(o) ? o : null;
            // A missing asset gives a blank placeholder object here (null only for text and
            // abstract types), unlike Unity, where Resources.Load gives null.
            return Placeholder(path, type);
        }
        static Object Fetch(string path, Type type)
        {
            if (cache.TryGetValue(path, out var c) && c) return c;
            Object o = null;
            if (StubEngine.Prefabs.TryGetValue(path, out var make))
            {
                Core.assetDepth++;
                try { o = make(); } finally { Core.assetDepth--; }
            }
            else if (type.IsAssignableFrom(typeof(TextAsset))) o = ReadText(path);
            if (o != null) { if (o.name == "") o.name = Path.GetFileName(path); cache[path] = o; }
            return o;
        }
        static Object ReadText(string path)
        {
            string full = Path.Combine(StubEngine.ResourcesRoot, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                if (f.EndsWith(".meta")) continue;
                var bytes = File.ReadAllBytes(f);
                var t = (Object)Activator.CreateInstance(typeof(TextAsset), true);
                SetMember(t, "text", Encoding.UTF8.GetString(bytes));
                return t;
            }
            return null;
        }
        static void SetMember(object o, string name, object v)
        {
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, F | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite && p.PropertyType.IsInstanceOfType(v)) { p.SetValue(o, v); return; }
                var f = t.GetField(name, F | BindingFlags.DeclaredOnly) ?? t.GetField("<" + name + ">k__BackingField", F | BindingFlags.DeclaredOnly);
                if (f != null && f.FieldType.IsInstanceOfType(v)) { f.SetValue(o, v); return; }
            }
        }
        // Missing art: a blank object of the asked type named after the path; missing text: null.
        static Object Placeholder(string path, Type type)
        {
            if (type.IsAbstract && type != typeof(Object) || type == typeof(TextAsset)) return null;
            string key = path + "#" + type.FullName;
            if (cache.TryGetValue(key, out var c) && c) return c;
            Object o;
            Core.assetDepth++;
            try
            {
                if (type == typeof(Object) || type == typeof(GameObject)) o = new GameObject(Path.GetFileName(path));
                else if (typeof(Component).IsAssignableFrom(type)) o = new GameObject(Path.GetFileName(path)).AddComponent(type);
                else { o = (Object)Activator.CreateInstance(type, true); o.name = Path.GetFileName(path); }
            }
            finally { Core.assetDepth--; }
            return cache[key] = o;
        }
        public static T[] LoadAll<T>(string path) where T : Object => Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);
        public static Object[] LoadAll(string path, Type type)
        {
            path = path.Replace('\\', '/').Trim('/');
            var keys = new SortedSet<string>(StringComparer.Ordinal);
            foreach (var k in StubEngine.Prefabs.Keys) if (path == "" || k.StartsWith(path + "/")) keys.Add(k);
            string dir = Path.Combine(StubEngine.ResourcesRoot, path);
            if (type.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                    if (!f.EndsWith(".meta"))
                    {
                        string rel = Path.GetRelativePath(StubEngine.ResourcesRoot, f).Replace('\\', '/');
                        keys.Add(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
                    }
            var res = new List<Object>();
            foreach (var k in keys)
            {
                var o = Fetch(k, type);
                if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) o = g.GetComponent(type);
                if (o != null && type.IsInstanceOfType(o)) res.Add(o);
            }
            return res.ToArray();
        }
        /// <summary>
        /// Nothing is released, not even the cache, and the operation is already done when
        /// returned; Unity unloads unreferenced assets over time.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
        Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static string persistentDataPath { get { Directory.CreateDirectory(StubEngine.DataPath); return StubEngine.DataPath; } }
        /// <summary>
        /// Always LinuxPlayer, whatever the real platform, unlike Unity, which reports where it
        /// runs.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Always true, while Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static SystemLanguage systemLanguage => StubEngine.Language;
    }

    public static class Screen
    {
        public static int width => StubEngine.ScreenWidth;
        public static int height => StubEngine.ScreenHeight;
    }

    public static class Input
    {
        static bool wasDown;
        internal static void EndFrame() => wasDown = StubEngine.PointerDown;
        public static Vector3 mousePosition => StubEngine.PointerPosition;
        /// <summary>
        /// Only button 0 is reported; the right and middle buttons always read as up here, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && StubEngine.PointerDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && !StubEngine.PointerDown && wasDown;
    }

    public struct LayerMask
    {
        static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>
        /// Only the built-in layer names are known, so a user layer gives -1 here, while Unity also
        /// resolves layers defined in the project.
        /// </summary>
        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtin, layerName);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
