/*
 * Drives a Vector2 through a setter delegate, blending the stored start and end component by
 * component with the blend passed to SetValue.
 */
using UnityEngine;

namespace SimpleTween
{
    public class TweenVector2 : Tween
    {
        protected Setter<Vector2> setter;

        protected Vector2 startVal;
        protected Vector2 endVal;

        public TweenVector2()
        {
        }

        public TweenVector2(Setter<Vector2> set, Vector2 start, Vector2 end, float duration) : base(duration)
        {
            setter = set;
            startVal = start;
            endVal = end;
            // Pushing the start value here means the target shows it before any update runs.
            setter(start);
        }

        protected override void SetValue(float blend)
        {
            setter(startVal * (1.0f - blend) + endVal * blend);
        }
    }
}
