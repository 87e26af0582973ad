/*
 * Finds the world carousel's items by world id, and buys the world shown in the buy panel with
 * credits.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldSelectManager : MonoBehaviour
{
	private List<WorldItemInteraction> worldItemInteractionList;
	private ShopScroll shopScroll;

	void Awake()
	{
		// Gathered while the world screen is still open at load, as WorldPrize does.
		worldItemInteractionList = new List<WorldItemInteraction>(FindObjectsOfType<WorldItemInteraction>());
		shopScroll = FindObjectOfType<ShopScroll>();
	}

	/// <summary>
	/// worldID is 1-based; an id with no carousel item gives null.
	/// </summary>
	public WorldItemInteraction GetWorldItemInteraction(int worldID)
	{
		return worldItemInteractionList.Find(x => x.worldID == worldID);
	}

	public void BuyWorldWithCoins()
	{
		WorldItemInteraction world = shopScroll.GetClosestItem().GetComponent<WorldItemInteraction>();
		if (world.priceCoins <= GameManager.TotalCredits)
		{
			GameManager.TotalCredits -= world.priceCoins;
			GameManager.WorldsInfo.GetWorldItemInfo(world.worldID).isBought = true;
			GameManager.SaveWorldsInfo();
		}
	}
}
