// Stand-in for the Unity player: the scene's managers, camera, player, course and pickups (blank art: plain sizes and colours).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scene
{
	// One ship model prefab per ShipEnum; the store's ShipDefinitions hold them (ShipStoreManager.GetShipModel).
	public static GameObject[] ShipModels;

	const float PIECE_WIDTH = 30f, PIECE_LENGTH = 100f, LANE = 10f;
	static readonly string[] WORLDS = { "Cubus", "Desertum", "Sphaera" };

	static void BuildWorld()
	{
		GameManager gm = Object.FindObjectOfType<GameManager>();
		gm.padController = Obj("PadController").AddComponent<PadController>();

		GameObject ads = Obj("Ads");
		AdAdapter adAdapter = ads.AddComponent<AdAdapter>();
		adAdapter.bannerAds = true;
		adAdapter.m_timeAfterGameInstalled = 300f;
		adAdapter.m_timeBetweenAds = 90f;
		ads.AddComponent<UnityAdsManager>();
		ads.AddComponent<AdMobObject>();
		// Google's published sample ad units for a banner and an interstitial.
		gm.adMobBannerId = "ca-app-pub-3940256099942544/6300978111";
		gm.adMobInterstitialId = "ca-app-pub-3940256099942544/1033173712";
		gm.adMobBlockQuit = true;

		GameObject products = Obj("ProductManager");
		ProductManager productManager = products.AddComponent<ProductManager>();
		productManager.m_consumable = new ProductModel.Item[0];
		productManager.m_nonConsumable = new ProductModel.Item[0];
		productManager.m_leveled = new ProductModel.ItemLeveled[0];
		ProductStoreManager store = products.AddComponent<ProductStoreManager>();
		store.m_storeItems = new StoreItem[0];
		store.m_storeCoins = new StoreItem[4];
		IList packs = NewList(typeof(ProductDatabase), "CoinsPack");
		int[] coins = { 1000, 3000, 7500, 20000 };
		for (int i = 0; i < 4; i++)
		{
			store.m_storeCoins[i] = new StoreItem { name = "coins_pack_" + (i + 1), storeId = "com.runner.coins" + (i + 1), amount = coins[i] };
			object pack = New(packs);
			Set(pack, "type", (ProductDatabase.CoinsPackagesEnum)i);
			Set(pack, "name", store.m_storeCoins[i].name);
			Set(pack, "storeID", store.m_storeCoins[i].storeId);
			Set(pack, "coinsAmount", coins[i]);
			packs.Add(pack);
		}
		products.AddComponent<IAPAndroidPluginAdapter>();
		Set(Obj("ProductDatabase").AddComponent<ProductDatabase>(), "coinsPackages", packs);

		Obj("RankingCloudAdapter").AddComponent<RankingCloudAdapter>().productStoreManager = store;
		Obj("GooglePlayRankingManager").AddComponent<GooglePlayRankingManager>();
		Obj("SaveLoadManager").AddComponent<SaveLoadManager>();
		GameObject analytics = Obj("GoogleAnalyticsV3");
		analytics.AddComponent<GoogleAnalyticsV3>();
		PlayerLoop.MakePrefab(analytics);
		Obj("GoogleAnalytics").AddComponent<GoogleAnalytics>().m_analyticsPrefab = analytics;
		Obj("RateMeLikeMe").AddComponent<RateMeLikeMe>().m_minimumScores = 500f;

		SoundManager sound = Obj("SoundManager").AddComponent<SoundManager>();
		sound.sounds = Clips(Enum.GetNames(typeof(SoundManager.SoundEffects)));
		sound.music = Clips(WORLDS);
		sound.pickupSounds = Clips("Pickup");

		MaterialManager materials = Obj("MaterialManager").AddComponent<MaterialManager>();
		materials.levelMaterialList = new List<Material> { Mat("Road", new Color(0.3f, 0.3f, 0.35f, 1f)) };
		materials.obstacleMaterialList = new List<Material> { Mat("Obstacle", Color.red) };
		PlanePulseOnPickup pulse = Obj("PlanePulseOnPickup").AddComponent<PlanePulseOnPickup>();
		pulse.pulseTime = 0.5f;
		pulse.pulseCurve = Linear(1f, 0f);
		BuildPowerups();

		// The camera wakes before the player: PlayerControl.Awake resets the camera to the offset CameraMover.Awake takes.
		GameObject player = Obj("Player", null, 0f, 6f, 0f);
		GameObject cam = Obj("Main Camera", null, 0f, 14f, -20f);
		cam.AddComponent<Camera>().fieldOfView = 60f;
		CameraMover mover = cam.AddComponent<CameraMover>();
		mover.player = player;
		mover.speedLerp = 5f;
		mover.maxHorizontalAngle = 10f;
		mover.tiltSpeed = 3f;
		mover.YRotationSpeed = 1f;
		mover.zDistance = 20f;
		cam.AddComponent<CameraShake>();
		gm.cameraMover = mover;
		BuildPlayer(gm, player, mover);
		// A lens flare that keeps its place ahead of the ship.
		Obj("Flare", null, 0f, 40f, 300f).AddComponent<FlareMover>().player = player.transform;
		BuildCourse(gm);
	}

	static void BuildPowerups()
	{
		IList defs = NewList(typeof(PowerupManager).Assembly.GetType("PowerUpMultiplierDefinition"));
		AddDefinition(defs, UpgradeEnum.Battery, true, 0.5f, true, 1f, 2f);
		AddDefinition(defs, UpgradeEnum.Multiplier, true, 0.5f, false, 1f, 3f);
		AddDefinition(defs, UpgradeEnum.Coins, true, 1.5f, true, 1f, 2f);
		AddDefinition(defs, UpgradeEnum.Magnet, false, 0f, false, 1f, 3f);
		Set(Obj("PowerupManager").AddComponent<PowerupManager>(), "powerupDefinitionList", defs);

		PowerUpsBank bank = Obj("PowerUpsBank").AddComponent<PowerUpsBank>();
		bank.CreditPrefab = Pickup<BonusCredits>("BonusCredits", UpgradeEnum.Coins, Color.yellow, "CREDITS");
		bank.CreditPrefab.GetComponentInChildren<BonusCredits>().bonusAmount = 50;
		bank.MultiplierPrefab = Pickup<DoubleCredits>("DoubleCredits", UpgradeEnum.Multiplier, Color.green, "MULTIPLIER");
		bank.EnergyPrefab = Pickup<EnergyPowerUp>("EnergyPowerUp", UpgradeEnum.Battery, Color.blue, "ENERGY");
	}

	static void AddDefinition(IList defs, UpgradeEnum type, bool pickup, float amount, bool changeAmount, float min, float max)
	{
		object def = New(defs);
		Set(def, "type", type);
		Set(def, "isPickup", pickup);
		Set(def, "amountPerSection", amount);
		Set(def, "changePickupAmount", changeAmount);
		Set(def, "minValue", min);
		Set(def, "maxValue", max);
		defs.Add(def);
	}

	// A pickup: the collectable with its trigger on the "PowerUp" layer, its effect on a child (the effects return transform.parent to the pool).
	static GameObject Pickup<T>(string name, UpgradeEnum type, Color color, string info, bool prefab = true) where T : Powerup
	{
		GameObject go = Obj(name);
		go.layer = LayerMask.NameToLayer("PowerUp");
		go.AddComponent<PowerupCollectable>().PowerupType = type;
		Box(go, 3f, 3f, 3f, true);
		T effect = Obj(name + "Effect", go.transform).AddComponent<T>();
		effect.planePulseColor = color;
		// This clip carries only a name and no sample data. Unity's AudioClip has no public
		// constructor; real clips come from assets or from AudioClip.Create.
		effect.collectedSfx = new AudioClip { name = name };
		effect.infoText = info;
		if (prefab)
			PlayerLoop.MakePrefab(go);
		return go;
	}

	static void BuildPlayer(GameManager gm, GameObject player, CameraMover mover)
	{
		ShipModels = new GameObject[Enum.GetValues(typeof(ShipEnum)).Length];
		Color[][] colors = { new[] { Color.cyan, Color.white }, new[] { Color.yellow, Color.red }, new[] { Color.magenta, Color.white } };
		foreach (ShipEnum ship in Enum.GetValues(typeof(ShipEnum)))
		{
			GameObject model = Obj("Ship_" + ship);
			ShipPosition position = model.AddComponent<ShipPosition>();
			position.OffsetTo = new Vector3(0f, 0f, -2f);
			model.AddComponent<ShipParticleColors>().particleColors = colors[(int)ship % colors.Length];
			Obj("ShadowShip", model.transform, 0f, -5.5f, 0f);
			Obj("Engine", model.transform, 0f, 0f, -2f).AddComponent<ParticleSystem>();
			PlayerLoop.MakePrefab(model);
			ShipModels[(int)ship] = model;
		}
		GameObject explosion = Obj("Explosion");
		explosion.AddComponent<ParticleSystem>();
		PlayerLoop.MakePrefab(explosion);

		PlayerControl control = player.AddComponent<PlayerControl>();
		PlayerInput input = player.AddComponent<PlayerInput>();
		PlayerEnergy energy = player.AddComponent<PlayerEnergy>();
		PlayerCrash crash = player.AddComponent<PlayerCrash>();
		Box(player, 3f, 2f, 5f, true);
		control.speed = 100f;
		control.steerSpeed = 0.5f;
		control.startMultiplierCurve = Linear();
		control.cameraMover = mover;
		control.playerCrash = crash;
		control.yaw = 0.5f;
		control.pitch = 0.3f;
		control.lowEnergyPercentage = 50f;
		control.timeRisesMultiplier = 5f;
		control.defaultShipPrefab = ShipModels[0];
		input.padC = gm.padController;
		input.inputSmoothing = Linear();
		energy.goDown = 0.04f;
		energy.playerCrash = crash;
		energy.cameraMover = mover;
		crash.collisionParticles = explosion.GetComponent<ParticleSystem>();
		gm.playerControl = control;

		GameObject magnet = Obj("Magnet", player.transform);
		Box(magnet, 10f, 4f, 10f, true);
		gm.pickupMagnet = magnet.AddComponent<PickupMagnet>();

		// A near-miss sensor wider than the ship: it sounds past the obstacles tagged ObstacleCollider (the tunnels' walls).
		GameObject whoosh = Obj("Whoosh", player.transform);
		Box(whoosh, 14f, 4f, 6f, true);
		AudioSource whooshAudio = whoosh.AddComponent<AudioSource>();
		// As with the pickup sounds, this clip is a bare name with no audio behind it, so playing
		// it makes no sound.
		whooshAudio.clip = new AudioClip { name = "Whoosh" };
		whooshAudio.playOnAwake = false;
		whoosh.AddComponent<PlayWhoosh>();
		// The course's draw distance: the extra obstacles' meshes show as this box ahead of the ship reaches them.
		GameObject activator = Obj("ObstaclesActivator", player.transform, 0f, 0f, 60f);
		activator.tag = "ObstaclesActivator";
		Box(activator, 90f, 40f, 20f, true);
	}

	static void BuildCourse(GameManager gm)
	{
		GameObject course = Obj("LevelManager");
		LevelManager level = course.AddComponent<LevelManager>();
		ColorManager colors = course.AddComponent<ColorManager>();
		colors.skyboxMaterial = Mat("Skybox", Color.black);
		level.player = gm.playerControl;
		level.ActiveSectionContainer = Obj("ActiveSections");
		level.DisableSectionContainer = Obj("DisabledSections");
		level.tilingInEachLevel = new[] { 3, 3, 3 };
		gm.levelManager = level;
		Color[] skies = { new Color(0.1f, 0.2f, 0.5f, 1f), new Color(0.6f, 0.4f, 0.2f, 1f), new Color(0.3f, 0.1f, 0.4f, 1f) };
		for (int w = 0; w < WORLDS.Length; w++)
		{
			GameObject world = Obj(WORLDS[w], course.transform);
			LevelInfo info = world.AddComponent<LevelInfo>();
			info.worldID = w + 1;
			info.skyboxColor = skies[w];
			string p = WORLDS[w] + "_";
			BlockDetails plain = Piece(p + "Road", w * 10, 2);
			BlockDetails blocks = Piece(p + "Blocks", w * 10 + 1, 1);
			Obstacles(blocks, Block("Block", -LANE, 0f), Block("Block", LANE, 0f), SlidingBlock(-LANE, -25f), SlideInBlock(LANE, -25f));
			BlockDetails movers = Piece(p + "Movers", w * 10 + 2, 1);
			GameObject wall = Block("MovingWall", -LANE, -20f);
			Mover wallMover = wall.AddComponent<Mover>();
			wallMover.XmovingCurve = new AnimationCurve();
			wallMover.YmovingCurve = Linear();
			wallMover.ZmovingCurve = new AnimationCurve();
			wallMover.DistanceScaler = new Vector3(0f, 4f, 0f);
			GameObject tipping = Block("TippingBlock", LANE, 20f);
			MovingBlock tip = tipping.AddComponent<MovingBlock>();
			tip.Direction = Directions.forward;
			tip.speed = 90f;
			Obstacles(movers, wall, tipping, Pulser(-LANE, 25f));
			BlockDetails pillars = Piece(p + "Pillars", w * 10 + 3, 1);
			GameObject pillar = Block("Pillar", -LANE, 0f);
			pillar.GetComponent<BoxCollider>().size = new Vector3(4f, 20f, 4f);
			FallingPillar fall = pillar.AddComponent<FallingPillar>();
			fall.motionCurve = Linear();
			fall.Zoffset = 120f;
			fall.Direction = Directions.left;
			fall.DegreesToRotate = 90f;
			pillar.AddComponent<VibrationDistanceBased>();
			Obstacles(pillars, pillar, Block("Block", 0f, 30f), Gate(-LANE, -25f), Twister(-LANE, 15f));
			if (w == 1)
				Obj("Robot", pillars.transform, -PIECE_WIDTH / 2f, 0f, 0f).AddComponent<RobotStompVibrations>().duration = 1.5f;
			// Only in the last world: its Start draws from Random, which the first world's seeded runs also use.
			if (w == 2)
				Obj("Crystal", pillars.transform, -PIECE_WIDTH / 2f, 0f, 0f).AddComponent<RandomScaler>().maxScale = new Vector3(3f, 6f, 3f);
			// The invincibility pickup sits on its piece, not in a pool: typed Magnet, which PowerUpsBank.ReturnPowerUp leaves alone.
			BlockDetails bonus = Piece(p + "Bonus", w * 10 + 4, 1);
			GameObject shield = Pickup<InsensivityBonus>("InsensivityBonus", UpgradeEnum.Magnet, Color.white, "INVINCIBLE", false);
			shield.transform.SetParent(bonus.transform);
			shield.transform.localPosition = new Vector3(0f, 6f, 0f);
			InsensivityBonus invincible = shield.GetComponentInChildren<InsensivityBonus>();
			invincible.insensivityTime = 5f;
			invincible.fadeInTime = 0.3f;
			invincible.creditBonus = 100;
			Obj("Beacon", bonus.transform, 0f, 12f, 0f).AddComponent<RotateAround>();
			Obstacles(bonus, Spinner(-LANE, -25f), Tunnel(LANE, 20f));
			BlockDetails empty = Piece(p + "EmptyPlane", 990 + w, 0);
			BlockDetails[] pieces = { plain, blocks, movers, pillars, bonus, empty };
			foreach (BlockDetails piece in pieces)
				PlayerLoop.MakePrefab(piece.gameObject);
			info.prefabsUsedInLevel = Array.ConvertAll(pieces, b => b.gameObject);
			Section(world, "Start", 3, plain);
			GameObject section = Section(world, "Course", 12, blocks, plain, movers, plain, pillars, bonus);
			section.AddComponent<SpeedIncreaser>();
			section.AddComponent<SectionMessage>().message = "OBSTACLES AHEAD";
		}
	}

	static GameObject Section(GameObject world, string name, int rows, params BlockDetails[] blocks)
	{
		GameObject go = Obj(name, world.transform);
		LevelSection section = go.AddComponent<LevelSection>();
		section.Length = rows;
		section.blocks = blocks;
		Obj("PowerupSpawner", go.transform).AddComponent<PowerupSpawner>();
		return go;
	}

	// A course piece (prefab root) with its credit spawn points in the three lanes and energy points in the middle one.
	static BlockDetails Piece(string name, int id, int energyPoints)
	{
		GameObject go = Obj(name);
		BlockDetails details = go.AddComponent<BlockDetails>();
		details.id = id;
		details.width = PIECE_WIDTH;
		// An empty plane is the cleared stretch a continue starts on (LevelManager.PrepareEmptyPlane, GetDistanceToMovePlayerBack's 1000).
		details.length = id < 990 ? PIECE_LENGTH : 1000f;
		for (int i = 0; i < energyPoints; i++)
			Obj("EnergyPoint", go.transform, 0f, 6f, -40f + i * 60f).AddComponent<PowerupSpawnPoint>().spawnEnergy = true;
		if (id < 990)
			for (int lane = -1; lane <= 1; lane++)
				Obj("CreditPoint", go.transform, lane * LANE, 6f, 40f).AddComponent<PowerupSpawnPoint>();
		return details;
	}

	static GameObject Block(string name, float x, float z)
	{
		GameObject go = Obj(name, null, x, 6f, z);
		go.tag = "Obstackle";
		Box(go, 8f, 8f, 8f, false);
		ObstacleUtilities utilities = go.AddComponent<ObstacleUtilities>();
		Set(utilities, "Zoffset", 100f);
		Set(utilities, "Xoffset", 50f);
		return go;
	}

	// The extra obstacles beside the middle lane: each keeps its box clear of it, so the middle lane's blocks stay as they were.
	// Their meshes show once the player's ObstaclesActivator box reaches them.
	static GameObject Extra(string name, float x, float z)
	{
		GameObject go = Block(name, x, z);
		go.AddComponent<MeshRenderer>().enabled = false;
		go.AddComponent<MeshActivator>();
		return go;
	}

	// Slides to and fro between a side lane and the next one outwards, the neighbouring piece's other side lane.
	static GameObject SlidingBlock(float x, float z)
	{
		GameObject go = Extra("SlidingBlock", x, z);
		ObstacleMove move = go.AddComponent<ObstacleMove>();
		move.XmovingCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f), new Keyframe(2f, 0f, 0f, 0f));
		move.YmovingCurve = new AnimationCurve();
		move.ZmovingCurve = new AnimationCurve();
		move.DistanceScaler = new Vector3(Mathf.Sign(x) * LANE, 0f, 0f);
		move.loopContinuousX = true;
		return go;
	}

	// Slides from its side lane into the next one over as the ship nears.
	static GameObject SlideInBlock(float x, float z)
	{
		GameObject go = Extra("SlideInBlock", x, z);
		MoverDistanceBased mover = go.AddComponent<MoverDistanceBased>();
		mover.motionCurve = Linear();
		mover.distance = new Vector3(Mathf.Sign(x) * LANE, 0f, 0f);
		mover.Zoffset = 100f;
		return go;
	}

	// Swells with the music's beat and flashes its own material's colour.
	static GameObject Pulser(float x, float z)
	{
		GameObject go = Extra("PulsingBlock", x, z);
		go.GetComponent<MeshRenderer>().sharedMaterial = Mat("Pulse", Color.red);
		PulsingBlock pulse = go.AddComponent<PulsingBlock>();
		pulse.maxScaleDifference = new Vector3(0.5f, 0.5f, 0.5f);
		pulse.motionCurve = Linear(1f, 0f);
		PulsingBlockColors colors = go.AddComponent<PulsingBlockColors>();
		colors.beatsPerMinute = 120f;
		colors.startingColor = Color.red;
		colors.maxColorDifference = Color.white;
		colors.motionCurve = Linear(1f, 0f);
		return go;
	}

	// A long bar in a side lane that swings across it as the ship nears.
	static GameObject Gate(float x, float z)
	{
		GameObject go = Extra("Gate", x, z);
		go.GetComponent<BoxCollider>().size = new Vector3(2f, 8f, 12f);
		RotationDistanceBased swing = go.AddComponent<RotationDistanceBased>();
		swing.motionCurve = Linear();
		swing.rotationSpeedScaler = new Vector3(0f, 90f, 0f);
		swing.Zoffset = 100f;
		return go;
	}

	// Spins up about its upright axis as the ship nears.
	static GameObject Twister(float x, float z)
	{
		GameObject go = Extra("Twister", x, z);
		RotationDistanceBased2 spin = go.AddComponent<RotationDistanceBased2>();
		spin.motionCurve = Linear();
		spin.rotationSpeedScaler = new Vector3(0f, 6f, 0f);
		spin.Zoffset = 100f;
		return go;
	}

	// Spins about its upright axis all the time (Rotation's X curve turns the Y axis).
	static GameObject Spinner(float x, float z)
	{
		GameObject go = Extra("Spinner", x, z);
		Rotation rotation = go.AddComponent<Rotation>();
		rotation.XrotationCurve = Linear(1f, 1f);
		rotation.YrotationCurve = new AnimationCurve();
		rotation.ZrotationCurve = new AnimationCurve();
		rotation.RotationScaler = new Vector3(3f, 0f, 0f);
		return go;
	}

	// A tunnel turning about its length: its two walls close the lane but for the gap windows of the turn.
	static GameObject Tunnel(float x, float z)
	{
		GameObject go = Obj("Tunnel", null, x, 6f, z);
		Rotation rotation = go.AddComponent<Rotation>();
		rotation.XrotationCurve = new AnimationCurve();
		rotation.YrotationCurve = new AnimationCurve();
		rotation.ZrotationCurve = Linear(1f, 1f);
		rotation.RotationScaler = new Vector3(0f, 0f, 3f);
		RotatingTunnel tunnel = go.AddComponent<RotatingTunnel>();
		tunnel.colliders = new Collider[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject wall = Obj("TunnelWall", go.transform, 0f, i == 0 ? 1.5f : -1.5f, 0f);
			wall.tag = "ObstacleCollider";
			tunnel.colliders[i] = Box(wall, 6f, 3f, 4f, false);
		}
		tunnel.minRotation = 60f;
		tunnel.maxRotation = 120f;
		return go;
	}

	static void Obstacles(BlockDetails piece, params GameObject[] obstacles)
	{
		GameObject holder = Obj("Obstacles", piece.transform);
		holder.AddComponent<ObstacleManager>().ObstaclesPerFixedUpdate = 1;
		foreach (GameObject obstacle in obstacles)
		{
			Vector3 position = obstacle.transform.localPosition;
			obstacle.transform.SetParent(holder.transform);
			obstacle.transform.localPosition = position;
		}
	}

	static AudioClip[] Clips(params string[] names)
	{
		// Each clip here is only a name with no samples. In Unity a clip comes from an imported
		// asset or from AudioClip.Create, not from a constructor.
		return Array.ConvertAll(names, n => new AudioClip { name = n });
	}

	static Material Mat(string name, Color color)
	{
		// Unity's Material has no parameterless constructor and is built from a Shader or another
		// Material. This one holds only a name and a colour, with no shader behind it.
		Material material = new Material();
		material.name = name;
		material.color = color;
		return material;
	}

	static IList NewList(Type owner, string nested)
	{
		return NewList(owner.GetNestedType(nested, System.Reflection.BindingFlags.NonPublic));
	}

	static IList NewList(Type item)
	{
		return (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
	}

	static object New(IList list)
	{
		return Activator.CreateInstance(list.GetType().GetGenericArguments()[0], true);
	}
}
