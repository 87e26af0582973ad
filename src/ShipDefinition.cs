/*
 * Holds one ship's inspector-set store data (model, enum, name, icon, price, default ownership and
 * upgrades) behind read-only properties, and finds an upgrade by type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShipDefinition : MonoBehaviour
{
    [SerializeField]
    private GameObject shipModel;
    [SerializeField]
    private ShipEnum shipEnum;
    [SerializeField]
    private string shipName;
    [SerializeField]
    private Sprite shipIcon;
    [SerializeField]
    private int price;
    [SerializeField]
    private bool ownByDefault; 
    [SerializeField]
    private List<Upgrade> upgradeList;

    public GameObject ShipModel
    {
        get { return shipModel; }
    }

    public ShipEnum ShipEnum
    {
        get { return shipEnum; }
    }

    public string ShipName
    {
        get { return shipName; }
    }

    public Sprite ShipIcon
    {
        get { return shipIcon; }
    }

    public int Price
    {
        get { return price; }
    }

    public bool OwnByDefault
    {
        get { return ownByDefault; }
    }

    public List<Upgrade> UpgradeList
    {
        // Returns the serialized list itself, so changes made by callers alter this definition.
        get { return upgradeList; }
    }

    public Upgrade GetUpgrade(UpgradeEnum type)
    {
        // Returns the first Upgrade of the given type, or null when the ship has none.
        foreach (Upgrade up in upgradeList)
        {
            if (up.Type == type)
            {
                return up;
            }
        }

        return null;
    }

}
