/*
 * Drives an int through a setter delegate, blending two endpoints that are kept as floats, then
 * casting the result.
 */
using UnityEngine;

namespace SimpleTween
{
    public class TweenInt : Tween
    {
        protected Setter<int> setter;

        protected float startVal;
        protected float endVal;

        public TweenInt()
        {
        }

        public TweenInt(Setter<int> set, int start, int end, float duration) : base(duration)
        {
            setter = set;
            startVal = start;
            endVal = end;
            setter(start);
        }

        protected override void SetValue(float blend)
        {
            // The cast truncates toward zero, so going from 0 to 3 at blend 0.5 gives 1.5, which
            // is sent as 1.
            setter((int)(startVal * (1.0f - blend) + endVal * blend));
        }
    }
}
