/*
 * On Start, the button stores itself in the buttons array of the nearest ancestor
 * PadMenuShipStore, at a slot derived from id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PadButtonShipStore : MonoBehaviour {

	public int id;

	public bool resetable;
	public bool hangInput;
	public PadMenuShipStore pmss;
	public Image upgradeImage;
	public GameObject highlight;


    #region ETC

    public ComponentType FindParentShipStore<ComponentType> () where ComponentType : Component 
	{
		// The search starts at the parent, so this object's own components are never returned.
		for (Transform t = transform; t.parent != null; t = t.parent.transform )
		{ 
			ComponentType thisOne = t.parent.GetComponent<ComponentType>();
			if (thisOne != null)
			{
				return thisOne;
			}
		}
		return null;
	}

	// Use this for initialization
	void Start () {

		pmss = this.FindParentShipStore<PadMenuShipStore>();

		if(id != 1 
			&& id != 2 
			&& id != 3)
		{
			var ship = this.FindParentShipStore<ShipStoreInteraction>().gameObject;
			// Ids other than 1 to 3 move into a range for each ship; for example, id 0 with
			// shipEnum 2 becomes 27.
			id += (int)ship.GetComponent<ShipStoreVisual>().shipEnum * 10 + 7;
		}

		if(pmss.buttons[id] == null)
		{
			pmss.buttons[id] = this.gameObject;
		}
		else
		{
			// A taken slot moves on by two, so 27 becomes 29 and then 31, and the last slot is
			// written even if filled.
			id += 2;
			if(pmss.buttons[id] == null)
			{
				pmss.buttons[id] = this.gameObject;
			}
			else
			{
				id += 2;
				pmss.buttons[id] = this.gameObject;
			}          
		}
	}

	#endregion
}
