/*
 * Starts the vibration chain each time the object's z-gap to the player drops from above 150 to
 * 150 or less between physics steps.
 */
using UnityEngine;

public class VibrationDistanceBased : MonoBehaviour {
    

    float lastDistance = 99999;
    float activateDistance = 150;

    Transform player;
    

	// Use this for initialization
	void Awake () {
        
	}
	
	void FixedUpdate () {
        float gap = transform.position.z - GameManager.Player.transform.position.z;
        if (lastDistance > activateDistance && gap <= activateDistance)
        {
            StartCoroutine(VibrationManager.PlayChain());
        }

        lastDistance = gap;
    }
}
