using UnityEngine;

namespace SimpleTween
{
    public static class Easing
    {
        // Out to the end value at half time and back to the start.
        public static float EaseKick(float t)
        {
            return Mathf.Sin(t * Mathf.PI);
        }
    }
}
