// Stand-in for the Unity engine: coroutines and their yield instructions, and Time.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> s_All = new List<Coroutine>();
        enum Wait { Frame, Seconds, Fixed, Other }
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Name;
        internal bool m_Done;
        Wait m_Wait;
        long m_Stamp;
        double m_Until;
        Coroutine m_Other;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.m_GameObject.m_ActiveInHierarchy)
            {
                // Unity reports this as an error in its log; here the message only goes to the
                // console.
                Console.WriteLine("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
            s_All.Add(c);
            c.Step();
            return c;
        }
        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (var c in s_All) if (!c.m_Done && match(c)) c.m_Done = true;
        }

        void Step()
        {
            bool more;
            try { more = m_Routine.MoveNext(); }
            catch (Exception e) { PlayerLoop.Report(e); more = false; }
            if (!more) m_Done = true;
            if (m_Done) return;
            switch (m_Routine.Current)
            {
                case WaitForSeconds w: m_Wait = Wait.Seconds; m_Until = Time.time + w.m_Seconds; break;
                case WaitForFixedUpdate _: m_Wait = Wait.Fixed; m_Stamp = PlayerLoop.s_FixedSteps; break;
                case Coroutine c: m_Wait = Wait.Other; m_Other = c; break;
                case IEnumerator e: m_Wait = Wait.Other; m_Other = Start(m_Owner, e, null); break;
                default: m_Wait = Wait.Frame; m_Stamp = PlayerLoop.s_Frame; break;
            }
            if (m_Wait == Wait.Other && m_Other == null) { m_Wait = Wait.Frame; m_Stamp = PlayerLoop.s_Frame; }
        }

        internal static void Run(bool fixedPhase)
        {
            s_All.RemoveAll(c => c.m_Done);
            foreach (var c in s_All.ToArray())
            {
                if (c.m_Done) continue;
                bool ready = fixedPhase ? c.m_Wait == Wait.Fixed && PlayerLoop.s_FixedSteps > c.m_Stamp
                    : c.m_Wait == Wait.Frame ? PlayerLoop.s_Frame > c.m_Stamp
                    : c.m_Wait == Wait.Seconds ? PlayerLoop.s_Time >= c.m_Until - 1e-6
                    : c.m_Wait == Wait.Other && c.m_Other.m_Done;
                if (ready) c.Step();
            }
        }
    }

    public sealed class Time
    {
        static float s_TimeScale = 1f;
        public static float time => (float)(PlayerLoop.s_InFixed ? PlayerLoop.s_FixedTime : PlayerLoop.s_Time);
        public static float deltaTime => PlayerLoop.s_InFixed ? fixedDeltaTime : PlayerLoop.s_DeltaTime;
        public static float unscaledDeltaTime => PlayerLoop.s_UnscaledDeltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = Math.Max(0f, value); }
        public static float realtimeSinceStartup => (float)PlayerLoop.s_Realtime;
    }
}
