/*
 * Shows the active credit multiplier's icon and a radial fill of the multiplier powerup's
 * remaining time. The widget slides to an offset position while the powerup runs and back when it
 * ends or the player crashes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Visual elements (multiplier)
/// </summary>
public class RadialTimer : MonoBehaviour {

	public GameObject 	timer;
	static float 		maxTimer = 0;
	public Vector3		offset;
	public float		speed;
	PowerupManager 		pm;
	public GameObject[]	multiplierIcon;
	GameObject 			activeNow;

	float fill;
	bool visible = true;
	bool resetFraction = true;
	Vector3 positionActual;
	float fraction;
	

	PlayerCrash	pc;


	// Use this for initialization
	void Start () {
		fill=timer.GetComponent<Image>().fillAmount;
		pm = FindObjectOfType<PowerupManager>();
		positionActual =  transform.position;
		if (fraction <0)
		{
			fraction = 0;
		}
	}

	void OnEnable(){
		pc =FindObjectOfType<PlayerCrash>();
		if (fraction <0)
		{
			fraction = 0;
		}
	}

	bool disablePlz;
	// Update is called once per frame
	void Update () {

		if(pm.actualTimerMultiplier>0 && !pc.isCrashed){
			if(PowerupManager.GetCreditMultiplier()>1)
			{
				// Icons are indexed from multiplier 2, so multiplier 3 shows index 1 and hides
				// index 0, the previous level's icon.
				multiplierIcon[(int)PowerupManager.GetCreditMultiplier()-2].SetActive (true);
				activeNow = multiplierIcon[(int)PowerupManager.GetCreditMultiplier()-2];
				if (PowerupManager.GetCreditMultiplier()>2){
					multiplierIcon[(int)PowerupManager.GetCreditMultiplier()-3].SetActive (false);
			    }
			}

			fraction = 0;
			// fraction is reset and then advanced once, so each frame covers dt times speed of the
			// remaining way, an ease-out. The offset scales with screen height against the
			// reference height.
			transform.position = Vector3.Lerp(transform.position, positionActual+offset*(Screen.height/GameManager.ReferenceResoultion.y), fraction += Time.deltaTime * speed );
			disablePlz = true;
		}
		else{
			maxTimer = 0;
			fill = 0;
			fraction = 0;
			transform.position = Vector3.Lerp(transform.position, positionActual, fraction += Time.deltaTime * speed );
			if (PowerupManager.GetCreditMultiplier()>0){
				if(activeNow!=null && disablePlz==true)
				{
					activeNow.SetActive (false);
					disablePlz = false;
				}
			}
		}
		fill = pm.actualTimerMultiplier;
		maxTimer = pm.maxTimerMultiplier;

		if(pc.isCrashed || GameManager.CurrentState == GameManager.GameState.Ready)
		{
			pm.actualTimerMultiplier = 0;
			pm.maxTimerMultiplier = 0;
			maxTimer = 0;
			fill = 0;
			if (fraction <0)
			{
				fraction = 0;
			}
		}
		// Fill is remaining time over maximum time, or 0 when no maximum is set.
		timer.GetComponent<Image>().fillAmount = maxTimer > 0 ? fill/maxTimer : 0;
	}
}
