// Stand-in for the Unity engine: GameObject (components, activation, lookup by name, path and tag).
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true, m_ActiveInHierarchy = true, m_Prefab;
        [NonSerialized] internal int m_Layer;
        [NonSerialized] internal string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform)) { PlayerLoop.Added(m_Transform, true); }
        internal GameObject(string name, Type transformType)
        {
            m_Name = name;
            m_Transform = (Transform)Activator.CreateInstance(transformType, true);
            Attach(m_Transform);
            PlayerLoop.s_Objects.Add(this);
        }
        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any number is kept here; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get => m_Layer; set => m_Layer = value; }
        /// <summary>
        /// Any string is stored as the tag here; Unity throws for a tag that is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value; }
        public bool active { get => m_ActiveInHierarchy; set => SetActive(value); }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveInHierarchy;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf != value) ChangeActivity(this, () => m_ActiveSelf = value);
        }
        public void SetActiveRecursively(bool state)
        {
            var nodes = new List<GameObject>();
            Collect(this, nodes);
            ChangeActivity(this, () => { foreach (var g in nodes) g.m_ActiveSelf = state; });
        }

        internal static void Collect(GameObject g, List<GameObject> nodes)
        {
            nodes.Add(g);
            foreach (var c in g.m_Transform.m_Children) Collect(c.m_GameObject, nodes);
        }
        internal static void UpdateActive(GameObject g)
        {
            var p = g.m_Transform.m_Parent;
            g.m_ActiveInHierarchy = g.m_ActiveSelf && (p == null || p.m_GameObject.m_ActiveInHierarchy);
            foreach (var c in g.m_Transform.m_Children) UpdateActive(c.m_GameObject);
        }
        internal static void ChangeActivity(GameObject root, Action change)
        {
            var nodes = new List<GameObject>();
            Collect(root, nodes);
            var old = new bool[nodes.Count];
            for (int i = 0; i < old.Length; i++) old[i] = nodes[i].m_ActiveInHierarchy;
            change();
            UpdateActive(root);
            for (int i = 0; i < old.Length; i++)
            {
                var g = nodes[i];
                if (g.m_Destroyed || g.m_Prefab || g.m_ActiveInHierarchy == old[i]) continue;
                if (g.m_ActiveInHierarchy) PlayerLoop.Activate(g); else PlayerLoop.Deactivate(g);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return null;
            if (type == typeof(RectTransform))
            {
                if (m_Transform is RectTransform r) return r;
                var old = m_Transform;
                var nt = new RectTransform();
                nt.m_GameObject = this;
                nt.m_LocalPosition = old.m_LocalPosition; nt.m_LocalRotation = old.m_LocalRotation; nt.m_LocalScale = old.m_LocalScale;
                nt.m_Parent = old.m_Parent;
                if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = nt;
                foreach (var ch in old.m_Children) { ch.m_Parent = nt; nt.m_Children.Add(ch); }
                old.m_Children.Clear();
                old.m_Destroyed = true;
                m_Components[0] = m_Transform = nt;
                PlayerLoop.Added(nt, true);
                return nt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            PlayerLoop.Added(c, true);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components) if (c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !m_ActiveInHierarchy) return default;
            var t = GetComponent<T>();
            if (t != null) return t;
            foreach (var ch in m_Transform.m_Children)
            {
                t = ch.m_GameObject.GetComponentInChildren<T>(includeInactive);
                if (t != null) return t;
            }
            return default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            AddInChildren(list, includeInactive);
            return list.ToArray();
        }
        void AddInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !m_ActiveInHierarchy) return;
            foreach (var c in m_Components) if (c is T t) list.Add(t);
            foreach (var ch in m_Transform.m_Children) ch.m_GameObject.AddInChildren(list, includeInactive);
        }

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            if (m_ActiveInHierarchy)
                foreach (var c in m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                    var m = Messages.Method(c.GetType(), methodName, true);
                    if (m == null) continue;
                    found = true;
                    var ps = m.GetParameters();
                    object[] args = null;
                    if (ps.Length == 1) args = new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                    PlayerLoop.Call(c, m, args);
                }
            // Unity logs a missing receiver as an error; here it is only written to the console.
            if (!found && options == SendMessageOptions.RequireReceiver) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            var parts = (rooted ? name.Substring(1) : name).Split(new[] { '/' }, 2);
            var all = PlayerLoop.s_Objects;
            for (int i = 0; i < all.Count; i++)
            {
                var g = all[i];
                if (g.m_Destroyed || g.m_Prefab || !g.m_ActiveInHierarchy || g.m_Name != parts[0]) continue;
                if (rooted && g.m_Transform.m_Parent != null) continue;
                if (parts.Length == 1) return g;
                var t = g.m_Transform.Find(parts[1]);
                if (t != null && t.m_GameObject.m_ActiveInHierarchy) return t.m_GameObject;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in PlayerLoop.s_Objects)
                if (!g.m_Destroyed && !g.m_Prefab && g.m_ActiveInHierarchy && g.m_Tag == tag) return g;
            return null;
        }
    }
}
