/*
 * Tints the assigned skybox material with the color changeSkyboxColor receives.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour
{
	public Material skyboxMaterial;

	public void changeSkyboxColor(Color color)
	{
		skyboxMaterial.color = color;
	}
}
