/*
 * Per-ship UI handlers that forward buy and world-select actions for this item's ship to the store
 * manager, hit-test the item's button and lock the scroll by disabling the ScrollAreaManager.
 */
using UnityEngine;

public class ShipStoreInteraction : MonoBehaviour
{
    public ShipEnum shipEnum;

    public RectTransform button;

    private ScrollAreaManager scrollAreaManager;
    private ShipStoreManager shipStoreManager;
    
    private void Awake()
    {
        shipStoreManager = FindObjectOfType<ShipStoreManager>();
        scrollAreaManager = FindObjectOfType<ScrollAreaManager>();
    }

    public void BuyWithCoins()
    {
        shipStoreManager.TryBuyShip(shipEnum);
    }

    public void WorldSelectScreen()
    {
        shipStoreManager.TryGoToWorldScreen(shipEnum);
    }

    public bool IsIntersecting(Vector2 position)
    {
        // Uses the world camera of the first Canvas found, which RectangleContainsScreenPoint
        // needs for canvases not in overlay mode.
        Camera renderCameraUI = FindObjectOfType<Canvas>().worldCamera;
        if (RectTransformUtility.RectangleContainsScreenPoint(button, position, renderCameraUI))
            return true;

        return false;
    }

    public void LockScroll(bool value)
    {
        scrollAreaManager.enabled = !value;
    }
}
