/*
 * Holds the configured coin packs, each linking an enum value, a display name, a store identifier
 * and a coin count. OnProductBuy finds a pack by store identifier and adds its coins to
 * GameManager.TotalCredits, while the lookups by enum serve the shop buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProductDatabase : MonoBehaviour
{
    public enum CoinsPackagesEnum
    {
        Coins_Pack_1,
        Coins_Pack_2,
        Coins_Pack_3,
        Coins_Pack_4

    }

    [Serializable]
    class CoinsPack
    {
        [SerializeField]
        private CoinsPackagesEnum type;
        [SerializeField]
        private string name;
        [SerializeField]
        private string storeID;
        [SerializeField]
        private int coinsAmount;

        public CoinsPackagesEnum Type { get { return type; } }
        public string Name { get { return name; } }
        public string StoreID { get { return storeID; } }
        public int CoinsAmount { get { return coinsAmount; } }

        public void OnPurchased()
        {
            GameManager.TotalCredits += coinsAmount;
        }
    }

    [SerializeField]
    private List<CoinsPack> coinsPackages;

    public void OnProductBuy(String storeID)
    {
        // The match is case-sensitive, and if several packs share a StoreID only the first is
        // credited.
        CoinsPack pack = coinsPackages.Find(x => x.StoreID.Equals(storeID));

        if (pack != null)
            pack.OnPurchased();
    }

    public int getCoinsAmount(CoinsPackagesEnum type)
    {
        // There is no null check here, so an enum value with no configured pack throws;
        // getFullName below behaves the same way.
        return coinsPackages.Find(x => x.Type == type).CoinsAmount;
    }

    public string getFullName(CoinsPackagesEnum type)
    {
        return coinsPackages.Find(x => x.Type == type).Name;
    }
}
