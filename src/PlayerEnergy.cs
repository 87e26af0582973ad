/*
 * Drains the ship's energy each physics step and crashes the ship, without an explosion, once
 * energy falls below zero. The drain is goDown per second divided by the Battery upgrade
 * multiplier. It is held at zero for safeTime seconds after each enable. Reset refills the energy
 * and re-arms the empty check.
 */
using UnityEngine;

public class PlayerEnergy : MonoBehaviour 
{
	private const float MAX_ENERGY = 1f;
	private const int TUTORIAL_GAMES_AMOUNT = 0;
	
	public float startEnergy = 1f;
	public float safeTime = 6f;
	private float energy;
	public float goDown;

	private float savedGoDown;

	private bool isEnergyEmpty = false;

	public PlayerCrash playerCrash;
	public CameraMover cameraMover;

	void Awake()
	{
		// Keeps the inspector drain rate, because OnEnable zeroes goDown for the grace period.
		savedGoDown = goDown;
	}

	void OnEnable()
	{
		goDown = 0f;
		Invoke("EnableGoDown", safeTime );
	}

	void EnableGoDown()
	{
		goDown = savedGoDown;
	}


	void FixedUpdate()
	{
		EnergyDown ();
		EnergyIsEnpty();
	}
	
	void EnergyDown()
	{
		if(!GameManager.DEBUG_MODE)
		{
			// A stronger battery slows the drain. For example, multiplier 2 with goDown 0.05
			// drains 0.025 per second.
			float multiplier = 1f/PowerupManager.GetMultiplier(UpgradeEnum.Battery);
			
			energy -= goDown * Time.deltaTime * multiplier;
		}
		else
		{
			debugMode ();
		}
		
	}
	void debugMode()
	{
		if(!MyDebug.GodMode)
		{
			// In debug mode the Battery upgrade is ignored, and GodMode stops the drain entirely.
			energy -= goDown * Time.deltaTime;
		}
	}

	public void ResetEnergy()
	{
		energy =  startEnergy;
	}

	public void RestoreEnergy(bool inGame)
	{

		// The achievement fires only for an in-game refill made at 0.05 energy or less.
		if(energy <= 0.05f && inGame) 
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.AchievementUnlock (Achievements.achievement_empty_tank);
		
		energy = MAX_ENERGY;


	}

	public void Reset(bool inGame = false)
	{
		isEnergyEmpty = false;
		// A negative session count refills to startEnergy. Otherwise the refill goes to
		// MAX_ENERGY.
		if(GameManager.TotalSessionTimes < 0)
		{
			ResetEnergy();
		}
		else
			RestoreEnergy(inGame);
	}

	void EnergyIsEnpty ()
	{
		if (energy < 0 && !isEnergyEmpty) 
		{
			playerCrash.Crash(cameraMover.transform.position, false);
			// The flag makes the crash fire once per empty tank until Reset clears it.
			isEnergyEmpty = true;
		}
	}

	public float GetEnergyAmount()
	{
		return energy;
	}
}
