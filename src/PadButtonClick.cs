/*
 * Holds a pad task choice and references to a pad controller, a button and a wrapper; Start zeroes
 * counter and Update does nothing.
 */
using UnityEngine;

public class PadButtonClick : MonoBehaviour
{
    public enum taskEnum
    {
        start,
        pause,
        store,
        toggleMusic,
        toggleSound
    }
    public taskEnum task;
    public PadController padC;
    public ControllerButtons button;
    public PadWrapper pw;

    private float counter;
    
	// Use this for initialization
	void Start ()
    {
        counter = 0;
	}

    void Update()
    {
    }
}
