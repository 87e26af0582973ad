/*
 * Tags a scene object with a PadButton.ButtonType category and a numeric buttonId; its Start and
 * Update do nothing.
 */
using UnityEngine;

public class PadButton : MonoBehaviour {

    public ButtonType button;

    public enum ButtonType
    {
        Default,
        StoreItem,
        ScrollStore,
        MusicToggle,
        SoundToggle,
        WorldScroll,
        WorldButton,
        OnceClicked,
        Bridge,
        Cloud
    }

    public int buttonId;
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
