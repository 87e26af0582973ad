/*
 * Eases an internal factor toward animationFactor each frame and drives the referenced element's x
 * offset and scale from curves of it, hiding the element while the factor is near zero;
 * StickToAnimationFactor skips the easing.
 */
using UnityEngine;

public class ShipStoreAnimation : MonoBehaviour
{
    [Range(0.0f, 1.0f)]
    public float animationFactor;
    public float animationSpeed;

    public AnimationCurve xMoveCurve;
    public float xMaxValue;

    public AnimationCurve scaleCurve;
    public float startScale;
    public float endScale;


    [Header("References")]
    public RectTransform animateStuff;

    private float actualAnimationFactor;

    public void StickToAnimationFactor()
    {
        // Jumps straight to the target so the next Update shows the end state with no transition.
        actualAnimationFactor = animationFactor;
    }

    void Update()
    {
        // With animationSpeed 5 at 60 fps this closes about 8% of the gap per frame.
        actualAnimationFactor = Mathf.Lerp(actualAnimationFactor, animationFactor, animationSpeed * Time.deltaTime);

        if (actualAnimationFactor < 0.001f)
        {
            animateStuff.gameObject.SetActive(false);
            return;
        }
        else
        {
            animateStuff.gameObject.SetActive(true);
        }

        Vector3 localPos = animateStuff.localPosition;
        localPos.x = xMoveCurve.Evaluate(actualAnimationFactor) * xMaxValue;
        animateStuff.localPosition = localPos;

        float newScale = scaleCurve.Evaluate(actualAnimationFactor);
        // The curve output is the blend weight, clamped to 0..1, between startScale and endScale.
        newScale = Mathf.Lerp(startScale, endScale, newScale);
        animateStuff.localScale = new Vector3(newScale, newScale, newScale);
    }
}
