using UnityEngine;
using System;
using System.Linq;


/// <summary>
/// Store item used by ProductStoreManager: links a product name to its store id and amount
/// </summary>
[RequireComponent(typeof(ProductManager))]
[System.Serializable]
public class StoreItem
{
    public string name;
    public string storeId;
    public int amount;
}



/// <summary>
/// This class is required to apply IAPManager to our scripts.
/// It is the Middle point between "arm" classes and IAPManager
/// </summary>
public class ProductStoreManager : MonoBehaviour {
    public StoreItem[] m_storeItems;
    public StoreItem[] m_storeCoins;

   

    IStoresMethod m_storeMethods;

    float m_lastConnectionTime;
    #region events
    /// <summary>
    /// Occurs when purchase event.
    /// Fired off when we want to purchase something
    /// </summary>
    public event Action<string> OnPurchaseEvent;
	/// <summary>
	/// Occurs when restore transactions finished event.
	/// FIRED ONLY FOR ANDROID
	/// </summary>
	public event Action OnRestoreTransactionsFinishedEvent;
	/// <summary>
	/// Occurs when restore transactions failed event.
	/// FIRED ONLY FOR ANDROID
	/// </summary>
	public event Action<string> OnRestoreTransactionsFailedEvent;
	/// <summary>
	/// Occurs when purchase cancelled event.
	/// </summary>
	public event Action<string> OnPurchaseCancelledEvent;
	/// <summary>
	/// Occurs when purchase successful event.
	/// </summary>
	public event Action<StoreTransactionInfo> OnPurchaseSuccessfulEvent;
	/// <summary>
	/// Occurs when connected to store event.
	/// </summary>
	public event Action OnConnectedToStoreEvent;
    #endregion


    void Awake () 
	{

        //Check the name:
        ProductModel.Item[] m_item = ProductManager.instance.m_consumable.Concat(ProductManager.instance.m_nonConsumable).ToArray() ;

        foreach(StoreItem item in m_storeItems)
        {
            if (!m_item.Any(v => v.name.Equals(item.name)))
            {
                Debug.LogError("The product name " + item.name + " does not exists in consumable or nonconsumable list in ProductManager.cs ");
            }
        }

    }
	// Use this for initialization
	void Start () {
        m_storeMethods = GetComponent(typeof(IStoresMethod)) as IStoresMethod;

    }


    #region notify events

    /// <summary>
    /// Use this with RequestPurchase form class ProductManager, it fires off OnPurchaseEvent event
    /// </summary>
    /// <param name="_name">Name.</param>
    public void PurchaseProduct(string _name)
    {
        if (!m_storeMethods.p_IsConnected)
        {
            //Try connecting again
            if (m_lastConnectionTime + 10 < Time.time)
            {
                ConnectToStore();
            }
           
            return;
        }

        StoreItem coinItem = m_storeCoins.FirstOrDefault(v => v.name.Equals(_name));
        StoreItem item = m_storeItems.FirstOrDefault(v => v.name.Equals(_name));
        if (coinItem != null && OnPurchaseEvent != null)
        {
            OnPurchaseEvent(coinItem.storeId);
        }
        else if (item != null && OnPurchaseEvent != null)
        {
            OnPurchaseEvent(item.storeId);
        }
        else
        {
            Debug.LogError("no listener registered for 'purchase' or no item named "+ _name +" in ProductStoreManager");
        }
    }

    /// <summary>
    /// Connects to store.
    /// </summary>
    public void ConnectToStore()
    {
        m_lastConnectionTime = Time.time;
        m_storeMethods.ConnectToStore();
    }

    /// <summary>
    /// Use this with RequestRestore from the calss ProductManager, it asks the store to restore the purchases
    /// </summary>
    public void RestorePurchases()
    {
        if (!m_storeMethods.p_IsConnected)
        {
            //Try connecting again
            if (m_lastConnectionTime + 10 < Time.time)
            {
                ConnectToStore();
            }
            return;
        }
        m_storeMethods.RestorePurchases();
    }
    #endregion

    #region DELEGATES
    // THIS ARE THE ORIGINS OF THE EVENTS, FROM HERE
    //          TO all what implenment IProductEvents, 



    /// <summary>
    /// Raises the restore transactions failed event.
    /// </summary>
    /// <param name="error">Error.</param>
    public void OnRestoreTransactionsFailed(string error)
    {
        if (OnRestoreTransactionsFailedEvent != null)
        {
            OnRestoreTransactionsFailedEvent(error);
        }
    }

    /// <summary>
    /// Raises the restore transactions finished event.
    /// </summary>
    public void OnRestoreTransactionsFinished()
    {
        if (OnRestoreTransactionsFinishedEvent != null)
        {
            OnRestoreTransactionsFinishedEvent();
        }
    }

    /// <summary>
    /// Raises the purchase cancelled event.
    /// </summary>
    /// <param name="message">Message.</param>
    public void OnPurchaseCancelled(string message)
    {
        if (OnPurchaseCancelledEvent != null)
        {
            OnPurchaseCancelledEvent(message);
        }
    }

    /// <summary>
    /// Raises the connected to store event.
    /// </summary>
    public void OnConnectedToStore()
    {
        if (OnConnectedToStoreEvent != null)
        {
            OnConnectedToStoreEvent();
        }
    }



    /// <summary>
    /// Raises the purchase successful event.
    /// </summary>
    /// <param name="transactionInfo">Transaction info.</param>
    public void OnPurchaseSuccessful(StoreTransactionInfo transactionInfo)
    {
        

        bool validPurchase = false;
        // Check if the transaction was a coin purchase
        StoreItem coinItem = m_storeCoins.FirstOrDefault(v => v.storeId.Equals(transactionInfo.productIdentifier));
        if (coinItem != null)
        {
            ProductManager.instance.Coins += coinItem.amount;

            validPurchase = true;
        }

        //Otherwise check if it is a  product
        StoreItem item = m_storeItems.FirstOrDefault(v => v.storeId.Equals(transactionInfo.productIdentifier));
        if (item != null)
        {
            ProductManager.instance.PurchasedFromStore(item.name, item.amount);

            validPurchase = true;
        }

        
        if (OnPurchaseSuccessfulEvent != null)
        {
            OnPurchaseSuccessfulEvent(transactionInfo);
        }

    }
    #endregion
}
