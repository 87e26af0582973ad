/*
 * Slides a UI element once across the screen along an animation curve each time it is enabled,
 * then hides it again. Start hides it at launch, so it only appears when something activates it,
 * and each activation restarts the slide from time zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class canvasAnimation : MonoBehaviour
{
    [SerializeField]
    AnimationCurve xPositionOverTime;
    [SerializeField]
    float duration;

    private float phase;
    private float time;
    private Vector3 startPos;

    RectTransform rectTransform;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        startPos = rectTransform.localPosition;
    }
    private void OnEnable()
    {
        phase = 0;
        time = 0;
        StartCoroutine(animation());
    }
    void Start()
    {
        gameObject.SetActive(false);
    }
    IEnumerator animation()
    {
        while (true)
        {
            time += Time.deltaTime;
            if (time >= duration)
                break;
            phase = Mathf.Repeat(time, duration);
            phase = phase / duration;
            float blend = xPositionOverTime.Evaluate(phase);
            // A curve output of 0 puts the element half a screen width left of its start, 0.5 puts
            // it at its start, and 1 puts it half a width right.
            float newXPos = blend * Screen.width - (Screen.width / 2);
            Vector3 newPosition = new Vector3(startPos.x + newXPos, startPos.y, startPos.z);
            rectTransform.localPosition = newPosition;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
