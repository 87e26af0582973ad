/*
 * Shows or hides a set of objects depending on whether the store manager reports anything new as
 * affordable, checked each time this object is enabled.
 */
using UnityEngine;

public class ShipStoreInfo : MonoBehaviour
{
    public GameObject[] objectsToActivate;

    private ShipStoreManager shipStoreManager;
    private bool isInitialized;

    void Awake()
    {
        shipStoreManager = FindObjectOfType<ShipStoreManager>();
    }

	void Start ()
    {
        isInitialized = true;
        Actions();
	}
	
    void OnEnable()
    {
        // The first OnEnable runs before Start; the flag skips it, and Start performs that first
        // check instead.
        if (isInitialized)
            Actions();
    }

	void Actions ()
    {
        if (shipStoreManager.IsAnythingNewAffordable())
        {
            SetActiveObjects(true);
        }
        else
        {
            SetActiveObjects(false);
        }
	}

    void SetActiveObjects(bool state)
    {
        foreach (GameObject activate in objectsToActivate)
        {
            activate.SetActiveRecursively(state);
        }
    }
}
