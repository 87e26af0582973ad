/*
 * Step adds time, clamps it to duration and passes the eased fraction to SetValue; Ease swaps the
 * curve and returns the tween for chaining.
 */
using UnityEngine;

namespace SimpleTween
{
    public delegate void Setter<T>(T value);
    public delegate T Getter<T>();
    public delegate float EaseFunction(float t);

    public abstract class Tween
    {
        protected float duration;
        protected float elapsed;
        protected EaseFunction ease = t => t;

        public Tween()
        {
        }

        public Tween(float duration)
        {
            this.duration = duration;
        }

        public Tween Ease(EaseFunction easeFunction)
        {
            ease = easeFunction;
            return this;
        }

        // Returns true once the tween has reached its end.
        public bool Step(float deltaTime)
        {
            // Example: duration 0.5 with steps of 0.2 gives fractions 0.4, 0.8, then 1.0, so the
            // last call sets the exact end value.
            elapsed = Mathf.Min(elapsed + deltaTime, duration);
            SetValue(ease(elapsed / duration));
            return elapsed >= duration;
        }

        protected abstract void SetValue(float blend);
    }
}
