// Stand-in for the Android Native plug-in (Google Play Games sign-in, leaderboards, achievements, saved games, Google Play billing): a local player, state kept in files beside the PlayerPrefs file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : SA_Singleton<T>
{
	static T s_instance;

	public static T instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				s_instance.Init();
			}
			return s_instance;
		}
	}

	protected virtual void Init() { }

	internal static string StatePath(string file)
	{
		return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)), file);
	}

	internal void Later(Action action)
	{
		StartCoroutine(NextFrame(action));
	}

	static IEnumerator NextFrame(Action action)
	{
		yield return null;
		action();
	}
}

public enum GPConnectionState { STATE_CONNECTED, STATE_DISCONNECTED }

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static Action ActionPlayerConnected;
	public static Action ActionPlayerDisconnected;
	public static Action<GPConnectionState> ActionConnectionStateChanged;

	GPConnectionState m_state = GPConnectionState.STATE_DISCONNECTED;

	/// <summary>
	/// Sign-in succeeds at once and raises its events synchronously, unlike the plug-in, which
	/// signs in through Google Play Games asynchronously.
	/// </summary>
	public void connect()
	{
		if (m_state != GPConnectionState.STATE_CONNECTED)
			SignIn();
	}

	public void disconnect()
	{
		m_state = GPConnectionState.STATE_DISCONNECTED;
		Console.WriteLine("PlayGames: signed out");
		ActionConnectionStateChanged?.Invoke(m_state);
		ActionPlayerDisconnected?.Invoke();
	}

	public static void connectForce()
	{
		instance.SignIn();
	}

	public static void Bridge_OnApplicationPause(bool paused)
	{
	}

	void SignIn()
	{
		m_state = GPConnectionState.STATE_CONNECTED;
		Console.WriteLine("PlayGames: signed in");
		ActionConnectionStateChanged?.Invoke(m_state);
		ActionPlayerConnected?.Invoke();
	}
}

public class GooglePlayResult
{
	public bool isSuccess;
}

public class GP_GamesResult : GooglePlayResult
{
	public string leaderboardId;
}

public enum GPBoardTimeSpan { ALL_TIME }
public enum GPCollectionType { GLOBAL, FRIENDS }
public enum GPAchievementState { STATE_UNLOCKED, STATE_REVEALED, STATE_HIDDEN }

public class GPScore
{
	public long score;
	public int rank;
}

public class GPLeaderBoard
{
	internal string id, name;
	// Each player's best score on this board; the local player is GooglePlayManager.LOCAL_PLAYER.
	internal readonly Dictionary<string, long> best = new Dictionary<string, long>();

	// The rank is 1 plus the number of players with a higher score.
	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
	{
		// The span and collection arguments are ignored here, while the plug-in keeps separate
		// scores for each time span and collection.
		long mine;
		return best.TryGetValue(GooglePlayManager.LOCAL_PLAYER, out mine) ? new GPScore { score = mine, rank = 1 + best.Values.Count(s => s > mine) } : null;
	}
}

public class GPAchievement
{
	internal string id, name;
	internal int currentSteps, totalSteps;
	public GPAchievementState state;
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	internal const string LOCAL_PLAYER = "local";

	public static Action<GP_GamesResult> ActionPlayerScoreUpdated;
	public static Action<GP_GamesResult> ActionScoreSubmited;
	public static Action<GP_GamesResult> ActionAchievementUpdated;
	public static Action<GooglePlayResult> ActionLeaderboardsLoaded;
	public static Action<GooglePlayResult> ActionAchievementsLoaded;

	readonly List<GPLeaderBoard> m_boards = new List<GPLeaderBoard>();
	readonly List<GPAchievement> m_achievements = new List<GPAchievement>();

	protected override void Init()
	{
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "PlayGamesResources.txt")))
		{
			string[] f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (f.Length < 3 || f[0].StartsWith("#"))
				continue;
			if (f[0] == "leaderboard")
				m_boards.Add(new GPLeaderBoard { name = f[1], id = f[2] });
			else
				m_achievements.Add(new GPAchievement { name = f[1], id = f[2], state = f[3] == "hidden" ? GPAchievementState.STATE_HIDDEN : GPAchievementState.STATE_REVEALED, totalSteps = f.Length > 4 ? int.Parse(f[4]) : 1 });
		}
		foreach (string[] f in ReadState("playgames-leaderboards.txt"))
			GetLeaderBoard(f[0]).best[f[1]] = long.Parse(f[2]);
		foreach (string[] f in ReadState("playgames-achievements.txt"))
		{
			GPAchievement a = GetAchievement(f[0]);
			a.state = (GPAchievementState)Enum.Parse(typeof(GPAchievementState), f[1]);
			a.currentSteps = int.Parse(f[2]);
		}
	}

	static IEnumerable<string[]> ReadState(string file)
	{
		string path = StatePath(file);
		return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split(' ')) : new string[0][];
	}

	public GPLeaderBoard GetLeaderBoard(string leaderboardId)
	{
		return m_boards.Find(b => b.id == leaderboardId);
	}

	public GPAchievement GetAchievement(string achievementId)
	{
		return m_achievements.Find(a => a.id == achievementId);
	}

	public void SubmitScore(string leaderboardName, long score)
	{
		GPLeaderBoard board = m_boards.Find(b => b.name == leaderboardName);
		Console.WriteLine("PlayGames: score " + score + " submitted to " + leaderboardName);
		long best;
		if (!board.best.TryGetValue(LOCAL_PLAYER, out best) || score > best)
		{
			board.best[LOCAL_PLAYER] = score;
			File.WriteAllLines(StatePath("playgames-leaderboards.txt"), m_boards.SelectMany(b => b.best.Select(p => b.id + " " + p.Key + " " + p.Value)));
		}
		ActionScoreSubmited?.Invoke(new GP_GamesResult { isSuccess = true, leaderboardId = board.id });
	}

	/// <summary>
	/// This only reports success and fetches nothing, so scores stay as Init and SubmitScore left
	/// them, unlike the plug-in, which reloads them from Google Play.
	/// </summary>
	public void UpdatePlayerScore(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection)
	{
		ActionPlayerScoreUpdated?.Invoke(new GP_GamesResult { isSuccess = true, leaderboardId = leaderboardId });
	}

	/// <summary>
	/// This reports success without loading anything, because boards come only from the files read
	/// in Init, whereas the plug-in fetches them from Google Play.
	/// </summary>
	public void LoadLeaderBoards()
	{
		ActionLeaderboardsLoaded?.Invoke(new GooglePlayResult { isSuccess = true });
	}

	public void LoadAchievements()
	{
		ActionAchievementsLoaded?.Invoke(new GooglePlayResult { isSuccess = true });
	}

	public void UnlockAchievement(string achievementName)
	{
		GPAchievement a = m_achievements.Find(x => x.name == achievementName);
		a.currentSteps = a.totalSteps;
		a.state = GPAchievementState.STATE_UNLOCKED;
		SaveAchievements();
		Console.WriteLine("PlayGames: achievement " + achievementName + " unlocked");
		ActionAchievementUpdated?.Invoke(new GP_GamesResult { isSuccess = true });
	}

	public void RevealAchievement(string achievementName)
	{
		GPAchievement a = m_achievements.Find(x => x.name == achievementName);
		if (a.state == GPAchievementState.STATE_HIDDEN)
		{
			a.state = GPAchievementState.STATE_REVEALED;
			SaveAchievements();
		}
	}

	public void IncrementAchievement(string achievementName, int numsteps)
	{
		GPAchievement a = m_achievements.Find(x => x.name == achievementName);
		if (a.currentSteps + numsteps >= a.totalSteps)
		{
			UnlockAchievement(achievementName);
			return;
		}
		a.currentSteps += numsteps;
		SaveAchievements();
		ActionAchievementUpdated?.Invoke(new GP_GamesResult { isSuccess = true });
	}

	void SaveAchievements()
	{
		File.WriteAllLines(StatePath("playgames-achievements.txt"), m_achievements.Select(x => x.id + " " + x.state + " " + x.currentSteps));
	}

	/// <summary>
	/// These Show calls only print a line, while the plug-in opens the Google Play Games screens.
	/// </summary>
	public void ShowLeaderBoardsUI()
	{
		Console.WriteLine("PlayGames: leaderboards shown");
	}

	public void ShowLeaderBoard(string leaderboardName)
	{
		Console.WriteLine("PlayGames: leaderboard " + leaderboardName + " shown");
	}

	public void ShowAchievementsUI()
	{
		Console.WriteLine("PlayGames: achievements shown");
	}
}

public class GP_SnapshotMeta
{
	public string Title;
	internal string Description;
}

public class GP_Snapshot
{
	internal GP_SnapshotMeta meta;
	public string stringData;
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
	public GP_Snapshot Snapshot;
}

public class GP_SnapshotConflict
{
	public GP_Snapshot Snapshot;
	public GP_Snapshot ConflictingSnapshot;

	public void Resolve(GP_Snapshot snapshot)
	{
		GooglePlaySavedGamesManager s = SA_Singleton<GooglePlaySavedGamesManager>.instance;
		s.Write(snapshot);
		s.Later(() => GooglePlaySavedGamesManager.ActionGameSaveLoaded?.Invoke(new GP_SpanshotLoadResult { isSuccess = true, Snapshot = snapshot }));
	}
}

public class GooglePlaySavedGamesManager : SA_Singleton<GooglePlaySavedGamesManager>
{
	public static Action<GooglePlayResult> ActionAvailableGameSavesLoaded;
	public static Action<GP_SpanshotLoadResult> ActionGameSaveResult;
	public static Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
	public static Action<GP_SnapshotConflict> ActionConflict;

	public List<GP_SnapshotMeta> AvailableGameSaves = new List<GP_SnapshotMeta>();

	static string Dir { get { return StatePath("playgames-snapshots"); } }

	public void LoadAvailableSavedGames()
	{
		Directory.CreateDirectory(Dir);
		AvailableGameSaves = Directory.GetFiles(Dir).OrderBy(f => f).Select(f => Read(Path.GetFileName(f)).meta).ToList();
		Later(() => ActionAvailableGameSavesLoaded?.Invoke(new GooglePlayResult { isSuccess = true }));
	}

	public void LoadSpanshotByName(string name)
	{
		GP_Snapshot snapshot = File.Exists(Path.Combine(Dir, name)) ? Read(name) : null;
		Later(() => ActionGameSaveLoaded?.Invoke(new GP_SpanshotLoadResult { isSuccess = snapshot != null, Snapshot = snapshot }));
	}

	/// <summary>
	/// The cover image and played time are ignored, and the save stays in a local file instead of
	/// going to Google Play saved games.
	/// </summary>
	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string data, long playedTime)
	{
		GP_Snapshot snapshot = new GP_Snapshot { meta = new GP_SnapshotMeta { Title = name, Description = description }, stringData = data };
		Write(snapshot);
		Later(() => ActionGameSaveResult?.Invoke(new GP_SpanshotLoadResult { isSuccess = true, Snapshot = snapshot }));
	}

	static GP_Snapshot Read(string name)
	{
		string[] lines = File.ReadAllText(Path.Combine(Dir, name)).Split('\n', 2);
		return new GP_Snapshot { meta = new GP_SnapshotMeta { Title = name, Description = lines[0] }, stringData = lines.Length > 1 ? lines[1] : "" };
	}

	internal void Write(GP_Snapshot snapshot)
	{
		Directory.CreateDirectory(Dir);
		File.WriteAllText(Path.Combine(Dir, snapshot.meta.Title), snapshot.meta.Description + "\n" + snapshot.stringData);
	}
}

public static class BillingResponse
{
	public const int OK = 0;
}

public class GooglePurchaseTemplate
{
	public string SKU, signature, token, originalJson;
}

public class AndroidInventory
{
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

	public GooglePurchaseTemplate GetPurchaseDetails(string SKU)
	{
		return purchases.Find(p => p.SKU == SKU);
	}
}

public class BillingResult
{
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
	public bool isSuccess { get { return response == BillingResponse.OK; } }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	const int USER_CANCELED = 1;

	public static Action<BillingResult> ActionBillingSetupFinished;
	public static Action<BillingResult> ActionRetrieveProducsFinished;
	public static Action<BillingResult> ActionProductPurchased;

	public bool IsConnectd { get; private set; }
	public AndroidInventory inventory = new AndroidInventory();

	public void loadStore()
	{
		IsConnectd = true;
		ActionBillingSetupFinished?.Invoke(new BillingResult { response = BillingResponse.OK, message = "Setup successful." });
	}

	/// <summary>
	/// Nothing fills the inventory here, so purchases stays empty, unlike the plug-in, which
	/// queries Google Play for owned products.
	/// </summary>
	public void retrieveProducDetails()
	{
		ActionRetrieveProducsFinished?.Invoke(new BillingResult { response = BillingResponse.OK, message = "Inventory refresh done." });
	}

	/// <summary>
	/// Every purchase ends as canceled and no Google Play purchase flow opens, unlike the plug-in.
	/// </summary>
	public void purchase(string SKU)
	{
		Console.WriteLine("Billing: purchase " + SKU + " not paid");
		ActionProductPurchased?.Invoke(new BillingResult { response = USER_CANCELED, message = "Purchase not paid." });
	}
}
