/*
 * Defines the store's product records: an id, name and description shared by every kind, a
 * coin-priced item whose owned amount is stored outside the object, and a leveled item whose
 * current level is stored the same way.
 */
using UnityEngine;

namespace ProductModel
{
    public class ItemBase
    {
        public int id;
        public string name;
        public string description;
    }

    [System.Serializable]
    public class Item : ItemBase
    {
        /// <summary>
        /// Non consumable is also consumable for this project
        /// </summary>
        [HideInInspector]
        public bool isConsumable;

        public int cost; //in coins

        /// <summary>
        /// Each get or set builds a new AntiHackInt from "_amount" plus the item name and loads or
        /// saves it, so nothing is held in the item itself.
        /// </summary>
        public int Amount
        {
            get
            {
                AntiHackInt h = new AntiHackInt("_amount" + name);
                h.LoadFromPrefs();
                return h.p_value;
            }
            set
            {
                AntiHackInt h = new AntiHackInt("_amount" + name);
                h.p_value = value;
                h.SaveToPrefs();
            }
        }
    }

    [System.Serializable]
    public class ItemLeveled : ItemBase
    {
        /// <summary>
        /// Indexed by level: ProductManager reads costs[Level + 1] as the next price.
        /// </summary>
        public int[] costs; //in coins
        public float[] modifiers;
        public int numberOfLevels = 1;
        [HideInInspector]
        public int Level
        {
            get
            {
                AntiHackInt h = new AntiHackInt("_level" + name);
                h.LoadFromPrefs();
                return h.p_value;
            }
            set
            {
                AntiHackInt h = new AntiHackInt("_level" + name);
                h.p_value = value;
                h.SaveToPrefs();
            }
        }
    }
}
