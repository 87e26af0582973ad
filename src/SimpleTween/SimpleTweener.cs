/*
 * Builds a typed tween from a getter, setter and end value, and steps every live tween each frame
 * on one object made on first use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SimpleTween
{
    // Steps every added tween each frame until it ends.
    public class SimpleTweener : MonoBehaviour
    {
        private static SimpleTweener s_instance;
        private List<Tween> m_tweens = new List<Tween>();

        public static Tween AddTween<T>(Getter<T> get, Setter<T> set, T end, float duration)
        {
            // The start value is read once, when the tween is added; boxing lets the setter be
            // tested against each supported type.
            object s = set, a = get(), b = end;
            Tween tween = null;
            if (s is Setter<float>) tween = new TweenFloat((Setter<float>)s, (float)a, (float)b, duration);
            else if (s is Setter<int>) tween = new TweenInt((Setter<int>)s, (int)a, (int)b, duration);
            else if (s is Setter<Vector2>) tween = new TweenVector2((Setter<Vector2>)s, (Vector2)a, (Vector2)b, duration);
            else if (s is Setter<Vector3>) tween = new TweenVector3((Setter<Vector3>)s, (Vector3)a, (Vector3)b, duration);
            else if (s is Setter<Color>) tween = new TweenColor((Setter<Color>)s, (Color)a, (Color)b, duration);

            if (s_instance == null)
                s_instance = new GameObject("SimpleTweener").AddComponent<SimpleTweener>();
            s_instance.m_tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            // A tween is dropped in the frame it reaches its end; Time.deltaTime is scaled, so
            // tweens stop while timeScale is 0.
            m_tweens.RemoveAll(tween => tween.Step(Time.deltaTime));
        }
    }
}
