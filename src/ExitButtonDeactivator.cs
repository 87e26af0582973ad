/*
 * Each frame, enables the exit Button only when no pads are connected or the exit PadButton is the
 * pause menu's current selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitButtonDeactivator : MonoBehaviour {

	public PadMenu pausePadMenu;
	public PadController padController;
	public PadButton exitPadButton;
	
	public Button button;
	
	// Use this for initialization
	void Start () {
		// These fields are public but get overwritten here with components from this object.
		exitPadButton = GetComponent<PadButton>();
		button = GetComponent<Button>();
	}
	
	// Update is called once per frame
	void Update () {
		if(pausePadMenu.Selected!=exitPadButton && padController.PadCount()>0){
			button.enabled = false;
		}else{
			button.enabled = true;
		}
	}
}
