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
        [NonSerialized] List<UnityAction> m_Calls;
        public void AddPersistentListener(UnityAction call) => m_PersistentCalls.Add(call);
        public void AddListener(UnityAction call) => (m_Calls ??= new List<UnityAction>()).Add(call);
        public void RemoveListener(UnityAction call) => m_Calls?.Remove(call);
        public void RemoveAllListeners() => m_Calls?.Clear();
        public void Invoke()
        {
            foreach (UnityAction call in m_PersistentCalls.ToArray()) call();
            if (m_Calls != null) foreach (UnityAction call in m_Calls.ToArray()) call();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        [SerializeField] List<UnityAction<T0>> m_PersistentCalls = new List<UnityAction<T0>>();
        [NonSerialized] List<UnityAction<T0>> m_Calls;
        public void AddPersistentListener(UnityAction<T0> call) => m_PersistentCalls.Add(call);
        public void AddListener(UnityAction<T0> call) => (m_Calls ??= new List<UnityAction<T0>>()).Add(call);
        public void RemoveListener(UnityAction<T0> call) => m_Calls?.Remove(call);
        public void RemoveAllListeners() => m_Calls?.Clear();
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_PersistentCalls.ToArray()) call(arg0);
            if (m_Calls != null) foreach (UnityAction<T0> call in m_Calls.ToArray()) call(arg0);
        }
    }
}
