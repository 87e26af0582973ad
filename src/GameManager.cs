/*
 * The game's flow: loads the saved worlds, ships and credits and gives AdMob its ad unit ids in
 * Awake, closes the screens at Start, leads from the splash to the menus, starts, pauses, continues
 * and ends runs, and keeps the static references and data the other scripts read.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public enum GameState
	{
		Init,
		Splash,
		InMenus,
		Ready,
		Playing,
		Paused,
		Dead,
		NoAds
	}

	private const string WORLDS_INFO_KEY = "WorldsInfo";
	private const string SHIPS_INFO_KEY = "ShipsInfo";
	private const string CREDITS_KEY = "TotalCredits";
	private const string SELECTED_WORLD_KEY = "SelectedWorldID";
	private const string SESSION_TIMES_KEY = "TotalSessionTimes";
	private const string RUN_APP_TIMES_KEY = "TotalRunAppTimes";
	private const int WORLDS_AMOUNT = 3;
	/// <summary>
	/// UnpauseCounting shrinks each number at 1.8 per unscaled second until 0.99; play goes on when
	/// the second number ends, so the last one plays its ping at time scale 1.
	/// </summary>
	private const float COUNT_SPEED = 1.8f;

	private const string SPLASH = "Splash";
	private const string MAIN_MENU = "MainMenu";
	private const string LOADING = "Loading";
	private const string HUD = "HUD";
	private const string PAUSE = "Pause";
	private const string CONTINUE = "Continue";
	private const string RESTART = "Restart";
	private const string PRIZE_MACHINE = "PrizeMachine";
	private const string OPTIONS = "Options";
	private const string RATE_ME = "RateMe";

	public static Action OnCrash;
	public static Action<GameState> OnGameStateChanged;
	public static Action OnEscapePressed;

	public static bool DEBUG_MODE = false;
	public static Vector2 ReferenceResoultion = new Vector2(1920f, 1080f);
	public static float ReferenceDPI = 320f;

	public PlayerControl playerControl;
	public LevelManager levelManager;
	public PadController padController;
	public CameraMover cameraMover;
	public MenuSystem menuSystem;
	public PickupMagnet pickupMagnet;
	public Slider splashSlider;
	public Text infoText;
	public UnpauseCounting unpauseCounting;
	public RestartMenu restartMenu;
	public string websiteName;
	public string adMobBannerId;
	public string adMobInterstitialId;
	public bool adMobBlockQuit;

	private static GameManager s_instance;
	private static AntiHackInt s_totalCredits;
	private static int s_selectedWorldID;

	private WorldSelectManager worldSelectManager;
	private AdAdapter adAdapter;
	private string infoMessage;
	private float infoTimeLeft;
	private bool infoCountdown;
	private bool readySeen;
	private bool resuming;
	private float countTime;
	private int countedNumbers;

	public static GameState CurrentState { get; private set; }
	public static PlayerControl Player { get; private set; }
	public static LevelManager LevelManager { get; private set; }
	public static PadController PadC { get; private set; }
	public static CameraMover CameraMover { get; private set; }
	public static MenuSystem MenuSystem { get; private set; }
	public static WorldsInfo WorldsInfo { get; set; }
	public static ShipsInfo ShipsInfo { get; set; }

	public static int TotalCredits
	{
		get { return s_totalCredits.p_value; }
		set
		{
			s_totalCredits.p_value = value;
			s_totalCredits.SaveToPrefs();
		}
	}

	public static int SelectedWorldID
	{
		get { return s_selectedWorldID; }
		set
		{
			// ShopScroll sets it every frame, so it is saved only when it changes.
			if (value != s_selectedWorldID)
			{
				s_selectedWorldID = value;
				PlayerPrefs.SetInt(SELECTED_WORLD_KEY, value);
			}
		}
	}

	public static int TotalSessionTimes
	{
		get { return PlayerPrefs.GetInt(SESSION_TIMES_KEY, 0); }
		private set { PlayerPrefs.SetInt(SESSION_TIMES_KEY, value); }
	}

	public static float CurrentDistance
	{
		get { return LevelManager.TotalDistance; }
	}

	public static float RecordDistanceActualWorld
	{
		get { return WorldsInfo.GetWorldItemInfo(SelectedWorldID).record; }
	}

	void Awake()
	{
		s_instance = this;
		Player = playerControl;
		LevelManager = levelManager;
		PadC = padController;
		CameraMover = cameraMover;
		MenuSystem = menuSystem;
		worldSelectManager = FindObjectOfType<WorldSelectManager>();
		adAdapter = FindObjectOfType<AdAdapter>();
		// Before RankingCloudAdapter.Start asks for the first ads.
		FindObjectOfType<AdMobObject>().InitSdk(adMobBannerId, adMobInterstitialId, adMobBlockQuit);

		PlayerPrefs.SetInt(RUN_APP_TIMES_KEY, PlayerPrefs.GetInt(RUN_APP_TIMES_KEY, 0) + 1);

		s_totalCredits = new AntiHackInt(CREDITS_KEY);
		s_totalCredits.LoadFromPrefs();
		s_selectedWorldID = PlayerPrefs.GetInt(SELECTED_WORLD_KEY, 1);

		WorldsInfo = Prefs.Load<WorldsInfo>(WORLDS_INFO_KEY);
		if (WorldsInfo == null)
		{
			WorldsInfo = new WorldsInfo(WORLDS_AMOUNT);
			WorldsInfo.GetWorldItemInfo(1).isBought = true;
			SaveWorldsInfo();
		}
		ShipsInfo = Prefs.Load<ShipsInfo>(SHIPS_INFO_KEY);
		if (ShipsInfo == null)
		{
			ShipsInfo = new ShipsInfo(true);
			Prefs.Save(SHIPS_INFO_KEY, ShipsInfo);
		}
	}

	/// <summary>
	/// Every screen is active when the objects load; they are closed here, before the first frame
	/// runs on, and the ad adapter's Init handler then calls DoLoadAssets.
	/// </summary>
	void Start()
	{
		menuSystem.ExitAll(0f);
		Player.gameObject.SetActive(false);
		PowerupManager.SetAdapter(ShipsInfo.GetAdapterFromActiveShip());
		SetState(GameState.Init);
	}

	void Update()
	{
		if (CurrentState == GameState.Splash && splashSlider.value >= 1f)
		{
			ShowMainMenu();
		}
		else if (CurrentState == GameState.Ready)
		{
			// Playing starts a frame later, so the other scripts see Ready once: RadialTimer clears the power-up timer in it.
			if (readySeen)
				SetState(GameState.Playing);
			readySeen = !readySeen;
		}
		else if (CurrentState == GameState.InMenus && menuSystem.p_current == menuSystem.GetScreen(MAIN_MENU) && Input.GetKeyDown(KeyCode.Escape))
		{
			if (OnEscapePressed != null)
				OnEscapePressed();
		}

		if (resuming)
			CountToResume();

		if (infoTimeLeft > 0f)
		{
			infoTimeLeft -= Time.deltaTime;
			infoText.text = infoCountdown ? infoMessage + " " + Mathf.CeilToInt(infoTimeLeft) : infoMessage;
			infoText.gameObject.SetActive(infoTimeLeft > 0f);
		}
	}

	static void SetState(GameState state)
	{
		CurrentState = state;
		if (OnGameStateChanged != null)
			OnGameStateChanged(state);
	}

	void ShowOnly(string screenName)
	{
		menuSystem.ExitAll(0f);
		menuSystem.Show(screenName, false);
	}

	void ShowMainMenu()
	{
		Time.timeScale = 1f;
		Player.gameObject.SetActive(false);
		ShowOnly(MAIN_MENU);
		SetState(GameState.InMenus);
	}

	void StartRun()
	{
		LevelManager.ChooseLevel(SelectedWorldID - 1);
		LevelManager.PrecacheLevel(this);
	}

	/// <summary>
	/// Called by the ad adapter on entering Init, and again if a start-up ad closes while still in
	/// Init; a second call only shows the splash again.
	/// </summary>
	public void DoLoadAssets()
	{
		menuSystem.Show(SPLASH, false);
		SetState(GameState.Splash);
	}

	public void ShowLoadingScreen()
	{
		ShowOnly(LOADING);
	}

	/// <summary>
	/// levelWasCached is true when the level's pieces were already pooled and no loading screen ran.
	/// </summary>
	public void StartGame(bool levelWasCached)
	{
		// The HUD's RadialTimer finds the player when it opens, and the ship model's ShipPosition
		// finds the HUD's energy slider in its Awake.
		Time.timeScale = 1f;
		Player.gameObject.SetActive(true);
		ShowOnly(HUD);
		Player.Reset();
		Player.SetShipModel(Singleton<ShipStoreManager>.Instance.GetShipModel(ShipsInfo.activeShip));
		LevelManager.StartGame();
		// The adapter copies the upgrade levels when it is made, so it is made again for each run.
		PowerupManager.SetAdapter(ShipsInfo.GetAdapterFromActiveShip());
		pickupMagnet.setScale(PowerupManager.GetMultiplier(UpgradeEnum.Magnet));
		PowerupManager.ResetAll();
		TotalSessionTimes++;
		readySeen = false;
		SetState(GameState.Ready);
	}

	public static void ShowInfo(string message, float duration, float fadeTime)
	{
		s_instance.SetInfo(message, duration, false);
	}

	public static void ShowCountdown(string message, float duration, float fadeInTime)
	{
		s_instance.SetInfo(message, duration, true);
	}

	void SetInfo(string message, float duration, bool countdown)
	{
		infoMessage = message;
		infoTimeLeft = duration;
		infoCountdown = countdown;
		infoText.text = message;
		infoText.gameObject.SetActive(true);
	}

	public static void AwardCredits(int amount)
	{
		TotalCredits += (int)(amount * PowerupManager.GetCreditMultiplier());
	}

	public static void SaveWorldsInfo()
	{
		Prefs.Save(WORLDS_INFO_KEY, WorldsInfo);
	}

	/// <summary>
	/// Every ship purchase and every change of the active ship is saved here, so the power-up
	/// adapter is made again from the active ship's upgrades too.
	/// </summary>
	public static void SaveShipsInfo()
	{
		Prefs.Save(SHIPS_INFO_KEY, ShipsInfo);
		PowerupManager.SetAdapter(ShipsInfo.GetAdapterFromActiveShip());
	}

	public void OnPausePressed()
	{
		Time.timeScale = 0f;
		SetState(GameState.Paused);
		menuSystem.Show(PAUSE, true);
		unpauseCounting.Pause();
		SoundManager.PauseMusic(0f);
	}

	/// <summary>
	/// The pause screen stays open while UnpauseCounting counts 3-2-1 there; its Reset brings the
	/// pause button back, and the screen closes then.
	/// </summary>
	public void OnResumePressed()
	{
		if (resuming)
			return;
		unpauseCounting.Unpause();
		countTime = 0f;
		countedNumbers = 0;
		resuming = true;
	}

	void CountToResume()
	{
		if (CurrentState == GameState.Paused)
		{
			countTime += Time.unscaledDeltaTime * COUNT_SPEED;
			if (countTime >= .99f)
			{
				countTime = 0f;
				countedNumbers++;
				if (countedNumbers == 2)
				{
					Time.timeScale = 1f;
					SetState(GameState.Playing);
					SoundManager.UnpauseMusic(0f);
				}
			}
		}
		else if (unpauseCounting.pauseButton.activeSelf)
		{
			resuming = false;
			if (menuSystem.p_current == menuSystem.GetScreen(PAUSE))
				menuSystem.GoBack(0f, null);
		}
	}

	public void OnExitToMenuPressed()
	{
		unpauseCounting.pauseButton.SetActive(true);
		unpauseCounting.hudPadMenu.enabled = true;
		ShowMainMenu();
	}

	public static void OnContinueChance()
	{
		s_instance.ShowOnly(CONTINUE);
		SetState(GameState.NoAds);
	}

	public void OnFullAdShowClick()
	{
		LevelManager.PrepareLevelToGameContinue();
		// Measured from the oldest piece before the empty planes go behind it: the player lands on them.
		Vector3 moveBack = LevelManager.GetDistanceToMovePlayerBack();
		LevelManager.PrepareEmptyPlane();
		Player.PrepareToContinue(moveBack);
		SoundManager.UnFadeMusicAfterAd();
		ShowOnly(HUD);
		SetState(GameState.Playing);
	}

	public void Resignation()
	{
		OnGameOver();
	}

	/// <summary>
	/// Saves the selected world's record when beaten and buys the next world when the run reached
	/// its distanceToWin, then shows the restart menu and maybe the rate-me popup over it, and an
	/// interstitial when the ad adapter allows one.
	/// </summary>
	public static void OnGameOver()
	{
		SetState(GameState.Dead);
		SoundManager.FadeSoundOnDeath();

		int distance = (int)CurrentDistance;
		WorldItemInfo world = WorldsInfo.GetWorldItemInfo(SelectedWorldID);
		bool isNewRecord = distance > world.record;
		if (isNewRecord)
		{
			world.record = distance;
			VibrationManager.PlayNewRecord();
			FindObjectOfType<GooglePlayRankingManager>().RefreshRanking(SelectedWorldID, distance);
		}
		WorldItemInteraction nextWorld = s_instance.worldSelectManager.GetWorldItemInteraction(SelectedWorldID + 1);
		if (nextWorld != null && !nextWorld.locked && distance >= nextWorld.distanceToWin)
			WorldsInfo.GetWorldItemInfo(nextWorld.worldID).isBought = true;
		SaveWorldsInfo();

		s_instance.restartMenu.SetValues(distance, world.record);
		s_instance.ShowOnly(RESTART);
		Singleton<RateMeLikeMe>.Instance.TryShowRateMePopup(distance, isNewRecord);
		s_instance.adAdapter.ShowInterstitial(false);
	}

	public void OnReplayPressed()
	{
		StartRun();
	}

	public void OnRestartMenuBackPressed()
	{
		ShowMainMenu();
	}

	/// <summary>
	/// The machine opens over the restart screen, which stays open under it, so the gift buttons
	/// there time their next gift when their own handler disables them; the prize is drawn and
	/// granted before this returns.
	/// </summary>
	public void OnShowPrizeMachinePressed()
	{
		menuSystem.Show(PRIZE_MACHINE, true);
		PrizeMachine.Instance.StartPrizeMachine();
	}

	public void OnShowRateMeMenu()
	{
		menuSystem.Show(RATE_ME, true);
	}

	public void CloseInRateMe()
	{
		menuSystem.GoBack(0f, null);
	}

	public void OnShowSpecificRankingPressed(int worldID)
	{
		RankingCloudAdapter ranking = Singleton<RankingCloudAdapter>.Instance;
		ranking.p_rankingInstance.ShowLeaderboards(ranking.LEADERBOARDS[worldID - 1]);
	}

	public void OnShowLeaderboardsPressed()
	{
		Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.ShowLeaderboards();
	}

	public void OnShowAchievementsPressed()
	{
		Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.ShowAchievements();
	}

	public static void OnShowWorldSelectionPressedStatic()
	{
		s_instance.menuSystem.Show("WorldSelection", false);
	}

	public void OnShowShipStorePressed()
	{
		menuSystem.Show("ShipStore", false);
	}

	public void OnShowOptionsPressed()
	{
		menuSystem.Show(OPTIONS, false);
	}

	public void OnShowPremiumShopPressed()
	{
		menuSystem.Show("PremiumShop", false);
	}

	public void OnShowDebugPanelPressed()
	{
		menuSystem.Show("DebugPanel", false);
	}

	public void OnShowCloudConflictPressed()
	{
		menuSystem.Show("CloudConflict", false);
	}

	public void OnBackPressed()
	{
		menuSystem.GoBack(0f, null);
	}

	public void OnStartGamePressed()
	{
		// As WorldItemInteraction.Clicked: a cloud save applied over the local one can unbuy the selected world.
		if (WorldsInfo.GetWorldItemInfo(SelectedWorldID).isBought)
			StartRun();
	}
}
