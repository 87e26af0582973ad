/*
 * Shows a social-page reward button once the player has travelled more than 1000 distance, passed
 * a saved session threshold and is online. The online flag comes from a background thread that
 * tries to open a web page. Showing the button moves the threshold forward, and clicking it opens
 * the page, hands the reward to FreeGiftButton, hides the button and pushes the threshold out of
 * reach.
 */
using UnityEngine;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine.UI;

public class FacebookButton : IsReadyAble {

	[SerializeField] private int minSessionBetweenShow;
	[SerializeField] private int rewardCoins;
	private MyParticles myParticles;
	private RewardInfo rewardInfo;

	private const string LAST_FB_BUTTON 	= "LastFBButton";
	/// <summary>
	/// Added to the threshold after a click so the session count can no longer pass it.
	/// </summary>
	private const int	 HUGE_NUMBER 		= 99999999;

	private Button button;
	private bool isReady;
	private bool workerRunning;
	private bool isConnectedToInternet;

	private RestartMenu restartMenu;

	/// <summary>
	/// Session count the player must exceed before the button may show, kept in PlayerPrefs; it
	/// starts at 20 when nothing has been saved.
	/// </summary>
	private int nextMinTotalSessionTimesToShow{
		get{
			return PlayerPrefs.GetInt(LAST_FB_BUTTON,20);
		}
		set{
			PlayerPrefs.SetInt(LAST_FB_BUTTON,value);
		}
	}

	void Awake(){
		button = GetComponentInChildren<Button>();

		myParticles = FindObjectOfType<MyParticles>();
		rewardInfo = FindObjectOfType<RewardInfo>();
		restartMenu = FindObjectOfType<RestartMenu>();
	}
	
	/// <summary>
	/// isReady holds the result of the last IsReady or CouldBeShow call. With 25 sessions and
	/// minSessionBetweenShow 5, showing it sets the threshold to 30, so it can show again only
	/// after session 31.
	/// </summary>
	void OnEnable(){
		if(isReady){
			nextMinTotalSessionTimesToShow = GameManager.TotalSessionTimes + minSessionBetweenShow;
		}
	}

	public void ButtonClick(){
		Application.OpenURL("http://www.facebook.com/telrenex");
		reward();
		gameObject.SetActive(false);
		nextMinTotalSessionTimesToShow += HUGE_NUMBER;
	}

	private void reward(){
		// The coin amount goes through the free-gift prize path, so both buttons give rewards the
		// same way.
		FreeGiftButton.Instance.GivePrize (rewardCoins);
	}
	
	/// <summary>
	/// Runs on a worker thread and only sets flags. Any successful open counts as online, and a
	/// WebException counts as offline.
	/// </summary>
	private void networkReachabilityWorker() 
	{   
		WebClient myClient = null;
		Stream stream = null;
		try 
		{   
			myClient = new WebClient();
			stream = myClient.OpenRead("http://www.google.com");  
			isConnectedToInternet = true;
		}   
		catch (WebException e) 
		{   
			Debug.LogError(e.Message); 
			isConnectedToInternet = false;
		}   
		finally{
			if (myClient != null) {
				myClient.Dispose();
			}
			if (stream != null) {
				stream.Dispose();
			}

			// Cleared in finally so a new check can start even when the request fails.
			workerRunning = false;
		}
	}
	
	/// <summary>
	/// At most one worker runs at a time. The flag it sets is read by later calls, so a caller sees
	/// the last finished check, and false until the first one completes.
	/// </summary>
	public void determineNetworkReachability() 
	{   
		if(workerRunning)
			return;
		workerRunning = true;
		
		Thread worker = new Thread(new ThreadStart(networkReachabilityWorker)); 
		worker.Start();   
	}

	public override bool IsReady ()
	{
		determineNetworkReachability();
		// All three conditions must hold. The internet flag may lag one check behind, because the
		// worker started just above has not finished yet.
		isReady = GameManager.CurrentDistance>1000f && GameManager.TotalSessionTimes > nextMinTotalSessionTimesToShow && isConnectedToInternet;
		return isReady;
	}

	public override bool CouldBeShow(){
		determineNetworkReachability ();
		isReady = GameManager.CurrentDistance>1000f && GameManager.TotalSessionTimes > nextMinTotalSessionTimesToShow && isConnectedToInternet;
		return isReady;
	}

}
