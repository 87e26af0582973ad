/*
 * Sets this object's CanvasGroup to fully transparent every frame, overriding any alpha written
 * elsewhere.
 */
using UnityEngine;

public class FadeCanvas : MonoBehaviour {

    private CanvasGroup canvasGroup;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    void Update()
    {
        canvasGroup.alpha = 0f;
    }
}
