// Stand-in for the Unity engine: colliders and trigger detection on world-space axis-aligned boxes.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public class Collider : Component
    {
        [NonSerialized] internal int m_Id;
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        public override Bounds bounds
        {
            get
            {
                transform.World(out var p, out var q, out var s);
                var h = Vector3.Scale(s, size) * 0.5f;
                // `Bounds.size` for a non-rotated box comes out as the absolute value of the
                // scaled size, so a negative scale still gives a positive extent.
                if (q.x == 0 && q.y == 0 && q.z == 0) return new Bounds(p, new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z)) * 2f);
                var ax = q * new Vector3(h.x, 0, 0); var ay = q * new Vector3(0, h.y, 0); var az = q * new Vector3(0, 0, h.z);
                var e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(p, e * 2f);
            }
        }
    }

    static class Triggers
    {
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        static int s_NextId;
        static Dictionary<long, (Collider a, Collider b)> s_Pairs = new Dictionary<long, (Collider, Collider)>();
        static Collider[] s_Cols = new Collider[0];
        static Vector3[] s_Min = new Vector3[0], s_Max = new Vector3[0];
        static float[] s_Keys = new float[0];
        static int[] s_Order = new int[0];

        internal static void Register(Collider c) { c.m_Id = ++s_NextId; s_Colliders.Add(c); }
        static bool Live(Collider c) => !c.m_Destroyed && c.enabled && c.m_GameObject.m_ActiveInHierarchy && !c.m_GameObject.m_Prefab;

        internal static void Step()
        {
            s_Colliders.RemoveAll(c => c.m_Destroyed);
            int n = 0;
            if (s_Cols.Length < s_Colliders.Count)
            {
                int size = s_Colliders.Count * 2;
                s_Cols = new Collider[size]; s_Min = new Vector3[size]; s_Max = new Vector3[size]; s_Keys = new float[size]; s_Order = new int[size];
            }
            var lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue); var hi = -lo;
            foreach (var c in s_Colliders)
            {
                if (!Live(c)) continue;
                var b = c.bounds;
                s_Cols[n] = c; s_Min[n] = b.min; s_Max[n] = b.max;
                lo = Vector3.Min(lo, b.center); hi = Vector3.Max(hi, b.center);
                n++;
            }
            var spread = hi - lo;
            int axis = spread.x >= spread.y && spread.x >= spread.z ? 0 : spread.y >= spread.z ? 1 : 2;
            for (int i = 0; i < n; i++) { s_Keys[i] = s_Min[i][axis]; s_Order[i] = i; }
            Array.Sort(s_Keys, s_Order, 0, n);
            var pairs = new Dictionary<long, (Collider a, Collider b)>();
            for (int i = 0; i < n; i++)
            {
                int a = s_Order[i];
                float end = s_Max[a][axis];
                for (int j = i + 1; j < n && s_Keys[j] < end; j++)
                {
                    int b = s_Order[j];
                    var ca = s_Cols[a]; var cb = s_Cols[b];
                    // A pair counts here with no Rigidbody and on any layers, while Unity sends
                    // trigger messages only when at least one of the two has a Rigidbody and their
                    // layers are set to collide.
                    if (!ca.isTrigger && !cb.isTrigger || ca.m_GameObject == cb.m_GameObject) continue;
                    // Overlap is tested on world axis-aligned bounds, so rotated boxes count as
                    // touching wherever their enclosing boxes meet, unlike Unity's test on the
                    // actual shapes.
                    if (s_Min[a].x < s_Max[b].x && s_Min[b].x < s_Max[a].x && s_Min[a].y < s_Max[b].y && s_Min[b].y < s_Max[a].y && s_Min[a].z < s_Max[b].z && s_Min[b].z < s_Max[a].z)
                    {
                        if (ca.m_Id > cb.m_Id) (ca, cb) = (cb, ca);
                        pairs[((long)ca.m_Id << 32) | (uint)cb.m_Id] = (ca, cb);
                    }
                }
            }
            Array.Clear(s_Cols, 0, n);
            var old = s_Pairs;
            s_Pairs = pairs;
            foreach (var kv in pairs)
            {
                bool stay = old.Remove(kv.Key);
                Send(kv.Value.a, kv.Value.b, stay ? 1 : 0);
            }
            foreach (var kv in old)
                if (Live(kv.Value.a) && Live(kv.Value.b)) Send(kv.Value.a, kv.Value.b, 2);
        }

        static void Send(Collider a, Collider b, int kind)
        {
            SendTo(a, b, kind);
            SendTo(b, a, kind);
        }
        static void SendTo(Collider self, Collider other, int kind)
        {
            var go = self.m_GameObject;
            if (go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (c.m_Msg == null || !c.m_Awoken || c.m_Destroyed) continue;
                var m = kind == 0 ? c.m_Msg.OnTriggerEnter : kind == 1 ? c.m_Msg.OnTriggerStay : c.m_Msg.OnTriggerExit;
                if (m != null) PlayerLoop.Call(c, m, new object[] { other });
            }
        }

        internal static void Reset() { s_Colliders.Clear(); s_Pairs.Clear(); }
    }
}
