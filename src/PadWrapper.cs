using UnityEngine;

/// <summary>
/// Holds scene references for pad menus; gm3 is filled from the GameManager object at Start.
/// </summary>
public class PadWrapper : MonoBehaviour {
	
	public GameObject       GameManager;
	[System.NonSerialized]
	public GameManager      gm3;
	public LevelManager     levelManager;
	public GameObject[]     Menus;
	
	
	// Use this for initialization
	void Start () {
		gm3         = GameManager.GetComponent<GameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
