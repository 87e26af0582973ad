using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;




/// <summary>
/// Product manager.
/// Manages all the products for store: Coins, Items and Pro features.
/// Products are set up in the consumable, non consumable and leveled lists.
/// </summary>
public class ProductManager : MonoBehaviour {
	public static ProductManager instance;
    


    public ProductModel.Item[] m_consumable;
    public ProductModel.Item[] m_nonConsumable;
    public ProductModel.ItemLeveled[] m_leveled;


    [HideInInspector]
    public ProductStoreManager m_productStoreManager;

    ProductModel.ItemBase[] m_allProductsBase;

    [ContextMenu("Delete Prefs")]
    void DeletePrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    //OBSERVER PATTERN 
    ProductStatusObserver m_observerAdapter;

	//Event when the amount of coin is updated
	private event Action<int, int> _coinsUpdated; //arguments new amount and old amount
	
	public event Action<int, int> CoinsUpdated
	{
		add
		{
			_coinsUpdated += value;
			_coinsUpdated(Coins, Coins);
		}
		remove
		{
			_coinsUpdated -= value;
		}
	}

	public int Coins
	{
		get
		{
			return PlayerPrefs.GetInt("__Coins", 0);
		}
		set
		{
			int oldValue = PlayerPrefs.GetInt("__Coins", 0);
		
			PlayerPrefs.SetInt("__Coins", value);
			PlayerPrefs.Save();
		
			if(_coinsUpdated != null)
			{
				_coinsUpdated(value, oldValue);
			}
		}
	}

	void Awake () {	
		if(instance) {
			Destroy(gameObject);
			return;
		}
		
		instance = this;

        m_productStoreManager = GetComponent<ProductStoreManager>();

        m_observerAdapter = new ProductStatusObserver();

        m_allProductsBase = new ProductModel.ItemBase[m_consumable.Length + m_nonConsumable.Length + m_leveled.Length];
        m_consumable.OfType<ProductModel.ItemBase>().ToArray().CopyTo(m_allProductsBase, 0);
        m_nonConsumable.OfType<ProductModel.ItemBase>().ToArray().CopyTo(m_allProductsBase, m_consumable.Length);
        m_leveled.OfType<ProductModel.ItemBase>().ToArray().CopyTo(m_allProductsBase, m_consumable.Length + m_nonConsumable.Length);
    }

	void OnDestroy(){
		if (instance == this) instance = null;
		
	}
    /// <summary>
    /// Requests restoring the purchases.
    /// For ANDROID only
    /// </summary>
    public void  RequestRestore()
    {
        m_productStoreManager.RestorePurchases();
    }

    /// <summary>
    /// RequestPurchase the specified productName and currency; with coins one item or level is bought for the product's cost.
    /// </summary>
    /// <param name="name">Name of the product which is GOING to be purchased</param>
    /// <param name="currency">Currency which is used for purchasing</param>
    /// <param name="amountByCoins">Not used: the cost is the product's own</param>
    public void RequestPurchase(string name, E_Currency currency = E_Currency.Money, int amountByCoins = 0)
    {   
        //This product doesnt exist in the lists, but we just buy it
        if (!m_allProductsBase.Any(v => v.name.Equals(name)) && currency == E_Currency.Money)
        {
            m_productStoreManager.PurchaseProduct(name);
            return;
        }
        //One error related with this product type
        if (GetProductType(name) == E_ProductType.Leveled && currency == E_Currency.Money)
        {
            Debug.LogError("Cannot buy Leveled type for real money");
            return;
        }


        ProductInfo prodInfo = GetProductInfo(name);

        //if the result is coins check if user really have it!
        if(currency == E_Currency.Coins && Coins < prodInfo.cost)
        {
            m_observerAdapter.NotifyPurchaseFailed(GetProductInfo(name), E_FailReason.NoMoney);
            return;
        }
             
        //if the product cant be bought again then ignore (for nonConsumbale and leveleds)
        switch (prodInfo.type)
        {
            case E_ProductType.Consumable:
                break;
            case E_ProductType.NonConsumable:
                ProductModel.Item item = m_nonConsumable.First(v => v.name.Equals(name)) as ProductModel.Item;
                if (item.Amount > 0)
                {
                    m_observerAdapter.NotifyPurchaseFailed(GetProductInfo(name), E_FailReason.NonConsumableAlreadyPurchased);
                    return;
                }
                break;
            case E_ProductType.Leveled:
                ProductModel.ItemLeveled leveled = m_leveled.First(v => v.name.Equals(name)) as ProductModel.ItemLeveled;
                if (leveled.numberOfLevels == 0)
                {
                    Debug.LogError("Error, no costs for levels for item with id: " + leveled.id);
                }
                   
                if (leveled.Level + 1 >= leveled.numberOfLevels)
                {
                    m_observerAdapter.NotifyPurchaseFailed(GetProductInfo(name), E_FailReason.LeveledMax);
                    return;
                }
                break;
        }


        if (currency == E_Currency.Coins)
        {
            ProductPurchased(prodInfo, currency, 1);
            
        }
        else if (currency == E_Currency.Money)
        {
            //PURCHASE IT:
            m_productStoreManager.PurchaseProduct(name);
        }
    }

    public void PurchasedFromStore(string name, int amount)
    {
       ProductInfo prodInfo = GetProductInfo(name);

       ProductPurchased(prodInfo, E_Currency.Money, amount);
    }

    public void RequestUpdate(string name)
    {
        ProductInfo p = GetProductInfo(name);

        m_observerAdapter.NotifyProductUpdated(p, E_UpdateReason.Update);

        if(p.type == E_ProductType.Leveled && p.numberOfLevels <= p.level+1)
            m_observerAdapter.NotifyLeveledMaxLevelAchieved(p);
    }


    public ProductInfo GetProductInfo(string name)
    {
        return GetProductInfo(GetIdFromName(name));
    }

    
    public void AddObserver(IProductEvents observer, int id)
    {
        m_observerAdapter.AddObserver(observer, id);
    }

    public void RemoveObserver(IProductEvents observer, int id)
    {
        m_observerAdapter.RemoveObserver(observer, id);     
    }
    
    //Product Access methods
    public int[] GetLeveledCosts(string name)
    {
        if(GetProductType(name) != E_ProductType.Leveled)
        {
            Debug.LogError("Only leveled type allowed");
        }

        return m_leveled.First(v => v.name.Equals(name)).costs;
    }

    public void AddObserver(IProductEvents observer, string name)
    {
        AddObserver(observer, GetIdFromName(name));
    }

    public void RemoveObserver(IProductEvents observer, string name)
    {
        RemoveObserver(observer, GetIdFromName(name));
    }

    public int GetLeveledLevelsAvailable(string name)
    {
        return GetLeveledCosts(name).Length;
    }
   

    public E_ProductType GetProductType(string name)
    {
        if (m_consumable.Any(item => item.name.Equals(name)))
        {
            return E_ProductType.Consumable;
        }
        if (m_nonConsumable.Any(item => item.name.Equals(name)))
        {
            return E_ProductType.NonConsumable;
        }
        if (m_leveled.Any(item => item.name.Equals(name)))
        {
            return E_ProductType.Leveled;
        }
        Debug.LogError("Bad name " + name);
        return E_ProductType.NonConsumable;
    }

    private E_ProductType GetProductType(int id)
    {
        if (id < 0 && id >= m_consumable.Length + m_nonConsumable.Length + m_leveled.Length)
        {
            Debug.LogError("Bad id " + id);
        }
        if (id < m_consumable.Length)
        {
            return E_ProductType.Consumable;
        }
        else if (id < m_consumable.Length + m_nonConsumable.Length && m_nonConsumable.Length > 0)
        {
            return E_ProductType.NonConsumable;
        }
        else if (id < m_consumable.Length + m_nonConsumable.Length + m_leveled.Length && m_leveled.Length > 0)
        {
            return E_ProductType.Leveled;
        }

        Debug.LogError("Bad id " + id);
        return E_ProductType.Leveled;
    }

    private int GetIdFromName(string name)
    {
        if(!m_allProductsBase.Any(cl => name.Equals(cl.name)))
        {
            Debug.LogError("There is no product with name " + name);
            return -1;
        }
        return m_allProductsBase.First(cl => name.Equals(cl.name)).id;
    }
   
    #region Privates
    /// <summary>
    /// Gets the info of the product, it's helpful for finding the field you need for each item type.
    /// </summary>
    /// <returns>The product info as ProductInfo</returns>
    /// <param name="id">Product id</param>
    private ProductInfo GetProductInfo(int id)
    {
        ProductInfo ret;
        ProductModel.ItemBase item = null;       
        ret = new ProductInfo();
        ret.type = GetProductType(id);
        switch (ret.type)
        {
            case E_ProductType.Consumable:
                item = (m_consumable.First(v => v.id == id)) as ProductModel.Item;
                ret.amount = (item as ProductModel.Item).Amount; 
                ret.cost = (item as ProductModel.Item).cost;
                break;
            case E_ProductType.NonConsumable:
                item = m_nonConsumable.First(v => v.id == id) as ProductModel.Item;
                ret.cost = (item as ProductModel.Item).cost; 
                ret.amount = (item as ProductModel.Item).Amount; 
                break;
            case E_ProductType.Leveled:
                item = m_leveled.First(v => v.id == id) as ProductModel.ItemLeveled;
                ProductModel.ItemLeveled levelIt = (item as ProductModel.ItemLeveled);
                ret.level = levelIt.Level; 
                if(levelIt.numberOfLevels == 0)
                {
                    Debug.LogError("Error, no costs for levels for item with id: "+ item.id);
                }
                //If the next level is the maximum level, the cost is invalid
                if(levelIt.numberOfLevels <= levelIt.Level+1)
                {
                    ret.cost = -10;
                }
                else
                {
                    ret.cost = levelIt.costs[levelIt.Level + 1];
                }
                ret.modifier = levelIt.costs[levelIt.Level + 0]; 
                ret.numberOfLevels = levelIt.numberOfLevels;
                break;
        }
        ret.id = item.id;
        ret.name = item.name;
        ret.description = item.description;
        return ret;
    }

  

    /// <summary>
    /// Function which is shared by the cost methods and the REAL money method for
    /// verifying the transaction and updating the modified items.
    /// </summary>
    /// <param name="p">info of the purchased product</param>
    /// <param name="currency">currency used: Coins or Money</param>
    /// <param name="amount">amount AS LEVELS for Leveleds mode, AS AMOUNT for the rest</param>
    private void ProductPurchased(ProductInfo p, E_Currency currency, int amount)
    {

        IAPManager.DebugLog("Product purchased: " + p.name + " amount:" + amount + " currency " + currency.ToString() + " type " + p.type.ToString());
		//MONEY EXCHANGE:
		if(currency == E_Currency.Coins){
			//Update amount of coins
			Coins -= p.cost;
		}
		


		//UPDATE THE ITEM ARGUMENTS:
        if (p.type == E_ProductType.Leveled)
        {

            ProductModel.ItemLeveled lev = m_leveled.First(item => item.id.Equals(p.id));               
            lev.Level += amount;
        }
        else //Consumable or not consumable
        {
            ProductModel.Item lev = m_consumable.Concat(m_nonConsumable).First(item => item.id.Equals(p.id));
            lev.Amount += amount;
        }

        //Update the values:
        p = GetProductInfo(p.id);
		// launch event with arguments: updated type product type and the new amount ( or new level)
		//        atm launched in adapter
		if (currency == E_Currency.Coins)
			m_observerAdapter.NotifyProductUpdated(p, E_UpdateReason.BoughtCoins);
		else
			m_observerAdapter.NotifyProductUpdated(p, E_UpdateReason.BoughtMoney);




        //If the product is maxed, but it wasnt notified
        if(p.type == E_ProductType.Leveled)
        {
            var leveledItem = m_leveled.First(item => item.id.Equals(p.id));               

            if (leveledItem.numberOfLevels <= leveledItem.Level+1)
            {
                m_observerAdapter.NotifyLeveledMaxLevelAchieved(GetProductInfo(p.id));
            }
        }

    }
    #endregion
}
