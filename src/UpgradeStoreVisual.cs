/*
 * Draws one upgrade slot in the ship store. Refresh reads the ship's current upgrade level, fills
 * the progress bar, and asks the store manager for the next level's price, whether the upgrade is
 * at max level and whether it can be bought. SetOwner must be called before any Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeStoreVisual : MonoBehaviour
{
    private ShipStoreVisual shipStoreVisualOwner;

    public UpgradeEnum upgradeEnum;

    [Header("References")]
    public ProgressBar progressBar;
    public Text priceText;
    public Image plusImage;
    public Sprite plusActiveSprite;
    public Sprite plusGraySprite;
    public Image iconImage;
    public Text nameText;

    public void Refresh()
    {
        ShipStoreManager shipStoreManager = shipStoreVisualOwner.GetShipStoreManager();

        int actual = GameManager.ShipsInfo.GetShipItemInfo(shipStoreVisualOwner.shipEnum).GetUpgradeInfo(upgradeEnum).value;
        progressBar.SetBought(actual);
        // The price is asked for the next level, so at level 2 this requests the price of level 3.
        int price = shipStoreManager.GetPrice(shipStoreVisualOwner.shipEnum, upgradeEnum, actual + 1);

        // At max level the text shows MAX, so the price computed above is not displayed.
        priceText.text = shipStoreManager.HasMaxLevel(shipStoreVisualOwner.shipEnum, upgradeEnum) ? "MAX" : price.ToString();
        plusImage.sprite = shipStoreManager.IsUpgradeable(shipStoreVisualOwner.shipEnum, upgradeEnum) ? plusActiveSprite : plusGraySprite;
    }

    public void SetOwner(ShipStoreVisual shipStoreVisualOwner)
    {
        this.shipStoreVisualOwner = shipStoreVisualOwner;
    }

    public void SetProgressBar(int min, int max)
    {
        progressBar.SetMinMax(min, max);
    }
}
