/*
 * Fills a slider from 0 toward 1 over loadingTime seconds, starting again from 0 each time the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingSimulator : MonoBehaviour {

	public Slider slider;
	private float timer;
	public float loadingTime = 2;

	private void OnEnable() {
		timer = 0;
	}

	private void Update () {
		timer += Time.deltaTime / loadingTime;
		slider.value = timer;
	}
}
