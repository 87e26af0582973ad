using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adapter class that connects upgrades from shop with 
/// multipliers in GM script.
/// </summary>
public class UpgradeToMultiplierAdapter
{
    //maximum upgrade level available in the upgrades shop in Unity
    const int MAX_UPGRADE_LEVEL = 20;

    List<UpgradeWithMultiplier> multipliersByType;

    float coinChanceMultiplier;
    float coinNumberMultiplier;
    float pickupMagnetSizeMultiplier;
    float energyStorageMultiplier;

    /// <summary>
    /// Creates a new UpgradeToMultiplierAdapter object with empty list
    /// </summary>
    public UpgradeToMultiplierAdapter()
    {
        multipliersByType = new List<UpgradeWithMultiplier>();
    }

    /// <summary>
    /// Creates a new UpgradeToMultiplierAdapter using upgrades list from
    /// shop to form list of multipliers.
    /// </summary>
    /// <param name="upgradesList">List of all upgrades in the shop</param>
    public UpgradeToMultiplierAdapter(List<UpgradeInfo> upgradesList)
    {
        multipliersByType = new List<UpgradeWithMultiplier>();
        fillList(upgradesList);
    }

    /// <summary>
    /// Converts a current upgrade level to multiplier value
    /// </summary>
    /// <param name="type">Type of upgrade</param>
    /// <returns>Multiplier value between 0 and 1. Returns 0 when 
    /// UpgradeToMultiplierAdapter object is empty.</returns>
    public float GetMultiplier(UpgradeEnum type)
    {
        UpgradeWithMultiplier searched = multipliersByType.Find(x => x.type == type);
        if (searched != null)
            return searched.MultiplierValue;

        return 0f;
    }

    /// <summary>
    /// Maps multiplier to new values set between minValue and maxValue.
    /// </summary>
    /// <param name="type">Type of upgrade</param>
    /// <param name="minValue">Min of set range</param>
    /// <param name="maxValue">Max of set range</param>
    /// <returns>An actual multiplier value scaled between min and max.</returns>
    public float GetValue(UpgradeEnum type, float minValue, float maxValue)
    {
        float multiplier = GetMultiplier(type);
        float range = maxValue - minValue;
        float finalValue = multiplier * range;
        return minValue + finalValue;
    }

    private void fillList(List<UpgradeInfo> list)
    {
        foreach (UpgradeInfo upgrade in list)
        {
            multipliersByType.Add(new UpgradeWithMultiplier(upgrade.type, upgrade.GetCurrentLevel()));
        }
    }

    /// <summary>
    /// Helper class that connects type of upgrade with a multiplier
    /// based on current level of upgrade.
    /// </summary>
    class UpgradeWithMultiplier
    {
        //type of upgrade
        public UpgradeEnum type;
        //multiplier based on the current level
        public float MultiplierValue;

        public UpgradeWithMultiplier()
        {

        }

        public UpgradeWithMultiplier(UpgradeEnum type, int level)
        {
            this.type = type;
            MultiplierValue = level / (float) MAX_UPGRADE_LEVEL;
            MultiplierValue = Mathf.Clamp(MultiplierValue, 0, 1);
        }
    }
}
