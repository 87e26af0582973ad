using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Power-ups and energy in play: the credit multiplier, the booster achievement, the energy drain and the spawner.
public class PlayRules : RuleTest
{
	[Fact]
	public void CreditMultiplierStepsToSixAndRunsOut()
	{
		Run("seconds 3");
		for (int i = 0; i < 7; i++)
			PowerupManager.SetCreditMultiplier();
		Assert.Equal(6f, PowerupManager.GetCreditMultiplier());
		// The timer is 5 s times the Multiplier upgrade's value, 1.1 at level 1.
		Run("seconds 5");
		Assert.Equal(6f, PowerupManager.GetCreditMultiplier());
		Run("seconds 1");
		Assert.Equal(1f, PowerupManager.GetCreditMultiplier());
	}

	[Fact]
	public void BoosterFrenzyUnlocksAtSixAfterUpgradeFrenzy()
	{
		Run("seconds 3");
		Assert.Contains("achievement_upgrade_frenzy unlocked", Printed(() =>
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.AchievementUnlock(Achievements.achievement_upgrade_frenzy)));
		Assert.Contains("achievement_booster_frenzy unlocked", Printed(() =>
		{
			for (int i = 0; i < 5; i++)
				PowerupManager.SetCreditMultiplier();
		}));
	}

	[Fact]
	public void EnergyKeepsFullForTheGraceTimeThenDrainsSlowedByBattery()
	{
		GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.FirstShip).GetUpgradeInfo(UpgradeEnum.Battery).value = 20;
		GameManager.SaveShipsInfo();
		// Past the grace time of the first enable, at load.
		Run("seconds 7", "click MainMenuPlayButton", "click ShipStoreStartButton", "click WorldSelectionStartButton");
		for (int i = 0; i < 300 && GameManager.CurrentState != GameManager.GameState.Playing; i++)
			PlayerLoop.Frame();
		GameManager.Player.isInvincible = true;
		PlayerEnergy energy = GameManager.Player.GetComponent<PlayerEnergy>();
		List<float> levels = new List<float>();
		for (int i = 0; i < 9 * 60; i++)
		{
			PlayerLoop.Frame();
			levels.Add(energy.GetEnergyAmount());
		}
		Assert.All(levels.Take(330), e => Assert.Equal(1f, e));
		// A quarter second without a refill after the grace: goDown 0.04 / s halved by Battery at level 20.
		int from = Enumerable.Range(370, 140).First(i => levels[i] < 1f && Enumerable.Range(i, 15).All(j => levels[j + 1] <= levels[j]));
		Assert.InRange((levels[from] - levels[from + 15]) * 4f, 0.016f, 0.024f);
	}

	[Fact]
	public void EnergyPickupsOnlyOnEnergyPointsAtTheirChance()
	{
		Run("seconds 3");
		LevelInfo level = Find<LevelInfo>();
		GameObject piece = Object.Instantiate(level.prefabsUsedInLevel[1]);
		PowerupSpawnPoint[] points = piece.GetComponentsInChildren<PowerupSpawnPoint>();
		Assert.Single(points, p => p.spawnEnergy);
		PowerupSpawner spawner = level.GetComponentInChildren<PowerupSpawner>();
		int Spawned()
		{
			int energy = 0;
			for (int i = 0; i < 400; i++)
			{
				spawner.SpawnPowerUp(piece, LevelManager.powerUpsBank);
				foreach (PowerupSpawnPoint p in points.Where(p => p.GetComponentInChildren<PowerupCollectable>() != null))
					Assert.Equal(p.spawnEnergy, p.GetComponentInChildren<EnergyPowerUp>() != null);
				energy += points.Count(p => p.GetComponentInChildren<EnergyPowerUp>() != null);
				PowerupSpawner.Reset(piece, LevelManager.powerUpsBank);
			}
			return energy;
		}
		// 0.5 energy pickups per piece times the Battery value, 1.05 at level 1 and 2 at level 20 (capped at one per point).
		Assert.InRange(Spawned(), 170, 250);
		GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.FirstShip).GetUpgradeInfo(UpgradeEnum.Battery).value = 20;
		GameManager.SaveShipsInfo();
		Assert.Equal(400, Spawned());
	}
}

// The course: LevelSection's rows and positions, the section-start message, LevelManager's pool, rows and continue.
public class CourseRules : RuleTest
{
	List<GameObject> Rows()
	{
		for (int i = 0; i < 3 && Get<bool>(GameManager.LevelManager, "generating"); i++)
			PlayerLoop.Frame();
		return Get<List<GameObject>>(GameManager.LevelManager, "activeBlocks");
	}

	[Fact]
	public void SectionCountsItsRowsAndAnnouncesItsStart()
	{
		LevelSection section = Find<LevelInfo>().GetComponentsInChildren<LevelSection>()[1];
		section.gameObject.AddComponent<SectionMessage>().message = "SECTION TWO";
		section.gameObject.AddComponent<SpeedIncreaser>();
		float speed = GameManager.Player.speed;
		section.Reset();
		List<int> ids = new List<int>();
		for (int row = 0; row < section.Length; row++)
		{
			Assert.False(section.IsCompleted());
			section.StartNewBlockRow(1f);
			ids.Add(section.GetBlockID());
		}
		Assert.True(section.IsCompleted());
		Assert.Equal(Enumerable.Range(0, section.Length).Select(i => section.blocks[i % section.blocks.Length].id), ids);
		Assert.Equal(speed * 1.1f, GameManager.Player.speed, 3);
		Run("seconds 1.2");
		Assert.Equal("SECTION TWO", Find<GameManager>().infoText.text);
		section.Reset();
		Assert.False(section.IsCompleted());
		section.StartNewBlockRow(1f);
		Assert.Equal(section.blocks[0].id, section.GetBlockID());
	}

	[Fact]
	public void SectionKeepsNewRowsOnThePreviousRowsColumns()
	{
		LevelSection section = Find<LevelInfo>().GetComponentInChildren<LevelSection>();
		section.Reset();
		section.StartNewBlockRow(1f);
		Assert.Equal(30f, section.GetBlockWidth());
		Assert.Equal(100f, section.GetBlockLength());
		// Tiling 3 on pieces 30 wide: the middle snaps to the previous middle plus a multiple of 10, nearest the player.
		section.SetTiling(3, 20f, 4f);
		Assert.Equal(new Vector3(0f, 0f, 50f), section.GetNextBlockPosition(4f, 50f));
		Assert.Equal(new Vector3(30f, 0f, 50f), section.GetNextBlockPosition(34f, 50f));
		section.SetTiling(3, 20f, 7f);
		Assert.Equal(new Vector3(10f, 0f, 150f), section.GetNextBlockPosition(7f, 150f));
	}

	[Fact]
	public void PoolHoldsTenCopiesOfEachPiece()
	{
		StartRun();
		LevelManager level = GameManager.LevelManager;
		for (int i = 0; i < 20 && Call(level, "FindFirstDisactivSection", 1) is GameObject piece; i++)
			piece.SetActive(true);
		Assert.Null(Call(level, "FindFirstDisactivSection", 1));
		GameObject[] slots = Get<GameObject[]>(level, "blocks");
		Assert.All(slots.Skip(10).Take(10), b => Assert.True(b.activeSelf && b.GetComponent<BlockDetails>().id == 1));
	}

	[Fact]
	public void RowsOfThreeReachTheHorizonAndPassedPiecesAreRecycled()
	{
		StartRun();
		Run("seconds 2");
		List<GameObject> active = Rows();
		float z = GameManager.Player.transform.position.z;
		Assert.Equal(0, active.Count % 3);
		for (int row = 0; row < active.Count / 3; row++)
		{
			Vector3[] p = active.Skip(row * 3).Take(3).Select(b => b.transform.position).ToArray();
			Assert.Equal(new[] { -30f, 0f, 30f }, p.Select(v => v.x - p[1].x));
			Assert.All(p, v => Assert.Equal(active[0].transform.position.z + row * 100f, v.z));
		}
		Assert.InRange(active[0].transform.position.z + 50f, z - 5f, z + 100f);
		Assert.True(active[active.Count - 1].transform.position.z + 50f >= z + GameManager.LevelManager.horizonDist - 5f);
		Assert.Equal(active.Count, GameManager.LevelManager.ActiveSectionContainer.transform.childCount);
		Assert.All(active, b => Assert.True(b.activeSelf));
	}

	[Fact]
	public void ContinueRenewsThePiecesAndPutsEmptyPlanesBehind()
	{
		StartRun();
		LevelManager level = GameManager.LevelManager;
		List<GameObject> active = Rows();
		List<Vector3> places = active.Select(b => b.transform.position).ToList();
		List<int> ids = active.Select(b => b.GetComponent<BlockDetails>().id).ToList();
		float back = places[0].z - 50f;
		Vector3 player = GameManager.Player.transform.position;
		level.PrepareLevelToGameContinue();
		Assert.Equal(places, active.Select(b => b.transform.position));
		Assert.Equal(ids, active.Select(b => b.GetComponent<BlockDetails>().id));
		level.PrepareEmptyPlane();
		Assert.Equal(places.Count + 3, active.Count);
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(990, active[i].GetComponent<BlockDetails>().id);
			Assert.True(new Vector3(player.x + (i - 1) * 30f, 0f, back - 50f) == active[i].transform.position);
		}
		Assert.Equal(player.z - (back - 100f) + 1000f, level.GetDistanceToMovePlayerBack().z, 2);
	}
}
