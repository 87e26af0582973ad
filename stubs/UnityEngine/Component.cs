// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (Invoke, coroutines, messages).
using System;
using System.Collections;
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        [NonSerialized] internal bool m_Awoken, m_OnEnabled, m_Started, m_StartQueued;
        [NonSerialized] internal Messages m_Msg;
        [NonSerialized] internal Action m_Update, m_FixedUpdate, m_LateUpdate;

        public Transform transform => m_GameObject.m_Transform;
        public GameObject gameObject => m_GameObject;
        public string tag => m_GameObject.tag;
        public Camera camera => GetComponent<Camera>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
        public bool active => m_GameObject.active;
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, null, options);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!m_Awoken || m_Destroyed || !m_GameObject.m_ActiveInHierarchy) return;
                if (value) PlayerLoop.Enable(this); else PlayerLoop.Disable(this);
            }
        }
        public bool isActiveAndEnabled => m_Enabled && m_GameObject.m_ActiveInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => PlayerLoop.s_Invokes.Add(new PlayerLoop.Invocation { owner = this, name = methodName, due = Time.time + time });
        public bool IsInvoking(string methodName) => PlayerLoop.s_Invokes.Exists(i => i.owner == this && i.name == methodName);
        public void CancelInvoke(string methodName) => PlayerLoop.s_Invokes.RemoveAll(i => i.owner == this && i.name == methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Messages.Method(GetType(), methodName, true);
            // The message only goes to the console here; Unity reports this failure as an error in
            // its own log.
            if (m == null) { Console.WriteLine("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            int n = m.GetParameters().Length;
            if (n > 0)
            {
                Console.WriteLine("Failed to call function " + methodName + " of class " + GetType().Name + ": Calling function " + methodName + " with no parameters but the function requires " + n + ".");
                return null;
            }
            var e = PlayerLoop.Call(this, m, null) as IEnumerator;
            return e == null ? null : Coroutine.Start(this, e, methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Coroutine.Stop(c => c.m_Owner == this && c.m_Routine == routine);
        public void StopCoroutine(Coroutine routine) { if (routine == null) throw new NullReferenceException("routine is null"); if (routine.m_Owner == this) Coroutine.Stop(c => c == routine); }
        public void StopCoroutine(string methodName) => Coroutine.Stop(c => c.m_Owner == this && c.m_Name == methodName);
        public void StopAllCoroutines() => Coroutine.Stop(c => c.m_Owner == this);
        public static void print(object message) => Debug.Log(message);
    }
}
