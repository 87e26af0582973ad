/*
 * Drives a float through a setter delegate, blending linearly between two stored endpoints
 * whenever the base Tween calls SetValue.
 */
using UnityEngine;

namespace SimpleTween
{
    public class TweenFloat : Tween
    {
        protected Setter<float> setter;

        protected float startVal;
        protected float endVal;

        public TweenFloat()
        {
        }

        public TweenFloat(Setter<float> set, float start, float end, float duration) : base(duration)
        {
            setter = set;
            startVal = start;
            endVal = end;
            // The start value is applied at construction, before any update runs.
            setter(start);
        }

        protected override void SetValue(float blend)
        {
            setter(startVal * (1.0f - blend) + endVal * blend);
        }
    }
}
