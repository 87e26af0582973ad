using UnityEngine;

/// <summary>
/// Only stores a color list set in the Inspector; nothing in it runs.
/// </summary>
public class ShipParticleColors : MonoBehaviour {

	public Color[] particleColors;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
