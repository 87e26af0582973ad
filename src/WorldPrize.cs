/*
 * World prize that unlocks the first unbought world with ID 2 or 3. Refresh picks that ID and sets
 * availability. While unavailable, GetProbablility returns zero, so the draw skips it. The icon
 * and name are looked up by the chosen ID, from the inspector icon list and from the
 * WorldItemInteraction objects gathered at Awake. Each lookup returns null or an empty string when
 * no entry matches. Applying it marks the world bought and saves world data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldPrize : Prize {

	[System.Serializable]
	private class worldIcon {
		public Sprite iconSprite;
		public int worldID;
	}

	[SerializeField] private List<worldIcon> worldIconList;
	[HideInInspector] public bool availableWorld;
	private ShipStoreBuildier shipStoreBuilder;
	private List<WorldItemInteraction> worldItemInteractionList;
	private int worldID = 2;

	public override float GetProbablility() {
		return availableWorld ? probablility : 0;
	}

	public override Sprite GetIconSprite() {
		if(worldIconList != null) {
			var val = worldIconList.Find(x => x.worldID == worldID);
			if(val != null) {
				return val.iconSprite;
			}
			else {
				return null;
			}
		}
		else {
			return null;
		}
	}

	public override void ApplyPrize() {
		var val = GameManager.WorldsInfo.worldItemInfoList.Find(x => x.worldID == worldID);
		val.isBought = true;
		GameManager.SaveWorldsInfo();
	}

	public override void Refresh() {
		SetWorldID();
	}

	public override string GetName() {
		if(worldItemInteractionList != null) {
			var val = worldItemInteractionList.Find(x => x.worldID == worldID);
			if(val != null) {
				return val.name;
			}
			else {
				return string.Empty;
			}
		}
		else {
			return string.Empty;
		}
	}

	private void GetNameDebugFirst() {
		int count = worldItemInteractionList.Count;
	}

	private void GetNameDebugSecond() {
		string tmp = worldItemInteractionList.Find(x => x.worldID == worldID).tag;
	}

	public override PrizeTypeEnum GetPrizeTypeEnum() {
		return PrizeTypeEnum.world;
	}

	private void Awake() {
		// Gathered once, so only WorldItemInteraction objects active in the scene at Awake can
		// supply names.
		worldItemInteractionList = new List<WorldItemInteraction>();
		WorldItemInteraction[] worldItemInteractions = FindObjectsOfType<WorldItemInteraction>();
		foreach(WorldItemInteraction worldItemInteraction in worldItemInteractions) {
			worldItemInteractionList.Add(worldItemInteraction);
		}
	}

	private void SetWorldID() {
		var availableIDList = new List<int>();

		foreach (WorldItemInfo wii in GameManager.WorldsInfo.worldItemInfoList) {
			// Only IDs 2 and 3 qualify. The saved list's order decides which comes first, and that
			// one wins.
			if (!wii.isBought && wii.worldID >= 2 && wii.worldID <= 3) {
				availableIDList.Add(wii.worldID);
			}
		}

		if (availableIDList.Count > 0 && availableIDList[0] > 1) {
			worldID = availableIDList[0];
			availableWorld = true;
		}
		else {
			availableWorld = false;
		}
	}
}
