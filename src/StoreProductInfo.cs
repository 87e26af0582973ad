using UnityEngine;

/// <summary>
/// Store item found information, storeproduct , used in ProductStoreManager.cs
/// </summary>
public class StoreProductInfo {

    public string productIdentifier;
    public string title;
    public string description;

    // IAP only
    public string price;
    public string currencySymbol;
    public string currencyCode;

}
