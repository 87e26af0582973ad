/*
 * Hides the listed objects while the pad controller was the last input used, and shows them again
 * otherwise.
 */
using UnityEngine;

public class PremiumShopDeactivator : MonoBehaviour
{
    public GameObject[] objectsToDeactivate;
    bool currentObjectsState = true;

    // Use this for initialization
    void Start()
    {
        currentObjectsState = true;
    }

    // Update is called once per frame
    void Update()
    {
        // currentObjectsState remembers the last applied state, so SetActive runs only when the
        // state flips, not every frame.
        if (GameManager.PadC.wasPadControllerLast)
        {
            if (currentObjectsState)
            {
                setState(false);
            }
        }
        else
        {
            if (!currentObjectsState)
            {
                setState(true);
            }
        }
    }

    private void setState(bool state)
    {
        foreach (GameObject obj in objectsToDeactivate)
            obj.SetActive(state);
        currentObjectsState = state;
    }

}
