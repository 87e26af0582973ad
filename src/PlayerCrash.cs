/*
 * Carries out the ship's crash. Crash marks it crashed, removes the shadow and, for an explosion,
 * spawns one particle burst per ship colour and hides the ship. It then plays sound and vibration,
 * raises GameManager.OnCrash and logs analytics. SetShipParticlesColor and ConnectShipPosition
 * must run with the current ship model first, because Crash reads the colours and the ShipPosition
 * they store.
 */
using UnityEngine;


public class PlayerCrash : MonoBehaviour
{
	public ParticleSystem collisionParticles;
	public Color[] shipColors;
	private float lastCrashFunctionCall = 0.0f;
	public ShipPosition shipPosition;

	public bool isCrashed = false;


	public void SetShipParticlesColor(GameObject shipModel)
	{
		shipColors = shipModel.GetComponent<ShipParticleColors>().particleColors;
	}

	public void ConnectShipPosition(GameObject shipModel)
	{
		shipPosition = shipModel.GetComponentInChildren<ShipPosition>();
	}

	public void Crash(Vector3 cameraPos,bool explosion)
	{
		isCrashed = true;
		
		// This is the midpoint between ship and camera. For example, a ship at z 100 and a camera
		// at z 80 put the particles at z 90.
		Vector3 particlePos = transform.position - (transform.position-cameraPos) / 2.0f;
		shipPosition.DestroyShadow ();
		if (explosion)
		{
			for (int i = 0; i < shipColors.Length; i++)
			{
				// The prefab's start colour is changed before each copy is made, so every burst
				// gets its own colour.
				collisionParticles.startColor = shipColors [i];
				GameObject particle = Instantiate (collisionParticles.gameObject, particlePos, Quaternion.identity) as GameObject;
				Destroy (particle, 6.0f);
			}
		}



		SoundManager.PlaySfx(SoundManager.SoundEffects.EXPLOSION);
		VibrationManager.PlayExplosion();

		if(explosion)
		{
			// Only explosions hide the ship. An energy-out crash leaves it active.
			gameObject.SetActive(false);
		}
		GameManager.OnCrash.Invoke();

		// Analytics are throttled to one pair of events every 2 seconds, so repeated Crash calls
		// do not flood the log.
		if (this.lastCrashFunctionCall + 2 < Time.time)
		{
			this.lastCrashFunctionCall = Time.time;
			Singleton<GoogleAnalytics>.Instance.p_googleAnalytics.LogEvent("CrashDistance:", "CrashDistance:", "CrashDistance", GameManager.LevelManager.TotalDistance);
			Singleton<GoogleAnalytics>.Instance.p_googleAnalytics.LogEvent("CrashReason:", "CrashReason:", explosion ? "Explosion" : "EnergyOut", GameManager.LevelManager.TotalDistance);
		}
	}



	void TurnOffPlayer()
	{
		this.gameObject.SetActive(false);
	}

	public void ActivateShadow()
	{
		shipPosition.ActivateShadow ();
	}


	public void Resurrect ()
	{
		isCrashed = false;
	}
}
