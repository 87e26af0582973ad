// Stand-in for the Unity player: the core screens of the scene (splash, main menu, loading, HUD, pause, continue, restart, prize machine, options, rate-me) on the "Canvas".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Scene
{
	static void BuildScreens()
	{
		GameManager gm = Object.FindObjectOfType<GameManager>();
		PadController pc = gm.padController;
		GameObject canvas = UiObj("Canvas", null, 640f, 360f, 1280f, 720f);
		canvas.AddComponent<Canvas>();
		gm.menuSystem = canvas.AddComponent<MenuSystem>();
		gm.websiteName = "consoleplayer";
		Transform c = canvas.transform;

		GameObject splash = UiScreen("Splash", c);
		splash.AddComponent<MenuScreen>();
		UiText("SplashTitle", splash.transform, 640f, 420f, "LOADING");
		LoadingSimulator simulator = splash.AddComponent<LoadingSimulator>();
		simulator.slider = gm.splashSlider = UiSlider("SplashSlider", splash.transform, 640f, 300f);
		simulator.loadingTime = 2f;

		BuildMainMenu(c, gm);

		GameObject loading = UiScreen("Loading", c);
		loading.AddComponent<MenuScreen>();
		UiText("LoadingTitle", loading.transform, 640f, 420f, "LOADING WORLD");
		LoadingScreenManager loader = loading.AddComponent<LoadingScreenManager>();
		loader.slider = Object.FindObjectOfType<LevelManager>().loadingSlider = UiSlider("LoadingSlider", loading.transform, 640f, 300f);
		loader.menuSystem = gm.menuSystem;

		PadMenu hudPad = BuildHUD(c, gm);
		BuildPause(c, gm, hudPad);
		BuildContinue(c, gm);
		BuildRestart(c, gm);
		BuildRewards(c);
		BuildPrizeMachine(c);
		BuildOptions(c, gm, pc);
		BuildRateMe(c, gm);
	}

	// The prize machine's ship prize reads the store's builder, which BuildStore makes after BuildScreens.
	static void LinkScreens()
	{
		Transform canvas = GameObject.Find("Canvas").transform;
		Set(canvas.GetComponentsInChildren<ShipPrize>(true)[0], "shipStoreBuilder", canvas.GetComponentsInChildren<ShipStoreBuildier>(true)[0]);
	}

	static void BuildMainMenu(Transform c, GameManager gm)
	{
		GameObject menu = UiScreen("MainMenu", c);
		menu.AddComponent<MenuScreen>();
		UiText("MainMenuTitle", menu.transform, 640f, 600f, "RUNNER");
		PadButton play = UiPad(UiButton("MainMenuPlayButton", menu.transform, 640f, 400f, gm.OnShowShipStorePressed), PadButton.ButtonType.Default, 0);
		PadButton options = UiPad(UiButton("MainMenuOptionsButton", menu.transform, 440f, 250f, gm.OnShowOptionsPressed), PadButton.ButtonType.Default, 1);
		PadButton shop = UiPad(UiButton("MainMenuPremiumShopButton", menu.transform, 640f, 250f, gm.OnShowPremiumShopPressed), PadButton.ButtonType.Default, 2);
		// The developer panel's button is part of a debug build only.
		PadButton debug = GameManager.DEBUG_MODE ? UiPad(UiButton("MainMenuDebugButton", menu.transform, 840f, 250f, gm.OnShowDebugPanelPressed), PadButton.ButtonType.Default, 3) : null;
		PadButton achievements = UiPad(UiButton("MainMenuAchievementsButton", menu.transform, 440f, 400f, gm.OnShowAchievementsPressed), PadButton.ButtonType.Default, 4);
		PadButton leaderboards = UiPad(UiButton("MainMenuLeaderboardsButton", menu.transform, 840f, 400f, gm.OnShowLeaderboardsPressed), PadButton.ButtonType.Default, 5);
		WebPlayerIconGR web = UiImage("MainMenuWebIcon", menu.transform, 100f, 100f, 80f, 80f, Color.green).gameObject.AddComponent<WebPlayerIconGR>();
		web.gameManager = gm;
		web.gameObject.AddComponent<Button>().onClick.AddPersistentListener(web.webIconOnClik);
		GameObject ftlButton = UiButton("MainMenuFTLButton", menu.transform, 1180f, 100f);
		FTLIconButton ftl = ftlButton.AddComponent<FTLIconButton>();
		ftl.padController = gm.padController;
		ftlButton.GetComponent<Button>().onClick.AddPersistentListener(ftl.OnFTLButtonPressed);
		// The "new in store" badge on the play button.
		menu.AddComponent<ShipStoreInfo>().objectsToActivate = new[] { UiText("MainMenuPlayNew", play.transform, 640f, 440f, "NEW!").gameObject };
		UiPadMenu(menu, PadMenu.MenuType.MainMenu, play,
			new[] { null, leaderboards, shop, achievements },
			new[] { play, shop, null, null },
			new[] { play, debug, null, options },
			new[] { play, null, null, shop },
			new[] { null, play, options, null },
			new[] { null, null, debug, play });
	}

	static PadMenu BuildHUD(Transform c, GameManager gm)
	{
		GameObject hud = UiScreen("HUD", c);
		hud.AddComponent<MenuScreen>();
		GameObject player = Object.FindObjectOfType<PlayerControl>().gameObject;
		Slider energy = UiSlider("HUDEnergySlider", hud.transform, 640f, 680f);
		EnergySlider energySlider = energy.gameObject.AddComponent<EnergySlider>();
		energySlider.playerEnergy = player.GetComponent<PlayerEnergy>();
		energySlider.playerControler = player.GetComponent<PlayerControl>();
		energySlider.blinkSpeedChange = 0.25f;
		energySlider.empty = 0.2f;
		energySlider.lowEnergy = UiText("HUDLowEnergy", hud.transform, 640f, 640f, "LOW ENERGY").gameObject;

		GameObject multiplier = UiObj("HUDMultiplier", hud.transform, 100f, 600f, 80f, 80f);
		RadialTimer radial = multiplier.AddComponent<RadialTimer>();
		radial.timer = UiImage("HUDMultiplierTimer", multiplier.transform, 100f, 600f, 80f, 80f, Color.cyan).gameObject;
		radial.offset = new Vector3(0f, -40f, 0f);
		radial.speed = 4f;
		radial.multiplierIcon = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			radial.multiplierIcon[i] = UiText("HUDMultiplierX" + (i + 2), multiplier.transform, 100f, 600f, "x" + (i + 2)).gameObject;
			radial.multiplierIcon[i].SetActive(false);
		}

		gm.infoText = UiText("HUDInfoText", hud.transform, 640f, 500f, "");
		PadButton pause = UiPad(UiButton("HUDPauseButton", hud.transform, 1200f, 660f, gm.OnPausePressed), PadButton.ButtonType.Default, 0);
		return UiPadMenu(hud, PadMenu.MenuType.Game, pause);
	}

	static void BuildPause(Transform c, GameManager gm, PadMenu hudPad)
	{
		GameObject screen = UiScreen("Pause", c);
		screen.AddComponent<MenuScreen>();
		Image background = UiImage("PauseBackground", screen.transform, 640f, 360f, 1280f, 720f, new Color(0f, 0f, 0f, 0.82f));
		GameObject title = UiText("PauseTitle", screen.transform, 640f, 560f, "PAUSED").gameObject;
		GameObject resume = UiButton("PauseResumeButton", screen.transform, 640f, 400f, gm.OnResumePressed);
		GameObject exit = UiButton("PauseExitButton", screen.transform, 640f, 300f, gm.OnExitToMenuPressed);
		// Made before the pause PadMenu, so a pad's resume starts its count in the same frame as GameManager's; on its own
		// object beside the screens, so a count that a crash cuts short still ends and brings the pause button back.
		UnpauseCounting counting = gm.unpauseCounting = UiObj("PauseCounting", c, 640f, 360f, 10f, 10f).AddComponent<UnpauseCounting>();
		counting.numbers = new GameObject[3];
		for (int i = 0; i < 3; i++)
			counting.numbers[i] = UiText("PauseCount" + (3 - i), screen.transform, 640f, 360f, (3 - i).ToString()).gameObject;
		counting.objectsToDesactivate = new[] { title, resume, exit };
		counting.hudPadMenu = hudPad;
		counting.pauseButton = GameObject.Find("HUDPauseButton");
		counting.background = background.gameObject;
		PadButton padResume = UiPad(resume, PadButton.ButtonType.Default, 0);
		PadButton padExit = UiPad(exit, PadButton.ButtonType.Default, 1);
		ExitButtonDeactivator exitDeactivator = exit.AddComponent<ExitButtonDeactivator>();
		exitDeactivator.pausePadMenu = UiPadMenu(screen, PadMenu.MenuType.PauseMenu, padResume, new[] { null, null, padExit, null }, new[] { padResume, null, null, null });
		exitDeactivator.padController = gm.padController;
	}

	static void BuildContinue(Transform c, GameManager gm)
	{
		GameObject screen = UiScreen("Continue", c);
		screen.AddComponent<MenuScreen>();
		UiText("ContinueTitle", screen.transform, 640f, 560f, "CONTINUE?");
		ContinueScreenTest test = screen.AddComponent<ContinueScreenTest>();
		test.gameManager = gm;
		test.slider = UiSlider("ContinueSlider", screen.transform, 640f, 480f);
		test.m_continueTime = 10f;
		test.m_delayAtStart = 1f;
		PadButton ad = UiPad(UiButton<ButtonOnceClicked>("ContinueAdButton", screen.transform, 640f, 360f, test.AdButtonClicked), PadButton.ButtonType.OnceClicked, 0);
		PadButton close = UiPad(UiButton("ContinueCloseButton", screen.transform, 640f, 240f, test.CloseButtonClicked), PadButton.ButtonType.Default, 1);
		UiPadMenu(screen, PadMenu.MenuType.ContinueAdMenu, ad, new[] { null, null, close, null }, new[] { ad, null, null, null });
	}

	static void BuildRestart(Transform c, GameManager gm)
	{
		GameObject screen = UiScreen("Restart", c);
		RestartMenu restart = gm.restartMenu = screen.AddComponent<RestartMenu>();
		UiText("RestartTitle", screen.transform, 640f, 640f, "GAME OVER");
		restart.distanceText = UiText("RestartDistance", screen.transform, 440f, 560f, "0M");
		restart.recordText = UiText("RestartRecord", screen.transform, 840f, 560f, "0M");
		restart.creditsText = UiText("RestartCredits", screen.transform, 640f, 500f, "0");
		PadButton replay = UiPad(UiButton<ButtonOnceClicked>("RestartReplayButton", screen.transform, 540f, 380f, gm.OnReplayPressed), PadButton.ButtonType.OnceClicked, 0);
		PadButton back = UiPad(UiButton("RestartMenuButton", screen.transform, 740f, 380f, gm.OnRestartMenuBackPressed), PadButton.ButtonType.Default, 1);
		// Taps in the first half second after the screen opens are ignored.
		replay.gameObject.AddComponent<ButtonActivator>();
		back.gameObject.AddComponent<ButtonActivator>();

		// The three bonus buttons, one of which SpecialButtonActivator shows; the pad reaches the shown one through the bridge.
		GameObject special = UiObj("RestartSpecial", screen.transform, 640f, 220f, 400f, 120f);
		PadButton bridge = UiPad(special, PadButton.ButtonType.Bridge, 2);
		SpecialButtonActivator activator = special.AddComponent<SpecialButtonActivator>();

		GameObject free = UiObj("RestartFreeGift", special.transform, 640f, 220f, 200f, 100f);
		UiGiftTimer(free, "FreeGift", 10f, 20f, 1f, 2f);
		GameObject timer = UiText("RestartFreeGiftTimer", free.transform, 640f, 220f, "").gameObject;
		GameObject reward = UiObj("RestartFreeGiftReward", free.transform, 640f, 220f, 200f, 100f);
		FreeGiftButton freeGift = free.AddComponent<FreeGiftButton>();
		UiPad(UiButton("RestartFreeGiftButton", reward.transform, 640f, 220f, freeGift.OnButtonClick), PadButton.ButtonType.Default, 2);
		Set(freeGift, "coinReward", 100);
		Set(freeGift, "timerTemplate", timer);
		Set(freeGift, "rewardTemplate", reward);

		GameObject adGift = UiObj("RestartAdGift", special.transform, 640f, 220f, 200f, 100f);
		UiGiftTimer(adGift, "AdGift", 20f, 40f, 2f, 4f);
		UiText("RestartAdGiftTimer", adGift.transform, 640f, 260f, "");
		GiftForWachingAd gift = adGift.AddComponent<GiftForWachingAd>();
		GameObject adButton = UiButton("RestartAdGiftButton", adGift.transform, 640f, 220f, gift.AdButtonClicked);
		UiPad(adButton, PadButton.ButtonType.Default, 2);
		Set(gift, "coinReward", 100);
		Set(gift, "adAdapter", Object.FindObjectOfType<AdAdapter>());
		Set(gift, "playButton", adButton.AddComponent<ButtonOnceClickedTimeActivator>());
		// The gift wobbles once it can be taken, and is upright each time it shows again.
		GraphicObjectsRotator rotator = adGift.AddComponent<GraphicObjectsRotator>();
		Set(rotator, "objectsToRotate", new[] { adButton });
		Set(rotator, "rotatingCurve", new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.5f, 1f, 0f, 0f), new Keyframe(1f, 0f, 0f, 0f)));
		Set(rotator, "maxDegrees", 15f);
		Set(rotator, "repeat", true);
		Set(adButton.AddComponent<ResetObject>(), "resetRotation", true);

		GameObject like = UiObj("RestartFacebook", special.transform, 640f, 220f, 200f, 100f);
		FacebookButton facebook = like.AddComponent<FacebookButton>();
		UiButton("RestartFacebookButton", like.transform, 640f, 220f, facebook.ButtonClick);
		Set(facebook, "minSessionBetweenShow", 5);
		Set(facebook, "rewardCoins", 100);

		Set(activator, "facebookButton", facebook);
		Set(activator, "freeGiftButton", freeGift);
		Set(activator, "giftForWachingAdButton", gift);
		UiPadMenu(screen, PadMenu.MenuType.RestartMenu, replay,
			new[] { null, back, bridge, null },
			new[] { null, null, bridge, replay },
			new[] { replay, null, null, null });
	}

	// A TimeFromReboot with its own uniqeName (minutes to wait after a taken gift and after a skipped one).
	static void UiGiftTimer(GameObject go, string uniqeName, float applyMin, float applyMax, float skipMin, float skipMax)
	{
		TimeFromReboot time = go.AddComponent<TimeFromReboot>();
		Set(time, "uniqeName", uniqeName);
		Set(time, "minTimeToCountWhenApply", applyMin);
		Set(time, "maxTimeToCountWhenApply", applyMax);
		Set(time, "minTimeToCountWhenSkip", skipMin);
		Set(time, "maxTimeToCountWhenSkip", skipMax);
	}

	// The reward banner and the coin particles that the gift buttons and the prize machine find by type.
	static void BuildRewards(Transform c)
	{
		GameObject banner = UiObj("RewardInfo", c, 640f, 360f, 600f, 100f);
		RewardInfo info = banner.AddComponent<RewardInfo>();
		Set(info, "particles", new GameObject[0]);
		Set(info, "coinReward", UiText("RewardCoins", banner.transform, 640f, 360f, "COINS!").gameObject);
		Set(info, "shipReward", UiText("RewardShip", banner.transform, 640f, 360f, "NEW SHIP!").gameObject);
		Set(info, "worldReward", UiText("RewardWorld", banner.transform, 640f, 360f, "NEW WORLD!").gameObject);
		Set(info, "xPositionOverTime", Linear());
		Set(info, "backgroundFade", Linear(1f, 0f));
		Set(info, "duration", 2f);

		GameObject particle = UiImage("CoinParticle", null, 0f, 0f, 20f, 20f, Color.yellow).gameObject;
		CanvasParticles2 canvasParticle = particle.AddComponent<CanvasParticles2>();
		Set(canvasParticle, "scaleCurve", Linear(1f, 0f));
		Set(canvasParticle, "fadeCurve", Linear(1f, 0f));
		Set(canvasParticle, "minDuration", 0.5f);
		Set(canvasParticle, "maxDuration", 1f);
		PlayerLoop.MakePrefab(particle);
		GameObject points = UiObj("MyParticles", c, 640f, 360f, 400f, 200f);
		for (int i = 0; i < 4; i++)
			UiObj("MyParticlesPoint" + i, points.transform, 540f + 60f * i, 360f, 10f, 10f);
		MyParticles particles = points.AddComponent<MyParticles>();
		Set(particles, "particle", particle);
		IList types = NewList(typeof(MyParticles), "ParticleType");
		foreach (MyParticles.particleEnum type in Enum.GetValues(typeof(MyParticles.particleEnum)))
		{
			object entry = New(types);
			Set(entry, "particleEnum", type);
			Set(entry, "particleSprite", UiSprite(type + "Particle"));
			types.Add(entry);
		}
		Set(particles, "particleTypeList", types);
	}

	static void BuildPrizeMachine(Transform c)
	{
		GameObject screen = UiScreen("PrizeMachine", c);
		screen.AddComponent<MenuScreen>();
		GameObject content = UiObj("PrizeMachineContent", screen.transform, 640f, 360f, 1200f, 200f);
		GameObject prizes = UiObj("PrizeMachinePrizes", screen.transform, 640f, 360f, 10f, 10f);
		RandomPrizeSupplier supplier = prizes.AddComponent<RandomPrizeSupplier>();
		Set(supplier, "fakePower", 0.5f);
		UiPrize<CoinsPrize>(prizes.transform, "PrizeCoins", "COINS", 500, 8f);
		UiPrize<CoinsPrize>(prizes.transform, "PrizeFewCoins", "COINS", 100, 12f);
		ShipPrize ship = UiPrize<ShipPrize>(prizes.transform, "PrizeShip", "SHIP", 0, 2f);
		IList shipIcons = NewList(typeof(ShipPrize), "shipIcon");
		foreach (ShipEnum type in Enum.GetValues(typeof(ShipEnum)))
		{
			object icon = New(shipIcons);
			Set(icon, "shipEnum", type);
			Set(icon, "iconSprite", UiSprite(type + "Icon"));
			shipIcons.Add(icon);
		}
		Set(ship, "shipIconList", shipIcons);
		WorldPrize world = UiPrize<WorldPrize>(prizes.transform, "PrizeWorld", "WORLD", 0, 1f);
		IList worldIcons = NewList(typeof(WorldPrize), "worldIcon");
		for (int id = 2; id <= 3; id++)
		{
			object icon = New(worldIcons);
			Set(icon, "worldID", id);
			Set(icon, "iconSprite", UiSprite("World" + id + "Icon"));
			worldIcons.Add(icon);
		}
		Set(world, "worldIconList", worldIcons);

		GameObject card = UiObj("PrizeCard", null, 0f, 0f, 150f, 150f);
		PrizeItemInteraction item = card.AddComponent<PrizeItemInteraction>();
		item.bounds = card.GetComponent<RectTransform>();
		item.iconImage = UiImage("PrizeCardIcon", card.transform, 0f, 20f, 100f, 100f, Color.white);
		item.nameText = UiText("PrizeCardName", card.transform, 0f, -40f, "");
		item.ammountText = UiText("PrizeCardAmount", card.transform, 0f, -60f, "");
		PlayerLoop.MakePrefab(card);

		PrizeMachine machine = screen.AddComponent<PrizeMachine>();
		Set(machine, "selectedCurveOverTime", Linear());
		Set(machine, "snapCurve", Linear(0f, 0f));
		Set(machine, "prizeMachineClip", new AudioClip { name = "PrizeMachineClick" });
		Set(machine, "itemAmmount", 30);
		Set(machine, "machineTime", 3f);
		Set(machine, "prizeItemPrefab", card);
		Set(machine, "prizeDB", prizes);
		Set(machine, "content", content);
		Set(machine, "randomPrizeSupplier", supplier);
		Set(machine, "audioSource", screen.AddComponent<AudioSource>());
		PrizeWonAnimation won = screen.AddComponent<PrizeWonAnimation>();
		Set(won, "scaleFrequency", 1f);
		Set(won, "scaleCurve", Linear());
		Set(won, "maxScale", new Vector3(1.2f, 1.2f, 1f));
		Set(won, "minScale", Vector3.one);
	}

	static T UiPrize<T>(Transform parent, string name, string prizeName, int amount, float probability) where T : Prize
	{
		T prize = UiObj(name, parent, 640f, 360f, 10f, 10f).AddComponent<T>();
		Set(prize, "name", prizeName);
		Set(prize, "ammount", amount);
		Set(prize, "probablility", probability);
		Set(prize, "iconSprite", UiSprite(name + "Icon"));
		Set(prize, "audioClip", new AudioClip { name = name + "Sound" });
		return prize;
	}

	static void BuildOptions(Transform c, GameManager gm, PadController pc)
	{
		GameObject screen = UiScreen("Options", c);
		screen.AddComponent<MenuScreen>();
		UiText("OptionsTitle", screen.transform, 640f, 660f, "OPTIONS");
		SoundManager sound = Object.FindObjectOfType<SoundManager>();
		Slider music = UiSlider("OptionsMusicSlider", screen.transform, 640f, 580f, true);
		Slider sfx = UiSlider("OptionsSoundSlider", screen.transform, 640f, 500f, true);
		Set(sound, "musicSlider", music);
		Set(sound, "soundSlider", sfx);
		PadButton musicMute = UiPad(UiButton("OptionsMusicMuteButton", screen.transform, 400f, 580f, sound.Mute_UnmuteMusic), PadButton.ButtonType.MusicToggle, 0);
		PadButton soundMute = UiPad(UiButton("OptionsSoundMuteButton", screen.transform, 400f, 500f, sound.Mute_UnmuteSound), PadButton.ButtonType.SoundToggle, 1);
		UiSliderVisual(music, musicMute.transform, "OptionsMusic", "MUSIC");
		UiSliderVisual(sfx, soundMute.transform, "OptionsSound", "SOUND");

		GameObject steering = UiObj("OptionsSteering", screen.transform, 640f, 400f, 400f, 60f);
		GUIButtonPressedOptions steeringButton = UiToggle(steering.transform, "OptionsSteeringButton", "Steering", PlayerInput.TOUCH_INPUT, 640f, 400f);
		GameObject vibration = UiObj("OptionsVibration", screen.transform, 640f, 320f, 400f, 60f);
		GUIButtonPressedOptions vibrationsButton = UiToggle(vibration.transform, "OptionsVibrationsButton", "Vibrations", 1, 640f, 320f);
		PadButton touch = UiPad(UiGroup(screen.transform, "OptionsTouchButton", 1, true, 540f, 240f), PadButton.ButtonType.Default, 2);
		PadButton tilt = UiPad(UiGroup(screen.transform, "OptionsTiltButton", 2, false, 740f, 240f), PadButton.ButtonType.Default, 3);

		PadDetector detector = screen.AddComponent<PadDetector>();
		detector.padController = pc;
		detector.Steering = steering;
		detector.Vibration = vibration;
		detector.steeringButton = steeringButton;
		detector.vibrationsButton = vibrationsButton;

		PadButton back = UiPad(UiButton("OptionsBackButton", screen.transform, 640f, 120f, gm.OnBackPressed), PadButton.ButtonType.Default, 4);
		PadMenu pad = UiPadMenu(screen, PadMenu.MenuType.OptionsMenu, musicMute,
			new[] { null, null, soundMute, null },
			new[] { musicMute, null, touch, null },
			new[] { soundMute, tilt, back, null },
			new[] { soundMute, null, back, touch },
			new[] { touch, null, null, null });
		pad.musicSlider = music;
		pad.soundSlider = sfx;
	}

	// A sound slider snaps low values to 0 (off), and the texts under its mute button follow it.
	static void UiSliderVisual(Slider slider, Transform button, string name, string label)
	{
		slider.gameObject.AddComponent<SliderFillDeactivator>().turnOffValue = 0.05f;
		Button_SliderVisual visual = slider.gameObject.AddComponent<Button_SliderVisual>();
		Set(visual, "objectsInActiveState", new[] { UiText(name + "On", button, button.position.x, button.position.y, label + " ON").gameObject });
		Set(visual, "objectsInDeactiveState", new[] { UiText(name + "Off", button, button.position.x, button.position.y, label + " OFF").gameObject });
	}

	// An on/off option saved under key as 1 or 0: pointer down shows the pressed look, pointer up flips it.
	static GUIButtonPressedOptions UiToggle(Transform parent, string name, string key, int defaultValue, float x, float y)
	{
		GameObject go = UiImage(name, parent, x, y, 300f, 60f, Color.gray).gameObject;
		GUIButtonPressedOptions toggle = go.AddComponent<GUIButtonPressedOptions>();
		toggle.buttonName = key;
		Set(toggle, "defaultValue", defaultValue);
		toggle.normalState = new List<GameObject> { UiText(name + "On", go.transform, x, y, key.ToUpper() + ": ON").gameObject };
		toggle.turnOffState = new List<GameObject> { UiText(name + "Off", go.transform, x, y, key.ToUpper() + ": OFF").gameObject };
		toggle.pressedStateAfterNormal = new List<GameObject> { UiText(name + "PressedOn", go.transform, x, y, key.ToUpper() + ": ON*").gameObject };
		toggle.pressedStateAfterOff = new List<GameObject> { UiText(name + "PressedOff", go.transform, x, y, key.ToUpper() + ": OFF*").gameObject };
		return toggle;
	}

	// One button of the steering radio group: on while the shared "steering" key holds its value.
	static GameObject UiGroup(Transform parent, string name, int value, bool on, float x, float y)
	{
		GameObject go = UiButton(name, parent, x, y);
		OneOfButtonsGroup group = go.AddComponent<OneOfButtonsGroup>();
		go.GetComponent<Button>().onClick.AddPersistentListener(group.OnClick);
		Set(group, "valueWhenActive", value);
		Set(group, "defaultState", UiEnum(typeof(OneOfButtonsGroup), "buttonState", on ? 0 : 1));
		string label = name.Replace("Options", "").Replace("Button", "").ToUpper();
		group.normalState = new List<GameObject> { UiText(name + "On", go.transform, x, y, label + " [X]").gameObject };
		group.turnOffState = new List<GameObject> { UiText(name + "Off", go.transform, x, y, label + " [ ]").gameObject };
		return go;
	}

	static void BuildRateMe(Transform c, GameManager gm)
	{
		GameObject screen = UiScreen("RateMe", c);
		screen.AddComponent<MenuScreen>();
		UiText("RateMeTitle", screen.transform, 640f, 600f, "ENJOYING THE GAME?");
		UiText("DistanceMeters", screen.transform, 540f, 500f, "0M");
		UiText("RecordMeters", screen.transform, 740f, 500f, "0M");
		RateMe rate = screen.AddComponent<RateMe>();
		rate.gameManager = gm;
		PadButton rateButton = UiPad(UiButton("RateMeRateButton", screen.transform, 440f, 360f, rate.RateMeButtonClicked), PadButton.ButtonType.Default, 0);
		PadButton likeButton = UiPad(UiButton("RateMeLikeButton", screen.transform, 640f, 360f, Object.FindObjectOfType<RateMeLikeMe>().OnLikeMeClicked), PadButton.ButtonType.Default, 1);
		PadButton closeButton = UiPad(UiButton("RateMeCloseButton", screen.transform, 840f, 360f, rate.CloseButtonClicked), PadButton.ButtonType.Default, 2);
		UiPadMenu(screen, PadMenu.MenuType.MainMenu, rateButton,
			new[] { null, likeButton, null, null },
			new[] { null, closeButton, null, rateButton },
			new[] { null, null, null, likeButton });
	}

	// A UI object: a RectTransform centred at (x, y) in screen pixels.
	static GameObject UiObj(string name, Transform parent, float x, float y, float width, float height)
	{
		GameObject go = new GameObject(name);
		RectTransform rect = go.AddComponent<RectTransform>();
		if (parent != null)
			rect.SetParent(parent);
		rect.position = new Vector3(x, y, 0f);
		rect.localScale = Vector3.one;
		rect.sizeDelta = new Vector2(width, height);
		return go;
	}

	static GameObject UiScreen(string name, Transform canvas)
	{
		return UiObj(name, canvas, 640f, 360f, 1280f, 720f);
	}

	static Image UiImage(string name, Transform parent, float x, float y, float width, float height, Color color)
	{
		Image image = UiObj(name, parent, x, y, width, height).AddComponent<Image>();
		image.color = color;
		return image;
	}

	static Text UiText(string name, Transform parent, float x, float y, string text)
	{
		Text label = UiObj(name, parent, x, y, 300f, 40f).AddComponent<Text>();
		label.text = text;
		label.color = Color.white;
		return label;
	}

	static GameObject UiButton(string name, Transform parent, float x, float y, params UnityAction[] calls)
	{
		return UiButton<Button>(name, parent, x, y, calls);
	}

	static GameObject UiButton<T>(string name, Transform parent, float x, float y, params UnityAction[] calls) where T : Button
	{
		GameObject go = UiImage(name, parent, x, y, 160f, 60f, new Color(0.2f, 0.6f, 0.2f)).gameObject;
		Button button = go.AddComponent<T>();
		foreach (UnityAction call in calls)
			button.onClick.AddPersistentListener(call);
		return go;
	}

	// A 0..1 slider with its "Fill" image (EnergySlider blinks the child of that name).
	// Only the options' sliders take the pointer; the others are progress bars.
	static Slider UiSlider(string name, Transform parent, float x, float y, bool interactable = false)
	{
		GameObject go = UiObj(name, parent, x, y, 400f, 30f);
		Slider slider = go.AddComponent<Slider>();
		slider.interactable = interactable;
		slider.fillRect = UiImage("Fill", go.transform, x, y, 400f, 30f, Color.yellow).GetComponent<RectTransform>();
		return slider;
	}

	static Sprite UiSprite(string name)
	{
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}

	static object UiEnum(Type owner, string nested, int value)
	{
		return Enum.ToObject(owner.GetNestedType(nested, BindingFlags.NonPublic), value);
	}

	// Pad navigation: the button's PadButton and its "Highlight" child, which the pad menus switch on for the selection.
	static PadButton UiPad(GameObject go, PadButton.ButtonType type, int id)
	{
		PadButton pad = go.AddComponent<PadButton>();
		pad.button = type;
		pad.buttonId = id;
		UiHighlight(go);
		return pad;
	}

	static void UiHighlight(GameObject go)
	{
		RectTransform rect = go.GetComponent<RectTransform>();
		GameObject highlight = UiImage(go.name + "Highlight", go.transform, rect.position.x, rect.position.y, rect.sizeDelta.x + 10f, rect.sizeDelta.y + 10f, Color.yellow).gameObject;
		highlight.tag = "Highlight";
		highlight.SetActive(false);
	}

	// neighbours[i] are button i's up, right, down and left; one button alone has none.
	static PadMenu UiPadMenu(GameObject screen, PadMenu.MenuType type, PadButton reset, params PadButton[][] neighbours)
	{
		PadMenu pad = screen.AddComponent<PadMenu>();
		pad.menu = type;
		pad.button = ControllerButtons.BUTA;
		pad.resetPosition = reset;
		if (neighbours.Length == 0)
			neighbours = new[] { new PadButton[4] };
		pad.Buttons = new PadButtonArray[neighbours.Length];
		for (int i = 0; i < neighbours.Length; i++)
			pad.Buttons[i] = new PadButtonArray { PBArray = neighbours[i] };
		return pad;
	}
}
