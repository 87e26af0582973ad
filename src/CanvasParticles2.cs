/*
 * Pulses a UI image's scale and alpha along curves over a random duration picked on each enable.
 * One-shot instances deactivate after one cycle. Repeating ones loop until disabled, and disabling
 * also stops the coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CanvasParticles2 : MonoBehaviour
{
    [SerializeField]
    private bool repeat;
    [SerializeField]
    private AnimationCurve scaleCurve;
    [SerializeField]
    private AnimationCurve fadeCurve;
    [SerializeField]
    private float minDuration;
    [SerializeField]
    private float maxDuration;

    private float duration;

    private float time;

    private Image image;
    private void Awake()
    {
        image = GetComponentInChildren<Image>();
    }

    private void OnEnable()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        CalcNew();
        StartCoroutine(Fade());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    public void SetStartPosition(Vector3 startPosition)
    {
        transform.position = startPosition;
    }

    public void CalcNew()
    {
        // minDuration must be above zero, because Fade divides by duration.
        duration = Random.Range(minDuration, maxDuration);
    }

    IEnumerator Fade()
    {
        time = 0;
        while (true)
        {
            time += Time.deltaTime;
            if (!repeat && time > duration)
                break;
            // Wrapping is what makes repeat loop: a duration of 0.8 at time 1.0 gives phase 0.25.
            float phase = Mathf.Repeat(time, duration);
            phase /= duration;
            float blendScale = scaleCurve.Evaluate(phase);
            float blendFade = fadeCurve.Evaluate(phase);

            transform.localScale = new Vector3(blendScale, blendScale, blendScale);
            Color color = image.color;
            color.a = blendFade;
            image.color = color;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
