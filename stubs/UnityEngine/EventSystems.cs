// Stand-in for the Unity engine: the event system's pointer interfaces and ExecuteEvents, which the player uses to press and click UI objects.
using System;
using System.Collections.Generic;
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { protected virtual void OnEnable() { } }
    public class PointerEventData { }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public static class ExecuteEvents
    {
        public static void PointerDown(GameObject target) => Execute<IPointerDownHandler>(target, (h, d) => h.OnPointerDown(d));
        public static void PointerUp(GameObject target) => Execute<IPointerUpHandler>(target, (h, d) => h.OnPointerUp(d));
        public static void Click(GameObject target)
        {
            PointerDown(target);
            PointerUp(target);
            Execute<IPointerClickHandler>(target, (h, d) => h.OnPointerClick(d));
        }
        // To every active and enabled behaviour of that object (not its children) that handles the event.
        static void Execute<T>(GameObject target, Action<T, PointerEventData> handle) where T : class
        {
            if (target == null || !target.activeInHierarchy) return;
            var handlers = new List<T>();
            foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
                if (b is T h && b.isActiveAndEnabled) handlers.Add(h);
            var data = new PointerEventData();
            foreach (T h in handlers) handle(h, data);
        }
    }
}
