/*
 * Pushes the player sideways while it overlaps obstacles. Entering an obstacle trigger picks a
 * push direction from pushRight and arms shielding or auto-avoid, staying inside shifts the player
 * each physics step, and leaving disarms both. Move and Rotate ease a sideways drift and a
 * matching tilt toward that same direction.
 */
using UnityEngine;

public class TestForCollision : MonoBehaviour {

    public GameObject player;
    public string collisionText;

    public float powerOfPush;


    public bool shielding;
    public bool autoAvoid;
    public bool pushRight;

    private bool startAvoid;
    private bool startShielding;

    private float horizontalMovingRatio;
    private float horizontalTilt;

    private float collisionCounter;

    private float direction;

    private void Move()
    {

        // With direction 1 the target is -12.25. The ratio eases there at 4 per second when
        // direction is 0, otherwise at 2 times the sharp-turn multiplier, while the object moves
        // forward 300 units per second.
        float targetRatio = this.direction * -0.35f * 35;

        if (targetRatio == 0)
        {
            horizontalMovingRatio = Mathf.Lerp(horizontalMovingRatio, targetRatio, 4 * Time.deltaTime);
        }
        else
        {
            horizontalMovingRatio = Mathf.Lerp(horizontalMovingRatio, targetRatio, 2 * Time.deltaTime * PowerupManager.GetSharpTurnMultiplier());
        }

        float newRatio = -horizontalMovingRatio;

        float playerOffset = newRatio * 35 * Time.deltaTime;

        Vector3 newPosition = new Vector3(transform.position.x + playerOffset, transform.position.y, transform.position.z + 300 * Time.deltaTime);

        transform.position = newPosition;
    }

    private void Rotate()
    {
        float targetTilt = this.direction * -0.5f * 35;
        float tiltSpeed = 24;
       
        horizontalTilt = Mathf.Lerp(horizontalTilt, targetTilt, tiltSpeed * Time.deltaTime * PowerupManager.GetSharpTurnMultiplier());

        Vector3 currentAngle = transform.eulerAngles;
        currentAngle.z = horizontalTilt;
        currentAngle.y = -horizontalTilt * 0.2f;
        // For a settled tilt of -17.5 (direction 1), the angles become z -17.5, y 3.5 and x 1.575.
        currentAngle.x = Mathf.Abs(horizontalTilt)*0.09f;

        transform.eulerAngles = currentAngle;
    }

    private void OnTriggerEnter(Collider other)
    {
        bool right = true;

        if (other.collider.tag == "Obstackle" || other.collider.tag == "ObstacleCollider")
        {
            collisionCounter++;

            // direction becomes -1 when pushRight is false and 1 when it is true; it stays 0 until
            // the first hit.
            bool isRight = pushRight;
            if (!isRight)
            {
                direction = -1;
            }
            else if (isRight == right)
            {
                direction = 1;
            }

            if (shielding)
            { 
                if(transform.parent != null)
                {
                    // Shielding arms only when the object has a parent and the player's press time
                    // exceeds 0.35 in magnitude.
                    if (Mathf.Abs(player.GetComponent<PlayerControl>().GetPressTime()) > 0.35f)
                    {
                        startShielding = true;
                    }
                }
            }

            if (autoAvoid)
            {
                if (transform.parent != null)
                {
                    startAvoid = true;
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {

        // When both flags are set, the player is pushed twice per stay call, by powerOfPush times
        // direction each time.
        if (startAvoid)
        {
            player.transform.position = new Vector3(player.transform.position.x + powerOfPush * direction, player.transform.position.y, player.transform.position.z);
        }

        if (startShielding)
        {
            player.transform.position = new Vector3(player.transform.position.x + powerOfPush * direction, player.transform.position.y, player.transform.position.z);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        startAvoid = false;
        startShielding = false;
    }
}
