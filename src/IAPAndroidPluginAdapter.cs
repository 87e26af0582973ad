/*
 * Connects ProductStoreManager to the Android billing singleton AndroidInAppPurchaseManager. Awake
 * routes the store manager's purchase requests to the billing manager and subscribes to its
 * billing-setup, product-retrieval and purchase callbacks. After billing setup succeeds, product
 * details are requested and the store manager is told it is connected. After product retrieval
 * succeeds, restores are allowed, and a restore requested earlier runs then. Purchase and restore
 * results are turned into StoreTransactionInfo and passed back to the store manager as successes
 * or cancellations.
 */
using UnityEngine;

public class IAPAndroidPluginAdapter : MonoBehaviour, IStoresMethod
{
	#region IStoresMethod implementation

	public bool p_IsConnected
	{
		get
		{
            IAPManager.DebugLog("is connected to store " + SA_Singleton<AndroidInAppPurchaseManager>.instance.IsConnectd);
            return SA_Singleton<AndroidInAppPurchaseManager>.instance.IsConnectd;
		}
	}

    /// <summary>
    /// Time of the last connection attempt. A purchase request that comes more than 60 seconds
    /// after it reconnects instead of purchasing.
    /// </summary>
    private float m_lastConnectTime;
    private ProductStoreManager m_storeManager;
    /// <summary>
    /// Becomes true only after a successful product retrieval. Until then, RestorePurchases just
    /// records the request in m_requestRestoreProducts.
    /// </summary>
    private bool m_productsRestoringInitialized;
	private bool m_requestRestoreProducts;

    private void Awake()
    {
        m_lastConnectTime = Time.time;
        // ProductStoreManager must be on the same GameObject; otherwise the subscription below
        // fails on a null reference.
        m_storeManager = GetComponent<ProductStoreManager>();
        //Adding the listener for the purchase event
        m_storeManager.OnPurchaseEvent += (s) => 
        {
            // Example: with the last connect at 10s, a request at 75s (10+60 < 75) reloads the
            // store and that SKU is not purchased on this call, while a request at 50s goes
            // straight to purchase.
            if (m_lastConnectTime + 60f < Time.time)
            {
                SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
                m_lastConnectTime = Time.time;
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(s);
            }
        };

        // These are static events shared with the billing singleton; only the setup and retrieval
        // handlers remove themselves later.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinished;
        AndroidInAppPurchaseManager.ActionProductPurchased += ProductPurchased;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
    }

	private void ProductPurchased(BillingResult billResult)
	{
		if (billResult.response == BillingResponse.OK)
		{
			StoreTransactionInfo transactionInfo = new StoreTransactionInfo();
            // The purchase signature fills the receipt field and the purchase token fills the
            // transaction identifier.
            transactionInfo.base64EncodedTransactionReceipt = billResult.purchase.signature;
			transactionInfo.productIdentifier = billResult.purchase.SKU;
			transactionInfo.transactionIdentifier = billResult.purchase.token;
            IAPManager.DebugLog(transactionInfo.base64EncodedTransactionReceipt + " : " + transactionInfo.productIdentifier + " : " + transactionInfo.transactionIdentifier);
			m_storeManager.OnPurchaseSuccessful(transactionInfo);
		}
		else
		{
			// Any response other than OK is reported as a cancellation, carrying the billing
			// message.
			m_storeManager.OnPurchaseCancelled(billResult.message);
            IAPManager.DebugLog("Purchase fail" + billResult.response);
		}
	}



    public void ConnectToStore()
    {
        SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();

    }



	public void RestorePurchases()
	{
		// A restore requested before product retrieval has finished is deferred, not dropped.
		if (!m_productsRestoringInitialized)
		{
			m_requestRestoreProducts = true;
            return;
		}
        DoRestorePurchases();
    }

	private void OnBillingConnected(BillingResult result)
	{
        // The handler unsubscribes on its first call whether or not setup succeeded, so later
        // setup results are ignored.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.isSuccess)
        {
            // This triggers OnRetrieveProductsFinished, which enables restores.
            SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
            m_storeManager.OnConnectedToStore();
        }
        IAPManager.DebugLog("Connection Responce: " + result.response.ToString() + " " + result.message);
        
    }

    private void OnRetrieveProductsFinished(BillingResult e)
    {
        BillingResult result = e;
        // This is also one-shot: if retrieval fails, m_productsRestoringInitialized stays false
        // and restores stay deferred.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinished;
        if (result.isSuccess == true)
        {
			if(m_requestRestoreProducts)
			{
				DoRestorePurchases();
			}
			m_productsRestoringInitialized = true;
            IAPManager.DebugLog("Connection Responce:" + result.message);
        }
        else
        {
            IAPManager.DebugLog("Connection Responce333333" + result.response.ToString());
        }

    }

	private void DoRestorePurchases()
	{
        // Replays every purchase in the billing inventory as a successful purchase, then signals
        // that restoring is finished. Unlike ProductPurchased, the signature goes into
        // transactionIdentifier.
        AndroidInventory inventory = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory;
        foreach (GooglePurchaseTemplate purch in inventory.purchases)
        {
            IAPManager.DebugLog("AAAA" + purch.SKU);
            GooglePurchaseTemplate gpt = inventory.GetPurchaseDetails(purch.SKU);
            IAPManager.DebugLog("BBBBB" + gpt.SKU+ " : " + gpt.signature + " : " + gpt.token + " : ");
            IAPManager.DebugLog("CCCCC" + gpt.originalJson);


            StoreTransactionInfo transactionInfo = new StoreTransactionInfo();
            transactionInfo.transactionIdentifier = gpt.signature;
            transactionInfo.productIdentifier = gpt.SKU;
            m_storeManager.OnPurchaseSuccessful(transactionInfo);
        }
        m_storeManager.OnRestoreTransactionsFinished();
    }

  
	#endregion
}
