/*
 * Gives an object a random local scale at Start, drawing each axis independently between minScale
 * and maxScale; the default of one on every axis leaves the scale at one.
 */
using UnityEngine;

public class RandomScaler : MonoBehaviour
{
	[Tooltip ("The minimum scale value to use for this object")]
	public Vector3 minScale = Vector3.one;
	[Tooltip ("The maximum scale value to use for this object")]
	public Vector3 maxScale = Vector3.one;

	void Start ()
	{
		Vector3 randomScale;
		randomScale.x = Mathf.Lerp (minScale.x, maxScale.x, Random.value);
		randomScale.y = Mathf.Lerp (minScale.y, maxScale.y, Random.value);
		randomScale.z = Mathf.Lerp (minScale.z, maxScale.z, Random.value);
		transform.localScale = randomScale;
	}
}
