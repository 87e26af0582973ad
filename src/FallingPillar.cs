/*
 * Tips a pillar over as the player approaches along z, taking the tilt angle from distance rather
 * than time. Awake and OnEnable call reset, which captures the start pose and places a child pivot
 * object on one bottom edge of the child collider's bounds for the chosen Direction. On each
 * FixedUpdate during play, once the player is within Zoffset, Anim maps the remaining distance
 * through motionCurve to a target angle. rotate applies only the change since the last tick. Once
 * the player has passed the pillar, setDestionationTransform rebuilds the pose from the start in a
 * single rotation, and OnDisable puts the start pose back.
 */
using UnityEngine;

public class FallingPillar : MonoBehaviour {

    public AnimationCurve motionCurve;
    public float Zoffset;
    public Directions Direction;
    public float DegreesToRotate;

    private Quaternion startRotation;

    private Vector3 startPosition;

    private Vector3 rotationPoint;

    private float rotatedDegrees;

    private GameObject player;

    private bool isInitialized;

    private GameObject rotationObject;
    private int dirIndicator;


    void Awake(){
        // The pivot is a child, so it moves with the pillar. Rotating around its own position
        // leaves it where it is, and restoring the start pose brings it back.
        rotationObject = new GameObject ();
        rotationObject.transform.parent = transform;
        // Set before reset so that the first reset already computes the pivot. Awake runs before
        // OnEnable, which calls reset again.
        isInitialized = true;
        reset ();

    }

	private void reset ()
	{
		rotatedDegrees = 0;
		// The rotation is stored in world space but the position in local space, and OnDisable and
		// setDestionationTransform restore them the same way.
		startRotation = transform.rotation;
		startPosition = transform.localPosition;
		if (isInitialized) {
			setRotationPoint ();
		}
	}

    private void setRotationPoint() {
        // Bounds are in world space, so the pivot is the bottom edge of the collider on the side
        // the pillar falls toward, and dirIndicator is the sign applied to every angle for that
        // side. Any other Direction keeps the previous pivot and sign.
        switch(Direction){
            case Directions.left:
            Bounds bounds = GetComponentInChildren<Collider> ().bounds;
                rotationPoint = new Vector3 (bounds.min.x, bounds.min.y, bounds.min.z);
            dirIndicator = 1;
            break;
            case Directions.right:
            bounds = GetComponentInChildren<Collider> ().bounds;
                rotationPoint = new Vector3 (bounds.max.x, bounds.min.y, bounds.min.z);
            dirIndicator = -1;
            break;
            case Directions.forward:
            bounds = GetComponentInChildren<Collider> ().bounds;
                rotationPoint = new Vector3 (bounds.center.x, bounds.min.y, bounds.max.z);
            dirIndicator = 1;
            break;
            case Directions.back:
            bounds = GetComponentInChildren<Collider> ().bounds;
                rotationPoint = new Vector3 (bounds.center.x, bounds.min.y, bounds.min.z);
            dirIndicator = -1;
            break;
            default:
            break;
        }
        rotationObject.transform.position = rotationPoint;

    }

	void FixedUpdate () {

        

        if (GameManager.Player != null) {
			player = GameManager.Player.gameObject;
        }

        if(player != null && GameManager.CurrentState == GameManager.GameState.Playing){
            // Animation starts once the player is less than Zoffset behind the pillar; for
            // example, a pillar at z 100 with Zoffset 20 starts when the player passes z 80.
            if (player.transform.position.z > transform.position.z - Zoffset) {
				Anim ();
			}
        }

        
	}


	private void Anim() {
		float diff = transform.position.z - player.transform.position.z;
		// Runs from 0 at the edge of the window to 1 at the pillar; Zoffset 20 and diff 15 give
		// 0.25. Anim only runs while diff is below Zoffset, so this value is above 0.
		float phases = ((Zoffset - diff) / Zoffset);
		phases = Mathf.Repeat (phases, 1);
		float eval = motionCurve.Evaluate (phases);

		float destRotDegrees = eval * DegreesToRotate;
		// Once the player reaches or passes the pillar, the angle stops advancing, and the last
		// reached angle is reapplied from the start pose on each tick.
		if (diff > 0) {
			rotate (destRotDegrees);
		} else {
			setDestionationTransform();
		}
	}

    private void rotate(float destDegrees){
        // Only the difference from the degrees already applied is rotated, so the angle follows
        // the curve in both directions; for example, 30 applied and a target of 45 rotates 15
        // more.
        float rotate = destDegrees - rotatedDegrees;
        switch (Direction) {
            case Directions.left:
                // Left and right tip about the world z axis; forward and back tip about the world
                // x axis.
                transform.RotateAround (rotationObject.transform.position, Vector3.forward, (dirIndicator) * rotate);
                rotatedDegrees += rotate;
                break;
            case Directions.right:
                transform.RotateAround (rotationObject.transform.position, Vector3.forward, (dirIndicator) * rotate);
                rotatedDegrees += rotate;
                break;
            case Directions.forward:
                transform.RotateAround (rotationObject.transform.position, Vector3.right, dirIndicator * rotate);
                rotatedDegrees += rotate;
                break;
            case Directions.back:
                transform.RotateAround (rotationObject.transform.position, Vector3.right, dirIndicator * rotate);
                rotatedDegrees += rotate;
                break;
            default:
                break;
        }
    }

    private void setDestionationTransform() {
        // Rebuilding from the start pose in one RotateAround makes the final pose independent of
        // the per-tick steps that led to it.
        transform.localPosition = startPosition;
        transform.rotation = startRotation;
        switch (Direction) {
            case Directions.left:
                transform.RotateAround (rotationObject.transform.position, Vector3.forward, (dirIndicator) * rotatedDegrees);
                break;
            case Directions.right:
                transform.RotateAround (rotationObject.transform.position, Vector3.forward, (dirIndicator) * rotatedDegrees);
                break;
            case Directions.forward:
                transform.RotateAround (rotationObject.transform.position, Vector3.right, dirIndicator * rotatedDegrees);
                break;
            case Directions.back:
                transform.RotateAround (rotationObject.transform.position, Vector3.right, dirIndicator * rotatedDegrees);
                break;
            default:
                break;
        }
    }

	void OnEnable () {
		reset ();
	}

	void OnDisable () {
		transform.localPosition = startPosition;
		transform.rotation = startRotation;
	}
}
