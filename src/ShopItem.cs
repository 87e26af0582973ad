using UnityEngine;

// Legacy shop item; its count is kept under its object's name.
public class ShopItem : MonoBehaviour
{
	public bool ownByDefault;
	public bool isConsumable;
	public bool activeByDeafult;

	public int Count
	{
		get { return PlayerPrefs.GetInt(name, 0); }
		set { PlayerPrefs.SetInt(name, value); }
	}

	public virtual void Apply()
	{
	}
}
