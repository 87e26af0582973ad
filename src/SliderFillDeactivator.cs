/*
 * Below turnOffValue, the slider snaps to 0 with a transparent fill; otherwise the fill is opaque
 * white. With 0.05, a value of 0.03 becomes 0.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class SliderFillDeactivator : MonoBehaviour {
    public float turnOffValue;
    Image fill;
    Slider slider;
	// Use this for initialization
	void Awake () {
        slider = GetComponent<Slider>();
        fill =  slider.fillRect.GetComponent<Image>();
	}
	
	void LateUpdate () {
	    if(slider.value < turnOffValue)
        {
            fill.color = new Color(0, 0, 0, 0);
            slider.value = 0;
        }else
            fill.color = new Color(1, 1, 1, 1);
	}
}
