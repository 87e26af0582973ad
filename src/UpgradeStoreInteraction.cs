/*
 * Button handlers for one upgrade slot in the ship store. They forward buy and info clicks to the
 * store manager and use the owning ship view to say which ship is meant. SetOwner must run before
 * a buy click, because BuyUpgradeWithCoins reads the owner's ship.
 */
using UnityEngine;

public class UpgradeStoreInteraction : MonoBehaviour
{
    public UpgradeEnum upgradeEnum;
    private ShipStoreManager shipStoreManager;
    private ShipStoreVisual shipStoreVisualOwner;	

	// Use this for initialization
	private void Start ()
    {
        shipStoreManager = Singleton<ShipStoreManager>.Instance;
	}
	
	public void BuyUpgradeWithCoins()
    {
        // This scene search covers a click that arrives before Start has cached the singleton.
        if (shipStoreManager == null)
            shipStoreManager = FindObjectOfType<ShipStoreManager>();

        shipStoreManager.TryBuyUpgrade(shipStoreVisualOwner.shipEnum, upgradeEnum);
    }

    public void InfoPopUp()
    {
        if (shipStoreManager == null)
            shipStoreManager = FindObjectOfType<ShipStoreManager>();

        shipStoreManager.OnUpgradeInfoButtonClick(upgradeEnum);
    }

    public void SetOwner(ShipStoreVisual shipStoreVisualOwner)
    {
        this.shipStoreVisualOwner = shipStoreVisualOwner;
    }
}
