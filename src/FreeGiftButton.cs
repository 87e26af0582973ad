/*
 * Runs a timed free gift: a timer view stays visible until the TimeFromReboot component reports
 * its count is done, then a clickable reward view replaces it. Clicking runs the prize machine and
 * disables the object. On disable, a new wait is chosen, and TimeFromReboot is told whether the
 * gift was taken. A static Instance lets other buttons send rewards through GivePrize.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleTween;

public class FreeGiftButton : IsReadyAble {

	private static FreeGiftButton instance;

	[SerializeField] private int coinReward;
	[SerializeField] private GameObject timerTemplate;
	[SerializeField] private GameObject rewardTemplate;

	private TimeFromReboot timeFromReboot;
	private Button button;
	private MyParticles myParticles;
	private RewardInfo rewardInfo;

	private bool rewarded;
	private bool takenGift;

	private RestartMenu restartMenu;

	public static FreeGiftButton Instance{
		get{return instance;}
	}

	void Awake(){
		// The last instance to wake becomes Instance.
		instance = this;

		timeFromReboot = GetComponent<TimeFromReboot>();
		button = GetComponentInChildren<Button>();

		myParticles = FindObjectOfType<MyParticles>();
		rewardInfo = FindObjectOfType<RewardInfo>();
		restartMenu = FindObjectOfType<RestartMenu>();
	}

	/// <summary>
	/// Every enable starts in the timer view with the button off, whatever happened before.
	/// </summary>
	void OnEnable(){
		rewardTemplate.SetActive(false);
		timerTemplate.SetActive (true);
		takenGift = false;
		button.enabled = false;
		rewarded = false;
	}

	void Update(){
		// rewarded makes this switch happen once per enable, not once per frame.
		if(timeFromReboot.IsCountingDone && !rewarded){
			rewardTemplate.SetActive(true);
			timerTemplate.SetActive (false);
			button.enabled = true;
			rewarded = true;
		}
	}

	/// <summary>
	/// A new wait is chosen only if the reward view was reached, passing true after a click and
	/// false when it was left untaken.
	/// </summary>
	void OnDisable(){
		if(rewarded){
			if(takenGift){
				timeFromReboot.ChooseNewTime(true);
			}else{
				timeFromReboot.ChooseNewTime(false);
			}
		}
	}
	
	public void OnButtonClick(){
		reward ();
	}

	private void reward(){
		GivePrize(coinReward);

		button.enabled = false;
		takenGift = true;
		// Disabling here triggers OnDisable, which then picks the next time with takenGift set.
		gameObject.SetActive(false);
	}

	public void GivePrize(int coinReward){
		RunPrizeMachine ();
	}

	private void RunPrizeMachine(){
		FindObjectOfType<GameManager> ().OnShowPrizeMachinePressed ();

		// The amount is read right after the prize machine is triggered, and the restart menu
		// counter is updated only when it is positive.
		int totalReward = PrizeMachine.Instance.GetLastWonAmmount();
		if(totalReward > 0)
			restartMenu.TotalCointCounting(totalReward);
	}

	private void RunOldGift(int coinReward){
		rewardInfo.StartRewardInfo("Coins");
		myParticles.StartParticles(MyParticles.particleEnum.coin,coinReward);
		GameManager.TotalCredits += coinReward;
		restartMenu.TotalCointCounting(coinReward);
		VibrationManager.PlayAwardReceived ();
	}

	private void KickItem(Transform item, float amount,float time){
		SimpleTweener.AddTween<Vector3> (() => item.localScale, x => item.localScale = x, amount * item.localScale, time).Ease (Easing.EaseKick);
	}

	public override bool IsReady ()
	{
		return timeFromReboot.IsReady();
	}

	public override bool CouldBeShow ()
	{
		// Always true, so whether it appears depends only on IsReady.
		return true;
	}
}
