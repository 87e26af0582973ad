/*
 * The ship store screen; RefreshItemStatus updates the status of the store's menu items.
 */
using UnityEngine;

public class ShipStoreMenu : MenuScreen
{
	public void RefreshItemStatus()
	{
		foreach (ShopMenuItem item in GetComponentsInChildren<ShopMenuItem>())
			item.UpdateStatus();
	}
}
