/*
 * Moves an obstacle from its captured local position along three per-axis curves, sampled by a
 * phase that grows with time multiplied by speed while playing. An axis marked loopContinuous
 * repeats its curve and adds the curve's end value for every completed cycle, so it keeps
 * travelling instead of jumping back. Other axes read the curve at the raw phase.
 */
using UnityEngine;

public class ObstacleMove : MonoBehaviour {

	public AnimationCurve XmovingCurve;
	public AnimationCurve YmovingCurve;
	public AnimationCurve ZmovingCurve;
	public Vector3 DistanceScaler;
	public float startPhase;
	public float speed = 1;

	public bool loopContinuousX, loopContinuousY, loopContinuousZ;

	private GameObject player;
	private Vector3 startPos;

	private Vector3 phases;
	private Vector3 lastKeyLength;

	private float phase;

	private Vector2 XcurveValues;
	private Vector2 YcurveValues;
	private Vector2 ZcurveValues;

	void Start () {
		phase = startPhase;

		if (XmovingCurve.length > 0 && loopContinuousX) {
			lastKeyLength.x = XmovingCurve.keys [(XmovingCurve.length - 1)].time;
			// Stores the cycle length in x and the curve's value at that point in y; for axes
			// without loopContinuous, both stay zero.
			XcurveValues = new Vector2 (lastKeyLength.x, XmovingCurve.Evaluate (lastKeyLength.x));
		}

		if (YmovingCurve.length > 0 && loopContinuousY) {
			lastKeyLength.y = YmovingCurve.keys [(YmovingCurve.length - 1)].time;
			YcurveValues = new Vector2(lastKeyLength.y, YmovingCurve.Evaluate (lastKeyLength.y));
		}

		if (ZmovingCurve.length > 0 && loopContinuousZ) {
			lastKeyLength.z = ZmovingCurve.keys [(ZmovingCurve.length - 1)].time;
			ZcurveValues = new Vector2(lastKeyLength.z, ZmovingCurve.Evaluate (lastKeyLength.z));
		}

	}
	
	void FixedUpdate () {

		if (GameManager.CurrentState == GameManager.GameState.Playing) {
			Anim ();
		}	
	}

	private void Anim() {

		// speed scales time, so 2 runs the curves twice as fast.
		phase += Time.deltaTime * speed;

		phases.x = Mathf.Repeat (phase, XcurveValues.x); 
		phases.y = Mathf.Repeat (phase, YcurveValues.x); 
		phases.z = Mathf.Repeat (phase, ZcurveValues.x); 

		// Axes without continuous looping replace the wrapped phase with the raw one, so past the
		// last key they follow the curve's post-wrap mode.
		if (!loopContinuousX) phases.x  = phase;
		if (!loopContinuousY) phases.y  = phase;
		if (!loopContinuousZ) phases.z  = phase;


		float x = XmovingCurve.Evaluate (phases.x);
		if (loopContinuousX) {
			// Adds the end value once per finished cycle; a last key at 2 with value 3 and a phase
			// of 5 give Evaluate(1) plus 2 times 3.
			x += ((int)(phase / XcurveValues.x)) * XcurveValues.y;
		}
		x *= DistanceScaler.x;

		float y = YmovingCurve.Evaluate (phases.y);
		if (loopContinuousY) {
			y += ((int)(phase / YcurveValues.x)) * YcurveValues.y;
		}
		y *= DistanceScaler.y;

		float z = ZmovingCurve.Evaluate (phases.z);
		if (loopContinuousZ) {
			z += ((int)(phase / ZcurveValues.x)) * ZcurveValues.y;
		}
		z *= DistanceScaler.z;

		Vector3 distance = new Vector3 (x, y, z);
		// The result is an offset from startPos, and DistanceScaler scales the stacked total.
		transform.localPosition = startPos + distance;
	}

	void OnDisable () {
		transform.localPosition = startPos;
	}

	void OnEnable () {
		startPos = transform.localPosition;
		phase = startPhase;
	}
}
