/*
 * Shifts a UI element by an offset blended between a 16:9 and a 4:3 layout according to the
 * screen's height-to-width ratio.
 */
using UnityEngine;

public class RatioMover : MonoBehaviour {
    private RectTransform target;
    public Vector2 offset16_9, offset4_3;
    float ratioFactor;
    // Use this for initialization
    void Start () {
        target = GetComponent<RectTransform>();
        CalculateFactor();
        Vector2 distance = Vector2.Lerp(offset16_9, offset4_3, ratioFactor);
        target.localPosition += (Vector3)distance;
    }
    
    public float GetScaleFactor()
    {
        CalculateFactor();
        return ratioFactor;
    }
    /// <summary>
    /// Maps height/width linearly: 9/16 gives 0 and 3/4 gives 1, without clamping. Example: 1080 by
    /// 2400 gives 0.45, a factor of -0.6; Vector2.Lerp clamps it, but GetScaleFactor returns -0.6.
    /// </summary>
    void CalculateFactor()
    {
        float minTargetValue = 9f / 16f;
        float maxTargetValue = 3f / 4f;
        float actualValue = (float)Screen.height / Screen.width;
        float rangeOfTargetValues = maxTargetValue - minTargetValue;
        float offsetFromMin = actualValue - minTargetValue;
        ratioFactor = offsetFromMin / rangeOfTargetValues;
    }
}
