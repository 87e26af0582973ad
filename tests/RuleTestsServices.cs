using System;
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

// Ads and the continue offer, rate-me, vibration and the premium shop's crediting.
public class AdRules : RuleTest
{
	static string Ago(double seconds)
	{
		return (DateTime.UtcNow.Ticks - TimeSpan.FromSeconds(seconds).Ticks).ToString();
	}

	[Fact]
	public void CrashOffersAContinueOnlyWhenTheAdIsFreshAndTheRunWorthIt()
	{
		Run("seconds 3");
		GameManager.WorldsInfo.GetWorldItemInfo(1).record = 1000;
		State Crash(float distance)
		{
			GameManager.LevelManager.TotalDistance = distance;
			GameManager.OnCrash();
			return GameManager.CurrentState;
		}
		// 40% of the record, five runs since the last offer: offered; then too soon, or too short.
		Assert.Equal(State.NoAds, Crash(400));
		Assert.Equal(State.Dead, Crash(400));
		Assert.Equal(State.Dead, Crash(250));
		// Beyond 1000 always offered, until the rewarded ad has been shown.
		Assert.Equal(State.NoAds, Crash(1500));
		Find<AdAdapter>().UnityAdWillShow();
		Assert.Equal(State.Dead, Crash(1500));
	}

	[Fact]
	public void GameOverShowsTheInterstitialOnlyAfterInstallAndBetweenAdsTimes()
	{
		AdAdapter ads = Find<AdAdapter>();
		const string SHOWN = "AdMob: interstitial shown";
		// Plays on until the ship crashes into the course's first obstacle, too soon for a continue offer.
		string GameOver()
		{
			return Printed(() => Assert.True(Until(() => GameManager.CurrentState == State.Dead, 20f)));
		}
		Assert.DoesNotContain(SHOWN, StartRun() + GameOver());
		PlayerPrefs.SetString("_adsFreeTime", Ago(ads.m_timeAfterGameInstalled + 1));
		Assert.Contains(SHOWN, Run("seconds 1", "click RestartReplayButton") + GameOver());
		Assert.DoesNotContain(SHOWN, Run("seconds 1", "click RestartReplayButton") + GameOver());
		PlayerPrefs.SetString("_adsShownTime", Ago(ads.m_timeBetweenAds + 1));
		Assert.Contains(SHOWN, Run("seconds 1", "click RestartReplayButton") + GameOver());
	}

	[Fact]
	public void BannerHiddenInPlayAndShownWhenPaused()
	{
		Assert.Contains("AdMob: banner hidden", StartRun());
		Assert.Contains("AdMob: banner shown", Run("click HUDPauseButton"));
	}

	[Fact]
	public void RateMeAfterThirtySessionsOnANewRecordAtMostDaily()
	{
		Run("seconds 3");
		RateMeLikeMe rate = Singleton<RateMeLikeMe>.Instance;
		int far = (int)rate.m_minimumScores + 1;
		PlayerPrefs.SetInt("TotalSessionTimes", 30);
		Assert.False(rate.IsRateMeTime(far, true));
		PlayerPrefs.SetInt("TotalSessionTimes", 31);
		Assert.False(rate.IsRateMeTime(far - 1, true));
		Assert.False(rate.IsRateMeTime(far, false));
		rate.TryShowRateMePopup(far, true);
		Assert.Equal("RateMe", GameManager.MenuSystem.p_current.name);
		Assert.False(rate.IsRateMeTime(far, true));
		PlayerPrefs.SetString("_rateMeLastTime", Ago(25 * 3600));
		Assert.True(rate.IsRateMeTime(far, true));
		PlayerPrefs.SetInt("_ratedShowTimes", 3);
		Assert.False(rate.IsRateMeTime(far, true));
	}

	[Fact]
	public void VibrationOffWithAPad()
	{
		Run("seconds 3", "pad Xbox", "click MainMenuOptionsButton", "frames 1");
		Assert.Equal(0f, PlayerPrefs.GetFloat("Vibrations", 1f));
		Assert.DoesNotContain("Vibration", Printed(VibrationManager.PlayNewRecord));
	}

	[Fact]
	public void OnePurchaseCreditedOnceAfterTheShopOpenedTwice()
	{
		Run("seconds 3", "click MainMenuPremiumShopButton", "click PremiumShopBackButton", "click MainMenuPremiumShopButton");
		// Google Play's answer to a paid purchase of the little pack.
		AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult { response = BillingResponse.OK, purchase = new GooglePurchaseTemplate { SKU = "com.runner.coins1", signature = "signature", token = "token" } });
		Run("frames 2");
		Assert.Equal(Find<ProductDatabase>().getCoinsAmount(ProductDatabase.CoinsPackagesEnum.Coins_Pack_1), GameManager.TotalCredits);
	}
}

// Gifts: the gift timer, the prize draw and each prize's effect; the option group's first look.
public class GiftRules : RuleTest
{
	[Fact]
	public void GiftTimerSurvivesARestartAndEndsAtItsTime()
	{
		TimeFromReboot timer = In<TimeFromReboot>("Restart", "RestartFreeGift");
		float skip = Get<float>(timer, "minTimeToCountWhenSkip"), applyMin = Get<float>(timer, "minTimeToCountWhenApply"), applyMax = Get<float>(timer, "maxTimeToCountWhenApply");
		// The first wait is the shorter of the two minimums.
		Assert.InRange(timer.TimeToNextGift().TotalMinutes, Mathf.Min(skip, applyMin) - 0.1, Mathf.Min(skip, applyMin));
		Assert.False(timer.IsReady());
		timer.ChooseNewTime(true);
		Start();
		timer = In<TimeFromReboot>("Restart", "RestartFreeGift");
		Assert.InRange(timer.TimeToNextGift().TotalMinutes, applyMin - 0.1, applyMax);
		PlayerPrefs.SetString("NextFreeGiftTimeFreeGift", DateTime.UtcNow.AddSeconds(-1).ToString());
		Assert.True(timer.IsReady());
		Assert.Equal("00:00", In<UnityEngine.UI.Text>("Restart", "RestartFreeGiftTimer").text);
		// A wait chosen after the last one ended counts down from its own length.
		timer.ChooseNewTime(false);
		Call(timer, "Update");
		Assert.False(timer.IsCountingDone);
	}

	[Fact]
	public void PrizesDrawnByWeightAndApplied()
	{
		RandomPrizeSupplier supplier = In<RandomPrizeSupplier>("PrizeMachine");
		supplier.Refresh();
		Prize[] prizes = supplier.GetComponentsInChildren<Prize>(true);
		float sum = prizes.Sum(p => p.GetProbablility());
		ILookup<Prize, Prize> drawn = Enumerable.Range(0, 3000).Select(_ => supplier.GetRandomPrize()).ToLookup(p => p);
		foreach (Prize prize in prizes)
		{
			double expected = 3000 * prize.GetProbablility() / sum, spread = 5 * Math.Sqrt(expected) + 1;
			Assert.InRange(drawn[prize].Count(), expected - spread, expected + spread);
		}

		CoinsPrize coins = prizes.OfType<CoinsPrize>().First();
		coins.ApplyPrize();
		prizes.OfType<ShipPrize>().Single().ApplyPrize();
		prizes.OfType<WorldPrize>().Single().ApplyPrize();
		Start();
		Assert.Equal(coins.GetAmmount(), GameManager.TotalCredits);
		Assert.True(GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.SecondShip).isBought);
		Assert.True(GameManager.WorldsInfo.GetWorldItemInfo(2).isBought);

		// With every ship and world owned they are never drawn.
		GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.SaltSHAKER).isBought = true;
		GameManager.WorldsInfo.GetWorldItemInfo(3).isBought = true;
		supplier = In<RandomPrizeSupplier>("PrizeMachine");
		supplier.Refresh();
		Assert.All(Enumerable.Range(0, 300).Select(_ => supplier.GetRandomPrize()), p => Assert.IsType<CoinsPrize>(p));
	}

	[Fact]
	public void OptionGroupOnByDefaultShowsOnWhenItsKeyIsMissing()
	{
		PlayerPrefs.DeleteKey("steering");
		Start();
		OneOfButtonsGroup touch = In<OneOfButtonsGroup>("Options", "OptionsTouchButton"), tilt = In<OneOfButtonsGroup>("Options", "OptionsTiltButton");
		Assert.True(touch.normalState[0].activeSelf);
		Assert.False(touch.turnOffState[0].activeSelf);
		Assert.False(tilt.normalState[0].activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("steering"));
	}
}

// The pad: PadController's edges and dead zone, PadMenu's moves (and the ship store's stick), and its stick repeat while paused (Invoker).
public class PadRules : RuleTest
{
	[Fact]
	public void PressAndReleaseLastOneFrameAndSmallStickValuesAreZero()
	{
		PadController pad = GameManager.PadC;
		Run("pad Xbox", "padbutton 0 down");
		Assert.Equal(1, pad.PadCount());
		Assert.True(pad.isPressed(ControllerButtons.BUTA) && pad.isDown(ControllerButtons.BUTA));
		Run("frames 1");
		Assert.False(pad.isPressed(ControllerButtons.BUTA));
		Assert.True(pad.isDown(ControllerButtons.BUTA));
		Run("padbutton 0 up");
		Assert.True(pad.isReleased(ControllerButtons.BUTA));
		Run("frames 1");
		Assert.False(pad.isReleased(ControllerButtons.BUTA));
		Run("padaxis X 0.04");
		Assert.Equal(0f, pad.getAnalog(ControllerAnalogs.LEFTX));
		Run("padaxis X 0.5");
		Assert.Equal(0.5f, pad.getAnalog(ControllerAnalogs.LEFTX));
	}

	[Fact]
	public void MenuMovesOnlyToShownNeighbours()
	{
		Start(debug: true);
		Run("seconds 3", "pad Xbox", "frames 1");
		PadMenu menu = Menu("MainMenu").GetComponent<PadMenu>();
		string Move(string hat, int value)
		{
			Run("padaxis " + hat + " " + value, "padaxis " + hat + " 0");
			return menu.Selected.name;
		}
		Assert.Equal("MainMenuPlayButton", menu.Selected.name);
		Assert.Equal("MainMenuPremiumShopButton", Move("6th", 1));
		Assert.Equal("MainMenuDebugButton", Move("5th", 1));
		Assert.Equal("MainMenuDebugButton", Move("5th", 1));
		Assert.Equal("MainMenuPremiumShopButton", Move("5th", -1));
		GameObject.Find("MainMenuDebugButton").SetActive(false);
		Assert.Equal("MainMenuPremiumShopButton", Move("5th", 1));
		Assert.Equal("MainMenuOptionsButton", Move("5th", -1));
		Assert.Equal("MainMenuPlayButton", Move("6th", -1));
		// The ship store's stick pushed up brings in the next ship, as the d-pad's up does.
		Run("click MainMenuPlayButton", "seconds 1", "padaxis Y -1", "padaxis Y 0", "seconds 1");
		Assert.Equal(ShipEnum.SaltSHAKER, Find<RoundedScroll>().GetClosestCenterItem().GetComponent<ShipStoreInteraction>().shipEnum);
		// World selection: right from back passes over the hidden buy button to start, which stays
		// selected while the carousel brings in a world not bought.
		Run("click ShipStoreBackButton", "click MainMenuPlayButton", "click ShipStoreStartButton", "seconds 1");
		menu = Menu("WorldSelection").GetComponent<PadMenu>();
		Assert.Equal("WorldSelectionStartButton", Move("6th", 1));
		Assert.Equal("WorldSelectionBackButton", Move("5th", -1));
		Assert.Equal("WorldSelectionStartButton", Move("5th", 1));
		Assert.Equal("WorldScroll", Move("6th", -1));
		Run("padaxis X 1", "padaxis X 0", "padaxis 6th 1", "padaxis 6th 0", "seconds 2");
		Assert.Equal("WorldSelectionStartButton", menu.Selected.name);
	}

	[Fact]
	public void PadPauseTakenOnceAndStickRepeatsAfterItsDelay()
	{
		StartRun();
		// Paused by the pad a second time: the release that opens the pause screen presses nothing on it.
		Run("pad Xbox", "padbutton 0 down", "padbutton 0 up", "click PauseResumeButton", "seconds 4", "padbutton 0 down", "padbutton 0 up", "frames 1");
		Assert.NotNull(GameObject.Find("PauseResumeButton"));
		PadMenu menu = Menu("Pause").GetComponent<PadMenu>();
		Assert.Equal("PauseResumeButton", menu.Selected.name);
		// With a pad the exit button takes no touch until the pad selects it.
		Assert.Contains("PauseExitButton (off)", Run("click PauseExitButton", "show"));
		Run("padaxis Y 1");
		Assert.Equal("PauseExitButton", menu.Selected.name);
		Assert.DoesNotContain("PauseExitButton (off)", Run("frames 1", "show"));
		// Time stands still; the next stick step waits 0.3 s of unscaled time.
		Run("padaxis Y -1", "frames 10");
		Assert.Equal("PauseExitButton", menu.Selected.name);
		Run("frames 10");
		Assert.Equal("PauseResumeButton", menu.Selected.name);
		Assert.Equal(0f, Time.timeScale);
	}
}
