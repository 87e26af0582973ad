/// <summary>
/// A ranking service: login state, three RankingData values that may be null, score reports by
/// leaderboard id, achievement unlocks, and its leaderboard and achievement screens.
/// </summary>
public interface IRanking
{
	bool p_IsAuthenticated { get; }
	bool p_WasLoggedIn { get; }
	RankingData? p_cubusRanking { get; }
	RankingData? p_desertumRanking { get; }
	RankingData? p_sphaeraRanking { get; }

	void Init();
	void Login();
	void Disconnect();
	void ReportScore(string leaderboardId, long score);
	void AchievementUnlock(Achievements achievementName);
	void CheckAchievementNeedReveal();
	void ShowLeaderboards(string leaderboardName);
	void ShowLeaderboards();
	void ShowAchievements();
}
