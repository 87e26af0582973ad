/*
 * Scales a UI target between two inspector scales according to the screen's height-to-width ratio,
 * applied once in Start.
 */
using UnityEngine;

public class RatioScaler : MonoBehaviour
{
    public RectTransform target;
    public float scale16_9;
    public float scale4_3;
    float ratioFactor;

    void Start()
    {
        CalculateFactor();

        float scale = Mathf.Lerp(scale16_9, scale4_3, ratioFactor);
        target.localScale = new Vector3(scale, scale, scale);
    }

    public float GetScaleFactor()
    {
        CalculateFactor();
        return ratioFactor;
    }

    void CalculateFactor()
    {
        float minTargetValue = 9f / 16f;
        float maxTargetValue = 3f / 4f;

        float actualValue = (float)Screen.height / Screen.width;

        float rangeOfTargetValues = maxTargetValue - minTargetValue;
        float offsetFromMin = actualValue - minTargetValue;

        // A ratio of 9:16 (0.5625) maps to 0 and 3:4 (0.75) maps to 1; a 2:3 ratio gives about
        // 0.56. Lerp clamps the scale, but GetScaleFactor returns the factor unclamped.
        ratioFactor = offsetFromMin / rangeOfTargetValues;
    }
}
