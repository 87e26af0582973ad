// Stand-in for the Unity engine: UnityEngine.Object (fake null, Instantiate, deferred Destroy, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string m_Name = "";
        [NonSerialized] internal bool m_Destroyed;

        public string name
        {
            get => this is Component c ? c.m_GameObject.m_Name : m_Name;
            set { if (this is Component c) c.m_GameObject.m_Name = value; else m_Name = value; }
        }
        internal object MemberwiseCloneInternal() => MemberwiseClone();
        internal static bool Alive(Object o) => (object)o != null && !o.m_Destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool ax = Alive(x), ay = Alive(y);
            return !ax && !ay || ax && ay && ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, false, default, default);
        public static void Destroy(Object obj) { if (Alive(obj)) PlayerLoop.s_DestroyQueue.Add(obj); }
        public static void Destroy(Object obj, float t) { if (Alive(obj)) PlayerLoop.s_DelayedDestroy.Add((obj, PlayerLoop.s_Time + t)); }
        /// <summary>
        /// Does nothing in this stub, while Unity keeps the target alive through a scene load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var o in FindAll<T>()) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => FindAll<T>().ToArray();
        static IEnumerable<T> FindAll<T>() where T : Object
        {
            var all = PlayerLoop.s_Objects;
            for (int i = 0; i < all.Count; i++)
            {
                var go = all[i];
                if (go.m_Destroyed || go.m_Prefab || !go.m_ActiveInHierarchy) continue;
                if (go is T g) { yield return g; continue; }
                foreach (var c in go.m_Components) if (c is T t && !c.m_Destroyed) yield return t;
            }
        }
    }

    static class Cloner
    {
        static readonly Assembly s_Engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, bool setPose, Vector3 pos, Quaternion rot)
        {
            var srcRoot = original as GameObject ?? (original as Component)?.m_GameObject;
            if (srcRoot == null)
            {
                // An Object that is neither a GameObject nor a Component is cloned shallowly here,
                // so its reference fields are shared with the original, whereas Unity builds the
                // copy through its serializer.
                var copy = (Object)original.MemberwiseCloneInternal();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var nodes = new List<GameObject>();
            GameObject.Collect(srcRoot, nodes);
            var clones = new List<GameObject>();
            foreach (var s in nodes)
            {
                var g = new GameObject(s.m_Name, s.m_Transform.GetType());
                g.m_Layer = s.m_Layer; g.m_Tag = s.m_Tag; g.m_ActiveSelf = s.m_ActiveSelf;
                map[s] = g; map[s.m_Transform] = g.m_Transform;
                for (int i = 1; i < s.m_Components.Count; i++)
                {
                    var c = s.m_Components[i];
                    var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                    g.Attach(nc);
                    map[c] = nc;
                }
                clones.Add(g);
            }
            for (int n = 0; n < nodes.Count; n++)
            {
                var s = nodes[n];
                for (int i = 0; i < s.m_Components.Count; i++) CopyFields(s.m_Components[i], clones[n].m_Components[i], map, 0);
                if (n > 0) clones[n].m_Transform.Attach((Transform)map[s.m_Transform.m_Parent]);
            }
            var root = clones[0];
            var rt = root.m_Transform;
            root.m_Name = srcRoot.m_Name + "(Clone)";
            rt.m_LocalPosition = setPose ? pos : srcRoot.m_Transform.position;
            rt.m_LocalRotation = setPose ? rot : srcRoot.m_Transform.rotation;
            // A clone of a prefab is always made active here, while Unity gives the clone the
            // active state of the prefab root.
            if (srcRoot.m_Prefab) root.m_ActiveSelf = true;
            GameObject.UpdateActive(root);
            foreach (var g in clones) foreach (var c in g.m_Components.ToArray()) PlayerLoop.Added(c, true);
            return map[original];
        }

        static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == s_Engine;
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!engine && (f.IsInitOnly || !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    list.Add(f);
                }
            }
            return s_Fields[type] = list.ToArray();
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(src.GetType()))
                if (TryCopy(f.GetValue(src), f.DeclaringType.Assembly == s_Engine, map, depth, out var v)) f.SetValue(dst, v);
        }

        static bool TryCopy(object v, bool engine, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            // A null field stays null in the clone here, while Unity's serializer gives a field of
            // a custom serializable class a fresh instance.
            if (v == null || v is string) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return true;
            if (v is Delegate d)
            {
                if (!engine) return false;
                Delegate r = null;
                foreach (var x in d.GetInvocationList())
                    r = Delegate.Combine(r, x.Target is Object target && map.TryGetValue(target, out var nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x);
                result = r;
                return true;
            }
            if (depth > 8) return false;
            bool typeEngine = t.Assembly == s_Engine;
            if (t.IsValueType && typeEngine) return true;
            // Arrays and lists nested inside arrays or lists are copied here too, while Unity's
            // serializer skips such fields.
            if (t.IsSZArray)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { if (!TryCopy(a.GetValue(i), engine, map, depth + 1, out var e)) return false; na.SetValue(e, i); }
                result = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)v;
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in l) { if (!TryCopy(x, engine, map, depth + 1, out var e)) return false; nl.Add(e); }
                result = nl;
                return true;
            }
            if (!typeEngine && (t.IsArray || t.Namespace?.StartsWith("System") == true || !t.IsDefined(typeof(SerializableAttribute), false))) return false;
            object n;
            try { n = Activator.CreateInstance(t, true); } catch (MissingMethodException) { n = RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, n, map, depth + 1);
            result = n;
            return true;
        }
    }
}
