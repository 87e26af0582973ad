/*
 * Shakes the object each frame by a random offset within a radius. The offset is added to position
 * with x doubled and to rotation with x halved, the pitch taken from the start rotation, only while
 * the game is playing and not paused. Shakes decay toward zero unless continuous; StopShake only
 * ends continuous mode and leaves the decay to finish.
 */
using UnityEngine;

public class CameraShake : Singleton<CameraShake>
{
    private bool working = false;
    private float radius = 0;
    private bool continuousShake = false;

    private Quaternion startLocalRotation;

    [SerializeField]
    private bool changePosition = true;

    [SerializeField]
    private bool changeRotation = true;

    private void Start()
    {
        startLocalRotation = transform.localRotation;
    }

    private void Update()
    {
        // Below a radius of 0.01 the shake has no effect, though working stays set.
        if (working && radius > 0.01f && Time.timeScale > 0 && GameManager.CurrentState == GameManager.GameState.Playing)
        {
            Vector3 rand = Random.insideUnitSphere;
            rand *= radius;

            if(changePosition)
            {
                Vector3 newPosition = rand;
                newPosition.x *= 2;
                transform.position = transform.position + newPosition;
            }
            
            if(changeRotation)
            {
                Vector3 newRotation = rand;
                newRotation.x *= 0.5f;
                // The pitch starts from the start rotation each frame; CameraMover sets yaw and roll.
                Vector3 angles = transform.localRotation.eulerAngles;
                angles.x = startLocalRotation.eulerAngles.x;
                transform.localRotation = Quaternion.Euler(angles + newRotation);
            }

            // At 60 fps this shrinks the radius by about 8% per frame, so 0.3 falls under 0.01 in
            // roughly 40 frames.
            if (!continuousShake)
                radius = Mathf.Lerp(radius, 0, 5 * Time.deltaTime);
        }
    }

    public void StartShake(float shakeRadius)
    {
        // Input is scaled by 0.1, and a weaker shake never interrupts a stronger one still
        // running: StartShake(3) gives 0.3, and a following StartShake(2) is ignored until the
        // radius decays below 0.2.
        shakeRadius *= 0.1f;
        if (working && shakeRadius < radius)
            return;

        working = true;
        radius = shakeRadius;
    }

    public void StartShakeContinuous(float shakeRadius)
    {
        continuousShake = true;
        StartShake(shakeRadius);
    }

    public void StopShake()
    {
        continuousShake = false;
    }
}
