/*
 * Refills the player's energy through PlayerControl.RestoreEnergy when collected, shows its text,
 * returns the pickup's parent to the pool and plays the energy vibration.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class EnergyPowerUp : Powerup 
{

    public override void ApplyPowerup()
    {
		GameManager.Player.RestoreEnergy ();
		GameManager.ShowInfo(infoText, 2f, 0.3f);
		LevelManager.powerUpsBank.ReturnPowerUp (transform.parent.gameObject);
		VibrationManager.PlayCollectingEnergy ();
    }

    public override void Cancel()
    {
        
    }

}
