/*
 * Drives a Vector3 through a setter delegate, blending the stored start and end component by
 * component with the blend passed to SetValue.
 */
using UnityEngine;

namespace SimpleTween
{
    public class TweenVector3 : Tween
    {
        protected Setter<Vector3> setter;

        protected Vector3 startVal;
        protected Vector3 endVal;

        public TweenVector3()
        {
        }
        
        public TweenVector3(Setter<Vector3> set, Vector3 start, Vector3 end, float duration) : base(duration)
        {
            setter   = set;
            startVal = start;
            endVal   = end;
            setter(start);
        }

        protected override void SetValue(float blend)
        {
            // Blend 0 gives start, 1 gives end and 0.5 the midpoint; values outside 0 to 1
            // extrapolate past the endpoints.
            setter(startVal * (1.0f - blend) + endVal * blend);
        }
    }
}
