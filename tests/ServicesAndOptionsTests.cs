using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

// Pause, gifts, the coin shop, Play Games, cloud saves, settings, the pad, ads, vibration, links and the developer panel, each played through the console player's commands.
public class ServicesAndOptionsTests : PlayerTest
{
	static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	static AudioSource Music()
	{
		return SoundManager.soundMan.GetComponents<AudioSource>().Single(a => a.loop);
	}

	// Runs straight on until the ship crashes; a first run is too short for a continue offer.
	void RunToGameOver()
	{
		Until(() => GameManager.CurrentState != State.Playing, 60f);
		Assert.Equal(State.Dead, GameManager.CurrentState);
	}

	[Fact]
	public void PauseAndResumeThroughCountdown()
	{
		List<State> states = new List<State>();
		GameManager.OnGameStateChanged += states.Add;
		StartRun();
		Assert.True(Music().isPlaying);
		Run("click HUDPauseButton");
		Assert.Equal(State.Paused, GameManager.CurrentState);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Music().isPlaying);
		float z = GameManager.Player.transform.position.z;
		Run("seconds 1", "click PauseResumeButton", "frames 30");
		Assert.Equal(z, GameManager.Player.transform.position.z);
		Assert.Equal(State.Paused, GameManager.CurrentState);
		Assert.True(Active("PauseCount3"));
		Assert.False(Active("PauseResumeButton"));
		Run("seconds 2");
		Assert.Equal(State.Playing, GameManager.CurrentState);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Music().isPlaying);
		Assert.True(GameManager.Player.transform.position.z > z);
		Assert.False(Active("Pause"));
		Assert.True(Active("HUDPauseButton"));
		Run("click HUDPauseButton", "click PauseExitButton");
		Assert.Equal(new[] { State.InMenus, State.Ready, State.Playing, State.Paused, State.Playing, State.Paused, State.InMenus }, states);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameManager.Player.gameObject.activeSelf);
		Assert.True(Active("MainMenu"));
		// The next run has its pause button back.
		Run("click MainMenuPlayButton", "click ShipStoreStartButton", "click WorldSelectionStartButton", "seconds 1");
		Assert.True(Active("HUDPauseButton"));
	}

	[Fact]
	public void FreeGiftThroughPrizeMachine()
	{
		StartRun();
		RunToGameOver();
		Assert.False(Active("RestartFreeGiftButton"));
		// The first gift waits the shorter of its two waits, one minute.
		Run("seconds 61");
		int credits = GameManager.TotalCredits;
		// With the player's seed the machine draws coins.
		Assert.Contains("PRIZE NAME: COINS AMMOUNT", Run("click RestartFreeGiftButton"));
		Assert.True(Active("PrizeMachine"));
		int amount = PrizeMachine.Instance.GetLastWonAmmount();
		Assert.True(amount > 0);
		Assert.Equal(credits + amount, GameManager.TotalCredits);
		Run("seconds 2");
		Assert.Equal((credits + amount).ToString(), Text("RestartCredits"));
		Assert.False(Active("RestartFreeGiftButton"));
		DateTime next = DateTime.Parse(PlayerPrefs.GetString("NextFreeGiftTimeFreeGift", ""));
		Assert.InRange(next, DateTime.UtcNow.AddMinutes(9), DateTime.UtcNow.AddMinutes(21));

		// The next gift, from a machine without coin prizes: a ship or a world leaves the counter as it is.
		PlayerPrefs.SetString("NextFreeGiftTimeFreeGift", DateTime.UtcNow.AddSeconds(-1).ToString());
		foreach (CoinsPrize coins in PrizeMachine.Instance.GetComponentsInChildren<CoinsPrize>(true))
			coins.transform.SetParent(null);
		Run("seconds 0.5", "click RestartReplayButton");
		Assert.True(Until(() => GameManager.CurrentState == State.Playing, 5f));
		RunToGameOver();
		credits = GameManager.TotalCredits;
		Assert.DoesNotContain("PRIZE NAME: COINS", Run("click RestartFreeGiftButton", "seconds 2"));
		Assert.Equal(credits.ToString(), Text("RestartCredits"));

		// While the free gift waits, a ready ad gift shows instead; its button takes taps 1.3 s later.
		PlayerPrefs.SetString("NextFreeGiftTimeAdGift", DateTime.UtcNow.AddSeconds(-1).ToString());
		Run("seconds 0.5", "click RestartReplayButton");
		Assert.True(Until(() => GameManager.CurrentState == State.Playing, 5f));
		RunToGameOver();
		Button adGift = GameObject.Find("RestartAdGiftButton").GetComponent<Button>();
		Assert.False(adGift.enabled);
		Run("seconds 1.4");
		Assert.True(adGift.enabled);
	}

	[Fact]
	public void CoinPackUnpaidAndRestoreFindsNothing()
	{
		Run("seconds 3", "click MainMenuPremiumShopButton");
		Assert.Equal("1000", Text("PremiumShopLittlePackCoins"));
		bool restored = false;
		Find<ProductStoreManager>().OnRestoreTransactionsFinishedEvent += () => restored = true;
		Assert.Contains("Billing: purchase com.runner.coins1 not paid", Run("click PremiumShopLittlePackButton"));
		Assert.True(Active("PremiumShopCancelPopup"));
		Assert.False(Active("PremiumShopSuccessfulPopup"));
		Assert.Equal(0, GameManager.TotalCredits);
		Assert.Equal("0", Text("PremiumShopCoins"));
		Run("click PremiumShopCancelOkButton", "click PremiumShopRestoreButton");
		Assert.True(restored);
		Assert.False(Active("PremiumShopSuccessfulPopup"));
		Assert.Equal(0, GameManager.TotalCredits);
	}

	[Fact]
	public void SignInReportsRecordStoresRankUnlocksAchievements()
	{
		// A record of 500 saved before the player ever signed in; on the Cubus board, this player's 3500 from another
		// device and two other players' higher scores.
		File.WriteAllText(Path.Combine(dir, "playgames-leaderboards.txt"), "YOUR_CUBUS_LEADERBOARD_ID local 3500\nYOUR_CUBUS_LEADERBOARD_ID ann 9000\nYOUR_CUBUS_LEADERBOARD_ID bob 4000\n");
		GameManager.WorldsInfo.GetWorldItemInfo(1).record = 500;
		GameManager.SaveWorldsInfo();
		Start();
		string shown = Run("seconds 4");
		Assert.Contains("PlayGames: signed in", shown);
		Assert.Contains("PlayGames: score 500 submitted to leaderboard_cubus_score", shown);
		Assert.Equal(3500, GameManager.WorldsInfo.GetWorldItemInfo(1).record);
		Assert.True(GameManager.WorldsInfo.GetWorldItemInfo(2).isBought);
		Assert.Contains("PlayGames: achievement achievement_cubus_master unlocked", shown);
		Assert.Contains("PlayGames: achievement achievement_1k_racer unlocked", shown);
		// 2k is hidden until 1k is unlocked; 4k is revealed then but not reached.
		Assert.Contains("PlayGames: achievement achievement_2k_racer unlocked", shown);
		Assert.DoesNotContain("achievement_4k_racer unlocked", shown);
		Assert.Equal(3, PlayerPrefsAdapter.GetWorldDistanceRank(1));
		// Local bests go to the boards at most once a minute.
		GooglePlayRankingManager ranking = Find<GooglePlayRankingManager>();
		shown = Printed(() => { ranking.RefreshRankings(); ranking.RefreshRankings(); Run("seconds 2"); });
		Assert.Single(shown.Split('\n'), l => l.Contains("score 3500 submitted to leaderboard_cubus_score"));
		Run("click MainMenuPlayButton", "click ShipStoreStartButton");
		Assert.Equal("3rd", Text("WorldSelectionRank"));
		Assert.Contains("PlayGames: leaderboard leaderboard_cubus_score shown", Run("click WorldSelectionRankingButton"));
		// The same account's first sign-in on a new device, with a record above the reporting cap: it is not reported.
		File.Delete(PlayerPrefs.FilePath);
		Start();
		GameManager.WorldsInfo.GetWorldItemInfo(2).record = 90000;
		GameManager.SaveWorldsInfo();
		Start();
		shown = Run("seconds 4");
		Assert.Contains("PlayGames: signed in", shown);
		Assert.DoesNotContain("score 90000", shown);
	}

	[Fact]
	public void MainMenuOpensAchievementsAndLeaderboardsWithNoAdOnReturn()
	{
		Run("seconds 4");
		foreach (string list in new[] { "Achievements", "Leaderboards" })
		{
			string shown = Run("click MainMenu" + list + "Button", "background", "foreground", "seconds 1");
			Assert.Contains("PlayGames: " + list.ToLower() + " shown", shown);
			Assert.DoesNotContain("AdMob: interstitial shown", shown);
		}
		// A return from anywhere else shows it.
		Assert.Contains("AdMob: interstitial shown", Run("background", "foreground"));
	}

	[Fact]
	public void CloudSaveUploadedAfterCrashAppliedOnNextSignIn()
	{
		GameManager.TotalCredits = 700;
		StartRun();
		RunToGameOver();
		Run("seconds 1");
		int credits = GameManager.TotalCredits;
		Assert.True(File.Exists(Path.Combine(dir, "playgames-snapshots", "SaveGame")));
		// The same account signs in on a new device.
		File.Delete(PlayerPrefs.FilePath);
		Start();
		Assert.Equal(0, GameManager.TotalCredits);
		Run("seconds 4");
		Assert.Equal(credits, GameManager.TotalCredits);
		Start();
		Assert.Equal(credits, GameManager.TotalCredits);
		// A snapshot that is gone by the time it loads ends the load.
		Run("seconds 4");
		Singleton<SaveLoadManager>.Instance.StartLoadingGameSave();
		File.Delete(Path.Combine(dir, "playgames-snapshots", "SaveGame"));
		Run("frames 3");
		Assert.False(Singleton<SaveLoadManager>.Instance.IsLoading());
	}

	[Fact]
	public void VolumeSliderAndOptionToggleSaved()
	{
		Run("seconds 3", "click MainMenuOptionsButton");
		Assert.True(Active("OptionsVibrationsButtonOn"));
		Run("drag 840 580 540 580", "release", "click OptionsVibrationsButton");
		Assert.Equal(0.25f, Music().volume);
		Assert.Equal(0f, PlayerPrefs.GetFloat("Vibrations"));
		Assert.True(Active("OptionsVibrationsButtonOff"));
		Assert.False(Active("OptionsVibrationsButtonOn"));
		Run("click OptionsMusicMuteButton");
		Assert.Equal(0f, Music().volume);
		Run("click OptionsMusicMuteButton");
		Assert.Equal(0.25f, Music().volume);

		Start();
		Run("seconds 3", "click MainMenuOptionsButton");
		Assert.Equal(0.25f, GameObject.Find("OptionsMusicSlider").GetComponent<Slider>().value);
		Assert.Equal(0.25f, Music().volume);
		Assert.True(Active("OptionsVibrationsButtonOff"));
		Assert.False(Active("OptionsVibrationsButtonOn"));
	}

	[Fact]
	public void PadMovesHighlightAndPressesButton()
	{
		Start(debug: true);
		// D-pad down from the play button to the premium shop button, then right to the debug button.
		Run("seconds 3", "pad Xbox 360 For Windows", "padaxis 6th 1", "padaxis 6th 0", "padaxis 5th 1", "padaxis 5th 0");
		Assert.True(Active("MainMenuDebugButtonHighlight"));
		Assert.False(Active("MainMenuPremiumShopButtonHighlight"));
		Assert.False(Active("MainMenuPlayButtonHighlight"));
		Run("padbutton 0 down", "padbutton 0 up");
		Assert.True(Active("DebugPanel"));
		Assert.False(Active("MainMenu"));
	}

	[Fact]
	public void BackQuitsAfterInterstitial()
	{
		Run("seconds 3");
		string shown = Run("key Escape down", "key Escape up", "seconds 1");
		int ad = shown.IndexOf("AdMob: interstitial shown"), quit = shown.IndexOf("Application.Quit");
		Assert.True(ad >= 0 && quit > ad, shown);
		Assert.True(PlayerLoop.QuitRequested);
	}

	// Each run starts on the same rows, whose energy pickups vibrate while the option is on.
	[Fact]
	public void VibrationOnlyWhileOptionOn()
	{
		Assert.Contains("Vibration: effect 8", StartRun() + Run("seconds 2"));
		Run("click HUDPauseButton", "click PauseExitButton", "click MainMenuOptionsButton", "click OptionsVibrationsButton", "click OptionsBackButton");
		Assert.DoesNotContain("Vibration:", StartRun() + Run("seconds 2"));
	}

	[Fact]
	public void StoreLinkCarriesReferralName()
	{
		string shown = Run("seconds 3", "click MainMenuWebIcon");
		Assert.Matches(@"OpenURL: https://play\.google\.com/store/apps/details\?id=\S+&referrer=utm_source%3Dconsoleplayer%26", shown);
	}

	[Fact]
	public void DeveloperPanelToggles()
	{
		// The player started with --debug.
		Start(debug: true);
		Run("seconds 3", "click MainMenuDebugButton");
		Assert.Equal("True", Text("DebugPanelGodMode"));
		Run("click DebugPanelGodModeButton");
		Assert.Equal("False", Text("DebugPanelGodMode"));
		Assert.False(MyDebug.GodMode);
		Run("click DebugPanelMoneyButton");
		Assert.Equal(10001, GameManager.TotalCredits);
		Run("click DebugPanelRecordsButton");
		Assert.Equal(new[] { 1, 2, 3 }, GameManager.WorldsInfo.worldItemInfoList.Select(w => w.worldID));
		Assert.All(GameManager.WorldsInfo.worldItemInfoList, w => Assert.Equal(10001, w.record));
		Run("click DebugPanelMoneyButton", "click DebugPanelRecordsButton");
		Assert.Equal(0, GameManager.TotalCredits);
		Assert.All(GameManager.WorldsInfo.worldItemInfoList, w => Assert.Equal(0, w.record));
	}
}
