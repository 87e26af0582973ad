/*
 * Spins an object on every physics tick by amounts read from per-axis curves, either about its own
 * axes or about its mesh's centre. Start finds which axes rotate, sets each cycle to twice the
 * last key time, and with centerPivot adds a child at the renderer's bounds centre. FixedUpdate
 * animates while playing; with useOptimalization, it does so only when the object is within range
 * of the camera mover.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {

	public bool useOptimalization;
	public AnimationCurve XrotationCurve;
	public AnimationCurve YrotationCurve;
	public AnimationCurve ZrotationCurve;

	public Vector3 RotationScaler;
	public bool centerPivot; 

    private Transform rotationPoint;
	private Transform playerPosition;

	private Vector3 startRotation;

	private Vector3 phases;
	private Vector3 lastKeyTime;
	private float phase;

	private bool xRotation;
	private bool yRotation;
	private bool zRotation;

	private float maxAngleFromPlayer;
	private float horizontDistance;

	public float angle = 0;

	// Use this for initialization
	void Start () {
		// Distances in FixedUpdate are measured to the camera mover's transform.
		playerPosition = GameManager.CameraMover.transform;
		maxAngleFromPlayer = 35f;
		horizontDistance = 1000f;

		startRotation = transform.rotation.eulerAngles;

		if (XrotationCurve.length > 0) {
			xRotation = !(RotationScaler.x == 0);
			lastKeyTime.x = XrotationCurve.keys [(XrotationCurve.length - 1)].time * 2;
		}
		if (YrotationCurve.length > 0) {
			yRotation = !(RotationScaler.y == 0);
			lastKeyTime.y = YrotationCurve.keys [(YrotationCurve.length - 1)].time * 2;
		}
		if (ZrotationCurve.length > 0) {
			zRotation = !(RotationScaler.z == 0);
			lastKeyTime.z = ZrotationCurve.keys [(ZrotationCurve.length - 1)].time * 2;
		}

        // The pivot is a child, so it follows the object; its position is the bounds centre at
        // Start.
        if(centerPivot){
            Vector3 center = GetComponent<MeshRenderer>().bounds.center;
            GameObject rPoint = new GameObject();
            rPoint.transform.position = center;
            rPoint.transform.SetParent(transform);
            rotationPoint = rPoint.transform;
        }
	}
	
	void FixedUpdate () {
		if (useOptimalization) {
			float diff = Mathf.Abs (transform.position.x - playerPosition.position.x);
		
			// Requires being within 200 units sideways and less than horizontDistance ahead;
			// anything behind the camera mover also passes the z test.
			if (diff < 200) { 
				float Zdiff = transform.position.z - playerPosition.position.z;
				if (Zdiff < horizontDistance) {
					if (GameManager.CurrentState == GameManager.GameState.Playing) {
						Anim ();
					}
				}
			}
		}else {
			if (GameManager.CurrentState == GameManager.GameState.Playing) {
					Anim ();
			}
		}
		
		
	}

	private void Anim() {

		phase += Time.deltaTime;
		float x = 0;
		float y = 0;
		float z = 0;
		if (xRotation) {
			phases.x = Mathf.Repeat (phase, lastKeyTime.x);
			x = XrotationCurve.Evaluate (phases.x);
			x *= RotationScaler.x;
		}
		if (yRotation) {
			phases.y = Mathf.Repeat (phase, lastKeyTime.y);
			y = YrotationCurve.Evaluate (phases.y);
			y *= RotationScaler.y;
		}
		if (zRotation) {
			phases.z = Mathf.Repeat (phase, lastKeyTime.z);
			z = ZrotationCurve.Evaluate (phases.z);
			z *= RotationScaler.z;
		}
		// Curve values are degrees added each tick rather than an angle, so the curve sets the
		// spin speed. The Y curve fills the x component and the X curve fills the y component.
		Vector3 rot = new Vector3 (y, x, z);
        if(rotationPoint == null)
		    transform.Rotate (rot);
        else {
            // With a pivot, the three components combine into one world-space axis and angle;
            // without one, Rotate turns about the object's local axes.
            transform.RotateAround(rotationPoint.position,rot.normalized,rot.magnitude);
        }


	}

	void OnEnable () {
        // The phase restarts at 0 rather than startPhase, and the starting rotation is not
        // restored.
        phase = 0;
	}
}
