// Stand-in for the Unity engine: UnityEvent. Persistent listeners (set by the scene) are serialized, so Instantiate copies and re-targets them; runtime ones are not.
using System;
using System.Collections.Generic;
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<UnityAction> m_PersistentCalls = new List<UnityAction>();
        public void AddPersistentListener(UnityAction call) => m_PersistentCalls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in m_PersistentCalls.ToArray()) call();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> m_Calls;
        public void AddListener(UnityAction<T0> call) => (m_Calls ??= new List<UnityAction<T0>>()).Add(call);
        public void Invoke(T0 arg0)
        {
            if (m_Calls != null) foreach (UnityAction<T0> call in m_Calls.ToArray()) call(arg0);
        }
    }
}
