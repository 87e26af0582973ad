// Stand-in for the Unity engine: the player loop (lifecycle messages, frame loop on simulated time, Invoke, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine
{
    sealed class Messages
    {
        static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnTriggerEnter, OnTriggerStay, OnTriggerExit;

        internal static Messages Of(Type t)
        {
            if (s_Cache.TryGetValue(t, out var m)) return m;
            return s_Cache[t] = new Messages
            {
                Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"), Update = Find(t, "Update"),
                FixedUpdate = Find(t, "FixedUpdate"), LateUpdate = Find(t, "LateUpdate"), OnDisable = Find(t, "OnDisable"), OnDestroy = Find(t, "OnDestroy"),
                OnApplicationPause = Find(t, "OnApplicationPause", typeof(bool)),
                OnTriggerEnter = Find(t, "OnTriggerEnter", typeof(Collider)), OnTriggerStay = Find(t, "OnTriggerStay", typeof(Collider)), OnTriggerExit = Find(t, "OnTriggerExit", typeof(Collider)),
            };
        }
        static MethodInfo Find(Type type, string name, Type arg = null)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (arg == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType == arg) return m;
                }
            return null;
        }
        // The most-derived method of that name; with oneArg, one taking at most one argument, else one taking none (any count when name-started coroutines check it).
        internal static MethodInfo Method(Type type, string name, bool oneArg)
        {
            var key = (type, name, oneArg);
            if (s_Methods.TryGetValue(key, out var found)) return found;
            MethodInfo best = null;
            for (var t = type; t != null && best == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && !m.IsGenericMethodDefinition && (oneArg || m.GetParameters().Length == 0) && (best == null || m.GetParameters().Length < best.GetParameters().Length)) best = m;
            return s_Methods[key] = best;
        }
    }

    public static class PlayerLoop
    {
        internal struct Invocation { public MonoBehaviour owner; public string name; public double due; }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Component> s_Behaviours = new List<Component>();
        internal static readonly List<Component> s_LoadPending = new List<Component>();
        internal static readonly List<Component> s_StartQueue = new List<Component>();
        internal static readonly List<Object> s_DestroyQueue = new List<Object>();
        internal static readonly List<(Object obj, double time)> s_DelayedDestroy = new List<(Object, double)>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        internal static bool s_Loading, s_InFixed;
        internal static long s_Frame, s_FixedSteps;
        internal static double s_Time, s_FixedTime, s_Realtime;
        internal static float s_DeltaTime, s_UnscaledDeltaTime;

        public static bool QuitRequested { get; set; }

        public static void Reset()
        {
            foreach (var g in s_Objects) { g.m_Destroyed = true; foreach (var c in g.m_Components) c.m_Destroyed = true; }
            s_Objects.Clear(); s_Behaviours.Clear(); s_LoadPending.Clear(); s_StartQueue.Clear();
            s_DestroyQueue.Clear(); s_DelayedDestroy.Clear(); s_Invokes.Clear(); Coroutine.s_All.Clear(); Triggers.Reset();
            s_Loading = s_InFixed = false;
            s_Frame = s_FixedSteps = 0;
            s_Time = s_FixedTime = s_Realtime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0;
            Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
            QuitRequested = false;
            Input.Reset();
        }

        public static void BeginLoad() => s_Loading = true;
        public static void EndLoad()
        {
            s_Loading = false;
            var pending = s_LoadPending.ToArray();
            s_LoadPending.Clear();
            foreach (var c in pending)
            {
                var g = c.m_GameObject;
                if (c.m_Destroyed || g.m_Prefab || !g.m_ActiveInHierarchy) continue;
                AwakeAndEnable(c);
            }
        }
        public static void MakePrefab(GameObject root)
        {
            var nodes = new List<GameObject>();
            GameObject.Collect(root, nodes);
            foreach (var g in nodes) { g.m_Prefab = true; foreach (var c in g.m_Components) c.m_OnEnabled = false; }
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }
        public static void RunSeconds(float s) => RunFrames((int)Math.Round(s * 60f));
        public static void Frame(float deltaTime = 1f / 60f)
        {
            s_Frame++;
            Input.NewFrame();
            s_UnscaledDeltaTime = deltaTime;
            s_Realtime += deltaTime;
            s_DeltaTime = deltaTime * Time.timeScale;
            s_Time += s_DeltaTime;
            RunStarts();
            double step = Time.fixedDeltaTime;
            // Fixed steps run here with no cap, whereas Unity limits how far one frame may advance
            // fixed time by Time.maximumDeltaTime.
            while (step > 0 && s_FixedTime + step <= s_Time + 1e-6)
            {
                s_FixedTime += step;
                s_FixedSteps++;
                s_InFixed = true;
                RunPhase(1);
                Triggers.Step();
                Coroutine.Run(true);
                s_InFixed = false;
            }
            RunPhase(0);
            Coroutine.Run(false);
            RunInvokes();
            RunPhase(2);
            RunDestroys();
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (var c in s_Behaviours.ToArray())
                if (!c.m_Destroyed && c.m_Awoken && c.m_GameObject.m_ActiveInHierarchy && !c.m_GameObject.m_Prefab && c.m_Msg.OnApplicationPause != null)
                    Call(c, c.m_Msg.OnApplicationPause, new object[] { paused });
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Console.WriteLine("Exception: " + e);
        }
        internal static object Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(c, args);
                if (r is IEnumerator e && m.Name == "Start" && c is MonoBehaviour mb) return mb.StartCoroutine(e);
                return r;
            }
            catch (Exception e) { Report(e); return null; }
        }
        static Action Bind(Component c, MethodInfo m)
        {
            if (m == null) return null;
            if (m.ReturnType == typeof(void)) return (Action)m.CreateDelegate(typeof(Action), c);
            return () => m.Invoke(c, null);
        }

        internal static void Added(Component c, bool lifecycle)
        {
            if (c is MonoBehaviour)
            {
                c.m_Msg = Messages.Of(c.GetType());
                c.m_Update = Bind(c, c.m_Msg.Update); c.m_FixedUpdate = Bind(c, c.m_Msg.FixedUpdate); c.m_LateUpdate = Bind(c, c.m_Msg.LateUpdate);
                s_Behaviours.Add(c);
            }
            else if (c is Collider col) Triggers.Register(col);
            var g = c.m_GameObject;
            if (!lifecycle || g.m_Prefab) return;
            if (s_Loading) s_LoadPending.Add(c);
            else if (g.m_ActiveInHierarchy) AwakeAndEnable(c);
        }
        // Awake unless done, then OnEnable if Awake left the object active.
        static void AwakeAndEnable(Component c)
        {
            if (!c.m_Awoken) Awake(c);
            if (c.m_GameObject.m_ActiveInHierarchy) Enable(c);
        }
        static void Awake(Component c)
        {
            c.m_Awoken = true;
            if (c.m_Msg?.Awake != null) Call(c, c.m_Msg.Awake, null);
        }
        internal static void Enable(Component c)
        {
            if (c.m_OnEnabled || c.m_Destroyed || c.m_GameObject.m_Prefab || c is Behaviour b && !b.enabled) return;
            c.m_OnEnabled = true;
            if (c.m_Msg == null) return;
            if (!c.m_Started && !c.m_StartQueued) { c.m_StartQueued = true; s_StartQueue.Add(c); }
            if (c.m_Msg.OnEnable != null) Call(c, c.m_Msg.OnEnable, null);
        }
        internal static void Disable(Component c)
        {
            if (!c.m_OnEnabled) return;
            c.m_OnEnabled = false;
            if (c.m_Msg?.OnDisable != null) Call(c, c.m_Msg.OnDisable, null);
        }
        internal static void Activate(GameObject g)
        {
            foreach (var c in g.m_Components.ToArray())
            {
                if (c.m_Destroyed || c.m_GameObject != g) continue;
                if (!g.m_ActiveInHierarchy) return;
                if (!c.m_Awoken && s_Loading) continue;
                AwakeAndEnable(c);
            }
        }
        internal static void Deactivate(GameObject g)
        {
            Coroutine.Stop(co => co.m_Owner.m_GameObject == g);
            foreach (var c in g.m_Components.ToArray()) Disable(c);
        }

        static void RunStarts()
        {
            var queue = s_StartQueue.ToArray();
            s_StartQueue.Clear();
            foreach (var c in queue)
            {
                c.m_StartQueued = false;
                if (c.m_Destroyed || c.m_Started || !c.m_OnEnabled) continue;
                c.m_Started = true;
                if (c.m_Msg.Start != null) Call(c, c.m_Msg.Start, null);
            }
        }
        static Component[] s_Buffer = new Component[0];
        // The pass calls the behaviours enabled and started when it began: one enabled during it is first called next frame.
        static void RunPhase(int phase)
        {
            s_Behaviours.RemoveAll(c => c.m_Destroyed);
            if (s_Buffer.Length < s_Behaviours.Count) s_Buffer = new Component[s_Behaviours.Count * 2];
            int n = 0;
            foreach (var c in s_Behaviours)
                if (c.m_OnEnabled && c.m_Started) s_Buffer[n++] = c;
            for (int i = 0; i < n; i++)
            {
                var c = s_Buffer[i];
                var a = phase == 0 ? c.m_Update : phase == 1 ? c.m_FixedUpdate : c.m_LateUpdate;
                if (a == null || !c.m_OnEnabled || c.m_Destroyed) continue;
                try { a(); } catch (Exception e) { Report(e); }
            }
            Array.Clear(s_Buffer, 0, n);
        }
        static void RunInvokes()
        {
            if (s_Invokes.Count == 0) return;
            var due = new List<Invocation>();
            s_Invokes.RemoveAll(i =>
            {
                if (i.owner.m_Destroyed) return true;
                if (s_Time < i.due - 1e-6) return false;
                due.Add(i);
                return true;
            });
            foreach (var i in due)
            {
                if (i.owner.m_Destroyed) continue;
                var m = Messages.Method(i.owner.GetType(), i.name, false);
                if (m == null) Console.WriteLine("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
                else Call(i.owner, m, null);
            }
        }

        static void RunDestroys()
        {
            for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
                if (s_DelayedDestroy[i].time <= s_Time + 1e-6) { s_DestroyQueue.Add(s_DelayedDestroy[i].obj); s_DelayedDestroy.RemoveAt(i); }
            while (s_DestroyQueue.Count > 0)
            {
                var o = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                if (!o.m_Destroyed) DestroyNow(o);
            }
        }
        /// <summary>
        /// An Object that is neither a GameObject nor a Component is only marked destroyed here,
        /// with no OnDisable or OnDestroy call, unlike Unity, which sends both to a destroyed
        /// ScriptableObject.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                var nodes = new List<GameObject>();
                GameObject.Collect(g, nodes);
                foreach (var n in nodes) if (n.m_ActiveInHierarchy) Deactivate(n);
                foreach (var n in nodes)
                    foreach (var c in n.m_Components.ToArray())
                        if (c.m_Awoken && c.m_Msg?.OnDestroy != null) Call(c, c.m_Msg.OnDestroy, null);
                g.m_Transform.Attach(null);
                foreach (var n in nodes) { n.m_Destroyed = true; foreach (var c in n.m_Components) c.m_Destroyed = true; }
                s_Objects.RemoveAll(x => x.m_Destroyed);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is ignored silently here, while Unity refuses it and logs
                // an error.
                if (c is Transform) return;
                Coroutine.Stop(co => co.m_Owner == c);
                Disable(c);
                if (c.m_Awoken && c.m_Msg?.OnDestroy != null) Call(c, c.m_Msg.OnDestroy, null);
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else o.m_Destroyed = true;
        }
    }
}
