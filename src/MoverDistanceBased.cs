/*
 * Slides an object from its captured local position by a fraction of distance. The fraction comes
 * from motionCurve, based on how far ahead of the player the object is along z. With
 * usePlayerDummy, a serialized object stands in for the player and the animation runs regardless
 * of game state.
 */
using UnityEngine;

public class MoverDistanceBased : MonoBehaviour {

	public AnimationCurve motionCurve;
	public Vector3 distance;
	public float Zoffset;
	public bool usePlayerDummy;

	[SerializeField]
	private GameObject player;
	private Vector3 startPos;
	// Use this for initialization

	void Awake() {
		if (player == null) {
			usePlayerDummy = false;
		}
	}

	void FixedUpdate () {

		if (usePlayerDummy) {
			Anim ();
        }else {
			if (GameManager.Player != null) {
				player = GameManager.Player.gameObject;
			}

			if (player != null && GameManager.CurrentState == GameManager.GameState.Playing) {
				Anim ();
			}

		}
        
	}

	private void Anim() {
        float z = transform.position.z - player.transform.position.z;


        // Moves only while the object is ahead of the player by less than Zoffset, and keeps its
        // last offset outside that window. Zoffset 10 and z 4 give a phase of 0.6.
        if (z > 0 && z < Zoffset)
        {
            float phases = ((Zoffset - z) / Zoffset);
            phases = Mathf.Repeat(phases, 1);
            float eval = motionCurve.Evaluate(phases);


            Vector3 offset = new Vector3(this.distance.x * eval, this.distance.y * eval, this.distance.z * eval);
            transform.localPosition = startPos + offset;
        }
	}

	void OnEnable () {
		startPos = transform.localPosition;
	}

	void OnDisable () {
		transform.localPosition = startPos;
	}
}
