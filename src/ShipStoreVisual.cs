/*
 * Shows one ship's store card. Each Refresh reads ownership from GameManager and affordability
 * from the store manager, then sets the animation factors, the buy button and the lock overlays
 * from those two flags and refreshes the registered upgrade visuals. The store manager calls
 * Refresh on every card each frame.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class ShipStoreVisual : MonoBehaviour {

    [Header("References")]
    public RectTransform upgradeHolder;
    public Image iconIamge;
    public Text nameText;
    public Text priceText;
    public ShipStoreAnimation upgradeAnimation;
    public ShipStoreAnimation nameAnimation;
    public ShipStoreAnimation priceAnimation;
    public ShipStoreAnimation buyAnimation;
    public GameObject buyButtonImage;
    public Button butButton;
    public Sprite buyNormalSprite;
    public Sprite buyGraySprite;
    public GameObject lockNotAffordable;
    public GameObject lockAffordable;

    [HideInInspector]
    public ShipEnum shipEnum;

    private List<UpgradeStoreVisual> upgradeStoreVisualList;

    private ShipStoreManager shipStoreManager;
    private float animationFactor;
    private bool isBought;
    private bool isAffordable;

    private void Awake() {
        shipStoreManager = FindObjectOfType<ShipStoreManager>();
        upgradeStoreVisualList = new List<UpgradeStoreVisual>();
    }

    public void Refresh() {
        // SetVariables must run first, because the animation and button steps read the flags it
        // sets.
        SetVariables();
        RefreshAllAnimationFactor();
        RefreshButtons();
        foreach (UpgradeStoreVisual upgradeVisual in upgradeStoreVisualList) {
            upgradeVisual.Refresh();
        }
    }

    private void SetVariables() {
        isBought = GameManager.ShipsInfo.GetShipItemInfo(shipEnum).isBought;
        isAffordable = shipStoreManager.IsShipAffordable(shipEnum);
    }

    private void RefreshButtons() {
        // With a gamepad connected, the buy button is disabled and grayed when unaffordable;
        // without one it stays enabled with the normal sprite.
        if (GameManager.PadC.PadCount() > 0) {
            butButton.GetComponent<Button>().enabled = isAffordable;
            buyButtonImage.GetComponent<Image>().sprite = (isAffordable ? buyNormalSprite : buyGraySprite);
        }
        else {
            butButton.GetComponent<Button>().enabled = true;
            buyButtonImage.GetComponent<Image>().sprite = buyNormalSprite;
        }
        // An owned ship shows neither lock; an unowned one shows exactly one, chosen by
        // affordability.
        lockAffordable.SetActive(!isBought && isAffordable);
        lockNotAffordable.SetActive(!isBought && !isAffordable);
    }

    /// <summary>
    /// Stores the factor so later Refresh calls reapply it.
    /// </summary>
    public void SetAnimationFactor(float newAnimationFactor) {
        animationFactor = newAnimationFactor;
        RefreshAllAnimationFactor();
    }

    private void RefreshAllAnimationFactor() {
        upgradeAnimation.animationFactor = animationFactor;
        nameAnimation.animationFactor = animationFactor;
        // Once bought, the price and buy animations are held at 0 whatever factor was set.
        priceAnimation.animationFactor = (isBought ? 0f : animationFactor);
        buyAnimation.animationFactor = (isBought ? 0f : animationFactor);
    }

    public void StickToAnimationFactor() {
        upgradeAnimation.StickToAnimationFactor();
        nameAnimation.StickToAnimationFactor();
        priceAnimation.StickToAnimationFactor();
        buyAnimation.StickToAnimationFactor();
    }

    public void AddToUpgradeStoreVisualList(UpgradeStoreVisual upgradeStoreVisual) {
        if (upgradeStoreVisualList == null) {
            upgradeStoreVisualList = new List<UpgradeStoreVisual>();
        }
        upgradeStoreVisualList.Add(upgradeStoreVisual);
    }

    public ShipStoreManager GetShipStoreManager() {
        return shipStoreManager;
    }

    /// <summary>
    /// Reflects the last Refresh, not the live save data.
    /// </summary>
    public bool GetIsBought() {
        return isBought;
    }
}
