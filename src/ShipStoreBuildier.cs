/*
 * Builds the ship store UI in Awake from the inspector list of ship definitions: one store item
 * per ship under shipStoreHolder, filled with name, icon, price and ship enum. Under each ship
 * item it adds one upgrade item per defined upgrade, linked back to the ship's visual and given
 * its icon and name from the upgrade definitions, then fills the rest of three slots with disabled
 * placeholders. Items are created in list order, so ship items under the holder follow
 * shipDefinitionList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShipStoreBuildier : MonoBehaviour
{
    public RectTransform shipStoreHolder;
    public GameObject shipStoreItemPrefab;
    public GameObject upgradeStoreItemPrefab;
    public GameObject upgradeStoreItemDisabledPrefab;
    public List<ShipDefinition> shipDefinitionList;
    public UpgradeDefinitionContainer upgradeDefinitionContainer;

    /// <summary>
    /// Running in Awake creates the items before Start runs on scene objects.
    /// </summary>
    private void Awake()
    {
        BuildStore();
    }

    private void BuildStore()
    {
        for (int i = 0; i < shipDefinitionList.Count; i++)
        {
            ShipDefinition shipDefinition = shipDefinitionList[i];
            GameObject shipStoreItem = Instantiate(shipStoreItemPrefab) as GameObject;
            shipStoreItem.transform.SetParent(shipStoreHolder);
            // SetParent keeps world position, rotation and scale by default, so the prefab's local
            // scale is written back to undo the change from the parent's scale.
            shipStoreItem.transform.localScale = shipStoreItemPrefab.GetComponent<RectTransform>().localScale;

            List<Upgrade> upgradeList = shipDefinitionList[i].UpgradeList;

            ShipStoreVisual shipStoreVisual = shipStoreItem.GetComponent<ShipStoreVisual>();
            ShipStoreInteraction shipStoreInteraction = shipStoreItem.GetComponent<ShipStoreInteraction>();

            shipStoreVisual.nameText.text = shipDefinition.ShipName;
            shipStoreVisual.iconIamge.sprite = shipDefinition.ShipIcon;
            shipStoreVisual.priceText.text = shipDefinition.Price.ToString();
            shipStoreVisual.shipEnum = shipDefinition.ShipEnum;
            shipStoreInteraction.shipEnum = shipDefinition.ShipEnum;

            for (int j = 0; j < upgradeList.Count; j++)
            {
                Upgrade upgrade = upgradeList[j];

                GameObject upgradeStoreItem = Instantiate(upgradeStoreItemPrefab) as GameObject;
                upgradeStoreItem.transform.SetParent(shipStoreVisual.upgradeHolder);
                upgradeStoreItem.transform.localScale = upgradeStoreItemPrefab.GetComponent<RectTransform>().localScale;

                UpgradeStoreVisual upgradeStoreVisual = upgradeStoreItem.GetComponent<UpgradeStoreVisual>();
                UpgradeStoreInteraction upgradeStoreInteraction = upgradeStoreItem.GetComponent<UpgradeStoreInteraction>(); ;
                // Icon and name come from the shared definition container, not from the ship
                // definition.
                UpgradeDefinition upgradeDefinition = GetUpgradeDefinition(upgrade.Type);

                upgradeStoreInteraction.upgradeEnum = upgrade.Type;
                // Both components get the ship visual as owner, and the visual records the upgrade
                // in its list.
                upgradeStoreInteraction.SetOwner(shipStoreVisual);
                upgradeStoreVisual.upgradeEnum = upgrade.Type;
                upgradeStoreVisual.SetProgressBar(upgrade.MinValue, upgrade.MaxValue);
                upgradeStoreVisual.SetOwner(shipStoreVisual);
                upgradeStoreVisual.iconImage.sprite = upgradeDefinition.Icon;
                upgradeStoreVisual.nameText.text = upgradeDefinition.Name;

                shipStoreVisual.AddToUpgradeStoreVisualList(upgradeStoreVisual);
            }

            // Pads to three upgrade slots; ships with three or more upgrades get no placeholders.
            for (int j = upgradeList.Count; j < 3; j++)
            {
                GameObject upgradeStoreItem = Instantiate(upgradeStoreItemDisabledPrefab) as GameObject;
                upgradeStoreItem.transform.SetParent(shipStoreVisual.upgradeHolder);
                upgradeStoreItem.transform.localScale = upgradeStoreItemDisabledPrefab.GetComponent<RectTransform>().localScale;
            }

        }
    }

    public int GetShipsAmount()
    {
        return shipDefinitionList.Count;
    }

    public UpgradeDefinition GetUpgradeDefinition(UpgradeEnum upgradeEnum)
    {
        return upgradeDefinitionContainer.GetUpgradeDefinition(upgradeEnum);
    }
}
