/*
 * Holds a ship's upgrade list. GetUpgrade returns the first entry of the given type, or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShipInfo : MonoBehaviour 
{
	public List<Upgrade> upgradeList;

	public Upgrade GetUpgrade(UpgradeEnum type)
	{
		foreach(Upgrade u in upgradeList)
		{
			if(u.Type == type)
				return u;
		}

		return null;
	}
}
