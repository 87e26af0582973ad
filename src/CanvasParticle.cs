/*
 * Moves a UI particle each frame along a random up-and-sideways direction scaled by speed curves,
 * plus a constant downward pull, and deactivates it after its duration. Disabling it puts it back
 * at its start point with phase cleared, so re-enabling replays it with a new direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasParticle : MonoBehaviour {

    [SerializeField]
    private Vector2 direction;
    Vector3 downForce = new Vector3(0, -1, 0);
    public float duration;
    public float speedMultiplier;
    public float downForceMultiplier;
    public AnimationCurve horizontalSpeedOverlifeTime;
    public AnimationCurve verticalSpeedOverlifeTime;
    private Vector3 startPos;
    private float phase;

    void OnDisable()
    {
        transform.position = startPos;
        phase = 0;
    }

    private void OnEnable()
    {
        CalcNew();
    }

    public void SetStartPosition(Vector3 startPosition)
    {
        startPos = startPosition;
    }

    public  void CalcNew()
    {
        direction = new Vector2(0f, 1f);
        // The direction ends with x in -0.8..0.8 and y in 1..1.5, so the vertical factor is always
        // positive.
        float x = Random.Range(-0.8f, 0.8f); 
        float y = Random.Range(0f, 0.5f);
        direction.x += x;
        direction.y += y;
    }

    void Update()
    {
        phase += Time.deltaTime * speedMultiplier;
        if (phase > duration)
        {
            gameObject.SetActive(false);
            return;
        }

        // Phase 0.3 of a duration of 0.6 evaluates both curves at 0.5, scaled by 4 as a per-frame
        // step.
        float blend = phase / duration;
        float evalhorizontal = horizontalSpeedOverlifeTime.Evaluate(blend) * 4;
        float evalvertical = verticalSpeedOverlifeTime.Evaluate(blend) * 4;

        Vector3 offset = new Vector3(evalhorizontal*direction.x, evalvertical * direction.y, 0);

        transform.position += offset + (downForce* downForceMultiplier);
    }
}
