/*
 * Drives the player's ship. Each physics step reads steering from PlayerInput, scales it by how
 * much energy is left, tilts the ship, then moves it sideways and forward. Awake caches its
 * sibling components, spawns the ship model and calls Reset, which restores position, speed,
 * energy and crash state and restarts a 2.5-second ramp that fades steering in. Obstacle triggers
 * crash the ship through PlayerCrash unless it is invincible, and power-up layer triggers pass
 * collection to PowerupCollectable. Booster vibration and camera shake switch on while steering
 * stays hard.
 */
using UnityEngine;
using System;
using System.Collections;
using VoxelBusters.NativePlugins;


public class PlayerControl : MonoBehaviour {

	[Tooltip("The starting speed of the vehicle - in m/s")]
	public float speed = 2.0f;
	[Tooltip("The steering speed of the vehicle")]
	public float steerSpeed = 8.0f;
	[Tooltip("The amount the vehicle tilts when turning - in degrees")]
	public float tiltAngle = 30.0f;
	[Tooltip("The speed at which the vehicle turns")]
	public float tiltSpeed = 10.0f;
	[Tooltip("The amount the vehicle tilts when breaking - in degrees")]
	public float verticalTiltAngle = 20.0f;
	[Tooltip("The speed at which the vehicle turns vertical")]
	public float verticalTiltSpeed = 20.0f;	

	public AnimationCurve startMultiplierCurve;
	/// <summary>
	/// Set by the InputMultiplier coroutine from startMultiplierCurve during the first 2.5 seconds
	/// after Reset, then held at 1. It scales sideways speed and tilt, so steering is muted just
	/// after a restart.
	/// </summary>
	public float SpeedMultiplier = 1;

	private float inputMultiplier;	
	[NonSerialized] public PadController padC;
	public CameraMover cameraMover;
	public PlayerCrash playerCrash;

	public float yaw;
	public float pitch;//degreesPerSecond
	public float lowEnergyPercentage;
	public float timeRisesMultiplier;
	public bool isInvincible;

	float horizontalMovingRatio;
	float horizontalTilt;
	/// <summary>
	/// The collider bounds are divided by this value to get the collider's size in model units.
	/// </summary>
	private const float modelScale  = 0.02f;
	private float startingSpeed = 0.5f;

	[Header("Mobile Options")]
	[Range(1f, 10f)]
	public float accelerometerSensitivity = 4f;
	[Tooltip("The default prefab to use for the vehicle model")]
	public GameObject defaultShipPrefab;

	
	private GameObject shipModel;
	private PlayerInput playerInput;
	private PlayerEnergy playerEnergy;
	private EnergySlider energySlider;
	
	public float energyFactor = 1;
	private float pressTime;
	private float visualPressTime;
	private float touch;
	private const float rayYPos = 3.5f;
	private int powerupLayer;
	/// <summary>
	/// Delay in seconds, used by UpdateBoosters, before held hard steering turns the boosters on.
	/// </summary>
	private float BOOSTERS_DELAY = 1f;
	/// <summary>
	/// Move compares the magnitude of the raw steering ratio with this value. The ratio peaks at
	/// 35, so only near-full input at near-full energy goes over it.
	/// </summary>
	private float BOOSTER_TILT_THRESHOLD = 34f;

	private Vector3 startPos;
	private float colliderWidth;
	private float colliderLength;
	private float velocityX;
	private float time;
	

	void Awake()
	{
		padC = FindObjectOfType<PadController> ();
		powerupLayer = LayerMask.NameToLayer("PowerUp");
		startPos = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
		
		// Takes the inspector speed as the value that Reset and PrepareToContinue restore.
		startingSpeed = speed;
		
		SetShipModel (defaultShipPrefab);
		
		pressTime = 0.0f;

		playerCrash = GetComponent<PlayerCrash>();

		colliderWidth = GetComponent<Collider>().bounds.size.x / modelScale;
		colliderLength = GetComponent<Collider>().bounds.size.z / modelScale;
		
		playerInput = GetComponent<PlayerInput>();
		
		energySlider = FindObjectOfType<EnergySlider>();
		playerEnergy = GetComponent<PlayerEnergy>();
		Reset();
	}

	public void SetShipModel (GameObject shipPrefab) 
	{
		if(shipModel != null)
		{
			Destroy(shipModel);
		}

		shipModel = Instantiate(shipPrefab, transform.position, transform.rotation) as GameObject;
		shipModel.transform.parent = transform;

		playerCrash.SetShipParticlesColor(shipModel);
		playerCrash.ConnectShipPosition(shipModel);
	}

	public void Reset ()
	{
		pressTime = 0;
		transform.position = startPos;
		cameraMover.Reset ();
		horizontalMovingRatio = 0f;
		speed = startingSpeed;
		playerEnergy.Reset ();
		
		playerCrash.Resurrect ();

		inputMultiplier = 0f;
		time = 0f;
		// Stopped by name, so a ramp already in progress ends before the new one starts.
		StopCoroutine("InputMultiplier");
		StartCoroutine("InputMultiplier");
	}


	// Update is called once per frame
	void Update () {
		// The cast binds to z before the division, so integer division follows. For example, z =
		// 123.9 gives 123, then 12.
		GameManager.LevelManager.TotalDistance = (int)transform.position.z/10;
	}



	private void Move()
	{
		// pressTime lies in [-1,1], so at full energy this ranges from -35 to 35. For example,
		// pressTime 0.98 gives -34.3, which is past the booster threshold of 34, while
		// energyFactor 0.9 at full press gives only -31.5.
		float newMovingRatio = -pressTime * 35 * energyFactor;
        boostersDebug = newMovingRatio;
		//smooth to zero
		if(newMovingRatio == 0)
		{
			// Released input eases back at rate 4. Held input eases in at rate 2 times the
			// sharp-turn upgrade multiplier.
			horizontalMovingRatio = Mathf.Lerp(horizontalMovingRatio, newMovingRatio, 4f * Time.deltaTime);
		}
		else
		{
			horizontalMovingRatio = Mathf.Lerp(horizontalMovingRatio, newMovingRatio, 2f * Time.deltaTime * PowerupManager.GetSharpTurnMultiplier());
		}

		bool applyBooster = Mathf.Abs(newMovingRatio) > BOOSTER_TILT_THRESHOLD;
		// ApplyBoosters acts only when the state changes, so calling it every step does not
		// restart vibration or shake.
		ApplyBoosters(applyBooster);

		// energyFactor appears again here after being applied in newMovingRatio. At half energy
		// factor, sideways speed is therefore about a quarter.
		float velocityX = -horizontalMovingRatio * energyFactor * inputMultiplier;


		// Stored as a per-step displacement, because deltaTime is already included. GetVelocityX
		// returns this value.
		this.velocityX = velocityX * steerSpeed * Time.deltaTime;

		//moveDirection is the new position for this frame
		Vector3 moveDirection = new Vector3 (transform.position.x + this.velocityX,
		                                    transform.position.y,
		                                    transform.position.z + energyFactor * speed * Time.deltaTime);
		
		
		transform.position = moveDirection;
		cameraMover.NormalFunction ();
	}

	

	public float GetVelocityX()
	{
		return 	velocityX;
	}

	public float GetPressTime()
	{
		return 	pressTime;
	}
	
	
	void Rotate()
	{
		// Tilt follows visualPressTime, not pressTime, so the look can differ from the actual
		// steering.
		float targetTiltHorizontal = -visualPressTime * tiltAngle * energyFactor; 

		horizontalTilt = Mathf.Lerp(horizontalTilt,
		                            targetTiltHorizontal,
		                            tiltSpeed * Time.deltaTime * PowerupManager.GetSharpTurnMultiplier());
		// Multiplying the stored tilt each step pulls it toward zero while the ramp is below 1.
		// Once the ramp is done it has no effect.
		horizontalTilt *= inputMultiplier;

		
		Vector3 angles = transform.eulerAngles;
		angles.z = horizontalTilt;
		angles.y = -horizontalTilt * yaw;
		// Pitch uses the absolute tilt, so leaning either way pitches the ship the same direction.
		angles.x = Mathf.Abs(horizontalTilt) * pitch;
		transform.eulerAngles = angles;
	}

	void FixedUpdate () {

		int padCount = padC.PadCount();
		// Mathf.Lerp clamps its t to [0,1]. The low-energy threshold is empty ×
		// lowEnergyPercentage / 100. For example, empty 0.2 and 50% give 0.1: energy 0.05 yields
		// factor 0.5, anything above 0.1 yields 1, and negative energy yields 0.
		energyFactor = Mathf.Lerp(0f, 1f, playerEnergy.GetEnergyAmount() / ((energySlider.empty * lowEnergyPercentage)/100f));

		
		touch = playerInput.GetSteerInput();
	
		
		// The Steering preference is stored as a float and read every physics step, so a settings
		// change applies at once.
		int inputMode = (int)PlayerPrefs.GetFloat("Steering", PlayerInput.TOUCH_INPUT);
		//accelerometer 
		if(inputMode == PlayerInput.ACCELEROMATR_INPUT)
		{
			// Accelerometer input is used directly. The other modes ease toward the input at
			// timeRisesMultiplier.
			pressTime = touch;
		}
		else 
		{
			pressTime = Mathf.Lerp(pressTime, touch, timeRisesMultiplier * Time.deltaTime);
			// Snapping near-zero values to exactly 0 lets Move take its faster return-to-centre
			// branch.
			pressTime = Mathf.Approximately(pressTime, 0f) ? (0f) : (pressTime); 
		}

		visualPressTime = Mathf.Lerp(visualPressTime, touch, timeRisesMultiplier * Time.deltaTime);


		// When a pad was the last device used, a fixed rate of 15 replaces the eased values for a
		// quicker response.
		if(padCount > 0 && padC.wasPadControllerLast)
		{
			pressTime = Mathf.Lerp(pressTime, touch, 15f * Time.deltaTime);
			pressTime = Mathf.Approximately(pressTime, 0f) ? 0f : pressTime; 
			visualPressTime = Mathf.Lerp(visualPressTime, touch, 15f * Time.deltaTime);
		}
		// Rotate runs before Move, but the two are independent: tilt affects only the look, and
		// Move derives position from pressTime.
		Rotate ();
		Move ();
	}

	void OnCollision(RaycastHit hit) //can when stepping 2 high blocks it hited the rejected side and it crashed, so rejected
	{
	}


	public float GetHorizontalTilt()
	{
		return horizontalTilt;
	}
	
	public int GetTouchSign()
	{

		// Returns -1, 0 or 1 from the last steering reading.
		if(touch != 0)
		{
			return (int)Mathf.Sign(touch);	
		}
		return 0;
	}

	public float GetTouchSenstivity()
	{
		return touch;
	}


	void OnTriggerEnter(Collider other) 
	{
        // Outside debug mode, invincibility skips the crash. In debug mode a hit calls debugMode,
        // which crashes unless GodMode is on and always shows CRASH.
        if (other.GetComponent<Collider>().tag == "Obstackle" || other.GetComponent<Collider>().tag == "ObstacleCollider") {

			if(!GameManager.DEBUG_MODE && !isInvincible) this.PlayerCrash ();

			else if (!isInvincible) debugMode ();
				

		} 

		if (other.GetComponent<Collider>().gameObject.layer == powerupLayer)
        {
			PowerupCollectable powerup = other.GetComponent<Collider>().gameObject.GetComponent<PowerupCollectable>();
			//can be collected only by player (shuriken moving this trigger too however)
			if(powerup != null)
			{
				powerup.OnCollected();
			}
		}
	}


	 
	void debugMode() {
		if (!MyDebug.GodMode)
			this.PlayerCrash ();

        GameManager.ShowInfo("CRASH", 1.0f, 0.2f);

    }

    public void PlayerCrash()
    {

		// The camera position is passed so that PlayerCrash can place the explosion between ship
		// and camera. Passing true requests particles and hides the ship.
		playerCrash.Crash (cameraMover.transform.position, true);
    }

	/// <summary>
	/// Used for a continue after a crash. It shifts the ship back by distanceToMove and resets
	/// steering, speed and energy, but leaves the camera and the input ramp untouched. It then
	/// brings back the shadow, re-enables the object and clears the crashed flag.
	/// </summary>
	public void PrepareToContinue(Vector3 distanceToMove)
	{
		transform.position -= distanceToMove;

		//normal reset
		pressTime = 0;
		horizontalMovingRatio = 0f;
		speed = startingSpeed;
		
		playerEnergy.Reset ();
		
		playerCrash.ActivateShadow ();
		this.gameObject.SetActive(true);
		playerCrash.Resurrect ();
	}



	public bool IfIsCrashed()
	{
		return playerCrash.isCrashed;
	}

	public void RestoreEnergy()
	{
		// Passing inGame true lets PlayerEnergy grant the empty-tank achievement when the refill
		// happens near zero.
		playerEnergy.Reset (true);
	}

	/// <summary>
	/// Reset sets time to 0 before starting this. The curve is sampled at phase 0 to 1, the
	/// camera's maximum rotation follows the same value, and both end at exactly 1.
	/// </summary>
	IEnumerator InputMultiplier()
	{
		while(time < 2.5f)
		{
			
			float phase = time/2.5f;
			inputMultiplier = startMultiplierCurve.Evaluate(phase);
			time += Time.deltaTime;
			cameraMover.SetMaxRotationMultiplier(inputMultiplier);
			yield return null;
		}
		inputMultiplier = 1f;
		cameraMover.SetMaxRotationMultiplier(inputMultiplier);
	}


	private bool boostersOn = false;
	private float boostersClock = 0f;
    public float boostersDebug = 0f;
	/// <summary>
	/// Records when hard steering starts. Once it has lasted longer than BOOSTERS_DELAY, the
	/// boosters turn on once with vibration and sound. Releasing while they are on clears both the
	/// clock and the flag. The camera booster effect eases toward 1 or 0.
	/// </summary>
	private void UpdateBoosters(bool applyBooster)
	{
		if(applyBooster && boostersClock == 0f)
		{
			boostersClock = Time.time;
		}	
		else if(!boostersOn && applyBooster && Time.time > (boostersClock + BOOSTERS_DELAY))
		{
			boostersOn = true;
			VibrationManager.PlayBoosters();
			SoundManager.PlaySfx(SoundManager.SoundEffects.BOOSTERS_ON);

		}
		else if(!applyBooster && boostersOn)
		{
			boostersClock = 0f;
			boostersOn = false;
		}

		cameraMover.boosterEffect = Mathf.Lerp(cameraMover.boosterEffect, boostersOn ? 1f : 0f, Time.deltaTime);
	}

	private bool boostOn = false;

	// A crash deactivates the ship mid-boost, and FixedUpdate no longer turns the boosters off.
	void OnDisable()
	{
		ApplyBoosters(false);
	}

	/// <summary>
	/// Starts vibration and continuous shake on a false-to-true change, stops them on
	/// true-to-false, and does nothing otherwise.
	/// </summary>
	private void ApplyBoosters(bool boost)
	{
		if(boostOn && !boost)
		{
			VibrationManager.StopBoosters();
			Singleton<CameraShake>.Instance.StopShake();
		}
		else if(!boostOn && boost)
		{
			VibrationManager.PlayBoosters();
			Singleton<CameraShake>.Instance.StartShakeContinuous(1f);
		}
		boostOn = boost;
	}
}
