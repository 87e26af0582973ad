// Stand-in for the Unity player: the store screens of the scene (ship store, upgrade info, world selection, premium shop, cloud conflict, developer panel with --debug).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scene
{
	static void BuildStore()
	{
		Transform canvas = GameObject.Find("Canvas").transform;
		GameManager gm = Object.FindObjectOfType<GameManager>();
		PadController pc = gm.padController;
		ShipStoreManager ssm = BuildShipStore(canvas, gm);
		BuildUpgradeInfo(canvas, ssm);
		BuildWorldSelection(canvas, gm, pc);
		BuildPremiumShop(canvas, gm);
		BuildCloudConflict(canvas, gm);
		if (GameManager.DEBUG_MODE)
			BuildDebugPanel(canvas, gm);
	}

	static ShipStoreManager BuildShipStore(Transform canvas, GameManager gm)
	{
		GameObject store = UiScreen("ShipStore", canvas);
		store.AddComponent<ShipStoreMenu>();
		PadMenuShipStore pad = store.AddComponent<PadMenuShipStore>();
		ShipStoreManager ssm = store.AddComponent<ShipStoreManager>();
		pad.ssm = ssm;
		pad.buttons = new GameObject[3 * 10 + 9];
		UiText("ShipStoreTitle", store.transform, 640f, 680f, "SHIP STORE");

		GameObject scroll = UiObj("ContentScroll", store.transform, 640f, 360f, 1280f, 720f);
		GameObject content = UiObj("ShipStoreContent", scroll.transform, 640f, 360f, 1280f, 720f);
		RoundedScroll rs = scroll.AddComponent<RoundedScroll>();
		rs.content = content;
		rs.values16_9 = new RoundedScroll.RoundedScrollValues();
		rs.values16_9.xCurve = Linear(1.25f, -0.25f);
		rs.values16_9.yCurve = Linear(0.5f, 0.5f);
		rs.values4_3 = rs.values16_9;
		RatioScaler ratio = store.AddComponent<RatioScaler>();
		ratio.target = scroll.GetComponent<RectTransform>();
		ratio.scale16_9 = ratio.scale4_3 = 1f;

		// The drag band across the middle of the screen; dragging left brings the next ship in.
		GameObject area = UiObj("ShipStoreScrollArea", store.transform, 640f, 360f, 1280f, 720f);
		GameObject band = UiObj("ShipStoreScrollBand", area.transform, 640f, 360f, 1280f, 432f);
		band.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0.2f);
		band.GetComponent<RectTransform>().anchorMax = new Vector2(1f, 0.8f);
		ScrollAreaReceiver receiver = band.AddComponent<ScrollAreaReceiver>();
		receiver.xAxis = receiver.reflectX = true;
		area.AddComponent<ScrollAreaManager>();
		area.AddComponent<ScrollAreaInput>().ignoreList = new List<RectTransform>();

		GameObject builderObject = UiObj("ShipStoreBuilder", store.transform, 0f, 0f, 0f, 0f);
		ShipStoreBuildier builder = builderObject.AddComponent<ShipStoreBuildier>();
		builder.shipStoreHolder = content.GetComponent<RectTransform>();
		builder.shipStoreItemPrefab = StoreShipCard();
		builder.upgradeStoreItemPrefab = StoreUpgradeSlot();
		builder.upgradeStoreItemDisabledPrefab = UiImage("UpgradeStoreItemDisabled", null, 0f, 0f, 280f, 50f, Color.gray).gameObject;
		PlayerLoop.MakePrefab(builder.upgradeStoreItemDisabledPrefab);
		builder.upgradeDefinitionContainer = builderObject.AddComponent<UpgradeDefinitionContainer>();
		Set(builder.upgradeDefinitionContainer, "upgradeDefinitionList", new List<UpgradeDefinition> {
			StoreUpgradeDefinition(UpgradeEnum.Battery, "BATTERY", "Energy drains slower."),
			StoreUpgradeDefinition(UpgradeEnum.Coins, "COINS", "More credits on the course."),
			StoreUpgradeDefinition(UpgradeEnum.Magnet, "MAGNET", "Pickups are drawn in from further away."),
			StoreUpgradeDefinition(UpgradeEnum.Multiplier, "MULTIPLIER", "Credit multipliers last longer.") });
		builder.shipDefinitionList = new List<ShipDefinition> {
			StoreShip(builderObject.transform, ShipEnum.FirstShip, "FIRST SHIP", 0, true,
				StoreUpgrade(UpgradeEnum.Battery, 100), StoreUpgrade(UpgradeEnum.Magnet, 150), StoreUpgrade(UpgradeEnum.Multiplier, 200)),
			StoreShip(builderObject.transform, ShipEnum.SecondShip, "SECOND SHIP", 5000, false,
				StoreUpgrade(UpgradeEnum.Battery, 150), StoreUpgrade(UpgradeEnum.Coins, 200), StoreUpgrade(UpgradeEnum.Magnet, 250)),
			StoreShip(builderObject.transform, ShipEnum.SaltSHAKER, "SALT SHAKER", 15000, false,
				StoreUpgrade(UpgradeEnum.Battery, 200), StoreUpgrade(UpgradeEnum.Coins, 250)) };

		// Pad ids 1 (the centred ship), 2 (back) and 3 (start); the cards' buttons add their own.
		GameObject center = UiObj("ShipStoreCenter", store.transform, 640f, 360f, 320f, 420f);
		StorePadShip(center, 1, null).highlight = center.transform.GetChild(0).gameObject;
		// The camera that renders the 3D ship into the centre window.
		ShipRenderCamera render = Obj("ShipStoreCamera", store.transform).AddComponent<ShipRenderCamera>();
		render.renderWindow = center.GetComponent<RectTransform>();
		render.cameraSource = render.gameObject.AddComponent<Camera>();
		GameObject back = UiButton("ShipStoreBackButton", store.transform, 100f, 60f, gm.OnBackPressed);
		StorePadShip(back, 2, null).resetable = true;
		GameObject start = UiButton("ShipStoreStartButton", store.transform, 1180f, 60f, ssm.OnShopExitConfirmed, GameManager.OnShowWorldSelectionPressedStatic);
		StorePadShip(start, 3, null).resetable = true;
		ssm.activeStartButton = start;
		ssm.inactiveStartButton = UiImage("ShipStoreStartLocked", store.transform, 1180f, 60f, 160f, 60f, Color.gray).gameObject;
		return ssm;
	}

	static GameObject StoreShipCard()
	{
		GameObject card = UiImage("ShipStoreItem", null, 0f, 0f, 300f, 400f, new Color(0.2f, 0.2f, 0.3f)).gameObject;
		ShipStoreVisual visual = card.AddComponent<ShipStoreVisual>();
		ShipStoreInteraction interaction = card.AddComponent<ShipStoreInteraction>();
		interaction.button = card.GetComponent<RectTransform>();
		visual.iconIamge = UiImage("ShipIcon", card.transform, 0f, 80f, 160f, 160f, Color.white);
		visual.nameAnimation = StoreAnimation(card, "ShipNameHolder", 180f);
		visual.nameText = UiText("ShipName", visual.nameAnimation.animateStuff, 0f, 180f, "");
		UiButton("ShipStoreGoButton", visual.nameAnimation.animateStuff, 120f, 180f, interaction.WorldSelectScreen);
		visual.priceAnimation = StoreAnimation(card, "ShipPriceHolder", -30f);
		visual.priceText = UiText("ShipPrice", visual.priceAnimation.animateStuff, 0f, -30f, "");
		visual.buyAnimation = StoreAnimation(card, "ShipBuyHolder", -90f);
		GameObject buy = UiButton("ShipStoreBuyButton", visual.buyAnimation.animateStuff, 0f, -90f, interaction.BuyWithCoins);
		StorePadShip(buy, 4, null);
		visual.buyButtonImage = buy;
		visual.butButton = buy.GetComponent<Button>();
		visual.buyNormalSprite = UiSprite("store_buyButton");
		visual.buyGraySprite = UiSprite("store_buyButton_gray");
		visual.upgradeAnimation = StoreAnimation(card, "ShipUpgradeHolder", -260f);
		visual.upgradeHolder = visual.upgradeAnimation.animateStuff;
		visual.lockAffordable = UiImage("ShipLockAffordable", card.transform, 0f, 80f, 60f, 60f, Color.yellow).gameObject;
		visual.lockNotAffordable = UiImage("ShipLockNotAffordable", card.transform, 0f, 80f, 60f, 60f, Color.red).gameObject;
		PlayerLoop.MakePrefab(card);
		return card;
	}

	static GameObject StoreUpgradeSlot()
	{
		GameObject slot = UiImage("UpgradeStoreItem", null, 0f, 0f, 280f, 50f, new Color(0.3f, 0.3f, 0.4f)).gameObject;
		UpgradeStoreVisual visual = slot.AddComponent<UpgradeStoreVisual>();
		UpgradeStoreInteraction interaction = slot.AddComponent<UpgradeStoreInteraction>();
		visual.iconImage = UiImage("UpgradeIcon", slot.transform, -120f, 0f, 40f, 40f, Color.white);
		visual.nameText = UiText("UpgradeName", slot.transform, -60f, 10f, "");
		visual.priceText = UiText("UpgradePrice", slot.transform, 60f, 10f, "");
		GameObject bar = UiObj("UpgradeProgress", slot.transform, 0f, -15f, 120f, 10f);
		visual.progressBar = bar.AddComponent<ProgressBar>();
		visual.progressBar.slicePrefab = UiImage("UpgradeSlice", null, 0f, 0f, 5f, 10f, Color.white).gameObject;
		PlayerLoop.MakePrefab(visual.progressBar.slicePrefab);
		visual.progressBar.maxSliceQuantity = 20;
		visual.progressBar.spacing = 6f;
		visual.progressBar.boughtColor = Color.green;
		visual.progressBar.availableColor = Color.white;
		visual.progressBar.lockedColor = Color.gray;
		GameObject buy = UiButton("UpgradeBuyButton", slot.transform, 100f, 0f, interaction.BuyUpgradeWithCoins);
		visual.plusImage = buy.GetComponent<Image>();
		visual.plusActiveSprite = UiSprite("store_shipSkil_buyButton");
		visual.plusGraySprite = UiSprite("store_shipSkil_buyButton_gray");
		visual.plusImage.sprite = visual.plusGraySprite;
		StorePadShip(buy, 5, visual.plusImage).hangInput = true;
		// PadMenuShipStore tells the info button by this name.
		GameObject info = UiButton("ButtonInfo", slot.transform, 130f, 0f, interaction.InfoPopUp);
		StorePadShip(info, 6, visual.plusImage).hangInput = true;
		slot.AddComponent<StoreSlotNames>().buyButton = buy;
		PlayerLoop.MakePrefab(slot);
		return slot;
	}

	static ShipStoreAnimation StoreAnimation(GameObject card, string holder, float y)
	{
		ShipStoreAnimation animation = card.AddComponent<ShipStoreAnimation>();
		animation.animateStuff = UiObj(holder, card.transform, 0f, y, 300f, 60f).GetComponent<RectTransform>();
		animation.animationSpeed = 20f;
		animation.xMoveCurve = Linear(0f, 0f);
		animation.scaleCurve = Linear();
		animation.startScale = 0.5f;
		animation.endScale = 1f;
		return animation;
	}

	static ShipDefinition StoreShip(Transform parent, ShipEnum type, string shipName, int price, bool ownByDefault, params Upgrade[] upgrades)
	{
		ShipDefinition ship = UiObj("Ship" + type, parent, 0f, 0f, 0f, 0f).AddComponent<ShipDefinition>();
		Set(ship, "shipModel", ShipModels[(int)type]);
		Set(ship, "shipEnum", type);
		Set(ship, "shipName", shipName);
		Set(ship, "shipIcon", UiSprite("ship_" + type));
		Set(ship, "price", price);
		Set(ship, "ownByDefault", ownByDefault);
		Set(ship, "upgradeList", new List<Upgrade>(upgrades));
		return ship;
	}

	// Levels 1 to 20: UpgradeToMultiplierAdapter gives level / 20, so the top level is the full effect.
	static Upgrade StoreUpgrade(UpgradeEnum type, int price)
	{
		Upgrade upgrade = new Upgrade();
		Set(upgrade, "type", type);
		Set(upgrade, "minValue", 1);
		Set(upgrade, "maxValue", 20);
		Set(upgrade, "price", price);
		return upgrade;
	}

	static UpgradeDefinition StoreUpgradeDefinition(UpgradeEnum type, string upgradeName, string comment)
	{
		UpgradeDefinition definition = new UpgradeDefinition();
		Set(definition, "type", type);
		Set(definition, "icon", UiSprite("upgrade_" + type));
		Set(definition, "comment", comment);
		Set(definition, "name", upgradeName);
		return definition;
	}

	static void BuildUpgradeInfo(Transform canvas, ShipStoreManager ssm)
	{
		GameObject screen = UiScreen("UpgradeInfoScreen", canvas);
		UpgradeInfoScreen info = screen.AddComponent<UpgradeInfoScreen>();
		Set(info, "upgradeName", UiText("UpgradeInfoName", screen.transform, 640f, 500f, ""));
		Set(info, "commentText", UiText("UpgradeInfoComment", screen.transform, 640f, 400f, ""));
		Set(info, "spriteHolder", UiImage("UpgradeInfoIcon", screen.transform, 640f, 300f, 100f, 100f, Color.white));
		GameObject close = UiButton("UpgradeInfoScreenCloseButton", screen.transform, 640f, 150f, ssm.OnUpgradeInfoScreenClick);
		UiPadMenu(screen, PadMenu.MenuType.UpgradeInfoMenu, UiPad(close, PadButton.ButtonType.Default, 0));
		ssm.upgradeInfoScreen = info;
		ssm.GetComponent<PadMenuShipStore>().hintMenu = info;
	}

	static void BuildWorldSelection(Transform canvas, GameManager gm, PadController pc)
	{
		GameObject screen = UiScreen("WorldSelection", canvas);
		WorldMenu menu = screen.AddComponent<WorldMenu>();
		WorldSelectManager manager = screen.AddComponent<WorldSelectManager>();
		UiText("WorldSelectionTitle", screen.transform, 640f, 680f, "SELECT WORLD");

		GameObject scroll = UiObj("WorldScroll", screen.transform, 640f, 420f, 1280f, 240f);
		GameObject content = UiObj("WorldScrollContent", scroll.transform, 640f, 420f, 1280f, 240f);
		ScrollRect scrollRect = scroll.AddComponent<ScrollRect>();
		scrollRect.content = content.GetComponent<RectTransform>();
		ShopScroll shopScroll = scroll.AddComponent<ShopScroll>();
		shopScroll.snapPoint = UiObj("WorldSnapPoint", screen.transform, 640f, 420f, 10f, 10f).GetComponent<RectTransform>();
		shopScroll.zoomDistance = 200f;
		ButtonScrollableAxisX axis = scroll.AddComponent<ButtonScrollableAxisX>();
		axis.tolerateDistance = 20f;
		string[] names = { "CUBUS", "DESERTUM", "SPHAERA" };
		int[] distances = { 0, 3000, 5000 };
		int[] prices = { 0, 5000, 10000 };
		for (int i = 0; i < 3; i++)
		{
			float x = 640f + 400f * i;
			GameObject item = UiImage("World" + (i + 1), content.transform, x, 420f, 300f, 200f, new Color(0.2f, 0.3f, 0.2f)).gameObject;
			item.tag = "ScrollItem";
			WorldItemInteraction world = item.AddComponent<WorldItemInteraction>();
			world.worldID = i + 1;
			world.name = names[i];
			world.distanceToWin = distances[i];
			world.priceCoins = prices[i];
			world.worldNameText = UiText("World" + (i + 1) + "Name", item.transform, x, 480f, "");
			world.worldRecordText = UiText("World" + (i + 1) + "Record", item.transform, x, 360f, "");
			world.lockImageObject = UiImage("World" + (i + 1) + "Lock", item.transform, x, 420f, 60f, 60f, Color.red).gameObject;
			StoreWorldPointer pointer = item.AddComponent<StoreWorldPointer>();
			pointer.down.AddPersistentListener(axis.StartDrag);
			pointer.up.AddPersistentListener(axis.EndDrag);
		}

		GameObject buyPanel = UiObj("WorldSelectionBuyPanel", screen.transform, 640f, 200f, 600f, 100f);
		BuyButtonsVisual buyVisual = buyPanel.AddComponent<BuyButtonsVisual>();
		buyVisual.coinPriceText = UiText("WorldSelectionPrice", buyPanel.transform, 640f, 220f, "");
		buyVisual.distanceText = UiText("WorldSelectionDistance", buyPanel.transform, 540f, 180f, "");
		buyVisual.worldText = UiText("WorldSelectionDistanceWorld", buyPanel.transform, 740f, 180f, "");
		GameObject buy = UiButton("WorldSelectionBuyButton", buyPanel.transform, 640f, 130f, manager.BuyWorldWithCoins);
		buyVisual.buyCoinsButton = buy.GetComponent<Button>();
		buyVisual.buyCoinsImage = buy.GetComponent<Image>();
		buyVisual.normalBuyCoins = buyVisual.buyCoinsImage.sprite = UiSprite("BTN_buyCoins");
		buyVisual.disabledBuyCoins = UiSprite("BTN_buyCoins_bw");

		// Below the carousel, so a tap on the next world's card reaches the card.
		GameObject ranking = UiObj("WorldSelectionRanking", screen.transform, 1000f, 270f, 200f, 100f);
		ranking.AddComponent<CanvasGroup>();
		RankingVisual rankingVisual = ranking.AddComponent<RankingVisual>();
		rankingVisual.holder = UiObj("WorldSelectionRankingHolder", ranking.transform, 1000f, 270f, 200f, 100f);
		rankingVisual.rankingText = UiText("WorldSelectionRank", rankingVisual.holder.transform, 1000f, 290f, "");
		rankingVisual.rankingButton = UiButton("WorldSelectionRankingButton", rankingVisual.holder.transform, 1000f, 250f, rankingVisual.OnRankingPressed).GetComponent<Button>();

		GameObject rankInfo = UiObj("WorldSelectionRankInfo", screen.transform, 640f, 620f, 400f, 40f);
		RankingUpdater updater = rankInfo.AddComponent<RankingUpdater>();
		updater.holder = UiObj("WorldSelectionRankInfoHolder", rankInfo.transform, 640f, 620f, 400f, 40f);
		updater.text = UiText("WorldSelectionRankInfoPlace", updater.holder.transform, 560f, 620f, "");
		updater.worldNamer = UiText("WorldSelectionRankInfoWorld", updater.holder.transform, 720f, 620f, "").gameObject.AddComponent<WorldNamer>();

		GameObject start = UiButton("WorldSelectionStartButton", screen.transform, 1180f, 60f, gm.OnStartGamePressed);
		start.GetComponent<Image>().sprite = UiSprite("BTN_03");
		menu.startButton = start.GetComponent<Button>();
		GameObject back = UiButton("WorldSelectionBackButton", screen.transform, 100f, 60f, gm.OnBackPressed);

		// Pad: 0 start, 1 the world scroll, 2 buy, 3 back; neighbours are up, right, down, left.
		PadButton padStart = UiPad(start, PadButton.ButtonType.WorldButton, 0);
		PadButton padScroll = UiPad(scroll, PadButton.ButtonType.WorldScroll, 1);
		PadButton padBuy = UiPad(buy, PadButton.ButtonType.WorldButton, 2);
		PadButton padBack = UiPad(back, PadButton.ButtonType.Default, 3);
		PadMenu pad = UiPadMenu(screen, PadMenu.MenuType.WorldMenu, padScroll,
			new[] { padScroll, null, null, padBack }, new[] { padStart, padBack, padBuy, null },
			new[] { padScroll, padStart, null, padBack }, new[] { padScroll, padBuy, null, null });
		PadRectScrollInput padScrollInput = scroll.AddComponent<PadRectScrollInput>();
		padScrollInput.scrollRect = scrollRect;
		padScrollInput.moveVelocity = 1000f;
		padScrollInput.pm = pad;
		padScrollInput.pc = pc;
	}

	static void BuildPremiumShop(Transform canvas, GameManager gm)
	{
		GameObject screen = UiScreen("PremiumShop", canvas);
		screen.AddComponent<MenuScreen>();
		PremiumShop shop = screen.AddComponent<PremiumShop>();
		IAPManager iap = screen.AddComponent<IAPManager>();
		ProductDatabase database = Object.FindObjectOfType<ProductDatabase>();
		ProductManager products = Object.FindObjectOfType<ProductManager>();
		UiText("PremiumShopTitle", screen.transform, 640f, 680f, "PREMIUM SHOP");
		Set(shop, "productDatabase", database);
		Set(shop, "coinsText", UiText("PremiumShopCoins", screen.transform, 640f, 620f, ""));
		string[] packs = { "Little", "Medium", "Big", "Mega" };
		UnityAction[] clicks = { iap.OnLittlePackButtonClicked, iap.OnMediumPackButtonClicked, iap.OnBigPackButtonClicked, iap.OnMegaPackButtonClicked };
		List<GameObject> touchOnly = new List<GameObject>();
		for (int i = 0; i < 4; i++)
		{
			Set(shop, packs[i].ToLower() + "PackText", UiText("PremiumShop" + packs[i] + "PackCoins", screen.transform, 250f + 260f * i, 450f, ""));
			touchOnly.Add(UiButton("PremiumShop" + packs[i] + "PackButton", screen.transform, 250f + 260f * i, 380f, clicks[i]));
		}
		touchOnly.Add(UiButton("PremiumShopRestoreButton", screen.transform, 1180f, 60f, products.RequestRestore));
		string[] popups = { "Error", "Successful", "Cancel" };
		string[] messages = { "PURCHASE FAILED", "PURCHASE SUCCESSFUL", "PURCHASE CANCELLED" };
		for (int i = 0; i < 3; i++)
		{
			GameObject popup = UiImage("PremiumShop" + popups[i] + "Popup", screen.transform, 640f, 360f, 500f, 250f, Color.black).gameObject;
			UiText("PremiumShop" + popups[i] + "Message", popup.transform, 640f, 400f, messages[i]);
			UiButton("PremiumShop" + popups[i] + "OkButton", popup.transform, 640f, 290f, () => popup.SetActive(false));
			Set(shop, popups[i].ToLower() + "Popup", popup);
			popup.SetActive(false);
		}
		Set(iap, "adAdapter", Object.FindObjectOfType<AdAdapter>());
		Set(iap, "premiumShop", shop);
		Set(iap, "productDatabase", database);
		screen.AddComponent<PremiumShopDeactivator>().objectsToDeactivate = touchOnly.ToArray();
		GameObject back = UiButton("PremiumShopBackButton", screen.transform, 100f, 60f, gm.OnBackPressed);
		UiPadMenu(screen, PadMenu.MenuType.MainMenu, UiPad(back, PadButton.ButtonType.Default, 0));
	}

	static void BuildCloudConflict(Transform canvas, GameManager gm)
	{
		GameObject screen = UiScreen("CloudConflict", canvas);
		screen.AddComponent<MenuScreen>();
		CloudSaveConflictManager conflict = screen.AddComponent<CloudSaveConflictManager>();
		UiText("CloudConflictTitle", screen.transform, 640f, 680f, "SAVED GAMES DIFFER");
		conflict.localInfo = StoreSaveInfo(screen.transform, "CloudConflictLocal", 400f);
		conflict.cloudInfo = StoreSaveInfo(screen.transform, "CloudConflictCloud", 880f);
		GameObject local = UiButton("CloudConflictLocalButton", screen.transform, 400f, 150f, conflict.ChooseLocalSave);
		GameObject cloud = UiButton("CloudConflictCloudButton", screen.transform, 880f, 150f, conflict.ChooseCloudSave);
		GameObject back = UiButton("CloudConflictBackButton", screen.transform, 100f, 60f, gm.OnBackPressed);
		conflict.backButton = back.GetComponent<Button>();
		PadButton padLocal = UiPad(local, PadButton.ButtonType.Default, 0);
		PadButton padCloud = UiPad(cloud, PadButton.ButtonType.Default, 1);
		PadButton padBack = UiPad(back, PadButton.ButtonType.Default, 2);
		UiPadMenu(screen, PadMenu.MenuType.MainMenu, padLocal,
			new[] { null, padCloud, padBack, null }, new[] { null, null, padBack, padLocal }, new[] { padLocal, null, null, null });

		// The main menu's cloud icon: spinning while loading, a button to this dialog on a conflict.
		GameObject status = UiObj("MainMenuCloud", GameObject.Find("MainMenu").transform, 1200f, 660f, 80f, 80f);
		CloudButton cloudButton = status.AddComponent<CloudButton>();
		cloudButton.holder = UiObj("MainMenuCloudHolder", status.transform, 1200f, 660f, 80f, 80f);
		cloudButton.loadingImage = UiImage("MainMenuCloudLoading", cloudButton.holder.transform, 1200f, 660f, 60f, 60f, Color.white);
		cloudButton.conflictImage = UiImage("MainMenuCloudConflict", cloudButton.holder.transform, 1200f, 660f, 60f, 60f, Color.red);
		cloudButton.conflictButton = UiButton("MainMenuCloudButton", cloudButton.holder.transform, 1200f, 660f, gm.OnShowCloudConflictPressed).GetComponent<Button>();
	}

	static CloudSaveConflictManager.SaveConflictInfo StoreSaveInfo(Transform screen, string side, float x)
	{
		CloudSaveConflictManager.SaveConflictInfo info = new CloudSaveConflictManager.SaveConflictInfo();
		UiText(side + "Label", screen, x, 600f, side.EndsWith("Local") ? "THIS DEVICE" : "CLOUD");
		info.shipCountText = UiText(side + "Ships", screen, x, 540f, "");
		info.upgradeCountText = UiText(side + "Upgrades", screen, x, 490f, "");
		info.worldCountText = UiText(side + "Worlds", screen, x, 440f, "");
		info.coinCountText = UiText(side + "Coins", screen, x, 390f, "");
		info.dateText = UiText(side + "Date", screen, x, 340f, "");
		info.timeText = UiText(side + "Time", screen, x, 290f, "");
		return info;
	}

	static void BuildDebugPanel(Transform canvas, GameManager gm)
	{
		// The section names LevelManager writes in debug mode, over every screen.
		GameObject sections = UiObj("DebugLevelSections", canvas, 100f, 500f, 200f, 300f);
		UiText("levelSectionNames", sections.transform, 100f, 500f, "");

		GameObject screen = UiScreen("DebugPanel", canvas);
		screen.AddComponent<MenuScreen>();
		UiText("DebugPanelTitle", screen.transform, 640f, 680f, "DEVELOPER PANEL");
		MyDebug debug = screen.AddComponent<MyDebug>();
		debug.MyDebugCanvas = screen;
		debug.levelSectionNameHandler = sections;
		GameObject god = UiButton("DebugPanelGodModeButton", screen.transform, 640f, 560f, debug.SwitchGodMode);
		debug.GodModeButtonText = UiText("DebugPanelGodMode", god.transform, 640f, 560f, "");
		PadButton[] pads = {
			UiPad(god, PadButton.ButtonType.Default, 0),
			UiPad(UiButton("DebugPanelMoneyButton", screen.transform, 640f, 460f, debug.SwichMoneyAmount), PadButton.ButtonType.Default, 1),
			UiPad(UiButton("DebugPanelRecordsButton", screen.transform, 640f, 360f, debug.SetWorldRecords), PadButton.ButtonType.Default, 2),
			UiPad(UiButton("DebugPanelResetPrefsButton", screen.transform, 640f, 260f, debug.ResetPrefs), PadButton.ButtonType.Default, 3),
			UiPad(UiButton("DebugPanelBackButton", screen.transform, 640f, 120f, gm.OnBackPressed), PadButton.ButtonType.Default, 4) };
		PadButton[][] column = new PadButton[5][];
		for (int i = 0; i < 5; i++)
			column[i] = new[] { i > 0 ? pads[i - 1] : null, null, i < 4 ? pads[i + 1] : null, null };
		UiPadMenu(screen, PadMenu.MenuType.MainMenu, pads[0], column);
	}

	static PadButtonShipStore StorePadShip(GameObject go, int id, Image upgradeImage)
	{
		PadButtonShipStore pad = go.AddComponent<PadButtonShipStore>();
		pad.id = id;
		pad.upgradeImage = upgradeImage;
		UiHighlight(go);
		return pad;
	}
}

// Stand-in for the scene's event trigger on a world item: pointer down and up reach the carousel.
public class StoreWorldPointer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public UnityEvent down = new UnityEvent();
	public UnityEvent up = new UnityEvent();

	public void OnPointerDown(PointerEventData eventData) { down.Invoke(); }
	public void OnPointerUp(PointerEventData eventData) { up.Invoke(); }
}

// Stand-in for the scene's distinct names: the builder sets a slot's upgrade after cloning, so the slot
// and its buy button are named after it here ("ShipStoreMagnetUpgrade", "ShipStoreMagnetBuyButton").
public class StoreSlotNames : MonoBehaviour
{
	public GameObject buyButton;

	void Start()
	{
		UpgradeEnum type = GetComponent<UpgradeStoreInteraction>().upgradeEnum;
		name = "ShipStore" + type + "Upgrade";
		buyButton.name = "ShipStore" + type + "BuyButton";
	}
}
