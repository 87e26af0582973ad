/*
 * Links the game's world records to a ranking service and a saved-game service. Awake attaches
 * GooglePlay and GoogleSaveGame components and exposes them as p_rankingInstance and
 * p_saveGameInstance, and Start initialises the ranking service. Callback methods such as
 * LoginStateChanged raise static events that other scripts, including SaveLoadManager, subscribe
 * to. SynchronizeScore reports the records of worlds 1, 2 and 3 from GameManager.WorldsInfo, then
 * copies ranks and any higher server score back into the local records, which can unlock the next
 * world. DetermineNetworkReachability runs an HTTP probe on a background thread that writes a
 * volatile flag, read through p_isConnectedToInternet.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Threading;

public class RankingCloudAdapter : Singleton<RankingCloudAdapter>
{
	#region Constants
	public const string LEADERBOARD_CUBUS = "leaderboard_cubus_score";
	public const string LEADERBOARD_DESERTUM = "leaderboard_desertum_score";
	public const string LEADERBOARD_SPHAERA = "leaderboard_sphaera_score";
	#endregion

	public ProductStoreManager productStoreManager;
	/// <summary>
	/// The index order matches the world IDs used in SynchronizeScore: index 0 is world 1, index 1
	/// is world 2, index 2 is world 3.
	/// </summary>
	public string[] LEADERBOARDS = new string[] {LEADERBOARD_CUBUS, LEADERBOARD_DESERTUM, LEADERBOARD_SPHAERA};

	#region Events
	/// <summary>
	/// Each event is raised only when it has at least one subscriber; because the events are
	/// static, handlers stay attached across instances until they are removed.
	/// </summary>
	public static System.Action OnPlayerScoreUpdated;      
	public static System.Action OnGCActivityWillShow;
	/// <summary>
	/// Receives a running counter; the call in Start passes 0 and leaves the counter at 1.
	/// </summary>
	public static System.Action<int> OnReadyForAdRequest;
	public static System.Action<bool> OnAuthenticationChanged;
	#endregion

	#region Properties
	[HideInInspector]
	public IRanking p_rankingInstance { get; set; }

	[HideInInspector]
	public ISavedGames p_saveGameInstance { get; set; }

	/// <summary>
	/// This is false until a probe succeeds, and it keeps its previous value while a probe is still
	/// running.
	/// </summary>
	public bool p_isConnectedToInternet
	{
		get { return m_isConnectedToInternet; }
	}
	#endregion

	#region Private variables

	/// <summary>
	/// Declared volatile because the worker thread writes it and the main thread reads it.
	/// </summary>
	private volatile bool m_isConnectedToInternet;
	/// <summary>
	/// Set on the main thread before the worker starts and cleared in the worker's finally block,
	/// so only one probe runs at a time.
	/// </summary>
	private volatile bool m_workerRunning;
	private int m_adActionCunter = 0;

	#endregion

	public List<string> achievementsToUpdate;

	#region Achievements

	public Dictionary<Achievements, string> achievements = new Dictionary<Achievements, string>()
	{
		{ Achievements.achievement_cubus_master, "ACHIEVEMENT_ID_CUBUS_MASTER" },
		{ Achievements.achievement_desertum_master, "ACHIEVEMENT_ID_DESERTUM_MASTER" },
		{ Achievements.achievement_sphaera_master, "ACHIEVEMENT_ID_SPHAERA_MASTER" },

		{ Achievements.achievement_1k_racer, "ACHIEVEMENT_ID_1K_RACER" },
		{ Achievements.achievement_2k_racer, "ACHIEVEMENT_ID_2K_RACER" },
		{ Achievements.achievement_4k_racer, "ACHIEVEMENT_ID_4K_RACER" },
		{ Achievements.achievement_10k_racer, "ACHIEVEMENT_ID_10K_RACER" },
		{ Achievements.achievement_20k_racer, "ACHIEVEMENT_ID_20K_RACER" },

		{ Achievements.achievement_long_distance_racer_1, "ACHIEVEMENT_ID_LONG_DISTANCE_RACER_1" },
		{ Achievements.achievement_long_distance_racer_2, "ACHIEVEMENT_ID_LONG_DISTANCE_RACER_2" },
		{ Achievements.achievement_long_distance_racer_3, "ACHIEVEMENT_ID_LONG_DISTANCE_RACER_3" },
		{ Achievements.achievement_long_distance_racer_4, "ACHIEVEMENT_ID_LONG_DISTANCE_RACER_4" },
		{ Achievements.achievement_long_distance_racer_5, "ACHIEVEMENT_ID_LONG_DISTANCE_RACER_5" },

		{ Achievements.achievement_upgrade_frenzy, "ACHIEVEMENT_ID_UPGRADE_FRENZY" },
		{ Achievements.achievement_booster_frenzy, "ACHIEVEMENT_ID_BOOSTER_FRENZY" },

		{ Achievements.achievement_empty_tank, "ACHIEVEMENT_ID_EMPTY_TANK" },

		{ Achievements.achievement_coins_collector_1, "ACHIEVEMENT_ID_COINS_COLLECTOR_1" },
		{ Achievements.achievement_coins_collector_2, "ACHIEVEMENT_ID_COINS_COLLECTOR_2" },
		{ Achievements.achievement_coins_collector_3, "ACHIEVEMENT_ID_COINS_COLLECTOR_3" },
		{ Achievements.achievement_coins_collector_4, "ACHIEVEMENT_ID_COINS_COLLECTOR_4" },

		{ Achievements.achievement_rich_man_1, "ACHIEVEMENT_ID_RICH_MAN_1" },
		{ Achievements.achievement_rich_man_2, "ACHIEVEMENT_ID_RICH_MAN_2" },
		{ Achievements.achievement_rich_man_3, "ACHIEVEMENT_ID_RICH_MAN_3" },
		{ Achievements.achievement_rich_man_4, "ACHIEVEMENT_ID_RICH_MAN_4" },
		{ Achievements.achievement_rich_man_5, "ACHIEVEMENT_ID_RICH_MAN_5" },
	};
	#endregion Achievements

	private void Awake()
	{
		// The Singleton base setup runs before the service components are added.
		base.Awake();
		// Awake runs before Start on this object, so Start can rely on p_rankingInstance being set
		// here.
		p_rankingInstance = gameObject.AddComponent<GooglePlay>();
		p_saveGameInstance = gameObject.AddComponent<GoogleSaveGame>();
		achievementsToUpdate = new List<string>();
	}

	private void Start()
	{
		p_rankingInstance.Init();
		if (OnReadyForAdRequest != null) OnReadyForAdRequest(m_adActionCunter++);
	}

	/// <summary>
	/// Runs on its own thread. A successful OpenRead marks the device online and a WebException
	/// marks it offline. The finally block releases the client and the stream, then clears
	/// m_workerRunning so a later DetermineNetworkReachability call can start another probe.
	/// </summary>
	private void NetworkReachabilityWorker()
	{
		WebClient wc = null;
		Stream stream = null;
		try
		{
			wc = new WebClient();
			stream = wc.OpenRead("http://www.google.com");
			m_isConnectedToInternet = true;
		}
		catch (WebException ex)
		{
			Debug.LogError(ex.Message);
			m_isConnectedToInternet = false;
		}
		finally
		{
			if (wc != null) wc.Dispose();
			if (stream != null) stream.Dispose();
			m_workerRunning = false;
		}
	}

	/// <summary>
	/// Returns at once. The result arrives later through p_isConnectedToInternet, so reading it
	/// straight after this call gives the previous result.
	/// </summary>
	public void DetermineNetworkReachability()
	{
		if (m_workerRunning) return;
		m_workerRunning = true;
		Thread worker = new Thread(NetworkReachabilityWorker);
		worker.Start();
	}

	private void Login()
	{
		p_rankingInstance.Login();
	}

	/// <summary>
	/// SaveLoadManager subscribes to this event and starts loading the cloud save when the value is
	/// true.
	/// </summary>
	public void LoginStateChanged(bool isLoggedIn)
	{
		if (OnAuthenticationChanged != null)
		{
			OnAuthenticationChanged(isLoggedIn);
		}
	}

	public void LoginShow()
	{
		if (OnGCActivityWillShow != null)
		{
			OnGCActivityWillShow();
		}
	}

	public void LeaderboardShown()
	{
		if (OnGCActivityWillShow != null)
		{
			OnGCActivityWillShow();
		}
	}

	public void PlayerScoreUpdated()
	{
		if (OnPlayerScoreUpdated != null)
		{
			OnPlayerScoreUpdated();
		}
	}

	public void OnAchievementsUpdated()
	{
		p_rankingInstance.CheckAchievementNeedReveal();
	}

	/// <summary>
	/// With forceUpdate set, every record under a random cap is reported. Without it, a record is
	/// reported only when the service holds a ranking for that world and the local record beats the
	/// server score. Ranks are then stored, and a higher server score replaces the local record.
	/// Example: server score 4000 and local record 5200 gives a report in the non-forced branch.
	/// </summary>
	public void SynchronizeScore(bool forceUpdate)
	{
		int cubusRecord = GameManager.WorldsInfo.GetWorldItemInfo(1).record;
		int desertumRecord = GameManager.WorldsInfo.GetWorldItemInfo(2).record;
		int sphaeraRecord = GameManager.WorldsInfo.GetWorldItemInfo(3).record;

		if (forceUpdate)
		{
			// Random.Range with int arguments excludes the upper bound, so the cap is between
			// 60000 and 79999. A record of 80000 or more is never reported, and a record between
			// 60000 and 79999 depends on the draw.
			if (cubusRecord < Random.Range(60000, 80000))
			{
				p_rankingInstance.ReportScore(LEADERBOARD_CUBUS, cubusRecord);
			}

			if (desertumRecord < Random.Range(60000, 80000))
			{
				p_rankingInstance.ReportScore(LEADERBOARD_DESERTUM, desertumRecord);
			}

			if (sphaeraRecord < Random.Range(60000, 80000))
			{
				p_rankingInstance.ReportScore(LEADERBOARD_SPHAERA, sphaeraRecord);
			}
		}
		else
		{ 
			// When HasValue is false, no ranking has been fetched for the world, and this branch
			// reports nothing for it.
			if (p_rankingInstance.p_cubusRanking.HasValue)
			{
				if (p_rankingInstance.p_cubusRanking.Value.m_score < cubusRecord && cubusRecord < Random.Range(60000, 80000))
				{
					p_rankingInstance.ReportScore(LEADERBOARD_CUBUS, cubusRecord);
				}
			}

			if (p_rankingInstance.p_desertumRanking.HasValue)
			{
				if (p_rankingInstance.p_desertumRanking.Value.m_score < desertumRecord && desertumRecord < Random.Range(60000, 80000))
				{
					p_rankingInstance.ReportScore(LEADERBOARD_DESERTUM, desertumRecord);
				}
			}

			if (p_rankingInstance.p_sphaeraRanking.HasValue)
			{
				if (p_rankingInstance.p_sphaeraRanking.Value.m_score < sphaeraRecord && sphaeraRecord < Random.Range(60000, 80000))
				{
					p_rankingInstance.ReportScore(LEADERBOARD_SPHAERA, sphaeraRecord);
				}
			}
		}

		// Update player rank
		if (p_rankingInstance.p_cubusRanking.HasValue)
		{
			// The rank is stored even when the server score is not adopted. The comparisons below
			// use the records captured at the start of the method.
			PlayerPrefsAdapter.SetWorldDistanceRank(1, p_rankingInstance.p_cubusRanking.Value.m_rank);
			if (p_rankingInstance.p_cubusRanking.Value.m_score > cubusRecord)
			{
				// Example: server score 3500 and local record 2800 sets the record to 3500; that
				// is above 3000, so world 2 is marked bought. World 2 is unlocked only on this
				// adoption path.
				GameManager.WorldsInfo.GetWorldItemInfo(1).record = (int)p_rankingInstance.p_cubusRanking.Value.m_score;
				if (GameManager.WorldsInfo.GetWorldItemInfo(1).record > 3000)
				{
					GameManager.WorldsInfo.GetWorldItemInfo(2).isBought = true;
				}
			}
		}

		if (p_rankingInstance.p_desertumRanking.HasValue)
		{
			PlayerPrefsAdapter.SetWorldDistanceRank(2, p_rankingInstance.p_desertumRanking.Value.m_rank);
			if (p_rankingInstance.p_desertumRanking.Value.m_score > desertumRecord)
			{
				// A record above 5000 adopted from the server marks world 3 bought in the same
				// way.
				GameManager.WorldsInfo.GetWorldItemInfo(2).record = (int)p_rankingInstance.p_desertumRanking.Value.m_score;
				if (GameManager.WorldsInfo.GetWorldItemInfo(2).record > 5000)
				{
					GameManager.WorldsInfo.GetWorldItemInfo(3).isBought = true;
				}
			}

		}

		if (p_rankingInstance.p_sphaeraRanking.HasValue)
		{
			// World 3 is the last world, so adopting its score unlocks nothing further.
			PlayerPrefsAdapter.SetWorldDistanceRank(3, p_rankingInstance.p_sphaeraRanking.Value.m_rank);
			if (p_rankingInstance.p_sphaeraRanking.Value.m_score > sphaeraRecord)
			{
				GameManager.WorldsInfo.GetWorldItemInfo(3).record = (int)p_rankingInstance.p_sphaeraRanking.Value.m_score;
			}
		}
	}

	/// <summary>
	/// Every call unlocks every achievement whose threshold is met, including ones already earned.
	/// The master thresholds use each world's own record. The racer tiers use the best record
	/// across all worlds. Example: records 2500, 4100 and 0 unlock the desertum master, 1k, 2k and
	/// 4k achievements.
	/// </summary>
	public void SynchronizeAchievement(bool forceUpdate)
	{
		IRanking instance = Singleton<RankingCloudAdapter>.Instance.p_rankingInstance;

		if (GameManager.WorldsInfo.GetWorldItemInfo(1).record >= 3000)
		{
			instance.AchievementUnlock(Achievements.achievement_cubus_master);
		}

		if (GameManager.WorldsInfo.GetWorldItemInfo(2).record >= 5000)
		{
			instance.AchievementUnlock(Achievements.achievement_desertum_master);
		}

		if (GameManager.WorldsInfo.GetWorldItemInfo(3).record >= 5000)
		{
			instance.AchievementUnlock(Achievements.achievement_sphaera_master);
		}

		if (isAnyRecordGreaterThen(1000))
		{
			instance.AchievementUnlock(Achievements.achievement_1k_racer);
		}

		if (isAnyRecordGreaterThen(2000))
		{
			instance.AchievementUnlock(Achievements.achievement_2k_racer);
		}

		if (isAnyRecordGreaterThen(4000))
		{
			instance.AchievementUnlock(Achievements.achievement_4k_racer);
		}

		if (isAnyRecordGreaterThen(10000))
		{
			instance.AchievementUnlock(Achievements.achievement_10k_racer);
		}

		if (isAnyRecordGreaterThen(20000))
		{
			instance.AchievementUnlock(Achievements.achievement_20k_racer);
		}
	}

	/// <summary>
	/// Returns true at the first world whose record is equal to or greater than number; an empty
	/// list returns false.
	/// </summary>
	private bool isAnyRecordGreaterThen(int number)
	{
		foreach(WorldItemInfo world in GameManager.WorldsInfo.worldItemInfoList)
		{
			if (world.record >= number)
				return true;
		}
		return false;
	}
}
