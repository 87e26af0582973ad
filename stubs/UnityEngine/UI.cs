// Stand-in for the Unity engine: uGUI (Graphic, Image, Text, Selectable, Button, Slider, ScrollRect); values are held, nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }
    public abstract class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        [SerializeField] float m_FillAmount = 1f;
        [field: SerializeField] public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }
    public class Text : MaskableGraphic
    {
        [field: SerializeField] public string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [field: SerializeField] public bool interactable { get; set; } = true;
        [field: SerializeField] public Graphic targetGraphic { get; }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick => m_OnClick;
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) m_OnClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue = 0f, m_MaxValue = 1f, m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        [field: SerializeField] public RectTransform fillRect { get; set; }
        bool m_Pressed;
        public SliderEvent onValueChanged => m_OnValueChanged;
        public float minValue => m_MinValue;
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (v == m_Value) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        // Pressed, it follows the pointer's x across its rectangle (min at the left edge, max at the right) until released.
        public override void OnPointerDown(PointerEventData eventData)
        {
            m_Pressed = isActiveAndEnabled && interactable;
            Update();
        }
        public override void OnPointerUp(PointerEventData eventData) => m_Pressed = false;
        void Update()
        {
            if (!m_Pressed) return;
            Bounds b = ((RectTransform)transform).WorldBox();
            value = Mathf.Lerp(m_MinValue, m_MaxValue, Mathf.InverseLerp(b.min.x, b.max.x, Input.mousePosition.x));
        }
    }

    // Content moves freely (no elastic bounds); after a drag or a set velocity it glides on with inertia, as in Unity.
    public class ScrollRect : UIBehaviour
    {
        [field: SerializeField] public RectTransform content { get; set; }
        Vector2 m_Velocity;
        public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
        public float verticalNormalizedPosition { set => SetNormalized(1, value); }

        // A one-second drag by delta, then release: the content moves by delta and keeps delta per second as its velocity.
        public void Drag(Vector2 delta)
        {
            content.position += (Vector3)delta;
            m_Velocity = delta;
        }

        void LateUpdate()
        {
            float dt = Time.unscaledDeltaTime;
            if (content == null || m_Velocity == Vector2.zero || dt <= 0) return;
            content.position += (Vector3)(m_Velocity * dt);
            m_Velocity *= Mathf.Pow(0.135f, dt);
            if (Mathf.Abs(m_Velocity.x) < 1) m_Velocity.x = 0;
            if (Mathf.Abs(m_Velocity.y) < 1) m_Velocity.y = 0;
        }

        RectTransform View => (RectTransform)transform;
        // Free travel: the content's size minus the view's; position 0 puts the content's left/bottom edge on the view's.
        float Travel(int axis) => (content.sizeDelta[axis] - View.sizeDelta[axis]) * 0.5f;
        void SetNormalized(int axis, float value)
        {
            Vector3 p = content.position;
            p[axis] = View.position[axis] - Travel(axis) * (2 * value - 1);
            content.position = p;
        }
    }
}
