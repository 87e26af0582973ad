// Stand-in for Unity's Social API and Game Center (UnityEngine.Social, UnityEngine.SocialPlatforms): no Game Center here; sign-in and reports fail.
using System;

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { AllTime }
	public enum UserScope { Global }

	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		int rank { get; }
		long value { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		TimeScope timeScope { set; }
		UserScope userScope { set; }
		IScore localUserScore { get; }
		void SetUserFilter(string[] userIDs);
		void LoadScores(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		bool completed { get; }
		bool hidden { get; }
	}

	public interface IAchievementDescription
	{
		string id { get; }
		bool hidden { get; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) { }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public string id { get { return ""; } }
			/// <summary>
			/// Sign-in fails at once with false here; in Unity the callback gets the platform's
			/// real sign-in result.
			/// </summary>
			public void Authenticate(Action<bool> callback) { callback(false); }
		}

		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public TimeScope timeScope { set { } }
			public UserScope userScope { set { } }
			public IScore localUserScore { get { return null; } }
			public void SetUserFilter(string[] userIDs) { }
			public void LoadScores(Action<bool> callback) { callback(false); }
		}

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ShowAchievementsUI() { }
		public static void ShowLeaderboardUI() { }
		/// <summary>
		/// Nothing is sent and the callback gets false; Unity hands the score to the active social
		/// platform.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
		public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback(new IAchievementDescription[0]); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }
		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }
	}
}
