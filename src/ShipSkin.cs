using UnityEngine;

// Legacy ship skin, named after its ShipEnum; the active one is kept under "ActiveSkin".
public class ShipSkin : ShopItem
{
	private const string ACTIVE_SKIN_KEY = "ActiveSkin";

	public bool IsAnyActivSkin()
	{
		return PlayerPrefs.GetString(ACTIVE_SKIN_KEY, string.Empty) != string.Empty;
	}

	public bool IsActiveSkin()
	{
		return PlayerPrefs.GetString(ACTIVE_SKIN_KEY, string.Empty) == name;
	}

	public void OnActivated()
	{
		PlayerPrefs.SetString(ACTIVE_SKIN_KEY, name);
	}
}
