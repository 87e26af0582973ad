/*
 * A menu entry for a ShopItem; the base UpdateStatus only hides the active marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenuItem : MonoBehaviour
{
	public ShopItem item;
	public Image isActive;

	protected virtual void Awake()
	{
	}

	public virtual void UpdateStatus()
	{
		isActive.gameObject.SetActive(false);
	}
}
