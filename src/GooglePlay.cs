using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GooglePlay : MonoBehaviour, IRanking
{
	public const string  LEADERBOARD_CUBUS_ID = "YOUR_CUBUS_LEADERBOARD_ID";
	public const string LEADERBOARD_DESERTUM_ID = "YOUR_DESERTUM_LEADERBOARD_ID";
	public const string LEADERBOARD_SPHAERA_ID = "YOUR_SPHAERA_LEADERBOARD_ID";

	public ProductStoreManager productStoreManager;

	bool m_isAuthenticated = false;
	bool m_isFriendScore = false;
	bool m_needReconnect = false;
	bool m_mustUpdateGooglePlayServicesAfterLogin = true;

	Coroutine loadAchievements;

	float lastAchievementTime = -1.0f;
	float lastReportScoreTime = -1.0f;

	public bool p_IsAuthenticated
	{
		#if UNITY_ANDROID
		get{ return m_isAuthenticated; }
		#else
		get{ return false; }
		#endif
	}

	public bool p_WasLoggedIn
	{
		get{ return PlayerPrefs.HasKey("__SocialLogged"); } 
		set{ if(value) PlayerPrefs.SetInt("__SocialLogged", 1); else PlayerPrefs.DeleteKey("__SocialLogged"); } 
	}

	public RankingData? p_cubusRanking
	{
		get; set;
	}
	
	public RankingData? p_desertumRanking
	{
		get; set;
	}
	
	public RankingData? p_sphaeraRanking
	{
		get; set;
	}

	public void Init()
	{
	}

	public void Bridge_OnApplicationPause(bool pauseStatus)
	{
		if(!pauseStatus)
		{
			m_needReconnect = false;
			if(IsInvoking("CheckIfNeedReconnect"))
			{
				CancelInvoke("CheckIfNeedReconnect");
			}
		}
		else
		{
			Invoke("CheckIfNeedReconnect", 2.0f);
			m_needReconnect = true;
		}
	}

	void CheckIfNeedReconnect()
	{
		if(m_needReconnect && p_WasLoggedIn)
		{
			Debug.LogWarning("RECONNECTING !!");
			GooglePlayConnection.connectForce();
		}
	}

	public void Login()
	{
		#if UNITY_ANDROID

		SendMessage("LoginShow", SendMessageOptions.RequireReceiver);
		SA_Singleton<GooglePlayConnection>.instance.connect();

		#endif
	}

	public void Disconnect()
	{
		#if UNITY_ANDROID
		SA_Singleton<GooglePlayConnection>.instance.disconnect();
		#endif
	}

	// Use this for initialization
	public void Start () 
	{
		productStoreManager = RankingCloudAdapter.Instance.productStoreManager;
	}

	public void ReportScore (string leaderboardId, long score) 
	{
		#if UNITY_ANDROID

		if (p_IsAuthenticated && Time.time > (lastAchievementTime + 1.0f))
		{
			SA_Singleton<GooglePlayManager>.instance.SubmitScore(leaderboardId, score);
			lastReportScoreTime = Time.time;
		}
		else
		{
			StartCoroutine(SubmitScoreDelay(leaderboardId, score, 1.0f));
		}
		#endif
	}
	
	IEnumerator SubmitScoreDelay(string leaderboardId, long score, float delayInSeconds)
	{
		yield return new WaitForSeconds(delayInSeconds);
		
		ReportScore(leaderboardId, score);
	}

	public void ShowLeaderboards() 
	{
		#if UNITY_ANDROID
		SendMessage("LeaderboardShown", SendMessageOptions.RequireReceiver);
		SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
		#endif
	}

	public void ShowLeaderboards(string leaderboardName) 
	{
		#if UNITY_ANDROID
		SendMessage("LeaderboardShown", SendMessageOptions.RequireReceiver);
		SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoard(leaderboardName);
		#endif
	}
	
	public void ShowAchievements () 
	{
		#if UNITY_ANDROID
		SendMessage("LeaderboardShown", SendMessageOptions.RequireReceiver);
		SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
		#endif
	}

	public void AchievementIncrement (Achievements achievementName, int numsteps) 
	{
		#if UNITY_ANDROID

		if (p_IsAuthenticated && numsteps > 0)
		{
			GPAchievement gPAchievement = SA_Singleton<GooglePlayManager>.instance.GetAchievement(RankingCloudAdapter.Instance.achievements[achievementName]);
			if (gPAchievement != null)
			{
				if (gPAchievement.state == GPAchievementState.STATE_REVEALED)
				{
					SA_Singleton<GooglePlayManager>.instance.IncrementAchievement(achievementName.ToString(), numsteps);
					lastAchievementTime = Time.time;
				}
			}
		}

		#endif
	}


	public void AchievementUnlock (Achievements achievementName) 
	{
		#if UNITY_ANDROID

		if (p_IsAuthenticated)
		{
			GPAchievement gPAchievement = SA_Singleton<GooglePlayManager>.instance.GetAchievement(RankingCloudAdapter.Instance.achievements[achievementName]);
			if (gPAchievement != null)
			{
				if (gPAchievement.state == GPAchievementState.STATE_REVEALED)
				{
					SA_Singleton<GooglePlayManager>.instance.UnlockAchievement(achievementName.ToString());
					lastAchievementTime = Time.time;
				}
			}
		}

		#endif
	}

	public void AchievementReveal (Achievements achievementName)
	{
		#if UNITY_ANDROID

		if (p_IsAuthenticated)
		{
			GPAchievement gPAchievement = SA_Singleton<GooglePlayManager>.instance.GetAchievement(RankingCloudAdapter.Instance.achievements[achievementName]);
			if (gPAchievement != null)
			{
				if (gPAchievement.state == GPAchievementState.STATE_HIDDEN)
				{
					SA_Singleton<GooglePlayManager>.instance.RevealAchievement(achievementName.ToString());
					lastAchievementTime = Time.time;
				}
			}
		}

		#endif
	}

	public void CheckAchievementNeedReveal()
	{
		#if UNITY_ANDROID

		if (SA_Singleton<GooglePlayManager>.instance == null)
		{
			return;
		}

		if (SA_Singleton<GooglePlayManager>.instance.GetAchievement(RankingCloudAdapter.Instance.achievements[Achievements.achievement_1k_racer]) == null)
		{
			return;
		}

		if (this.isUnlocked(Achievements.achievement_1k_racer))
		{
			this.AchievementReveal(Achievements.achievement_2k_racer);
		}
		if (this.isUnlocked(Achievements.achievement_2k_racer))
		{
			this.AchievementReveal(Achievements.achievement_4k_racer);
		}
		if (this.isUnlocked(Achievements.achievement_4k_racer))
		{
			this.AchievementReveal(Achievements.achievement_10k_racer);
		}
		if (this.isUnlocked(Achievements.achievement_10k_racer))
		{
			this.AchievementReveal(Achievements.achievement_20k_racer);
		}

		if (this.isUnlocked(Achievements.achievement_long_distance_racer_1))
		{
			this.AchievementReveal(Achievements.achievement_long_distance_racer_2);
		}
		if (this.isUnlocked(Achievements.achievement_long_distance_racer_2))
		{
			this.AchievementReveal(Achievements.achievement_long_distance_racer_3);
		}
		if (this.isUnlocked(Achievements.achievement_long_distance_racer_3))
		{
			this.AchievementReveal(Achievements.achievement_long_distance_racer_4);
		}
		if (this.isUnlocked(Achievements.achievement_long_distance_racer_4))
		{
			this.AchievementReveal(Achievements.achievement_long_distance_racer_5);
		}

		if (this.isUnlocked(Achievements.achievement_coins_collector_1))
		{
			this.AchievementReveal(Achievements.achievement_coins_collector_2);
		}
		if (this.isUnlocked(Achievements.achievement_coins_collector_2))
		{
			this.AchievementReveal(Achievements.achievement_coins_collector_3);
		}
		if (this.isUnlocked(Achievements.achievement_coins_collector_3))
		{
			this.AchievementReveal(Achievements.achievement_coins_collector_4);
		}

		if (this.isUnlocked(Achievements.achievement_rich_man_1))
		{
			this.AchievementReveal(Achievements.achievement_rich_man_2);
		}
		if (this.isUnlocked(Achievements.achievement_rich_man_2))
		{
			this.AchievementReveal(Achievements.achievement_rich_man_3);
		}
		if (this.isUnlocked(Achievements.achievement_rich_man_3))
		{
			this.AchievementReveal(Achievements.achievement_rich_man_4);
		}
		if (this.isUnlocked(Achievements.achievement_rich_man_4))
		{
			this.AchievementReveal(Achievements.achievement_rich_man_5);
		}

		SendMessage("SynchronizeAchievement", true, SendMessageOptions.RequireReceiver);

		#endif
	}

	private bool isUnlocked(Achievements achievement)
	{
		return SA_Singleton<GooglePlayManager>.instance.GetAchievement(RankingCloudAdapter.Instance.achievements[achievement]).state == GPAchievementState.STATE_UNLOCKED;
	}
	
	void OnEnable()
	{
		#if UNITY_ANDROID

		// Update from Google servers.
		GooglePlayConnection.ActionPlayerConnected += PlayAuthenticationSuccess;
		GooglePlayConnection.ActionPlayerDisconnected += AuthenticationFailedEvent;
		GooglePlayConnection.ActionConnectionStateChanged += OnConnectionStateChanged;
		GooglePlayManager.ActionPlayerScoreUpdated += OnPlayerScoreUpdated;
		GooglePlayManager.ActionScoreSubmited += OnScoreSubmitted;
		GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderboardsLoaded;
		GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
		GooglePlayManager.ActionAchievementsLoaded += OnAchievementLoaded;

		#endif
	}

	void OnDisable()
	{
		#if UNITY_ANDROID

		// Update from Google servers.
		GooglePlayConnection.ActionPlayerConnected -= PlayAuthenticationSuccess;
		GooglePlayConnection.ActionPlayerDisconnected -= AuthenticationFailedEvent;
		GooglePlayConnection.ActionConnectionStateChanged -= OnConnectionStateChanged;
		GooglePlayManager.ActionPlayerScoreUpdated -= OnPlayerScoreUpdated;
		GooglePlayManager.ActionScoreSubmited -= OnScoreSubmitted;
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderboardsLoaded;
		GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
		GooglePlayManager.ActionAchievementsLoaded -= OnAchievementLoaded;
		#endif
	}

	private void OnConnectionStateChanged(GPConnectionState gpGameState)
	{
	}

	private void OnLeaderboardsLoaded(GooglePlayResult gpResult)
	{
		Invoke("UpdateAchievementsServices", 1.0f);
	}
	
	void PlayAuthenticationSuccess()
	{
		m_isAuthenticated = true;
		m_needReconnect = false;
		
		Debug.Log("AUTHENTICATION SUCCESS");
		
		if (!p_WasLoggedIn)
		{
			p_WasLoggedIn = true;

			SendMessage("SynchronizeScore", true, SendMessageOptions.RequireReceiver);
			SendMessage("SynchronizeAchievement", true, SendMessageOptions.RequireReceiver);
		}
		
		SendMessage("LoginStateChanged", true, SendMessageOptions.RequireReceiver);

		if (m_mustUpdateGooglePlayServicesAfterLogin)
		{
			UpdateLeaderboardsScore();
		}

		m_mustUpdateGooglePlayServicesAfterLogin = false;
		productStoreManager.ConnectToStore();
	}
		
	private void UpdateAchievementsServices()
	{
		SA_Singleton<GooglePlayManager>.instance.LoadAchievements();
	}

	private void UpdateLeaderboardsScore()
	{
		SA_Singleton<GooglePlayManager>.instance.LoadLeaderBoards();
	}
	
	void AuthenticationFailedEvent()
	{
		m_mustUpdateGooglePlayServicesAfterLogin = true;
		m_isAuthenticated = false;
		p_WasLoggedIn = false;
		
		Debug.Log("AUTHENTICATION FAILED");
		SendMessage("LoginStateChanged", false, SendMessageOptions.RequireReceiver);
		productStoreManager.ConnectToStore();
	}

	private void OnPlayerScoreUpdated(GP_GamesResult gpResult)
	{
		GPScore gPScore = null;

		if (SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_CUBUS_ID) != null)
		{
			gPScore = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_CUBUS_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
			if (gPScore != null)
			{
				bool isFriendScore = (gPScore.rank == -1);

				if (gPScore.rank == -1)
				{
					gPScore = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_CUBUS_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS);
				}

				if (gPScore != null)
				{
					p_cubusRanking = new RankingData(gPScore.score, gPScore.rank, isFriendScore);

					if (!IsInvoking("ScoreUpdatedNotify"))
					{
						Invoke("ScoreUpdatedNotify", 1.5f);
					}
				}
			}
		}

		if (SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_DESERTUM_ID) != null)
		{
			gPScore = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_DESERTUM_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
			if (gPScore != null)
			{
				bool isFriendScore = (gPScore.rank == -1);

				if (gPScore.rank == -1)
				{
					gPScore = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_DESERTUM_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS);
				}

				if (gPScore != null)
				{
					p_desertumRanking = new RankingData(gPScore.score, gPScore.rank, isFriendScore);

					if (!IsInvoking("ScoreUpdatedNotify"))
					{
						Invoke("ScoreUpdatedNotify", 1.5f);
					}
				}
			}
		}

		if (SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_SPHAERA_ID) != null)
		{
			gPScore = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_SPHAERA_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
			if (gPScore != null)
			{
				bool isFriendScore = (gPScore.rank == -1);

				if (gPScore.rank == -1)
				{
					gPScore = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_SPHAERA_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS);
				}
				
				if (gPScore != null)
				{
					p_sphaeraRanking = new RankingData(gPScore.score, gPScore.rank, isFriendScore);
					
					if (!IsInvoking("ScoreUpdatedNotify"))
					{
						Invoke("ScoreUpdatedNotify", 1.5f);
					}
				}
			}
		}
	}
	
	void OnScoreSubmitted(GP_GamesResult gpResult)
	{
		if (Time.time > (lastReportScoreTime + 1.0f))
		{
			SA_Singleton<GooglePlayManager>.instance.UpdatePlayerScore(gpResult.leaderboardId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
			if (m_isFriendScore)
			{
				SA_Singleton<GooglePlayManager>.instance.UpdatePlayerScore(gpResult.leaderboardId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS);
			}
		}
		else
		{
			StartCoroutine(UpdatePlayerScoreDelay(gpResult.leaderboardId, GPCollectionType.GLOBAL, 1.0f));
		}
	}

	IEnumerator UpdatePlayerScoreDelay(string leadeerBoardID, GPCollectionType type, float delayInSeconds)
	{
		yield return new WaitForSeconds(delayInSeconds);

		SA_Singleton<GooglePlayManager>.instance.UpdatePlayerScore(leadeerBoardID, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
		if (m_isFriendScore)
		{
			SA_Singleton<GooglePlayManager>.instance.UpdatePlayerScore(leadeerBoardID, GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS);
		}
	}

	void ScoreUpdatedNotify()
	{
		ResolveLeaderboardType();
		SendMessage("PlayerScoreUpdated", SendMessageOptions.RequireReceiver);
	}

	void OnAchievementUpdated(GP_GamesResult gpResult)
	{
		lastAchievementTime = Time.time;

		RankingCloudAdapter.Instance.OnAchievementsUpdated();
	}

	void OnAchievementLoaded(GooglePlayResult googlePlayResult)
	{
		lastAchievementTime = Time.time;

		RankingCloudAdapter.Instance.p_rankingInstance.CheckAchievementNeedReveal();
	}

	private void ResolveLeaderboardType()
	{
		if (p_cubusRanking == null)
		{
			return;
		}

		if (p_desertumRanking == null)
		{
			return;
		}

		if (p_sphaeraRanking == null)
		{
			return;
		}

		if ((p_cubusRanking.Value.m_rank == -1) && (p_desertumRanking.Value.m_rank == -1) && (p_sphaeraRanking.Value.m_rank == -1))
		{
			if (m_isFriendScore == false)
			{
				m_isFriendScore = true;
				UpdateLeaderboardsScore();
				return;
			}
		}

		if ((p_cubusRanking.Value.m_rank == -1) && (p_desertumRanking.Value.m_rank == -1) && (p_sphaeraRanking.Value.m_rank == -1))
		{
			if (m_isFriendScore == true)
			{
				m_isFriendScore = false;
			}

			return;
		}

		if ((p_cubusRanking.Value.m_rank != -1) && (!p_cubusRanking.Value.m_isFriendScore) &&
		    (p_desertumRanking.Value.m_rank != -1) && (!p_desertumRanking.Value.m_isFriendScore) &&
		    (p_sphaeraRanking.Value.m_rank != -1) && (!p_sphaeraRanking.Value.m_isFriendScore))
		{
			if (m_isFriendScore == true)
			{
				SendMessage("SynchronizeScore", false, SendMessageOptions.RequireReceiver);
				m_isFriendScore = false;
			}
		}
	}
}
