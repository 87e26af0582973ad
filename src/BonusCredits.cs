/*
 * Applies a fixed credit bonus when collected: it awards bonusAmount, shows it on screen, returns
 * the pickup's parent to the power-up pool and plays a coin vibration.
 */
using UnityEngine;

public class BonusCredits : Powerup {
	int collectedBonusesInRow;
	float collectingTimer;
	[Tooltip("The amount of credits to award")]
	public int bonusAmount = 500;

	public override void ApplyPowerup()
	{
		GameManager.AwardCredits (bonusAmount);
		// The amount shown is bonusAmount times the current credit multiplier. With the default
		// 500 and a multiplier of 2, the text reads +1000.
		GameManager.ShowInfo (infoText + " +" + bonusAmount * PowerupManager.GetCreditMultiplier (), 2f, 0.3f);
		LevelManager.powerUpsBank.ReturnPowerUp (transform.parent.gameObject);
		VibrationManager.PlayCollectingCoin ();
	}

	public int getAmount()
	{
		return bonusAmount;
	}

    public override void Cancel()
    {
       
    }
}
