// Stand-in for the Unity engine: RectTransform and RectTransformUtility. A UI rectangle is a sizeDelta box centred on the world position, in screen pixels.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [field: SerializeField] public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        [field: SerializeField] public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        [field: SerializeField] public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition { set => localPosition = new Vector3(value.x, value.y, localPosition.z); }

        internal Bounds WorldBox() => new Bounds(position, Vector3.Scale(sizeDelta, lossyScale));
    }

    public sealed class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Bounds b = rect.WorldBox();
            return screenPoint.x >= b.min.x && screenPoint.x <= b.max.x && screenPoint.y >= b.min.y && screenPoint.y <= b.max.y;
        }
        // The box around trans and its active RectTransform children, in trans's unscaled local space (rotation ignored).
        public static Bounds CalculateRelativeRectTransformBounds(Transform trans)
        {
            Vector3 origin = trans.position, scale = trans.lossyScale;
            bool any = false;
            Bounds result = new Bounds(Vector3.zero, Vector3.zero);
            foreach (RectTransform rt in trans.GetComponentsInChildren<RectTransform>())
            {
                Bounds b = rt.WorldBox();
                Vector3 mn = b.min - origin, mx = b.max - origin;
                b.SetMinMax(new Vector3(mn.x / scale.x, mn.y / scale.y, 0), new Vector3(mx.x / scale.x, mx.y / scale.y, 0));
                if (any) result.Encapsulate(b); else result = b;
                any = true;
            }
            return result;
        }
    }
}
