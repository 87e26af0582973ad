/*
 * Each test drives the game only through the console player's text commands (click, drag and
 * release, key, pad, seconds, show) and then checks the printed output, the named screen objects,
 * GameManager's statics and PlayerPrefs. The test class calls Start() again partway through to
 * relaunch the player on what was saved, so each check after it shows what survived a restart.
 * Helpers such as Run, Until, Text and StartRun come from PlayerTest. Until returns whether its
 * condition became true before the given number of seconds ran out, so Assert.False(Until(...))
 * checks that something never happened.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

// Start, the stores, world selection and a run to its game over, each played through the console player's commands.
public class StoreAndRunTests : PlayerTest
{
	// Main menu -> ship store (the first visits open on the second ship; a drag to the right centres
	// the first, owned one) -> its start button -> world selection.
	// A drag of about 100 pixels moves the carousel by one ship.
	const string TO_STORE = "click MainMenuPlayButton", FIRST_SHIP = "drag 640 360 900 360", NEXT_SHIP = "drag 640 360 540 360";

	/// <summary>
	/// Goes from the main menu to world selection with the owned first ship centred, because the
	/// start button exists only on an owned ship. Callers run "seconds 3" first so the splash has
	/// given way to the main menu.
	/// </summary>
	void ToWorlds()
	{
		// The one-second waits let each screen change and the carousel's settling finish before
		// the next command, and "release" ends the drag so the carousel can snap.
		Run(TO_STORE, "seconds 1", FIRST_SHIP, "release", "seconds 1", "click ShipStoreStartButton", "seconds 1");
	}

	/// <summary>
	/// This is the live saved record of the ship, so a change made through it reaches the next
	/// launch only after GameManager.SaveShipsInfo().
	/// </summary>
	static ShipItemInfo Ship(ShipEnum ship)
	{
		return GameManager.ShipsInfo.GetShipItemInfo(ship);
	}

	/// <summary>
	/// The launch counter goes from 1 to 2 across the relaunch, and the world, ship, credits and
	/// purchases set between the launches are all read back.
	/// </summary>
	[Fact]
	public void StartShowsTheMainMenuWithTheSavedProgress()
	{
		Assert.Contains("state: Splash | screens: Splash", Run("show"));
		string start = Run("seconds 3", "show");
		Assert.Contains("AdMob: banner shown", start);
		Assert.Contains("state: InMenus | screens: MainMenu | world: 1 | ship: FirstShip", start);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalRunAppTimes"));

		// The world and ship records are saved explicitly before Start() so that the relaunched
		// player loads them.
		GameManager.TotalCredits = 1234;
		GameManager.WorldsInfo.GetWorldItemInfo(2).isBought = true;
		GameManager.SaveWorldsInfo();
		GameManager.SelectedWorldID = 2;
		Ship(ShipEnum.SecondShip).isBought = true;
		GameManager.ShipsInfo.activeShip = ShipEnum.SecondShip;
		GameManager.SaveShipsInfo();
		Start();
		start = Run("seconds 3", "show");
		Assert.Contains("state: InMenus | screens: MainMenu | world: 2 | ship: SecondShip", start);
		// The trailing space keeps a larger value such as 12345 from also matching.
		Assert.Contains("credits: 1234 ", start);
		Assert.True(GameManager.WorldsInfo.GetWorldItemInfo(2).isBought);
		Assert.True(Ship(ShipEnum.SecondShip).isBought);
		Assert.Equal(2, PlayerPrefs.GetInt("TotalRunAppTimes"));
	}

	/// <summary>
	/// Buying the 5000 ship leaves 6000 - 5000 = 1000, which is too little for the next ship, so
	/// that purchase is refused and the credits stay at 1000.
	/// </summary>
	[Fact]
	public void BuyAShipAndBeRefusedWhenShort()
	{
		GameManager.TotalCredits = 6000;
		Run("seconds 3", TO_STORE, "seconds 1");
		Assert.Equal("SECOND SHIP", Text("ShipName"));
		Assert.Equal("5000", Text("ShipPrice"));
		// The ship is drawn into the centre window (320 x 420 about the middle): the viewport starts at its bottom-left corner.
		Rect view = Find<ShipRenderCamera>().cameraSource.rect;
		// The viewport is in normalized screen units: (1280 - 320) / 2 = 480 over 1280 gives
		// 0.375, and (720 - 420) / 2 = 150 over 720 gives about 0.208.
		Assert.Equal((480f / 1280f, 150f / 720f), (view.x, view.y));
		Run("click ShipStoreBuyButton");
		Assert.Equal(1000, GameManager.TotalCredits);
		Assert.True(Ship(ShipEnum.SecondShip).isBought);

		// NEXT_SHIP drags 100 pixels to the left, which moves the carousel on by one ship.
		Run(NEXT_SHIP, "release", "seconds 1");
		Assert.Equal("SALT SHAKER", Text("ShipName"));
		Run("click ShipStoreBuyButton");
		Assert.Equal(1000, GameManager.TotalCredits);
		Assert.False(Ship(ShipEnum.SaltSHAKER).isBought);

		// After the relaunch, both the purchase and the lowered balance are still there.
		Start();
		Assert.True(Ship(ShipEnum.SecondShip).isBought);
		Assert.Equal(1000, GameManager.TotalCredits);
	}

	/// <summary>
	/// A start or go button from an owned ship opens world selection with that ship active, and the
	/// choice persists across a relaunch.
	/// </summary>
	[Fact]
	public void ChooseAShipAndReachWorldSelection()
	{
		Ship(ShipEnum.SecondShip).isBought = true;
		GameManager.SaveShipsInfo();
		Start();
		Run("seconds 3", TO_STORE, "seconds 1", "click ShipStoreStartButton");
		Assert.Contains("screens: WorldSelection | world: 1 | ship: SecondShip", Run("show"));
		Start();
		Assert.Equal(ShipEnum.SecondShip, GameManager.ShipsInfo.activeShip);

		// A card's go button leaves only from an owned ship, and makes it the active one.
		Run("seconds 3", TO_STORE, "seconds 1", NEXT_SHIP, "release", "seconds 1", "click ShipStoreGoButton");
		// Go on an unowned card leaves the store open, and that card has no start button.
		Assert.Contains("screens: ShipStore", Run("show"));
		Assert.Null(GameObject.Find("ShipStoreStartButton"));
		Run(FIRST_SHIP, "release", "seconds 1");
		Assert.Equal("FIRST SHIP", Text("ShipName"));
		Run("click ShipStoreGoButton");
		Assert.Contains("screens: WorldSelection | world: 1 | ship: FirstShip", Run("show"));
	}

	/// <summary>
	/// The balance is large enough to buy every battery level in turn.
	/// </summary>
	[Fact]
	public void BuyUpgradeLevelsUpToMax()
	{
		GameManager.TotalCredits = 1000000;
		Run("seconds 3", TO_STORE, "seconds 1", FIRST_SHIP, "release", "seconds 1");
		Text price = GameObject.Find("ShipStoreBatteryUpgrade").transform.Find("UpgradePrice").GetComponent<Text>();
		Upgrade upgrade = Find<ShipStoreBuildier>().shipDefinitionList.Find(d => d.ShipEnum == ShipEnum.FirstShip).GetUpgrade(UpgradeEnum.Battery);
		UpgradeInfo battery = Ship(ShipEnum.FirstShip).GetUpgradeInfo(UpgradeEnum.Battery);
		float drain = PowerupManager.GetMultiplier(UpgradeEnum.Battery);
		Assert.Equal(upgrade.MinValue, battery.value);
		int credits = GameManager.TotalCredits;
		// Each pass checks that the price label shows the next level's price, then buys it, and
		// the value rises by exactly one while that price is deducted. For example, with MinValue
		// 0 and MaxValue 5 the loop buys levels 1 to 5.
		for (int level = upgrade.MinValue + 1; level <= upgrade.MaxValue; level++)
		{
			Assert.Equal(upgrade.GetPrice(level).ToString(), price.text);
			credits -= upgrade.GetPrice(level);
			Run("click ShipStoreBatteryBuyButton");
			Assert.Equal(level, battery.value);
			Assert.Equal(credits, GameManager.TotalCredits);
		}
		// At the top level the label reads MAX, and a further click changes neither the level nor
		// the balance.
		Assert.Equal("MAX", price.text);
		// The battery multiplier is compared with the value captured before any purchase.
		Assert.True(PowerupManager.GetMultiplier(UpgradeEnum.Battery) > drain);
		Run("click ShipStoreBatteryBuyButton");
		Assert.Equal(upgrade.MaxValue, battery.value);
		Assert.Equal(credits, GameManager.TotalCredits);

		// The info button is clicked directly through the event system, and after a second the
		// upgrade info panel names the upgrade.
		ExecuteEvents.Click(GameObject.Find("ShipStoreBatteryUpgrade").transform.Find("ButtonInfo").gameObject);
		Run("seconds 1");
		Assert.Equal("BATTERY", Text("UpgradeInfoName"));
		Start();
		Assert.Equal(upgrade.MaxValue, Ship(ShipEnum.FirstShip).GetUpgradeInfo(UpgradeEnum.Battery).value);
	}

	/// <summary>
	/// A 400-pixel drag to the left brings the next world's card to the centre.
	/// </summary>
	[Fact]
	public void BuyAWorldAndSelectIt()
	{
		GameManager.TotalCredits = 6000;
		Run("seconds 3");
		ToWorlds();
		Assert.Equal("RECORD: 0", Text("World1Record"));
		Run("drag 640 420 240 420", "release", "seconds 2");
		Assert.Equal("5000", Text("WorldSelectionPrice"));
		Assert.Equal("3000 M", Text("WorldSelectionDistance"));
		Assert.Equal("IN CUBUS", Text("WorldSelectionDistanceWorld"));
		Run("click WorldSelectionBuyButton", "seconds 1");
		// Buying the 5000 world leaves 1000, selects that world at once and removes its buy
		// button.
		Assert.Equal(1000, GameManager.TotalCredits);
		Assert.True(GameManager.WorldsInfo.GetWorldItemInfo(2).isBought);
		Assert.Equal(2, GameManager.SelectedWorldID);
		Assert.Null(GameObject.Find("WorldSelectionBuyButton"));

		Run("drag 640 420 240 420", "release", "seconds 2");
		// The third world costs 10000, so with 1000 left the buy is refused and the world stays
		// locked.
		Assert.Equal("10000", Text("WorldSelectionPrice"));
		Run("click WorldSelectionBuyButton", "seconds 1");
		Assert.Equal(1000, GameManager.TotalCredits);
		Assert.False(GameManager.WorldsInfo.GetWorldItemInfo(3).isBought);

		Start();
		Assert.True(GameManager.WorldsInfo.GetWorldItemInfo(2).isBought);
		Assert.Equal(2, GameManager.SelectedWorldID);
	}

	[Fact]
	public void StartARunThroughTheLoadingScreen()
	{
		Run("seconds 3");
		ToWorlds();
		Run("click WorldSelectionStartButton");
		Assert.Contains("screens: Loading", Run("show"));
		Slider loading = GameObject.Find("LoadingSlider").GetComponent<Slider>();
		bool partway = false;
		// The condition runs on every check, so partway becomes true if the slider is ever seen
		// strictly between 0 and 1. This proves the bar filled in steps rather than jumping to
		// full.
		Assert.True(Until(() => { partway |= loading.value > 0f && loading.value < 1f; return GameManager.CurrentState == State.Playing; }, 5f));
		Assert.True(partway);
		Assert.Equal(1f, loading.value);
		Assert.Contains("screens: HUD", Run("show", "seconds 1"));
		Assert.Contains(Find<SoundManager>().GetComponents<AudioSource>(), a => a.isPlaying && a.clip != null && a.clip.name == "Cubus");

		// For five seconds of play, track rows are checked to stand more than 250 units ahead of
		// the ship and none more than 200 behind it, so rows are built ahead and recycled behind
		// as it moves.
		for (int second = 0; second < 5; second++)
		{
			Run("seconds 1");
			float z = GameManager.Player.transform.position.z;
			BlockDetails[] rows = UnityEngine.Object.FindObjectsOfType<BlockDetails>();
			Assert.True(rows.Max(b => b.transform.position.z) > z + 250f, "rows built ahead of " + z);
			Assert.True(rows.Min(b => b.transform.position.z) > z - 200f, "rows recycled behind " + z);
		}
		Assert.Equal(State.Playing, GameManager.CurrentState);
	}

	[Fact]
	public void SteerLeftAndRight()
	{
		// With a debug start, god mode is on, as the developer panel test shows, so the run lasts
		// long enough to steer.
		Start(debug: true);
		StartRun();
		Transform ship = GameManager.Player.transform;
		Run("seconds 3");
		float x = ship.position.x;
		Run("key right down", "seconds 1");
		Assert.True(ship.position.x > x + 5f);
		// Moving right tilts the ship to a negative angle, and moving left tilts it to a positive
		// one.
		Assert.True(GameManager.Player.GetHorizontalTilt() < -5f);
		x = ship.position.x;
		Run("key right up", "key left down", "seconds 2");
		Assert.True(ship.position.x < x - 5f);
		Assert.True(GameManager.Player.GetHorizontalTilt() > 5f);
		x = ship.position.x;
		// A pad's left stick steers as the keys do.
		Run("key left up", "pad Xbox 360 Controller", "padaxis X 1", "seconds 1");
		Assert.True(GameManager.Player.GetHorizontalTilt() < -5f);
		Assert.True(ship.position.x > x + 1f);
		// Distance is z over 10, so z = 1234 gives 123.
		Assert.Equal((int)ship.position.z / 10, (int)GameManager.CurrentDistance);
	}

	[Fact]
	public void CollectCreditsAndAMultiplier()
	{
		Start(debug: true);
		StartRun();
		Assert.True(Until(() => GameManager.TotalCredits > 0, 20f));
		// The first pickup pays 50, and while the x2 multiplier is on a pickup pays 100.
		Assert.Equal(50, GameManager.TotalCredits);
		Assert.Equal("CREDITS +50", Text("HUDInfoText"));

		Assert.True(Until(() => PowerupManager.GetCreditMultiplier() > 1f, 200f));
		Assert.Equal(2f, PowerupManager.GetCreditMultiplier());
		Assert.NotNull(GameObject.Find("HUDMultiplierX2"));
		int credits = GameManager.TotalCredits;
		// The check refreshes credits on every call, so it passes only on a single step that adds
		// exactly 100 while the label says so.
		Assert.True(Until(() => { bool doubled = Text("HUDInfoText") == "CREDITS +100" && GameManager.TotalCredits == credits + 100; credits = GameManager.TotalCredits; return doubled; }, 5f));
		Assert.True(Until(() => PowerupManager.GetCreditMultiplier() == 1f, 30f));
		// Pickups under 2 s apart keep one combo count going: its timer restarts with each.
		float last = Time.time;
		int count = PowerupManager.collectedBonusesInRow;
		// The check fails only if the combo count drops less than 2 s after its last rise, and
		// Until must stay false for all 10 s.
		Assert.False(Until(() =>
		{
			if (PowerupManager.collectedBonusesInRow > count)
				last = Time.time;
			bool early = PowerupManager.collectedBonusesInRow < count && Time.time - last < 2f;
			count = PowerupManager.collectedBonusesInRow;
			return early;
		}, 10f));
	}

	[Fact]
	public void CrashIntoAnObstacleThenRunOutOfEnergy()
	{
		StartRun();
		// Held at full lock, the boosters fire; the crash turns them off.
		Run("key left down");
		Assert.True(Until(() => GameManager.CurrentState == State.Dead, 20f));
		Run("key left up");
		string crash = output.ToString();
		// The stop must come after the booster vibration. If that vibration never printed, IndexOf
		// returns -1 and Substring throws, which fails the test.
		Assert.Contains("Vibration: stop", crash.Substring(crash.IndexOf("Vibration: effect 111")));
		Assert.Contains("CrashReason: Explosion", crash);
		Assert.Contains("Vibration: effect", crash);
		Assert.False(GameManager.Player.gameObject.activeSelf);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<ParticleSystem>(), p => p.name.StartsWith("Explosion"));
		Assert.Contains("screens: Restart", Run("show"));

		// The replay button takes taps half a second after the screen opens; its press vibrates.
		Run("seconds 0.5");
		// The newline keeps the match from also accepting "effect 111" or "effect 10".
		Assert.Contains("Vibration: effect 1\n", Run("click RestartReplayButton"));
		Assert.True(Until(() => GameManager.CurrentState == State.Playing, 5f));
		PlayerEnergy energy = GameManager.Player.GetComponent<PlayerEnergy>();
		Assert.True(Until(() => energy.GetEnergyAmount() < 1f, 8f));
		// Emptying the tank by play means dodging every obstacle and energy pickup for half a minute: the drain is made fast.
		energy.goDown = 20f;
		Assert.True(Until(() => GameManager.CurrentState == State.Dead, 2f));
		Assert.Contains("CrashReason: EnergyOut", output.ToString());
		// Running out of energy leaves the ship object active, while a crash deactivates it.
		Assert.True(GameManager.Player.gameObject.activeSelf);
		Assert.Contains("screens: Restart", Run("show"));
	}

	[Fact]
	public void ContinueAfterTheRewardedAd()
	{
		Start(debug: true);
		StartRun();
		Assert.True(Until(() => GameManager.CurrentDistance > 310f, 60f));
		// Far enough for the offer; god mode switches only in the main menu, and 300 m without it means dodging every obstacle: set off here.
		MyDebug.GodMode = false;
		Assert.True(Until(() => GameManager.CurrentState != State.Playing, 30f));
		// A run past about 300 m ends on the continue offer instead of the restart screen.
		Assert.Contains("state: NoAds | screens: Continue", Run("show"));
		Assert.Contains("UnityAds: rewarded video watched", Run("click ContinueAdButton"));
		Assert.Contains("state: Playing | screens: HUD", Run("show"));
		Assert.True(GameManager.Player.gameObject.activeSelf);
		// The continue refills the energy to full, and a row with id 990 is in the scene.
		Assert.Equal(1f, GameManager.Player.GetComponent<PlayerEnergy>().GetEnergyAmount());
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<BlockDetails>(), b => b.id == 990);
		float z = GameManager.Player.transform.position.z;
		Run("seconds 2");
		Assert.Equal(State.Playing, GameManager.CurrentState);
		Assert.True(GameManager.Player.transform.position.z > z + 100f);
		// The camera's shakes on the way have died down and left its pitch as it was.
		float pitch = GameObject.Find("Main Camera").transform.eulerAngles.x;
		// eulerAngles.x lies in the range 0 to 360, so a level pitch can read as 359.99. Taking
		// the minimum of the angle and 360 minus the angle covers both sides of zero.
		Assert.True(Mathf.Min(pitch, 360f - pitch) < 0.01f, "pitch " + pitch);
	}

	/// <summary>
	/// On a first run the record equals the distance reached, and after a relaunch the world card
	/// still shows it.
	/// </summary>
	[Fact]
	public void GameOverSavesTheRecordSeenAfterARestart()
	{
		StartRun();
		Assert.True(Until(() => GameManager.CurrentState == State.Dead, 20f));
		int distance = (int)GameManager.CurrentDistance;
		Assert.True(distance > 10);
		Assert.Contains("screens: Restart", Run("show"));
		Assert.Equal(distance + "M", Text("RestartDistance"));
		Assert.Equal(distance + "M", Text("RestartRecord"));
		Assert.Equal(GameManager.TotalCredits.ToString(), Text("RestartCredits"));
		Assert.Contains("state: InMenus | screens: MainMenu", Run("seconds 0.5", "click RestartMenuButton", "show"));

		Start();
		Run("seconds 3");
		ToWorlds();
		Assert.Equal("RECORD: " + distance, Text("World1Record"));
	}
}
