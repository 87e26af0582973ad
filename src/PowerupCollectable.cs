using UnityEngine;

/// <summary>
/// Holds reference to the powerup in a powerup collectable gameobject.
/// </summary>
public class PowerupCollectable : MonoBehaviour
{
    public int value;
    private Powerup powerup;

	public UpgradeEnum PowerupType;

	void Start()
    {
        powerup = GetComponentInChildren<Powerup>();
        gameObject.layer = LayerMask.NameToLayer("PowerUp");
    }

    public void OnCollected()
    {
        PowerupManager.OnPowerupCollected(powerup);
    }
}
