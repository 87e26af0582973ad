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
    void CalculateFactor()
    {
        float factor1 = 9f / 16f;
        float factor2 = 3f / 4f;
        float factorCurrent = (float)Screen.height / (float)Screen.width;
        float space1 = factor2 - factor1;
        float space2 = factorCurrent - factor1;
        float currentFactor = space2 / space1;
        ratioFactor = currentFactor;
    }
}
