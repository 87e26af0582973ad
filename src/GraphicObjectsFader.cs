using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Blends the colour of a set of UI graphics from one colour to another along an animation curve,
/// once or looping. The original colours are recorded in Awake, and disabling the object stops the
/// fade and restores them by index.
/// </summary>
public class GraphicObjectsFader : MonoBehaviour {

	[SerializeField] private float fadeTime = 0.5f;
	[SerializeField] private Color from = Color.white;
	[SerializeField] private Color to = Color.green;
	[SerializeField] private bool repeat;
	[SerializeField] private AnimationCurve fadingCurve;
	[SerializeField] private MaskableGraphic[] images_textsToFade;
	/// <summary>
	/// Only assigned inside FadeTo; Reset never reads it.
	/// </summary>
	private Color currentColor = Color.white;

	private float time;

	/// <summary>
	/// Same order as images_textsToFade, which is what lets Reset restore each graphic by index.
	/// </summary>
	private List<Color> originalColors;

	private Coroutine fadeCoroutine;

	void Awake(){
		originalColors = new List<Color>();
		foreach(MaskableGraphic mg in images_textsToFade){
			originalColors.Add(mg.color);
		}
	}

	void OnDisable(){
		StopFade ();
		Reset ();
	}

	public void Reset(){
		for(int i = 0; i < images_textsToFade.Length; i++){
			images_textsToFade[i].color = originalColors[i];
		}
	}

	public void StartFade(){
		StopFade ();
		fadeCoroutine = StartCoroutine(FadeTo());
	}

	public void StopFade(){
		if(fadeCoroutine != null){
			StopCoroutine(fadeCoroutine);
			fadeCoroutine = null;
		}
	}

	IEnumerator FadeTo() {
		currentColor = from;
		time = 0;
		// When repeat is set, the loop never ends on its own and only StopFade or disabling stops
		// it.
		while(repeat || time <= fadeTime){
			//And it speed time in seconds
			time += Time.deltaTime;
			
			// calculate the normalized position; a one-shot fade stops at its end
			float phase = repeat ? Mathf.Repeat(time , fadeTime) : Mathf.Min(time, fadeTime);
			// With fadeTime 0.5 and time 0.7, Repeat gives 0.2, so the phase is 0.4.
			phase /= fadeTime;
			
			// Calculate the blend value
			float blend = fadingCurve.Evaluate(phase);
			// The curve maps the phase to a blend value, so a curve that goes down again makes the
			// colour return to from.
			currentColor = Color.Lerp(from, to, blend);
			for(int i = 0; i < images_textsToFade.Length; i++){
				images_textsToFade[i].color = currentColor;
			}
			
			yield return null;
		}
	}
}
