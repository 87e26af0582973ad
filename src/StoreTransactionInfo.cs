using UnityEngine;

/// <summary>
/// Store item purchase found, used in ProductStoreManager.cs
/// </summary>
public class StoreTransactionInfo {

    public string productIdentifier;
    public string transactionIdentifier;
    public string base64EncodedTransactionReceipt;

}
