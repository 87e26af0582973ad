/*
 * Every frame, shows one of two object groups depending on whether the slider sits at or below the
 * cutoff held by a SliderFillDeactivator on the same object. Both components are fetched once in
 * Awake and read on each refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_SliderVisual : MonoBehaviour {
	private Slider slider;
	private SliderFillDeactivator fillDeactivator;
	
	[SerializeField] private GameObject[] objectsInActiveState;
	[SerializeField] private GameObject[] objectsInDeactiveState;
	// Use this for initialization
	void Awake () {
		slider = GetComponent<Slider>();
		fillDeactivator = GetComponent<SliderFillDeactivator>();
	}
	
	// Update is called once per frame
	void Update () {
		refresh ();
	}
	
	
	/// <summary>
	/// Each group is always set explicitly, so the two groups never show at the same time.
	/// </summary>
	private void refresh(){
		if (isSliderZero()) {
			setActiveObjectsInTable(objectsInDeactiveState,true);
			setActiveObjectsInTable(objectsInActiveState,false);
		}else{
			setActiveObjectsInTable(objectsInActiveState,true);
			setActiveObjectsInTable(objectsInDeactiveState,false);
		}
	}
	
	private void setActiveObjectsInTable(GameObject[]collection,bool active){
		foreach(GameObject go in collection){
			go.SetActive(active);
		}
	}
	
	/// <summary>
	/// The cutoff is inclusive: with turnOffValue 0.05, a value of 0.03 or 0.05 selects the
	/// deactive group and 0.06 selects the active group.
	/// </summary>
	private bool isSliderZero(){
		return slider.value <= fillDeactivator.turnOffValue;
	}
}
