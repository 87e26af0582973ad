/*
 * Makes the camera chase the player. Each update eases sideways toward the player plus the offset
 * captured in Awake, and pins height and distance behind the player. It also rolls with touch
 * steering, yaws to look slightly against the player's sideways velocity, and widens the field of
 * view by boosterEffect. Updates come from FixedUpdate when UseFixedUpdate is set; otherwise they
 * happen only when something calls NormalFunction.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour {
    public GameObject player;
    public float speedLerp;
    public float maxHorizontalAngle;
    public float tiltSpeed;
    public float YRotationSpeed;
    public bool UseFixedUpdate;
    public float zDistance;
    public float boosterEffect;
    private float horizontalTilt = 0f;
    private Vector3 offset;
    private Vector3 startRot;
    private PlayerControl playerControl;
    private float multiplier;
    private float normalCameraFOV;
    private float boostCameraFOV;
    private void Awake()
    {
        // Roll starts off: while multiplier is 0, the z tilt is zeroed until
        // SetMaxRotationMultiplier is called.
        multiplier = 0;
        offset = transform.position - player.transform.position;
        playerControl = player.GetComponent<PlayerControl>();
        startRot = transform.rotation.eulerAngles;
        normalCameraFOV = camera.fieldOfView;
        // The boost view is fixed at 1.5 times the starting field of view, so 60 becomes 90.
        boostCameraFOV = camera.fieldOfView * 1.5f;
    }

    public void Reset()
    {
        transform.position = player.transform.position + offset;
        transform.rotation = Quaternion.Euler(startRot);
    }

    /// <summary>
    /// The field of view at the end uses Mathf.Lerp, which clamps boosterEffect to 0..1; with a
    /// normal FOV of 60, a value of 0.5 gives 75.
    /// </summary>
    public void UpdateCamera()
    {
        Vector3 follow = Vector3.Lerp(transform.position, player.transform.position + offset, speedLerp * Time.deltaTime);
        // Only x keeps the lerped value: height is pinned to 6 above the offset height, and z is
        // set to zDistance behind the player.
        follow = new Vector3(follow.x, 6 + offset.y, follow.z);
        follow.z = player.transform.position.z - zDistance;
        transform.position = follow;

        //====horizontal tilt====
        float horizontalTouch = playerControl.GetTouchSenstivity();
      
        // Tilt eases toward touch input times maxHorizontalAngle, so touch 0.5 with 20 degrees
        // targets 10 degrees of roll.
        horizontalTilt = Mathf.Lerp(horizontalTilt, horizontalTouch * maxHorizontalAngle, tiltSpeed * Time.deltaTime);
       
        Vector3 rot = transform.eulerAngles;
        rot.z = horizontalTilt * multiplier;
        //=======================

        //=========rotation on Y axis===========
        Vector3 aheadPoint = player.transform.position - playerControl.GetVelocityX()* 2 * Vector3.right - transform.position;
        // The aim point is the player shifted by twice its x velocity the other way; zeroing y
        // keeps LookRotation a pure turn about the y axis.
        aheadPoint.y = 0;
        Quaternion lookRotation = Quaternion.LookRotation(aheadPoint);
        Quaternion localRot = transform.localRotation;
        lookRotation = Quaternion.Lerp(localRot, lookRotation, YRotationSpeed * Time.deltaTime);
        rot.y = lookRotation.eulerAngles.y;
        transform.eulerAngles = rot;
        //==========================

        camera.fieldOfView = Mathf.Lerp(normalCameraFOV, boostCameraFOV, boosterEffect);
    }

    public void NormalFunction()
    {
        if (!UseFixedUpdate)
            UpdateCamera();
    }
    private void FixedUpdate()
    {
        if (UseFixedUpdate)
            UpdateCamera();
    }

    public void SetMaxRotationMultiplier(float value)
    {
        multiplier = value;
    }
}
