/*
 * Implements a two-state on/off option button whose value is saved in PlayerPrefs under buttonName
 * as 1 or 0. OnEnable shows the normal or off object group based on the saved value. Pressing
 * swaps in a pressed look matching the current state. Releasing calls Click, which flips the
 * value, shows the new state, logs it to analytics and hides the pressed look.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;


public class GUIButtonPressedOptions : MonoBehaviour , IPointerDownHandler, IPointerUpHandler{

	public string buttonName;
	/// <summary>
	/// Counts enables of this instance only, so the first-run reset below happens once per object
	/// per session.
	/// </summary>
	int buttonEnablesTime;
	public List<GameObject> normalState;
	public List<GameObject> pressedStateAfterNormal;
	public List<GameObject> pressedStateAfterOff;
	public List<GameObject> turnOffState;

	[Range(0,1)]
	[SerializeField] int defaultValue = 1;

	public void OnEnable(){
		buttonEnablesTime++;
		// On the app's first run, the saved value is forced back to defaultValue the first time
		// this button is enabled.
		if(PlayerPrefs.GetInt("TotalRunAppTimes",1) == 1 && buttonEnablesTime == 1){
			SetActiveObjectList(normalState,true);
			SetActiveObjectList(turnOffState,false);
			PlayerPrefs.SetFloat(buttonName,defaultValue);
		}
		if(!PlayerPrefs.HasKey(buttonName)){
			PlayerPrefs.SetFloat(buttonName,defaultValue);
		}
		// Any non-zero stored value counts as on.
		if(PlayerPrefs.GetFloat(buttonName) != 0){
			SetActiveObjectList(normalState,true);
			SetActiveObjectList(turnOffState,false);
		}else{
			SetActiveObjectList(normalState,false);
			SetActiveObjectList(turnOffState,true);
		}

		SetActiveObjectList(pressedStateAfterNormal,false);
		SetActiveObjectList(pressedStateAfterOff,false);
	}

	public void OnPointerDown(PointerEventData eventData){
		if ((PlayerPrefs.GetFloat(buttonName) != 0)){
			SetActiveObjectList(pressedStateAfterNormal,true);
			SetActiveObjectList(pressedStateAfterOff,false);
		}else{
			SetActiveObjectList(pressedStateAfterOff,true);
			SetActiveObjectList(pressedStateAfterNormal,false);
		}
		// Both resting groups are hidden during the press, so Click needs to show only the new
		// one.
		SetActiveObjectList(normalState,false);
		SetActiveObjectList(turnOffState,false);
	}
	
	public void OnPointerUp(PointerEventData eventData){
		Click ();
	}

	public void Click(){
		if (PlayerPrefs.GetFloat(buttonName) != 0) {
			SetActiveObjectList(turnOffState,true);
			PlayerPrefs.SetFloat(buttonName,0);
		}else{
			SetActiveObjectList(normalState,true);
			PlayerPrefs.SetFloat(buttonName,1);
		}
		// The logged value is the new state, 1 for on and 0 for off, read after the write above.
		Singleton<GoogleAnalytics>.Instance.p_googleAnalytics.LogEvent(
			buttonName,buttonName,string.Empty,
			(long)PlayerPrefs.GetFloat(buttonName));

		SetActiveObjectList(pressedStateAfterNormal,false);
		SetActiveObjectList(pressedStateAfterOff,false);
	}

	public void SetActiveObjectList(List<GameObject>list,bool value){
		foreach(GameObject go in list){
			go.SetActive(value);
		}
	}

}
