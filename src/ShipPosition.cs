/*
 * Keeps a detached shadow object under the ship and lowers the ship as energy runs out. Start
 * finds the scene object named ShadowShip, unparents it, positions it and lays it flat. Each
 * physics step moves the shadow to the ship's x and z plus OffsetFrom, rescales it by the ship's
 * roll, and stops or plays the ship's particles depending on PlayerControl.energyFactor. Below the
 * EnergySlider's empty level, the ship sinks toward y 5, engine pitch drops and the shadow slides
 * toward OffsetTo. Above that level, the ship rises back toward y 6.
 */
using UnityEngine;
using System.Linq;

public class ShipPosition : MonoBehaviour {
    public Vector3 OffsetFrom;
    public Vector3 OffsetTo;
    private PlayerEnergy playerEnergy;
    private EnergySlider energySlider;
    private GameObject shadowShip;
    private ParticleSystem[] particles;
    private PlayerControl playerControler;
	// Use this for initialization
	void Start () {
        // FindObjectsOfType returns only active objects, so the shadow must be active when Start
        // runs.
        shadowShip = FindObjectsOfType<GameObject>().FirstOrDefault(t => t.name == "ShadowShip");
        particles = gameObject.GetComponentsInChildren<ParticleSystem>();
        // Unparenting keeps the shadow from inheriting the ship's tilt and movement. FixedUpdate
        // places it by hand instead.
        shadowShip.transform.SetParent(null);
        ShadowPosition();
        SetRotation(); 
	}

    void Awake()
    {
        playerEnergy = FindObjectOfType<PlayerEnergy>();
        energySlider = FindObjectOfType<EnergySlider>();
        playerControler = FindObjectOfType<PlayerControl>();
    } 
	
	// Update is called once per frame
	void Update () {
        
	}

	void FixedUpdate()
	{
		ShadowPosition();
		ShadowScale();
		OffParticles ();
	}

	void OffParticles()
	{
		// Engine particles stop as soon as low energy begins to damp steering, and play again at
		// full factor.
		if(playerControler.energyFactor < 1f)
		{
			foreach(ParticleSystem particle in particles)
			{
				particle.Stop();
			}
		}
		else
		{
			foreach(ParticleSystem particle in particles)
			{
				particle.Play();
			}
		}
	}

	void ShadowPosition()
    {
		if(shadowShip != null)
		{
			shadowShip.transform.position = new Vector3(gameObject.transform.position.x + OffsetFrom.x, shadowShip.transform.position.y,
			                                        gameObject.transform.position.z + OffsetFrom.z);
			
			ShipGoDowm();
		}

    }

    void ShadowScale()
    {
        // rotation.z here is a quaternion component in [-1,1], not degrees, and both branches
        // compute the same width. For example, 0.2 gives 40 and -0.2 gives 30.
        if (gameObject.transform.rotation.z > 0)
        {
            shadowShip.transform.localScale = new Vector3((35 + gameObject.transform.rotation.z * 25), shadowShip.transform.localScale.y, shadowShip.transform.localScale.z);
        }
        else
        {
            shadowShip.transform.localScale = new Vector3((35 + gameObject.transform.rotation.z * 25), shadowShip.transform.localScale.y, shadowShip.transform.localScale.z);
        }
    }

    void SetRotation()
    {
        Vector3 shadowEuler = shadowShip.transform.eulerAngles;
        // An x angle of 90 lays the shadow flat on the ground plane.
        shadowEuler.x = 90;
        shadowEuler.y = 0;
        shadowEuler.z = 0;
        shadowShip.transform.eulerAngles = shadowEuler;
    }

    public void DestroyShadow()
    {
        // Reparenting to the ship and deactivating hide the shadow during a crash. ActivateShadow
        // reverses both.
        shadowShip.transform.SetParent(gameObject.transform);
        shadowShip.SetActive(false);
    }

    private void ShipGoDowm()
    {
        float energyAmount = playerEnergy.GetEnergyAmount();
        if (energyAmount < energySlider.empty)
        {
            // Eases toward a height of 5 at a slow rate of 0.25 per second. Energy exactly equal
            // to empty moves neither way.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, new Vector3(gameObject.transform.position.x, 5, gameObject.transform.position.z), 0.25f * Time.deltaTime);
            // The ratio falls from 1 at the empty threshold to 0 at zero energy.
            SoundManager.LowerPitchOnFalling(energyAmount / energySlider.empty);

                shadowShip.transform.position = new Vector3(
                gameObject.transform.position.x + Mathf.Lerp(OffsetTo.x, OffsetFrom.x, (energyAmount / energySlider.empty)),
                shadowShip.transform.position.y,
                gameObject.transform.position.z + Mathf.Lerp(OffsetTo.z, OffsetFrom.z, (energyAmount / energySlider.empty)));
        }
        else if (energyAmount > energySlider.empty)
        {
            // Recovery toward a height of 6 is faster, at rate 0.6, and the falling-pitch effect
            // is switched off.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, new Vector3(gameObject.transform.position.x, 6, gameObject.transform.position.z), 0.6f * Time.deltaTime);
            SoundManager.loweringPitchOn = false;
        }
    }

	void OnDestroy()
	{
		if(shadowShip != null)
		{
			Destroy(shadowShip);
		}
	}

	void OnDisable()
	{
		// The shadow is detached, so it must be hidden by hand whenever the ship is disabled, as
		// on a crash.
		if(shadowShip != null)
		{
			shadowShip.SetActive(false);
		}

	}

	public void ActivateShadow()
	{
		shadowShip.gameObject.SetActive(true);
		shadowShip.transform.SetParent(null);
	}
}
