/*
 * Keeps a flat list of observer and product-id pairs and forwards product updates, failed
 * purchases and max-level events only to the pairs whose id matches the product's id.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Product status observer. OBSERVER PATTERN
/// Observer pattern, one observer observe different many subjects. 
/// </summary>
public class ProductStatusObserver
{
    List<ObserverInfo> observers = new List<ObserverInfo>();
        
    public ProductStatusObserver(){
        
    }

    public void AddObserver(IProductEvents observer, int id)
    {
        // There is no duplicate check, so adding the same observer and id twice means it is called
        // twice per notification.
        observers.Add(new ObserverInfo(observer, id));
    }

    public void RemoveObserver(IProductEvents observer, int id)
    {
        // Matches by reference and id, so only the first identical pair is removed.
        ObserverInfo rem = observers.Find((ObserverInfo obj) => (observer == obj.Observer && id == obj.Id));
        if(rem == null)
        {
            Debug.LogError("Observer doesnt exist on the list");
        }
        observers.Remove(rem);
    }   

    public void NotifyProductUpdated(ProductInfo prodInfo, E_UpdateReason reason)
    {
        // Callbacks must not add or remove observers, because changing a List<T> during foreach
        // throws InvalidOperationException.
        foreach (ObserverInfo observerObj in observers)
        {
            if(observerObj.Id == prodInfo.id)
                observerObj.Observer.OnProductUpdated(prodInfo, reason);
        }
    }

    public void NotifyPurchaseFailed(ProductInfo prodInfo, E_FailReason reason)
    {
        foreach (ObserverInfo observerObj in observers)
        {
            if (observerObj.Id == prodInfo.id)
                observerObj.Observer.OnPurchaseFailed(prodInfo, reason);
        }

    }
    /// <summary>
    /// Passes no product info to the observer; the id filter alone tells which product reached its
    /// top level.
    /// </summary>
    public void NotifyLeveledMaxLevelAchieved(ProductInfo prodInfo)
    {
        foreach (ObserverInfo observerObj in observers)
        {
            if (observerObj.Id == prodInfo.id)
                observerObj.Observer.OnLeveledMaxLevelAchieved();
        }
    }
    
    /// <summary>
    /// Internal class for Observer - ObserverInfo
    /// </summary>
    private class ObserverInfo
    {
        public ObserverInfo(IProductEvents observer, int id)
        {
            Observer = observer;
            Id = id;
        }
        public IProductEvents Observer { get; set; }
        public int Id { get; set; }
    }
    
}
