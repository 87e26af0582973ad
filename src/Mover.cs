/*
 * Moves an object back and forth around the local position captured in OnEnable while the game is
 * playing, sampling each axis from its own curve using a running time phase. Start decides which
 * axes move and how long each cycle is, and OnDisable returns the object to the captured position.
 */
using UnityEngine;

public class Mover : MonoBehaviour {

	public AnimationCurve XmovingCurve;
	public AnimationCurve YmovingCurve;
	public AnimationCurve ZmovingCurve;

	public Vector3 DistanceScaler;
	public float startPhase;

	private GameObject player;
    private Vector3 startPos;

	private Vector3 phases;
	private Vector3 lastKeyTime;
	private float phase;

	private bool xMove;
	private bool yMove;
	private bool zMove;



	// Use this for initialization
	void Start () {
		if (XmovingCurve.length > 0) {
			xMove = DistanceScaler.x != 0;
			// An axis moves only when its curve has keys and its scaler is non-zero. The cycle is
			// twice the last key time (1.5 gives 3), so the second half evaluates past the last
			// key and follows the curve's post-wrap mode.
			lastKeyTime.x = XmovingCurve.keys [(XmovingCurve.length - 1)].time * 2;
		}
		if (YmovingCurve.length > 0) {
			yMove = DistanceScaler.y != 0;
			lastKeyTime.y = YmovingCurve.keys [(YmovingCurve.length - 1)].time * 2;
		}
		if (ZmovingCurve.length > 0) {
			zMove = DistanceScaler.z != 0;
			lastKeyTime.z = ZmovingCurve.keys [(ZmovingCurve.length - 1)].time * 2;
		}
		phase = startPhase;
	}
	
	void FixedUpdate () {

		if (GameManager.CurrentState == GameManager.GameState.Playing) {
			Anim ();
		}	
	}

	private void Anim() {

		phase += Time.deltaTime;
		float x = 0;
		float y = 0;
		float z = 0;
		if (xMove) {
			phases.x = Mathf.Repeat (phase, lastKeyTime.x);
			x = XmovingCurve.Evaluate (phases.x);
			x *= DistanceScaler.x;
		}
		if (yMove) {
			phases.y = Mathf.Repeat (phase, lastKeyTime.y);
			y = YmovingCurve.Evaluate (phases.y);
			y *= DistanceScaler.y;
		}
		if (zMove) {
			phases.z = Mathf.Repeat (phase, lastKeyTime.z);
			z = ZmovingCurve.Evaluate (phases.z);
			z *= DistanceScaler.z;
		}
		Vector3 distance = new Vector3 (x, y, z);
		// The scaled curve values form an offset from startPos, not a per-tick step.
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
