/*
 * Scales a block between its starting scale and that scale plus maxScaleDifference on every
 * physics tick, using motionCurve at the phase SoundManager reports, regardless of game state.
 */
using UnityEngine;

public class PulsingBlock : MonoBehaviour {


    private float beatsPerMinute;
    public Vector3 maxScaleDifference;
    public AnimationCurve motionCurve;

    private float pulsPerSecond;

    private Vector3 startScale;
    private float pulsTime;
    private float phase;


	// Use this for initialization
	void Awake () {
        startScale = transform.localScale;
	}
	
	void FixedUpdate () {

        float phase = SoundManager.GetPhase();

        float eval = motionCurve.Evaluate(phase);

        // Vector3.Lerp clamps the curve value to the range 0 to 1.
        transform.localScale = Vector3.Lerp(startScale, startScale + maxScaleDifference, eval);
	}
}
