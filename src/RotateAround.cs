/*
 * Spins the object about world up through its own position by speed degrees each frame while
 * playing.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
	#region Inspector_Variables


	public float speed = 2.0f;


	#endregion



	#region Unity_Callbacks


	private void Update()
	{
		if (GameManager.CurrentState == GameManager.GameState.Playing)
		{

			transform.RotateAround(transform.position, Vector3.up, speed);
		}
	}


	#endregion
}
