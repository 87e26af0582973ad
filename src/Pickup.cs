/*
 * Holds serialized pickup settings: the upgrade type, whether it spawns as a pickup, and an amount
 * per section. When changePickupAmount is set, that amount is scaled by PowerupManager's current
 * multiplier for the type.
 */
using UnityEngine;
using System;

public class Pickup
{
    [SerializeField] protected UpgradeEnum type;
    [SerializeField] protected bool isPickup;
    [SerializeField] protected float amountPerSection;
    [SerializeField] protected bool changePickupAmount;

    public UpgradeEnum Type
    {
        get { return type; }
    }

    public float AmountPerSection
    {
        get
        {
            // Example: amountPerSection 2 with a multiplier of 1.5 gives 3. This path needs
            // PowerupManager to have its adapter set.
            if (changePickupAmount == true)
            {
                return amountPerSection * PowerupManager.GetMultiplier(Type);
            }
            else
            {
                return amountPerSection;
            }
        }
    }

    public bool IsPickup
    {
        get { return isPickup; }
    }

    public bool ChangePickupAmount
    {
        get { return changePickupAmount; }
    }
}
