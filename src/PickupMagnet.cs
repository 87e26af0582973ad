using UnityEngine;

public class PickupMagnet : MonoBehaviour 
{
	private int powerupLayer;
	
	void Awake()
	{
		powerupLayer = LayerMask.NameToLayer("PowerUp");	
	}

	/// <summary>
	/// Lets the magnet trigger collect pickups it touches, using the same layer check as the
	/// player.
	/// </summary>
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.layer == powerupLayer)
		{
			PowerupCollectable powerup = other.collider.gameObject.GetComponent<PowerupCollectable>();
			//can be collected only by player (shuriken moving this trigger too however)
			if(powerup != null)
			{
				powerup.OnCollected();
			}
		}
	}

	/// <summary>
	/// Only the x axis is scaled, by the Magnet multiplier.
	/// </summary>
	public void setScale(float scale)
	{
		transform.localScale = new Vector3(PowerupManager.GetMultiplier(UpgradeEnum.Magnet), 1, 1);

	}

}
