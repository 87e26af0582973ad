using UnityEngine;

public class MeshActivator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The mesh is only shown once a trigger tagged "ObstaclesActivator" reaches it; it is never
	/// hidden again here.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.tag == "ObstaclesActivator") {
			GetComponent<MeshRenderer> ().enabled = true;
		}
	}
}
