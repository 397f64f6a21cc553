// Stand-in for UnityEngine's Instantiate (not the real library): deep-clones a hierarchy, copies serialized fields, remaps inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool setPose, Vector3 pos, Quaternion rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) { var a = original.CloneAsset(); a.name = original.name + "(Clone)"; return a; }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Core.assetDepth++;
            try { root = CloneTree(src, map); }
            finally { Core.assetDepth--; }
            foreach (var kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map);
            root.name = src.name + "(Clone)";
            var scene = parent != null ? parent.gameObject.sceneData : Core.NewObjectScene();
            var rt = root.transform;
            if (parent != null)
            {
                rt.parentT = parent; parent.children.Add(rt);
                if (worldSpace) { rt.position = src.transform.position; rt.rotation = src.transform.rotation; }
            }
            if (setPose) { rt.position = pos; rt.rotation = rot; }
            if (scene != null) Core.MoveToScene(root, scene, parent == null);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.selfActive = src.selfActive;
            map[src] = g; map[src.transform] = g.transform;
            g.transform.CopyLocal(src.transform);
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                if (n is Behaviour nb) nb.enabledField = ((Behaviour)c).enabledField;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.transform.children)
            {
                var cg = CloneTree(ch.gameObject, map);
                cg.transform.parentT = g.transform; g.transform.children.Add(cg.transform);
            }
            return g;
        }

        // Engine-side (stand-in) classes keep all their state; game classes keep what Unity serializes.
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object)) break;
                bool engine = t.Assembly == Engine;
                foreach (var f in t.GetFields(F))
                {
                    if (f.IsLiteral || f.IsStatic) continue;
                    if (!engine && (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || !Serializable(f.FieldType)))
                        continue;
                    object v = f.GetValue(src);
                    f.SetValue(dst, Copy(v, map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition) return false;
            if (t.Assembly == Engine) return true;
            return t.IsSerializable && !(t.Namespace ?? "").StartsWith("System");
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            // Here a null field is copied as null. Unity's serializer instead fills a null field
            // of a serializable class type with a new default instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || v is Type) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && (v is IList || v is IDictionary) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var nc = Activator.CreateInstance(t);
                map[v] = nc;
                if (v is IDictionary d) foreach (DictionaryEntry e in d) ((IDictionary)nc)[Copy(e.Key, map)] = Copy(e.Value, map);
                else foreach (var e in (IList)v) ((IList)nc).Add(Copy(e, map));
                return nc;
            }
            bool own = t.Assembly == Engine || !(t.Namespace ?? "").StartsWith("System");
            if (!own) return v;
            object n = t.IsValueType ? v : t.GetConstructor(F & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            // Recording the copy in the map means two fields that shared one plain object still
            // share its copy, and the copy keeps the runtime subclass. Unity's serializer instead
            // gives each field its own object of the field's declared type.
            if (!t.IsValueType) map[v] = n;
            CopyFields(v, n, map);
            return n;
        }
    }
}
