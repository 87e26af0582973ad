/*
 * Turns on the credit multiplier when collected, shows its text, returns the pickup's parent to
 * the pool and vibrates.
 */
using UnityEngine;

public class DoubleCredits : Powerup {

	public override void ApplyPowerup()
	{
		PowerupManager.SetCreditMultiplier ();
		GameManager.ShowInfo (infoText, 2f, 0.3f);
		LevelManager.powerUpsBank.ReturnPowerUp (transform.parent.gameObject);
		VibrationManager.PlayCoinMultiplier ();
	}

    public override void Cancel()
    {

    }
}
