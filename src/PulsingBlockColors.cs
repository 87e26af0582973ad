/*
 * While the game is playing, cycles the shared material's colour between startingColor and
 * maxColorDifference once per beat at beatsPerMinute, shaped by motionCurve.
 */
using UnityEngine;

public class PulsingBlockColors : MonoBehaviour
{
	public float beatsPerMinute;
	public Color startingColor;
	public Color maxColorDifference;
	public AnimationCurve motionCurve;

	private float pulsPerSecond;

	private Color startColor;
	private float pulsTime;
	private float phase;
	private MeshRenderer _meshRenderer;

	// Use this for initialization
	void Awake ()
	{
		_meshRenderer = GetComponent<MeshRenderer> ();
		this.pulsPerSecond = this.beatsPerMinute / 60f;
		// 120 beats per minute gives 2 per second and a 0.5-second beat. At 0 the beat is
		// infinite, so the phase never advances.
		pulsTime = 1f / pulsPerSecond;
		startColor = startingColor;
		phase = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		if (GameManager.CurrentState == GameManager.GameState.Playing) {
			phase += Time.deltaTime / pulsTime;
			phase = Mathf.Repeat (phase, 1);
			float eval = motionCurve.Evaluate (phase);
			// Writing sharedMaterial changes every renderer that uses this material.
			_meshRenderer.sharedMaterial.color = Color.Lerp (startColor, maxColorDifference, eval);
		} else {
			// Outside play, the phase restarts but the colour stays where it was.
			phase = 0;
		}
	}
}
