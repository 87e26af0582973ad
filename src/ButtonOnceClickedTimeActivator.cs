/*
 * Keeps a button unclickable for a short delay each time its object is enabled, then turns it back
 * on. OnEnable disables the Button, can hide its target graphic and set listed graphics' alpha to
 * 0, then starts one delay coroutine. When the delay ends, EnableButton restores all three.
 * InvokeButtonAfterTime restarts the same cycle with a one-off delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonOnceClickedTimeActivator : MonoBehaviour{
	public float waitTime = 0.5f;
	public bool hideButton;
	public bool hideTableElements;
	public MaskableGraphic[] images_textsToHide;

	/// <summary>
	/// Handle of the running delay; null means no delay is pending, so OnEnable may start one.
	/// </summary>
	private Coroutine coroutine;
	
	private void OnEnable(){
		GetComponent<Button>().enabled = false;
		setButtonState (false);
		setTableElementsColor (0);

		// Guard so that one enable never stacks a second delay on top of a pending one.
		if(coroutine==null){
			coroutine = StartCoroutine(EnableButton(waitTime));
		}
	}
	
	private void OnDisable(){
		// Unity stops this object's coroutines when it is disabled, so the handle is cleared here
		// to let the next OnEnable start a fresh delay.
		coroutine = null;
	}

	private IEnumerator EnableButton(float waitTime){
		yield return new WaitForSeconds(waitTime);
		GetComponent<Button>().enabled = true;
		setButtonState (true);
		setTableElementsColor (255);
		coroutine = null;
	}

	public void InvokeButtonAfterTime(float time){
		// The new time only needs to be in waitTime while OnEnable starts the coroutine, because
		// the coroutine copies it as its argument; the inspector value is then put back.
		float savedWaitTime = waitTime;
		waitTime = time;
		if(coroutine!=null) StopCoroutine (coroutine);
		coroutine = null;
		OnEnable ();
		waitTime = savedWaitTime;
	}

	void setButtonState(bool state){
		if (hideButton) {
			GetComponent<Button>().targetGraphic.enabled = state;
		}
	}
	void setTableElementsColor(int colorValue){
		if (hideTableElements) {
			for(int i = 0;i < images_textsToHide.Length; i++){
				Color buffer = images_textsToHide[i].color;
				// The alpha is written as given, so callers pass 0 to hide and 255 to show.
				buffer.a = colorValue;
				images_textsToHide[i].color = buffer;
			}
		}
	}
}
