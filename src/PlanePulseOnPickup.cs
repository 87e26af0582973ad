/*
 * Tints the level materials held by the scene's MaterialManager toward a colour on request and
 * eases them back over pulseTime. Start records each material's colour, PulseToColor restarts the
 * timer, and Update blends by pulseCurve scaled by the target colour's alpha.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlanePulseOnPickup : MonoBehaviour
{
	public float pulseTime;
	public AnimationCurve pulseCurve;

	/// <summary>
	/// Starts at infinity so Update stays in the idle branch until the first call to PulseToColor.
	/// </summary>
	private float pulseTimer = float.PositiveInfinity;
	private Color destColor;
	private List<Color> startColorList;
	private MaterialManager materialManager;
	private List<Material> materialList;

	// Use this for initialization
	void Start ()
	{
		this.materialManager = FindObjectOfType<MaterialManager>();
		this.startColorList = new List<Color>();
		materialList = materialManager.levelMaterialList;
		for (int i = 0; i < materialList.Count; i++) {
			this.startColorList.Add(materialList[i].color);
		}
	}

	public void PulseToColor (Color color)
	{
		destColor = color;
		pulseTimer = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		pulseTimer += Time.deltaTime;
		float phase = pulseTimer / pulseTime;
		if (pulseTimer < pulseTime) {
			SetColorToList (phase);
		} else {
			SetColorToList (0f);
		}
	}

	private void SetColorToList (float phase)
	{
		for (int i = 0; i < materialList.Count; i++) {
			// The blend amount is the curve value times alpha, so curve 1 with alpha 0.5 goes
			// halfway. The material objects themselves change, so every renderer using them shows
			// the tint.
			materialList[i].color = Color.Lerp (startColorList [i], destColor, pulseCurve.Evaluate (phase) * destColor.a);
		}
	}

	void OnDestroy ()
	{
		// Writes the phase-0 blend, which equals the recorded colours only when pulseCurve is 0 at
		// 0.
		SetColorToList (0);
	}
}
