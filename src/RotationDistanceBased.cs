/*
 * Tilts an object about a fixed pivot as the player approaches along z, taking the angle from a
 * curve over the closing distance. Awake records the start pose and adds a child at the pivot, and
 * OnDisable restores the pose.
 */
using UnityEngine;

/// <summary>
/// Rotates the object around a pivot point, driven by a curve evaluated from the distance to the player.
/// </summary>


public class RotationDistanceBased : MonoBehaviour {
	public AnimationCurve	motionCurve		;
	public Vector3		rotationSpeedScaler	;
	public bool 		useObjPivot = true	;
	public float		Zoffset				;
	public bool			usePlayerDummy		;
	[SerializeField] GameObject	player;
	Quaternion			startRotation		;
	Vector3				startLocalPosition	;




	Transform rotationPoint;


	private void Awake()
	{
		startRotation		= transform.rotation		;
		startLocalPosition	= transform.localPosition	;
		Vector3 startPosition;
		if (useObjPivot)
		{
			startPosition = transform.position;

		}
		else
		{
			startPosition = GetComponent<MeshRenderer>().bounds.center;
			
		}

		var go					= new GameObject();
		go.transform.position	= startPosition;
		go.transform.SetParent(transform);
		rotationPoint	= go.transform;


        // Without a serialized player, dummy mode is turned off, so the object follows
        // GameManager.Player and animates only while playing.
        if (player == null)usePlayerDummy = false;
		startRotation = transform.rotation;
		startLocalPosition = transform.localPosition;
	}

	void FixedUpdate ()
	{
		if(usePlayerDummy)
			Anim();
		else
		{
			if (GameManager.Player != null) player = GameManager.Player.gameObject;
			if (player != null && GameManager.CurrentState == GameManager.GameState.Playing)
			{
				Anim();
			}
		}
	}

	void Anim()
	{
		float gap		= transform.position.z - player.transform.position.z;
		if(gap< 0f||gap> Zoffset)return;

		// Zoffset 10 and gap 4 give 0.6; Repeat maps gap 0 (fraction 1) back to 0.
		float fraction	= (Zoffset-gap)/Zoffset;

		fraction		= Mathf.Repeat(fraction, 1);
		float offset	= motionCurve.Evaluate(fraction);

		Vector3 RotateAxis = offset* rotationSpeedScaler;

		// The start pose is restored first, so each step sets an absolute angle rather than adding
		// one, and the pivot child moves back with it.
		transform.rotation		= startRotation;
		transform.localPosition	= startLocalPosition;


		transform.RotateAround(rotationPoint.position, RotateAxis.normalized, RotateAxis.magnitude);
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
		transform.rotation		= startRotation		;
		transform.localPosition	= startLocalPosition;
	}
}
