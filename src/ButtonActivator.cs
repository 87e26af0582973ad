/*
 * Each time the object is enabled, the Button stops responding, with its graphic hidden if
 * hideButton is set, until waitTime seconds later when both are turned back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonActivator : MonoBehaviour
{
    public bool hideButton;
    public float waitTime = 0.5f;

    void OnEnable()
    {
		GetComponent<Button>().enabled = false;
        if(hideButton)
        {
            GetComponent<Button>().targetGraphic.enabled = false;
        }
			
        // Invoke finds the method by name, so EnableButton must keep this name.
        Invoke("EnableButton", waitTime);
    }

    void EnableButton()
    {
        GetComponent<Button>().enabled = true;
        if (hideButton)
        {
            GetComponent<Button>().targetGraphic.enabled = true;
        }
    }
}
