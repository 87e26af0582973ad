/*
 * Ship prize that targets a ship a fixed number of steps past the last bought one in the store's
 * ship list, or else a random unbought ship. Refresh recomputes the target and the availability
 * flag. While no ship is available, the probability reads as zero, so the weighted draw never
 * lands on it. Applying it marks the chosen ship bought and saves ship data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ShipPrize : Prize {

	[System.Serializable]
	private class shipIcon {
		public Sprite iconSprite;
		public ShipEnum shipEnum;
	}

	[SerializeField] private List<shipIcon> shipIconList;
	[HideInInspector] public bool availableShip;
	[SerializeField] private ShipStoreBuildier shipStoreBuilder;
	[SerializeField] private int howMuchBetter = 1;
	private ShipEnum shipEnum = ShipEnum.SecondShip;

	private void Awake() {
	}

	public override float GetProbablility() {
		return availableShip ? probablility : 0;
	}

	public override Sprite GetIconSprite() {
		return shipIconList.Find(x => x.shipEnum == shipEnum).iconSprite;
	}

	public override void ApplyPrize() {
		var shipItemInfo = GameManager.ShipsInfo.shipItemInfoList.Find(x => x.type == shipEnum);
		shipItemInfo.isBought = true;
		GameManager.SaveShipsInfo();
	}

	public override string GetName() {
		return shipStoreBuilder.shipDefinitionList.Find(x => x.ShipEnum == shipEnum).ShipName;
	}

	public override PrizeTypeEnum GetPrizeTypeEnum() {
		return PrizeTypeEnum.ship;
	}

	public override void Refresh() {
		SetShipEnum();
	}

	private void SetShipEnum() {
		// Ends as the highest list index whose ship is bought, because later matches overwrite
		// earlier ones.
		int boughtLastShip = 0;
		List<ShipEnum> unboughtShipList = new List<ShipEnum>();

		for(int i = 0; i < shipStoreBuilder.shipDefinitionList.Count; i++) {
			ShipDefinition shipDefinition = shipStoreBuilder.shipDefinitionList[i];
			if(GameManager.ShipsInfo.GetShipItemInfo(shipDefinition.ShipEnum).isBought) {
				boughtLastShip = i;
			}
			else {
				unboughtShipList.Add(shipDefinition.ShipEnum);
			}
		}

		// Example with 5 ships: last bought index 1 and howMuchBetter 1 give id 2. Last bought
		// index 4 clamps id to 4, but the check below then fails (5 > 4), so it falls back to a
		// random unbought ship.
		int id = Mathf.Min(boughtLastShip + howMuchBetter, shipStoreBuilder.shipDefinitionList.Count - 1);


		if(id > 0 && id <= shipStoreBuilder.shipDefinitionList.Count - 1 &&
			boughtLastShip + 1 <= shipStoreBuilder.shipDefinitionList.Count - 1) {
			shipEnum = shipStoreBuilder.shipDefinitionList[id].ShipEnum;
			availableShip = true;
		}
		else if(unboughtShipList.Count > 0) {
			id = Random.Range(0, unboughtShipList.Count);
			shipEnum = unboughtShipList[id];
			availableShip = true;
		}
		else {
			availableShip = false;
		}
	}
}
