/*
 * Connects the shared ranking instance with the local world records. On start it signs in if
 * needed and listens for score updates, then merges each world's server score and rank into local
 * storage. In the other direction, RefreshRankings and RefreshRanking send local best records to
 * the matching leaderboards through ReportScore. Worlds 1, 2 and 3 map to the cubus, desertum and
 * sphaera rankings and leaderboard names in both directions.
 */
using UnityEngine;
using System;

public class GooglePlayRankingManager : MonoBehaviour
{
	const float TIME_BEETWEN_SCORE_REPORT = 60.0f;

	DateTime nextScoreReportTime;
	TimeSpan scoreReportInterval = TimeSpan.FromSeconds(TIME_BEETWEN_SCORE_REPORT);
	IRanking googlePlayRanking = null;

	void Awake()
	{
	}

	void Start()
	{
		// If the player is not signed in yet, Login runs 0.2 seconds later instead of right away;
		// an already signed-in session skips it.
		if (!Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated)
		{
			Invoke("ReconnectGameCenter", 0.2f);
		}

		RankingCloudAdapter.OnPlayerScoreUpdated += OnPlayerScoreUpdated;
		RankingCloudAdapter.OnAuthenticationChanged += OnAuthenticationChanged;
		RankingCloudAdapter.OnGCActivityWillShow += OnGCActivityWillShow;
	}

	void OnDestroy()
	{
		RankingCloudAdapter.OnPlayerScoreUpdated -= OnPlayerScoreUpdated;
		RankingCloudAdapter.OnAuthenticationChanged -= OnAuthenticationChanged;
		RankingCloudAdapter.OnGCActivityWillShow -= OnGCActivityWillShow;
	}

	void ReconnectGameCenter()
	{
		Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Login();
	}
	
	void OnPlayerScoreUpdated()
	{
		UpdateRanking();
	}

	void OnAuthenticationChanged(bool isAuthenticated)
	{
	}
	
	void OnGCActivityWillShow()
	{
	}

	private void UpdateRanking()
	{
		UpdateWorldRanking(Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_cubusRanking, 1);
		UpdateWorldRanking(Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_desertumRanking, 2);
		UpdateWorldRanking(Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_sphaeraRanking, 3);
	}

	/// <summary>
	/// Keeps the higher of the local and server scores. With a local record of 1200 and a server
	/// score of 1500, the record becomes 1500; a server score of 900 leaves 1200. A null entry
	/// changes nothing, a rank of -1 is not stored, and Convert.ToInt32 throws on a score above the
	/// int range.
	/// </summary>
	private void UpdateWorldRanking(RankingData? worldData, int worldID)
	{
		long worldRecord = GameManager.WorldsInfo.GetWorldItemInfo(worldID).record;
		if (worldData != null)
		{
			if (worldData.Value.m_score > worldRecord)
			{
				worldRecord = worldData.Value.m_score;
				GameManager.WorldsInfo.GetWorldItemInfo(worldID).record = Convert.ToInt32(worldRecord);
			}
			
			bool isFriendScore = worldData.Value.m_isFriendScore;
			if (worldData.Value.m_rank != -1)
			{
				PlayerPrefsAdapter.SetWorldDistanceRank(worldID, worldData.Value.m_rank);
			}
		}
	}

	public void RefreshRankings()
	{
		int bestRecord_1 = GameManager.WorldsInfo.GetWorldItemInfo(1).record;
		int bestRecord_2 = GameManager.WorldsInfo.GetWorldItemInfo(2).record;
		int bestRecord_3 = GameManager.WorldsInfo.GetWorldItemInfo(3).record;

		// Reports only for a player who has logged in before, and only once the next allowed time
		// has passed; records of zero or less are not sent.
		if (Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_WasLoggedIn && (DateTime.UtcNow > nextScoreReportTime))
		{
			if (bestRecord_1 > 0)
			{
				Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.ReportScore("leaderboard_cubus_score", bestRecord_1);
			}

			if (bestRecord_2 > 0)
			{
				Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.ReportScore("leaderboard_desertum_score", bestRecord_2);
			}

			if (bestRecord_3 > 0)
			{
				Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.ReportScore("leaderboard_sphaera_score", bestRecord_3);
			}
	
			nextScoreReportTime = (DateTime.UtcNow + scoreReportInterval);
			PlayerPrefs.SetString("NextScoreReportTime", nextScoreReportTime.ToString());
		}
	}

	public void RefreshRanking(int leaderBoardID, int value)
	{
		string leaderboardName = null;

		// IDs other than 1, 2 or 3 leave the name null, so nothing is reported.
		if (leaderBoardID == 1)
		{
			leaderboardName = "leaderboard_cubus_score";
		}
		if (leaderBoardID == 2)
		{
			leaderboardName = "leaderboard_desertum_score";
		}
		if (leaderBoardID == 3)
		{
			leaderboardName = "leaderboard_sphaera_score";
		}

		if (leaderboardName != null)
		{
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.ReportScore(leaderboardName, value);
		}
	}

	private struct RankingInfo
	{
		int score;
		int rank;
	}
}
