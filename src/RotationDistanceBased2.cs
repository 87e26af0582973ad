using UnityEngine;


public class RotationDistanceBased2 : MonoBehaviour {
	public AnimationCurve	motionCurve			;
	public Vector3			rotationSpeedScaler	;
	public bool 			useObjPivot = true	;
	public float			Zoffset				;
	public bool				usePlayerDummy		;
	[SerializeField] GameObject	player;
	Vector3					startRotation		;
	Vector3					startLocalPosition	;

	Transform rotationPoint;


	private void Awake()
	{
		// Euler angles are stored, and OnEnable captures them again each time the component is
		// re-enabled.
		startRotation		= transform.rotation.eulerAngles;
		startLocalPosition	= transform.localPosition;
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
        if (player == null)usePlayerDummy = false;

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
		// Same distance window as RotationDistanceBased: player behind the object and no further
		// than Zoffset.
		if(gap< 0f||gap> Zoffset)return;
		float fraction	= (Zoffset-gap)/Zoffset;
		fraction		= Mathf.Repeat(fraction, 1);
		float offset	= motionCurve.Evaluate(fraction);

		Vector3 RotateAxis = offset* rotationSpeedScaler;


		// The rotation is not reset, so Rotate adds onto the current rotation every physics step
		// instead of setting an absolute angle. About its own origin the position is reset; about
		// the bounds centre the object moves back so that the pivot child stays in place.
		Vector3 pivot = rotationPoint.position;
		if (useObjPivot) transform.localPosition	= startLocalPosition;
		transform.Rotate(RotateAxis);
		if (!useObjPivot) transform.position += pivot - rotationPoint.position;
	}


	void OnEnable()
	{
		startRotation		= transform.rotation.eulerAngles;
		startLocalPosition	= transform.localPosition;
	}

	void OnDisable()
	{
		// Restores the pose captured in the last OnEnable.
		transform.rotation		= Quaternion.Euler(startRotation);
		transform.localPosition	= startLocalPosition;

	}
}
