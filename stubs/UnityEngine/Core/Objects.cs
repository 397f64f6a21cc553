// Stand-in for the UnityEngine object model (not the real library): Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
        public override int GetHashCode() => id;

        internal Object CloneAsset() { var c = (Object)MemberwiseClone(); c.id = ++nextId; c.destroyed = false; return c; }

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, false, default, default);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, false, false, default, default);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) =>
            Cloner.Instantiate(original, parent, instantiateInWorldSpace, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Cloner.Instantiate(original, null, false, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldSpace) where T : Object => (T)Instantiate((Object)original, parent, worldSpace);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (obj) Core.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) Core.DestroyNow(obj, true); }
        /// <summary>
        /// The flag is ignored here, so assets are destroyed whatever it says; Unity refuses to
        /// destroy an asset unless allowDestroyingAssets is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyImmediate(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object is detached to the root and then kept across loads in this stub;
            // Unity only applies DontDestroyOnLoad to root GameObjects and warns for others.
            if (go && go.sceneData != null) { go.transform.SetParent(null, true); Core.MoveToScene(go, Core.Ddol); }
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) { foreach (var o in Core.FindAll(type)) return o; return null; }
        public static T[] FindObjectsOfType<T>() where T : Object => Core.FindAll(typeof(T)).ConvertAll(o => (T)o).ToArray();
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool selfActive = true;
        internal SceneData sceneData;
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted here; Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer;
        public Transform transform { get; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            comps.Add(transform);
            sceneData = Core.NewObjectScene();
            sceneData?.roots.Add(transform);
            foreach (var t in components) AddComponent(t);
        }
        public GameObject gameObject => this;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (sceneData != null && was != activeInHierarchy) Core.Propagate(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            comps.Add(c);
            if (sceneData != null) Core.Attached(c);
            return c;
        }

        internal static bool Fits(Component c, Type t) => !c.destroyed && t.IsInstanceOfType(c);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) { foreach (var c in comps) if (Fits(c, type)) return c; return null; }
        public T[] GetComponents<T>() => Collect<T>(false, true, false).ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) { var l = Collect<T>(true, includeInactive, true); return l.Count > 0 ? l[0] : default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect<T>(true, includeInactive, false).ToArray();
        /// <summary>
        /// Passing true means inactive parents are searched too, unlike Unity, whose parameterless
        /// GetComponentInParent only returns components on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>() { var l = ParentComps<T>(true); return l.Count > 0 ? l[0] : default; }

        List<T> Collect<T>(bool children, bool includeInactive, bool firstOnly)
        {
            var res = new List<T>();
            void Walk(GameObject g)
            {
                if (!includeInactive && !g.activeInHierarchy) return;
                foreach (var c in g.comps) if (c is T t && !c.destroyed) { res.Add(t); if (firstOnly) return; }
                if (children) foreach (var ch in g.transform.children.ToArray()) { if (firstOnly && res.Count > 0) return; Walk(ch.gameObject); }
            }
            Walk(this);
            return res;
        }
        List<T> ParentComps<T>(bool includeInactive)
        {
            var res = new List<T>();
            for (var t = transform; t != null; t = t.parentT)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.comps) if (c is T x && !c.destroyed) res.Add(x);
            return res;
        }

        public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            if (!Core.Send(this, method, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            bool rooted = name.StartsWith("/");
            foreach (var g in Core.AllLive())
            {
                if (!g.activeInHierarchy || g.name != parts[^1]) continue;
                var t = g.transform.parentT; int i = parts.Length - 2;
                for (; i >= 0 && t != null && t.name == parts[i]; i--) t = t.parentT;
                if (i < 0 && (!rooted || t == null)) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get => go; internal set => go = value; }
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        /// <summary>
        /// Any string is stored as the tag in this stub, while Unity raises an error when the tag
        /// is not defined in the project.
        /// </summary>
        public string tag { get => go.tag; set => go.tag = value; }
        /// <summary>
        /// A plain string compare: an undefined tag just gives false here, unlike Unity, which
        /// reports that the tag is not defined.
        /// </summary>
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string method) => go.SendMessage(method);
        public void SendMessage(string method, SendMessageOptions options) => go.SendMessage(method, options);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour mb && go != null && go.sceneData != null && go.activeInHierarchy && !mb.pendingAwake)
                    if (value) Core.Activate(mb); else Core.Disable(mb, false);
            }
        }
        public bool isActiveAndEnabled => enabledField && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled, pendingAwake;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Core.StartCo(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Core.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var args = m.GetParameters().Length == 1 ? new[] { value } : null;
            return Core.StartCo(this, (IEnumerator)m.Invoke(this, args));
        }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) Core.StopCo(c); }

        public void Invoke(string methodName, float time) => Core.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Core.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Core.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        /// <summary>
        /// Only the one-type constructor exists in this stub, so m_Type1 and m_Type2 stay null
        /// unless set directly; Unity also offers constructors that take two or three types.
        /// </summary>
        public RequireComponent(Type t) { m_Type0 = t; }
    }
}
