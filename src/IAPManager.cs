/*
 * Drives the premium shop UI from store events raised by ProductManager's store manager. Each pack
 * button blocks background ads, requests a purchase of a coin pack by its configured name, and
 * refreshes the shop. A successful purchase shows the success popup, credits the pack through
 * ProductDatabase by store identifier, and refreshes again. Cancellations and failures only show
 * popups. DebugLog is the shared logging gate that the store adapters also call.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour, IProductEvents
{
    [SerializeField]
    private AdAdapter adAdapter;
    [SerializeField]
    private PremiumShop premiumShop;
    [SerializeField]
    private ProductDatabase productDatabase;
    /// <summary>
    /// This is static so DebugLog works without an instance; while it is false, all DebugLog output
    /// is silenced.
    /// </summary>
    public static bool isDebugMode = false;

    void Awake()
    {
    }

    void OnEnable()
    {
        // Subscribed on enable and removed on disable so a disabled manager gets no store
        // callbacks. ProductManager.instance must already exist by OnEnable.
        ProductManager.instance.m_productStoreManager.OnConnectedToStoreEvent += OnConnectedToStore;
        ProductManager.instance.m_productStoreManager.OnPurchaseCancelledEvent += OnPurchaseCancelled;
        ProductManager.instance.m_productStoreManager.OnPurchaseSuccessfulEvent += OnPurchaseSuccessful;
    }

    void OnDisable()
    {
        ProductManager.instance.m_productStoreManager.OnConnectedToStoreEvent -= OnConnectedToStore;
        ProductManager.instance.m_productStoreManager.OnPurchaseCancelledEvent -= OnPurchaseCancelled;
        ProductManager.instance.m_productStoreManager.OnPurchaseSuccessfulEvent -= OnPurchaseSuccessful;
    }

    void OnConnectedToStore()
    {
        DebugLog("OnConnectedToStore");
    }

    void OnPurchaseCancelled(string reason)
    {
        DebugLog("OnPurchaseCancelled: " + reason);
        premiumShop.ShopPopup(PremiumShop.PremiumShopPopups.Cancel);
    }

    public void OnProductUpdated(ProductInfo prodInfo, E_UpdateReason reason)
    {
        DebugLog("OnProductUpdated: " + prodInfo.name);

    }

    public void OnPurchaseSuccessful(StoreTransactionInfo storeTransactionInfo)
    {
        DebugLog("OnPurchaseSuccessful productIdentifier:" + storeTransactionInfo.productIdentifier);
        DebugLog("OnPurchaseSuccessful transactionIdentifier:" + storeTransactionInfo.transactionIdentifier);
        
        premiumShop.ShopPopup(PremiumShop.PremiumShopPopups.Successful);

        // Coins are granted by matching the product identifier against each pack's StoreID; an
        // identifier that matches no pack grants nothing.
        productDatabase.OnProductBuy(storeTransactionInfo.productIdentifier);

        premiumShop.Refresh();
        
    }

    public void OnPurchaseFailed(ProductInfo prodInfo, E_FailReason reason)
    {

        DebugLog("OnPurchaseFailed" + reason.ToString());

        premiumShop.ShopPopup(PremiumShop.PremiumShopPopups.Error);
    }

    public void OnLeveledMaxLevelAchieved()
    {
    }

    public void OnLittlePackButtonClicked()
    {
        adAdapter.BlockBGAds();
        
        // The pack's Name, not its StoreID, is passed to RequestPurchase, together with
        // E_Currency.Money and 0.
        ProductManager.instance.RequestPurchase(productDatabase.getFullName(ProductDatabase.CoinsPackagesEnum.Coins_Pack_1), E_Currency.Money, 0);

        // The refresh runs right after the request, before any store result has arrived.
        premiumShop.Refresh();
    }

    public void OnMediumPackButtonClicked()
    {
        adAdapter.BlockBGAds();
        ProductManager.instance.RequestPurchase(productDatabase.getFullName(ProductDatabase.CoinsPackagesEnum.Coins_Pack_2), E_Currency.Money, 0);

        premiumShop.Refresh();
    }

    public void OnBigPackButtonClicked()
    {
        adAdapter.BlockBGAds();
        ProductManager.instance.RequestPurchase(productDatabase.getFullName(ProductDatabase.CoinsPackagesEnum.Coins_Pack_3), E_Currency.Money, 0);

        premiumShop.Refresh();
    }

    public void OnMegaPackButtonClicked()
    {
        adAdapter.BlockBGAds();
        ProductManager.instance.RequestPurchase(productDatabase.getFullName(ProductDatabase.CoinsPackagesEnum.Coins_Pack_4), E_Currency.Money, 0);

        premiumShop.Refresh();
    }


    public static void DebugLog(string text)
    {
        if(isDebugMode == true)
        {
            Debug.Log(text);
        }
    }
}
