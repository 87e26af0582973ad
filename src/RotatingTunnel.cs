/*
 * Disables the first two listed colliders while the z angle is inside the minRotation to
 * maxRotation window, or that window shifted by 180 degrees, and enables them otherwise.
 */
using UnityEngine;

public class RotatingTunnel : MonoBehaviour
{
	public Collider[] colliders;
	public float minRotation;
	public float maxRotation;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// eulerAngles.z runs from 0 to 360; with a window of 30 to 60, angles of 45 and 215
		// disable the colliders and 100 enables them.
		if ((transform.eulerAngles.z > minRotation && transform.eulerAngles.z < maxRotation) || (transform.eulerAngles.z >minRotation+180 && transform.eulerAngles.z < maxRotation+180)) {
			colliders [1].enabled = false;
			colliders [0].enabled = false;
		} else {
			colliders [1].enabled = true;
			colliders [0].enabled = true;
		}
	}
}
