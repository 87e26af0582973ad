/*
 * Restores this object's world position, world rotation or local scale, whichever flags are set,
 * to the values it had when Awake ran, each time it is enabled.
 */
using UnityEngine;

public class ResetObject : MonoBehaviour
{
	#region Inspector_Variables


    [SerializeField]
	private bool	resetPosition;
    [SerializeField]
	private bool	resetRotation;
    [SerializeField]
	private bool	resetScale;


	#endregion


	#region Private_Variables


	private Vector3 		defaultPosition;
	private Quaternion 	defaultRotation;
	private Vector3 		defaultScale;


	#endregion



	#region Unity_Callbacks


	private void Awake()
	{
		defaultPosition = transform.position;
		defaultRotation = transform.rotation;
		defaultScale = transform.localScale;
	}


	/// <summary>
	/// Awake runs before the first OnEnable, so the first enable changes nothing.
	/// </summary>
	private void OnEnable()
	{
		if (resetPosition)
		{
			transform.position = defaultPosition;
		}

		if (resetRotation)
		{
			transform.rotation = defaultRotation;
		}

		if (resetScale)
		{
			transform.localScale = defaultScale;
		}
	}


	#endregion
}
