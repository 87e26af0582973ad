/*
 * Holds the player's ship state: which ships are bought, the active ship, and each ship's upgrade
 * levels. ShipsInfo builds entries from the ShipDefinition list of the scene's ShipStoreBuildier,
 * so that component must exist when the filling constructor or a lookup miss runs. Missing ships
 * are created on demand with default ownership and each upgrade at its minimum level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShipItemInfo
{
    public ShipEnum type;
    public bool isBought;

    public List<UpgradeInfo> upgradeInfoList;

    public UpgradeInfo GetUpgradeInfo(UpgradeEnum type)
    {
        // On a miss this returns a fresh level-1 UpgradeInfo that is not added to the list, so
        // LevelUp on it is not kept.
        UpgradeInfo info = upgradeInfoList.Find(x => x.type == type);
        if (info == null)
        {
            info = createUpgradeInfo(type);
        }

        return info;
    }

    public bool HasUpgrade(UpgradeEnum type)
    {
        UpgradeInfo info = upgradeInfoList.Find(x => x.type == type);
        if (info != null)
        {
            return true;
        }

        return false;
    }

    private UpgradeInfo createUpgradeInfo(UpgradeEnum type)
    {
        return new UpgradeInfo()
        {
            type = type,
            value = 1
        };
    }

    /// <summary>
    /// Appends without checking for an existing entry of the same type.
    /// </summary>
    public void AddUpgrade(UpgradeEnum type, int currentLevel)
    {
        UpgradeInfo upgradeInfo = new UpgradeInfo();
        upgradeInfo.type = type;
        upgradeInfo.value = currentLevel;

        upgradeInfoList.Add(upgradeInfo);
    }
}

public class UpgradeInfo
{
    public UpgradeEnum type;
    public int value;

    public void LevelUp()
    {
        value++;
    }

    public int GetCurrentLevel()
    {
        return value;
    }
}

public class ShipsInfo
{
    private const ShipEnum DEFAULT_SHIP = ShipEnum.FirstShip;

    public List<ShipItemInfo> shipItemInfoList;
    public ShipEnum activeShip;

    public ShipsInfo()
    {

    }

    /// <summary>
    /// With fill false the list starts empty and is filled lazily by GetShipItemInfo.
    /// </summary>
    public ShipsInfo(bool fill)
    {
        ShipStoreBuildier shipStore = UnityEngine.Object.FindObjectOfType<ShipStoreBuildier>();
        List<ShipDefinition> shipDefinitionList = shipStore.shipDefinitionList;

        shipItemInfoList = new List<ShipItemInfo>();

        if (fill)
        {
            for (int i = 0; i < shipDefinitionList.Count; i++)
            {
                ShipItemInfo info = GetDefaultShipItemInfo(shipDefinitionList[i]);
                shipItemInfoList.Add(info);
            }

            keepBackwardCompatibility();
        }
    }

    private void keepBackwardCompatibility()
    {
        // Migrates older PlayerPrefs data: a positive int under the ship's enum name marks it
        // bought and the key is deleted so later runs skip it; an "ActiveSkin" string equal to
        // that name makes the ship active.
        foreach (var item in shipItemInfoList)
        {
            if (PlayerPrefs.GetInt(item.type.ToString(), 0) > 0)
            {
                item.isBought = true;
                PlayerPrefs.DeleteKey(item.type.ToString());
            }

            if (PlayerPrefs.GetString("ActiveSkin", string.Empty) == item.type.ToString())
            {
                activeShip = item.type;
            }
        }

    }

    public ShipItemInfo GetShipItemInfo(ShipEnum type)
    {
        // On a miss the default entry is built from the matching definition and stored, so later
        // lookups return the same instance.
        ShipItemInfo info = shipItemInfoList.Find(x => x.type == type);
        if (info == null)
        {
            ShipStoreBuildier shipStore = UnityEngine.Object.FindObjectOfType<ShipStoreBuildier>();
            List<ShipDefinition> shipDefinitionList = shipStore.shipDefinitionList;
            ShipDefinition shipDefinition = shipDefinitionList.Find(x => x.ShipEnum == type);


            info = GetDefaultShipItemInfo(shipDefinition);
            shipItemInfoList.Add(info);
        }

        return info;
    }

    public ShipItemInfo GetActiveShipItemInfo()
    {
        // Returns null when the active ship has no entry yet; unlike GetShipItemInfo it creates
        // none.
        ShipItemInfo info = shipItemInfoList.Find(x => x.type == activeShip);
        return info;
    }

    public UpgradeToMultiplierAdapter GetAdapterFromActiveShip()
    {
        UpgradeToMultiplierAdapter adapter = new UpgradeToMultiplierAdapter(GetActiveShipItemInfo().upgradeInfoList);
        return adapter;
    }

    private ShipItemInfo GetDefaultShipItemInfo(ShipDefinition shipDefinition)
    {
        ShipItemInfo info = new ShipItemInfo();

        info.type = shipDefinition.ShipEnum;
        info.isBought = shipDefinition.OwnByDefault ? true : false;
        info.upgradeInfoList = new List<UpgradeInfo>();

        List<Upgrade> upgradeList = shipDefinition.UpgradeList;
        for (int i = 0; i < upgradeList.Count; i++)
        {
            // Each upgrade starts at its definition's MinValue level.
            info.AddUpgrade(upgradeList[i].Type, upgradeList[i].MinValue);
        }

        return info;
    }
}
