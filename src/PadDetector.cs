/*
 * While at least one pad is connected, each frame hides the touch-only steering and vibration
 * settings. It also clicks their option buttons when the stored values differ from the touch
 * defaults. A missing steering key reads as TOUCH_INPUT and a missing vibration key reads as 0, so
 * neither button is clicked then.
 */
using UnityEngine;

public class PadDetector : MonoBehaviour {

    private const string STEERING = "Steering";
    private const string VIBRATIONS = "Vibrations";

    public PadController padController;

    public GameObject Vibration;
    public GameObject Steering;

    public GUIButtonPressedOptions steeringButton;
    public GUIButtonPressedOptions vibrationsButton;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	    if (padController.PadCount() > 0)
	    {
	        // Steering is stored as a float and is truncated to int before it is compared.
	        if ((int)PlayerPrefs.GetFloat(STEERING,PlayerInput.TOUCH_INPUT) != PlayerInput.TOUCH_INPUT)
	        {
                steeringButton.Click();
	        }

            if ((int)PlayerPrefs.GetFloat(VIBRATIONS, 0) != 0)
            {
                vibrationsButton.Click();
            }

            setActiveObjects(false);
	    }
	}

    private void setActiveObjects(bool state)
    {
        Steering.SetActive(state);
        Vibration.SetActive(state);
    }
}
