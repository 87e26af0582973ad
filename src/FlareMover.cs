/*
 * Keeps this object at the offset from the player captured in Start, reapplying it every physics
 * step.
 */
using UnityEngine;

public class FlareMover : MonoBehaviour
{
    public Transform player;
    Vector3 offset;

	// Use this for initialization
	void Start ()
    {
        offset = transform.position - player.position;
	}
	
	private void FixedUpdate ()
    {
        transform.localPosition = player.position + offset;
	}
}
