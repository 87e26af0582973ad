/*
 * Connects the game to Game Center through Unity's Social API: it signs the player in, reports
 * scores and achievement progress, and reads back the player's own rank on three leaderboards.
 * Login's callback feeds GameCenterAuthentication, which marks the login as persisted, refreshes
 * the leaderboards and starts an achievement load. The leaderboard refresh is a chain of callbacks
 * that loads the cubus, then the desertum, then the sphaera board, and ends in a delayed
 * notification. Achievement calls look up descriptions cached by a debounced coroutine and reload
 * that cache after each report. Other components on the same GameObject are told about state
 * changes through SendMessage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;
using System;

public class IOSGameCenter : MonoBehaviour, IRanking
{
	/// <summary>
	/// Achievement descriptions from the last successful load; null before any load and after a
	/// load that returned none, which makes GetAchievement return null.
	/// </summary>
	private IAchievementDescription[] m_achievementsArr;
	/// <summary>
	/// Player achievement states from the last load that returned any; an empty result leaves the
	/// previous array in place.
	/// </summary>
	private IAchievement[] m_achievementsArrEarned;
	/// <summary>
	/// Time.time of the last leaderboard refresh; starting at -100 lets the first
	/// UpdateLeaderboardsScore pass its 2-second throttle at once.
	/// </summary>
	private float m_timeLatchLeaderboardUpdate = -100;
	private bool m_isFriendScore = false;
	/// <summary>
	/// True until a successful login has triggered a leaderboard refresh, and set back to true by a
	/// failed login, so only the first success after start or after a failure refreshes.
	/// </summary>
	private bool m_mustUpdateLeaderboardsAfterLogin = true;
	private bool m_needReconnect = false;
	/// <summary>
	/// Handle of the pending AchievementsLoader run, kept so LoadAchievements can cancel it before
	/// starting another.
	/// </summary>
	private Coroutine loadAchievements;

	public bool p_IsAuthenticated { get { return Social.localUser.authenticated; } }

    /// <summary>
    /// Stored as the presence of a PlayerPrefs key, so the value survives restarts; setting false
    /// deletes the key rather than storing 0.
    /// </summary>
    public bool p_WasLoggedIn
    {
        get => PlayerPrefs.HasKey ("__SocialLogged");
        set
        {
            if(value)
                PlayerPrefs.SetInt("__SocialLogged", 1);
            else
                PlayerPrefs.DeleteKey("__SocialLogged");
        }
    }

	public RankingData? p_cubusRanking { get; set; }
	public RankingData? p_desertumRanking { get; set; }
	public RankingData? p_sphaeraRanking { get; set; }

	public void Init()
	{
	}

    
	/// <summary>
	/// Pausing clears m_needReconnect and resuming sets it; nothing else happens here.
	/// </summary>
	public void Bridge_OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			m_needReconnect = false;

			if(this.IsInvoking("CheckIfNeedReconnect"))
			{
			}

		} else 
		{
			m_needReconnect = true;
		}
	}

	/// <summary>
	/// Sends LoginShow to this GameObject's components first, then routes the authentication result
	/// to GameCenterAuthentication.
	/// </summary>
	public void Login()
	{

		SendMessage("LoginShow");
		Social.localUser.Authenticate((bool success) => {
			GameCenterAuthentication(success);
		});

	}

	public void Disconnect()
	{
	}

	public void ShowAchievements()
	{
		SendMessage("LeaderboardShown");
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// Reports only while authenticated; a successful report schedules a leaderboard refresh
	/// through OnScoreSubmitted.
	/// </summary>
	public void ReportScore(string leaderboardId, long score)
	{
		if(p_IsAuthenticated) 
		{
            Social.ReportScore(score, leaderboardId, (bool success) =>
                                   {OnScoreSubmitted(success);});
		}
	}

	public void ShowLeaderboards()
	{
		SendMessage("LeaderboardShown");

		Social.ShowLeaderboardUI();
	}

	public void ShowLeaderboards(string leaderboardName)
	{
		SendMessage("LeaderboardShown");
        GameCenterPlatform.ShowLeaderboardUI(leaderboardName, TimeScope.AllTime);
	}

	/// <summary>
	/// Adds numsteps to a running count kept in PlayerPrefs under "_AchProgress__" plus the enum
	/// name, and reports it as a percentage of 10000 steps. Zero or negative steps and hidden
	/// achievements are ignored and store nothing. An unknown achievement only triggers a reload,
	/// so a later call can find it.
	/// </summary>
	public void AchievementIncrement(Achievements achievementNum, int numsteps)
	{
		if(p_IsAuthenticated && numsteps > 0) 
		{
			string achvName = Singleton<RankingCloudAdapter>.Instance.achievements[achievementNum];

			var achv = GetAchievement(achvName);
			if(achv != null)
			{
				if(achv.hidden == false)
				{
					PlayerPrefs.SetInt("_AchProgress__" + achievementNum, PlayerPrefs.GetInt("_AchProgress__" + achievementNum, 0) + numsteps);
					// InverseLerp clamps to 0..1: a stored count of 2500 gives 0.25, reported as
					// 25; counts of 10000 or more report 100.
					float progress = Mathf.InverseLerp(0f, 10000f, PlayerPrefs.GetInt("_AchProgress__" + achievementNum, 0));
					Social.ReportProgress(achvName, progress * 100, success => {
						Debug.Log("Achievement incremented status: " + success);
					});

					LoadAchievements();

				}
			} else
			{
				LoadAchievements();
			}
		}
	}

    /// <summary>
    /// Reports 100 percent for a visible achievement; a hidden one is left unchanged until
    /// AchievementReveal has been called for it.
    /// </summary>
    public void AchievementUnlock(Achievements achievementNum)
    {
        if (p_IsAuthenticated)
        {
            string achvName = Singleton<RankingCloudAdapter>.Instance.achievements[achievementNum];

            var achv = GetAchievement(achvName);
            if (achv != null)
            {
                if (achv.hidden == false)
                {
                    Social.ReportProgress(achvName, 100, success => {
                        Debug.Log("Achievement unlocked status: " + success);
                    });

                    LoadAchievements();

                }
            }
            else
            {
                LoadAchievements();
            }
        }
    }

    /// <summary>
    /// Reports 0 progress only for an achievement still marked hidden in the cached descriptions,
    /// which reveals it without completing it.
    /// </summary>
    public void AchievementReveal(Achievements achievementNum)
    {
        if (p_IsAuthenticated)
        {
            string achvName = Singleton<RankingCloudAdapter>.Instance.achievements[achievementNum];

            var achv = GetAchievement(achvName);
            if (achv != null)
            {
                if (achv.hidden)
                {
                    Social.ReportProgress(achvName, 0, success => {
                        Debug.Log("Achievement unlocked status: " + success);
                    });

                    LoadAchievements();

                }
            }
            else
            {
                LoadAchievements();
            }
        }
    }
        
	/// <summary>
	/// Linear search of the cached descriptions by id; a null cache counts as empty. A miss is
	/// logged and returns null, which the callers treat as a reason to reload.
	/// </summary>
	private IAchievementDescription GetAchievement(string achievementName)
	{
		foreach(var achievementDesc in m_achievementsArr ?? new IAchievementDescription[0])
		{
			if(achievementDesc.id.Equals(achievementName)) 
                return achievementDesc;
		}
        Debug.LogWarning("RETURN NULL FOR ACHIEVEMENT :" + achievementName);
		return null;
	}

	/// <summary>
	/// Returns false when the id is not in the player's achievement list or no list has loaded yet.
	/// </summary>
	private bool IsAchievementEarned(string achievementName)
	{
		foreach(var achievement in m_achievementsArrEarned ?? new IAchievement[0])
		{
			if(achievement.id.Equals(achievementName)) 
                return achievement.completed;
		}
		return false;
	}

	/// <summary>
	/// Defaults to true when the id is missing, so an achievement with no known state counts as
	/// still hidden.
	/// </summary>
	private bool IsAchievementHidden(string achievementName)
	{
		foreach(var achievement in m_achievementsArrEarned ?? new IAchievement[0])
		{
			if(achievement.id.Equals(achievementName)) 
                return achievement.hidden;
		}
		return true;
	}
    
	/// <summary>
	/// Cancelling the pending run before starting a new one collapses calls into a single load:
	/// three reports within one second produce one load, one second after the last call.
	/// </summary>
	private void LoadAchievements()
	{
		if(loadAchievements != null) StopCoroutine(loadAchievements);
		loadAchievements = StartCoroutine(AchievementsLoader());
	}
	
	/// <summary>
	/// The one-second wait gives earlier reports time to reach the server before the state is read
	/// back.
	/// </summary>
	IEnumerator AchievementsLoader()
	{
		yield return new WaitForSeconds(1f);

        Debug.Log("LOADING ACHIEVEMENTS ______________________________");

        Social.LoadAchievementDescriptions(descriptions => {
            // Only a non-empty result replaces the cache and tells RankingCloudAdapter that
            // achievements changed.
            if(descriptions.Length > 0)
            {
                Debug.Log("Description loaded + " + descriptions.Length);
                m_achievementsArr = descriptions;
                Singleton<RankingCloudAdapter>.Instance.OnAchievementsUpdated();
            
            } else
            {
                Debug.Log("Failed to load achievement descriptions");
                m_achievementsArr = null;
            }
        });
        Social.LoadAchievements(achievements => {
			if(achievements.Length > 0)
            {
                m_achievementsArrEarned = achievements;
                Debug.Log("Load achievements achieved " + achievements.Length);
			} else
			{
				Debug.Log("No achievements returned");
			}
		});

		// The two Social loads run asynchronously, so the handle is cleared once they are started,
		// not when their callbacks run.
		loadAchievements = null;

	}

	void OnEnable()
	{
	}
	
	
	void OnDisable()
	{
	}
	
	
	/// <summary>
	/// On disconnect, if the persisted login flag was set, it is cleared and listeners get
	/// PlayerScoreUpdated; other states are only logged.
	/// </summary>
	private void OnConnectionStateChanged(GPConnectionState gpGameState) 
	{
		Debug.Log("connection changed " + gpGameState);

		if(gpGameState == GPConnectionState.STATE_DISCONNECTED)
		{
			if(p_WasLoggedIn)
			{
				p_WasLoggedIn = false;

				SendMessage("PlayerScoreUpdated");
			}
		}
	}
	
	private void OnLeaderboardsLoaded(GooglePlayResult gpResult) 
	{
	}
	

	/// <summary>
	/// Handles the Game Center sign-in result for both outcomes.
	/// </summary>
	private void GameCenterAuthentication(bool status)
	{
        if(status)
        {
			m_needReconnect = false;
            Debug.Log("AUTHENTICATION SUCCESS");
            
            // The first success since the flag was cleared asks listeners to sync scores and
            // resets the throttle so the refresh below runs at once.
            if(!p_WasLoggedIn)
            {
                p_WasLoggedIn = true;
                
                SendMessage("SynchronizeScore", true);

                m_timeLatchLeaderboardUpdate = -100;
            }

			SendMessage("LoginStateChanged", true);

            if(m_mustUpdateLeaderboardsAfterLogin) 
                UpdateLeaderboardsScore();

            // Cleared after the check, so later successful logins skip the refresh until a failure
            // sets the flag again.
            m_mustUpdateLeaderboardsAfterLogin = false;
            
            LoadAchievements();
        }
        else
        {
            // A failure re-arms the post-login refresh and clears the persisted login before
            // telling listeners.
            m_mustUpdateLeaderboardsAfterLogin = true;
            p_WasLoggedIn = false;
            SendMessage("PlayerScoreUpdated");

            Debug.Log("AUTHENTICATION FAILED");
            
			SendMessage("LoginStateChanged", false);
        }
	}

	/// <summary>
	/// Starts the cubus → desertum → sphaera load chain, at most once every 2 seconds. With the
	/// last run at Time.time 5, a call at 6 is skipped (6 &gt; 7 is false) and a call at 7.5 runs.
	/// </summary>
	private void UpdateLeaderboardsScore()
	{
        if(Time.time > m_timeLatchLeaderboardUpdate + 2)
        {
            m_timeLatchLeaderboardUpdate = Time.time;

            ILeaderboard bestScoreLeaderboard = Social.CreateLeaderboard();			        
            bestScoreLeaderboard.id = "leaderboard_cubus_score";
            // Filtering to the local user's id fetches only the player's own score and rank.
            bestScoreLeaderboard.SetUserFilter(new string[] { Social.localUser.id });
            bestScoreLeaderboard.timeScope = TimeScope.AllTime;
            bestScoreLeaderboard.userScope = UserScope.Global;
            bestScoreLeaderboard.LoadScores(success => {
                OnPlayerScoreUpdated(success, bestScoreLeaderboard);
            });
        }

    }

	private void AuthenticationFailedEvent()
	{

	}

	/// <summary>
	/// Each callback matches exactly one board id, stores the player's score for it and starts
	/// loading the next board, so the three boards load in a fixed order.
	/// </summary>
	private void OnPlayerScoreUpdated(bool success, ILeaderboard leaderboard)
	{
        if(leaderboard.id.Equals("leaderboard_cubus_score"))
        {
            // A rank of -1 leaves the previous ranking value in place; the isFriend flag is stored
            // only when the rank is not -1.
            bool isFriend = leaderboard.localUserScore.rank == -1;
            if(leaderboard.localUserScore.rank != -1)
            {
                p_cubusRanking = new RankingData(leaderboard.localUserScore.value, leaderboard.localUserScore.rank, isFriend);
                Debug.Log("p_cubusRanking updated");
            }

            ILeaderboard desertumLeaderboard = Social.CreateLeaderboard();
            desertumLeaderboard.id = "leaderboard_desertum_score";
            desertumLeaderboard.SetUserFilter(new string[] { Social.localUser.id });
            desertumLeaderboard.timeScope = TimeScope.AllTime;
            desertumLeaderboard.userScope = UserScope.Global;
            desertumLeaderboard.LoadScores(__success => {
                OnPlayerScoreUpdated(__success, desertumLeaderboard);
            });
        }

        if(leaderboard.id.Equals("leaderboard_desertum_score"))
        {
            bool isFriend = leaderboard.localUserScore.rank == -1;
            if(leaderboard.localUserScore.rank != -1)
            {
                p_desertumRanking = new RankingData(leaderboard.localUserScore.value, leaderboard.localUserScore.rank, isFriend);
                Debug.Log("p_desertumRanking updated");
            }

		    ILeaderboard sphaeraLeaderboard = Social.CreateLeaderboard();
		    sphaeraLeaderboard.id = "leaderboard_sphaera_score";
		    sphaeraLeaderboard.SetUserFilter(new string[] { Social.localUser.id });
		    sphaeraLeaderboard.timeScope = TimeScope.AllTime;
		    sphaeraLeaderboard.userScope = UserScope.Global;
		    sphaeraLeaderboard.LoadScores(__success => {
			    OnPlayerScoreUpdated(__success, sphaeraLeaderboard);
		    });

        }

        if(leaderboard.id.Equals("leaderboard_sphaera_score"))
        {
            bool isFriend = leaderboard.localUserScore.rank == -1;
            if(leaderboard.localUserScore.rank != -1)
            {
                p_sphaeraRanking = new RankingData(leaderboard.localUserScore.value, leaderboard.localUserScore.rank, isFriend);
            }

            // The last board in the chain schedules ScoreUpdatedNotify one second later, unless a
            // notification is already pending.
            if(!this.IsInvoking("ScoreUpdatedNotify"))
                this.Invoke("ScoreUpdatedNotify", 1f);

            Debug.Log("sphaera updated");
        }
	}

    

	/// <summary>
	/// The one-second Invoke delay leaves time for the submitted score before the boards are read;
	/// the refresh is still subject to the 2-second throttle.
	/// </summary>
	private void OnScoreSubmitted(bool success)
	{
        if(success)
            this.Invoke("UpdateLeaderboardsScore", 1f);
        
		Debug.Log("OnScoreSubmited:" + success);
	}

	/// <summary>
	/// Resolves the friend/global state before listeners are told that scores changed.
	/// </summary>
	private void ScoreUpdatedNotify()
	{
		ResolveLeaderboardType();

        SendMessage("PlayerScoreUpdated");
	}

	/// <summary>
	/// Acts only once all three rankings are set. If all three ranks are -1, the first pass sets
	/// m_isFriendScore and forces an immediate refresh past the throttle; a second such pass clears
	/// it. If all three have real global ranks while the flag is set, listeners get
	/// SynchronizeScore(false) and the flag is cleared.
	/// </summary>
	private void ResolveLeaderboardType()
	{
        if(p_cubusRanking != null && p_desertumRanking != null && p_sphaeraRanking != null)
        {
		    if(p_cubusRanking.Value.m_rank == -1 && p_desertumRanking.Value.m_rank == -1 && p_sphaeraRanking.Value.m_rank == -1 && !m_isFriendScore)
		    {
		    	m_isFriendScore = true;
                m_timeLatchLeaderboardUpdate = -100;
		    	UpdateLeaderboardsScore();
		    } else if(p_cubusRanking.Value.m_rank == -1 && p_desertumRanking.Value.m_rank == -1 && p_sphaeraRanking.Value.m_rank == -1 && m_isFriendScore)
		    {
		    	m_isFriendScore = false;
		    }
        
		    if(p_cubusRanking.Value.m_rank != -1 && p_cubusRanking.Value.m_isFriendScore == false && p_desertumRanking.Value.m_rank != -1 && p_desertumRanking.Value.m_isFriendScore == false &&
                p_sphaeraRanking.Value.m_rank != -1 && p_sphaeraRanking.Value.m_isFriendScore == false && m_isFriendScore)
		    {
		    	SendMessage("SynchronizeScore", false);
		    	m_isFriendScore = false;
		    }
        }

	}

    /// <summary>
    /// Reveals the next tier of each achievement series when the tier before it is earned and the
    /// next one is still hidden. It returns early when no descriptions are cached or the first
    /// racer tier cannot be found. Each reveal goes through AchievementReveal, so it needs
    /// authentication and restarts the achievement load.
    /// </summary>
    public void CheckAchievementNeedReveal()
    {
        if(m_achievementsArr == null || GetAchievement(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_1k_racer]) == null) return;

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_1k_racer]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_2k_racer]))
        {
			AchievementReveal(Achievements.achievement_2k_racer);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_2k_racer]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_4k_racer]))
        {
			AchievementReveal(Achievements.achievement_4k_racer);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_4k_racer]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_10k_racer]))
        {
			AchievementReveal(Achievements.achievement_10k_racer);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_10k_racer]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_20k_racer]))
        {
			AchievementReveal(Achievements.achievement_20k_racer);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_long_distance_racer_1]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_long_distance_racer_2]))
        {
			AchievementReveal(Achievements.achievement_long_distance_racer_2);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_long_distance_racer_2]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_long_distance_racer_3]))
        {
			AchievementReveal(Achievements.achievement_long_distance_racer_3);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_long_distance_racer_3]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_long_distance_racer_4]))
        {
			AchievementReveal(Achievements.achievement_long_distance_racer_4);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_long_distance_racer_4]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_long_distance_racer_5]))
        {
			AchievementReveal(Achievements.achievement_long_distance_racer_5);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_coins_collector_1]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_coins_collector_2]))
        {
			AchievementReveal(Achievements.achievement_coins_collector_2);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_coins_collector_2]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_coins_collector_3]))
        {
			AchievementReveal(Achievements.achievement_coins_collector_3);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_coins_collector_3]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_coins_collector_4]))
        {
			AchievementReveal(Achievements.achievement_coins_collector_4);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_rich_man_1]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_rich_man_2]))
        {
			AchievementReveal(Achievements.achievement_rich_man_2);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_rich_man_2]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_rich_man_3]))
        {
			AchievementReveal(Achievements.achievement_rich_man_3);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_rich_man_3]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_rich_man_4]))
        {
			AchievementReveal(Achievements.achievement_rich_man_4);
        }

        if(IsAchievementEarned(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_rich_man_4]) && IsAchievementHidden(Singleton<RankingCloudAdapter>.Instance.achievements[Achievements.achievement_rich_man_5]))
        {
			AchievementReveal(Achievements.achievement_rich_man_5);
        }
    }
}

/// <summary>
/// Value copy of one leaderboard entry for the player; the p_*Ranking properties stay null until a
/// board returns a rank other than -1.
/// </summary>
public struct RankingData
{
    public long m_score;
    public int m_rank;
    public bool m_isFriendScore;

    /// <summary>
    /// The isFriendScope argument is stored in m_isFriendScore.
    /// </summary>
    public RankingData(long score, int rank, bool isFriendScope)
    {
        m_score = score;
        m_rank = rank;
        m_isFriendScore = isFriendScope;
    }
}
