/*
 * Makes the player invincible for insensivityTime seconds and awards creditBonus at once. A
 * delayed PowerUpEnd clears the flag, and Cancel can end it early.
 */
using UnityEngine;

public class InsensivityBonus : Powerup 
{

	public float insensivityTime;
	public float fadeInTime;
	public int creditBonus;
	public override void ApplyPowerup()
	{
		//display info
		string message = infoText + " +" + creditBonus;
		GameManager.ShowCountdown(message, insensivityTime, fadeInTime);
		GameManager.AwardCredits(creditBonus);

		//insensitivity action!!!
		PlayerControl player = GameManager.Player;
		player.isInvincible = true;
		
		// PowerUpEnd is scheduled by name, so renaming that method silently breaks the timeout.
		Invoke("PowerUpEnd", insensivityTime);
	}

    public override void Cancel()
    {
        // The pending timeout is dropped first, so it cannot later show the end message after a
        // cancel.
        CancelInvoke("PowerUpEnd");
        GameManager.Player.isInvincible = false;
    }
	void PowerUpEnd()
	{
		GameManager.Player.isInvincible = false;
		GameManager.ShowInfo("You are normal!!", 2f, 0.3f);
	}
}
