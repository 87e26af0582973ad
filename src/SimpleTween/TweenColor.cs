/*
 * Drives a Color through a setter delegate, blending all four channels, alpha included, between
 * the start and end colors.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SimpleTween
{
    public class TweenColor : Tween
    {
        protected Setter<Color> setter;

        protected Color startVal;
        protected Color endVal;

        public TweenColor()
        {
        }

        public TweenColor(Setter<Color> set, Color start, Color end, float duration) : base(duration)
        {
            setter   = set;
            startVal = start;
            endVal   = end;

            setter(start);
        }

        protected override void SetValue(float blend)
        {
            // At blend 0.25, each channel is three quarters of the start value plus one quarter of
            // the end value.
            setter(startVal * (1.0f - blend) + endVal * blend);
        }
    }
}
