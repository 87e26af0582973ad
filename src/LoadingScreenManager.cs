/*
 * Closes all menus once the loading slider reaches 1, calling ExitAll with a 0.5 argument on every
 * frame the value stays there.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenManager : MonoBehaviour {

	public Slider slider;
	public MenuSystem menuSystem;
	
	// Update is called once per frame
	void Update () {
		if (slider.value >= 1f) {
			menuSystem.ExitAll(.5f);
		}
	}
}
