/*
 * Rolls a block 90 degrees over one bottom edge at a fixed angular speed, and reports readiness to
 * its base class. Awake creates a child pivot. OnEnable and Start capture the start pose and call
 * reset, which places the pivot on the child collider's bounds for the chosen Direction and
 * precomputes the exact end pose by rotating 90 degrees and back. Each FixedUpdate advances the
 * roll while playing and not stopped. checkState snaps to the end pose after 90 degrees and
 * restarts from there when repeat is set.
 */
using UnityEngine;

public class MovingBlock : IsReadyAble {

    public Directions Direction;
    public float speed;
    public bool repeat;
    private Vector3 rotationPoint;
    private Transform rotationObject;
    private float rotatedDegrees;
    private bool stopRotation;
    private Quaternion destinationRotation;
    private Vector3 destPosition;
    private int dirIndicator;
    private Vector3 startPosition;
    private Quaternion startRotation;


    void OnEnable(){
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
        reset();
    }

    void OnDisable(){
        transform.localPosition = startPosition;
        transform.localRotation = startRotation;
    }

    // Use this for initialization
    void Start()
    {
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
        reset();
    }

	// Use this for initialization
	void Awake () {
        // Created in Awake so it exists before OnEnable and Start call reset, which positions it.
        GameObject rotationObject = new GameObject();
        rotationObject.transform.parent = transform;
        this.rotationObject = rotationObject.transform;


    }

    private void reset(){
        stopRotation = false;
        rotatedDegrees = 0;
        chooseRotationPoint();
    }

    /// <summary>
    /// The pivot is the bottom edge of the collider's world bounds on the side the block rolls
    /// toward. dirIndicator is the sign of the roll, and the axis passed on is the one move uses
    /// for that Direction.
    /// </summary>
    private void chooseRotationPoint() {
        switch (Direction){
            case Directions.left:
            Bounds bounds = GetComponentInChildren<Collider>().bounds;
                rotationPoint = new Vector3(bounds.min.x, bounds.min.y, bounds.min.z);
            dirIndicator = 1;
            setDestination(Vector3.forward);
            break;
            case Directions.right:
            bounds = GetComponentInChildren<Collider>().bounds;
                rotationPoint = new Vector3(bounds.max.x, bounds.min.y, bounds.min.z);
            dirIndicator = -1;
            setDestination(Vector3.forward);
            break;
            case Directions.forward:
            bounds = GetComponentInChildren<Collider>().bounds;
                rotationPoint = new Vector3(bounds.center.x, bounds.min.y, bounds.max.z);
            dirIndicator = 1;
            setDestination(Vector3.right);
            break;
            case Directions.back:
            bounds = GetComponentInChildren<Collider>().bounds;
            rotationPoint = new Vector3(bounds.center.x, bounds.min.y, bounds.min.z);
            dirIndicator = -1;
            setDestination(Vector3.right);
            break;
            default:
            break;
        }

    }

    void setDestination(Vector3 direction)
    {
        rotationObject.transform.position = rotationPoint;
        // Rotating 90 degrees and reading the local pose records where the roll must end; rotating
        // back by the opposite angle restores the current pose.
        transform.RotateAround(rotationObject.transform.position, direction, (dirIndicator) * 90);
        destinationRotation = transform.localRotation;
        destPosition = transform.localPosition;
        transform.RotateAround(rotationObject.transform.position, direction, (-dirIndicator) * 90);
    }

	void FixedUpdate () {

        if(!stopRotation && GameManager.CurrentState == GameManager.GameState.Playing){
            move();
        }

        // Runs even while stopped or not playing, so a roll that has passed 90 degrees is settled
        // on the next tick.
        checkState();

    }

    void move() {
        // speed is in degrees per second. rotatedDegrees counts only the magnitude; the sign for
        // right and back comes from the negated step.
        float rotate = speed * Time.deltaTime;
        switch(Direction){
            case Directions.left:
                transform.RotateAround(rotationObject.transform.position, Vector3.forward, rotate);
                rotatedDegrees += rotate;
                break;
            case Directions.right:
                transform.RotateAround(rotationObject.transform.position, Vector3.forward, -rotate);
                rotatedDegrees += rotate;
                break;
            case Directions.forward:
                transform.RotateAround(rotationObject.transform.position, Vector3.right, rotate);
                rotatedDegrees += rotate;
                break;
            case Directions.back:
            transform.RotateAround(rotationObject.transform.position, Vector3.right, -rotate);
                rotatedDegrees += rotate;
                break;
            default:
                break;
        }
    }

    void checkState() {
        // Steps rarely land on exactly 90, so the pose is overwritten with the precomputed one;
        // for example, 100 degrees per second with 0.02-second ticks reaches 92 after 46 ticks.
        if (rotatedDegrees > 90) {
            // The falling-block vibration plays only for a non-repeating block, and only on the
            // first tick past 90 degrees.
            if (!repeat && !stopRotation) {
				VibrationManager.PlayFallingBlock ();
			}
            stopRotation = true;
            setDestinationRotation();

            if (repeat) {
                // reset recomputes the pivot and end pose from the current pose, so the next roll
                // continues from where this one ended.
                reset();
            }
        }
    }

    void setDestinationRotation(){
        transform.localRotation = destinationRotation;
        transform.localPosition = destPosition;
    }

    public override bool IsReady()
    {
        // At exactly 90 this already reports ready, while checkState needs more than 90 to snap.
        // With repeat, reset zeroes the count in the same tick.
        return rotatedDegrees >= 90;
    }

    public override bool CouldBeShow()
    {
        return false;
    }
}
