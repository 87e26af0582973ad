using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Power-ups and energy in play: the credit multiplier and its achievement, the energy drain and the spawner.
public class PlayRules : RuleTest
{
	[Fact]
	public void CreditMultiplierStepsToSixUnlockingBoosterFrenzyAndRunsOut()
	{
		Run("seconds 3");
		// Booster frenzy has its own achievement id, so upgrade frenzy unlocked first does not hide it.
		Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.AchievementUnlock(Achievements.achievement_upgrade_frenzy);
		PowerupManager.SetCreditMultiplier();
		PowerupManager.SetCreditMultiplier();
		Assert.Equal(3f, PowerupManager.GetCreditMultiplier());
		Assert.Contains("achievement_booster_frenzy unlocked", Printed(() =>
		{
			for (int i = 0; i < 5; i++)
				PowerupManager.SetCreditMultiplier();
		}));
		Assert.Equal(6f, PowerupManager.GetCreditMultiplier());
		// The timer is 5 s times the Multiplier upgrade's value.
		float timer = 5f * PowerupManager.GetMultiplier(UpgradeEnum.Multiplier);
		Run("seconds " + (timer - 0.3f));
		Assert.Equal(6f, PowerupManager.GetCreditMultiplier());
		Run("seconds 0.6");
		Assert.Equal(1f, PowerupManager.GetCreditMultiplier());
	}

	[Fact]
	public void EnergyKeepsFullForTheGraceTimeThenDrainsSlowedByBattery()
	{
		GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.FirstShip).GetUpgradeInfo(UpgradeEnum.Battery).value = 20;
		GameManager.SaveShipsInfo();
		// Past the grace time of the first enable, at load.
		Run("seconds 7", "click MainMenuPlayButton", "click ShipStoreStartButton", "click WorldSelectionStartButton");
		Assert.True(Until(() => GameManager.CurrentState == GameManager.GameState.Playing, 5f));
		GameManager.Player.isInvincible = true;
		PlayerEnergy energy = GameManager.Player.GetComponent<PlayerEnergy>();
		List<float> levels = new List<float>();
		for (int i = 0; i < 9 * 60; i++)
		{
			PlayerLoop.Frame();
			levels.Add(energy.GetEnergyAmount());
		}
		Assert.All(levels.Take(330), e => Assert.Equal(1f, e));
		// A quarter second without a refill after the grace: goDown per second divided by the Battery value.
		int from = Enumerable.Range(370, 140).First(i => levels[i] < 1f && Enumerable.Range(i, 15).All(j => levels[j + 1] <= levels[j]));
		float rate = energy.goDown / PowerupManager.GetMultiplier(UpgradeEnum.Battery);
		Assert.True(PowerupManager.GetMultiplier(UpgradeEnum.Battery) > 1.5f);
		Assert.InRange((levels[from] - levels[from + 15]) * 4f, rate * 0.8f, rate * 1.2f);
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
		// The chance is the energy pickups per piece (grown by the Battery upgrade) over its one energy point, at most 1.
		Pickup pickup = PowerupManager.GetPickUpList().Single(p => p.Type == UpgradeEnum.Energy);
		Assert.InRange(Spawned(), 400 * pickup.AmountPerSection - 50, 400 * pickup.AmountPerSection + 50);
		GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.FirstShip).GetUpgradeInfo(UpgradeEnum.Battery).value = 100;
		GameManager.SaveShipsInfo();
		Assert.True(pickup.AmountPerSection >= 1f);
		Assert.Equal(400, Spawned());
	}
}

// The course: LevelSection's rows and positions, the section-start message, the speed-up per course section, LevelManager's pool, rows and continue.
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
		Run("seconds 1.2");
		Assert.Equal("OBSTACLES AHEAD", Find<GameManager>().infoText.text);
		section.Reset();
		Assert.False(section.IsCompleted());
		section.StartNewBlockRow(1f);
		Assert.Equal(section.blocks[0].id, section.GetBlockID());
	}

	[Fact]
	public void EachCourseSectionSpeedsTheShipUpByATenth()
	{
		// God mode: the ship runs on through the obstacles.
		Start(debug: true);
		StartRun();
		PlayerControl ship = GameManager.Player;
		// The first course section starts right after the three start rows (the scene's speed is 100).
		Assert.Equal(110f, ship.speed, 3);
		Assert.True(Until(() => ship.speed > 111f, 20f));
		Assert.Equal(121f, ship.speed, 3);
		Assert.Equal("Speed Increased!", Text("HUDInfoText"));
		// Not at the next loop's start section: at the course after it, 15 rows on, generated a horizon ahead.
		Assert.True(ship.transform.position.z > 1500f - GameManager.LevelManager.horizonDist);
	}

	[Fact]
	public void SectionKeepsNewRowsOnThePreviousRowsColumns()
	{
		LevelSection section = Find<LevelInfo>().GetComponentInChildren<LevelSection>();
		section.Reset();
		section.StartNewBlockRow(1f);
		// Tiling 3: the row's middle snaps to the previous middle plus the multiple of a third of the width nearest the player.
		float step = section.GetBlockWidth() / 3f;
		section.SetTiling(3, 2f * step, 0.4f * step);
		Assert.True(new Vector3(0f, 0f, 50f) == section.GetNextBlockPosition(0.4f * step, 50f));
		Assert.True(new Vector3(3f * step, 0f, 50f) == section.GetNextBlockPosition(3.4f * step, 50f));
		section.SetTiling(3, 2f * step, 0.7f * step);
		Assert.True(new Vector3(step, 0f, 150f) == section.GetNextBlockPosition(0.7f * step, 150f));
	}

	[Fact]
	public void AShipOneLaneOverPassesAPillarsRow()
	{
		StartRun();
		Transform ship = GameManager.Player.transform;
		List<GameObject> active = Rows();
		GameObject middle = null;
		// The middle of the first Pillars row's three pieces, once it is a row ahead of the ship.
		Assert.True(Until(() => (middle = active.Where((b, i) => i % 3 == 1).FirstOrDefault(b => b.name.StartsWith("Cubus_Pillars"))) != null
			&& middle.transform.position.z - ship.position.z < 100f, 20f));
		// One lane over, a third of the piece's width right of its middle, as a player steers around its middle block.
		ship.position = new Vector3(middle.transform.position.x + middle.GetComponent<BlockDetails>().GetWidth() / 3f, ship.position.y, ship.position.z);
		Until(() => GameManager.CurrentState != GameManager.GameState.Playing || ship.position.z > middle.transform.position.z + 60f, 3f);
		Assert.Equal(GameManager.GameState.Playing, GameManager.CurrentState);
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
		BlockDetails piece = active[0].GetComponent<BlockDetails>();
		for (int row = 0; row < active.Count / 3; row++)
		{
			Vector3[] p = active.Skip(row * 3).Take(3).Select(b => b.transform.position).ToArray();
			Assert.Equal(new[] { -piece.GetWidth(), 0f, piece.GetWidth() }, p.Select(v => v.x - p[1].x));
			Assert.All(p, v => Assert.Equal(active[0].transform.position.z + row * piece.GetLength(), v.z, 3));
		}
		Assert.InRange(active[0].transform.position.z + piece.GetLength() / 2f, z - 5f, z + piece.GetLength());
		Assert.True(active[active.Count - 1].transform.position.z + piece.GetLength() / 2f >= z + GameManager.LevelManager.horizonDist - 5f);
		Assert.Equal(active.Count, GameManager.LevelManager.ActiveSectionContainer.transform.childCount);
		Assert.All(active, b => Assert.True(b.activeSelf));
	}

	[Fact]
	public void ContinueRenewsThePiecesAndPutsEmptyPlanesBehind()
	{
		StartRun();
		LevelManager level = GameManager.LevelManager;
		List<GameObject> active = Rows();
		List<GameObject> pieces = active.ToList();
		List<Vector3> places = active.Select(b => b.transform.position).ToList();
		List<int> ids = active.Select(b => b.GetComponent<BlockDetails>().id).ToList();
		float back = places[0].z - active[0].GetComponent<BlockDetails>().GetLength() / 2f;
		Vector3 player = GameManager.Player.transform.position;
		level.PrepareLevelToGameContinue();
		Assert.All(pieces, b => Assert.NotSame(b, active[pieces.IndexOf(b)]));
		Assert.Equal(places, active.Select(b => b.transform.position));
		Assert.Equal(ids, active.Select(b => b.GetComponent<BlockDetails>().id));
		level.PrepareEmptyPlane();
		Assert.Equal(places.Count + 3, active.Count);
		float plane = active[0].GetComponent<BlockDetails>().GetLength();
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(990, active[i].GetComponent<BlockDetails>().id);
			Assert.True(new Vector3(player.x + (i - 1) * active[i].GetComponent<BlockDetails>().GetWidth(), 0f, back - plane / 2f) == active[i].transform.position);
		}
		// Moved back by this, the ship resumes with the empty planes ahead of it.
		Assert.True(player.z - level.GetDistanceToMovePlayerBack().z <= back - plane + 0.01f);
	}
}
