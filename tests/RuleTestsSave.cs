/*
 * Checks how progress is stored and restored. Credits are kept in PlayerPrefs in encrypted form,
 * and ship and world data start from defaults or migrate from older keys. Cloud saves are weighed
 * against local data, and the conflict dialog applies the chosen side. FlowRules checks that game
 * over keeps only a beaten distance record and unlocks the next world from it. Each test sets
 * values, reloads through Start or LoadGame, then reads GameManager's state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

// Saved data: the encrypted values, the default, migrated and saved progress, the cloud save's choice
// and the ranking's synchronisation.
public class SaveRules : RuleTest
{
	/// <summary>
	/// Encrypts two copies of a value joined by the separator, so the test can make the copies
	/// differ.
	/// </summary>
	static string Tampered(string first, string second)
	{
		return new SimpleAES().Encrypt(first + "|::AAA::|" + second);
	}

	[Fact]
	public void EncryptedValuesRoundTripAndRejectDifferingCopies()
	{
		GameManager.TotalCredits = 1234;
		// The stored string must not show the plain number.
		Assert.DoesNotContain("1234", PlayerPrefs.GetString("TotalCredits", ""));
		// Start reloads, so the value must come back from PlayerPrefs.
		Start();
		Assert.Equal(1234, GameManager.TotalCredits);
		PlayerPrefs.SetString("TotalCredits", Tampered("1234", "9999"));
		Start();
		// Copies that disagree load as 0, not as either copy.
		Assert.Equal(0, GameManager.TotalCredits);
	}

	[Fact]
	public void FirstStartDefaultsAndOlderShipKeysMigrate()
	{
		// A fresh start has worlds 1 to 3 and ships with only the first of each bought, and every
		// upgrade at 1.
		Assert.Equal(new[] { 1, 2, 3 }, GameManager.WorldsInfo.worldItemInfoList.Select(w => w.worldID));
		Assert.Equal(new[] { true, false, false }, GameManager.WorldsInfo.worldItemInfoList.Select(w => w.isBought));
		Assert.Equal(new[] { true, false, false }, GameManager.ShipsInfo.shipItemInfoList.Select(s => s.isBought));
		Assert.Equal(ShipEnum.FirstShip, GameManager.ShipsInfo.activeShip);
		Assert.All(GameManager.ShipsInfo.shipItemInfoList.SelectMany(s => s.upgradeInfoList), u => Assert.Equal(1, u.value));

		// An older version kept each owned ship under its name and the active one under "ActiveSkin".
		PlayerPrefs.DeleteKey("ShipsInfo");
		// The old format: an int under the ship's name, and the active ship's name under
		// "ActiveSkin".
		PlayerPrefs.SetInt("SaltSHAKER", 1);
		PlayerPrefs.SetString("ActiveSkin", "SaltSHAKER");
		Start();
		// SaltSHAKER, the third ship, is bought by the migration, and the first ship stays bought.
		Assert.Equal(new[] { true, false, true }, GameManager.ShipsInfo.shipItemInfoList.Select(s => s.isBought));
		Assert.Equal(ShipEnum.SaltSHAKER, GameManager.ShipsInfo.activeShip);
		// The old key is removed once migrated.
		Assert.False(PlayerPrefs.HasKey("SaltSHAKER"));
		// Kept in the saved ShipsInfo from then on.
		Start();
		// After a second Start the purchase and active ship still hold, read from ShipsInfo.
		Assert.True(GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.SaltSHAKER).isBought);
		Assert.Equal(ShipEnum.SaltSHAKER, GameManager.ShipsInfo.activeShip);
	}

	static string CloudSave(int coins, bool secondShip, bool secondWorld)
	{
		// Starts from the local save data as serialized. It changes only the coins, the second
		// ship, world 2 and the date, so each test varies one side of the comparison.
		SaveLoadManager.SaveData data = Serializer.LoadFromString<SaveLoadManager.SaveData>(Serializer.SaveToString(Singleton<SaveLoadManager>.Instance.GetLocalSaveData()));
		data.coins = coins;
		data.shipsInfo.GetShipItemInfo(ShipEnum.SecondShip).isBought = secondShip;
		data.worldsInfo.GetWorldItemInfo(2).isBought = secondWorld;
		// A fixed date that the conflict dialog later shows as the cloud side's date.
		data.date = "01/02/2030";
		return Serializer.SaveToString(data);
	}

	[Fact]
	public void BetterSaveWinsAndIsApplied()
	{
		SaveLoadManager saves = Singleton<SaveLoadManager>.Instance;
		GameManager.TotalCredits = 100;
		GP_Snapshot local = new GP_Snapshot { stringData = CloudSave(100, false, false) };
		GP_Snapshot richer = new GP_Snapshot { stringData = CloudSave(900, false, false) };
		GP_Snapshot poorer = new GP_Snapshot { stringData = CloudSave(50, false, false) };
		GP_Snapshot withShip = new GP_Snapshot { stringData = CloudSave(100, true, false) };
		// With the cloud side first: 900 against 100 coins picks the cloud, and 50 against 100
		// keeps the local one.
		Assert.Same(richer, saves.ConflictResolver(richer, local));
		Assert.Same(local, saves.ConflictResolver(poorer, local));
		// Neither is better: the cloud side is kept for the player to choose.
		Assert.Same(richer, saves.ConflictResolver(richer, withShip));

		ISavedGames cloud = Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance;
		// A poorer cloud state leaves the local 100 credits in place.
		cloud.p_loadedGamestate = poorer.stringData;
		saves.LoadGame();
		Assert.Equal(100, GameManager.TotalCredits);
		cloud.p_loadedGamestate = CloudSave(900, true, true);
		saves.LoadGame();
		// A cloud save better in coins, ships and worlds is taken without a conflict, and after
		// Start its values are applied.
		Assert.False(saves.IsConflict());
		Start();
		Assert.Equal(900, GameManager.TotalCredits);
		Assert.True(GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.SecondShip).isBought);
		Assert.True(GameManager.WorldsInfo.GetWorldItemInfo(2).isBought);
	}

	[Fact]
	public void ConflictDialogShowsBothSidesAndAppliesTheChoice()
	{
		Run("seconds 3");
		SaveLoadManager saves = Singleton<SaveLoadManager>.Instance;
		GameManager.TotalCredits = 100;
		GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.SecondShip).isBought = true;
		// Locally there are more ships (2 against 1), but the cloud has more coins and worlds.
		// This is a conflict, and the credits stay unchanged until the player chooses.
		Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance.p_loadedGamestate = CloudSave(900, false, true);
		saves.LoadGame();
		Assert.True(saves.IsConflict());
		Assert.Equal(100, GameManager.TotalCredits);
		Run("frames 1", "click MainMenuCloudButton");
		string shown = Run("show");
		// The local side's date is shown as "ACTUAL".
		foreach (string text in new[] { "CloudConflictLocalShips: 2", "CloudConflictLocalWorlds: 1", "CloudConflictLocalCoins: 100", "CloudConflictLocalDate: ACTUAL",
			"CloudConflictCloudShips: 1", "CloudConflictCloudWorlds: 2", "CloudConflictCloudCoins: 900", "CloudConflictCloudDate: 01/02/2030" })
			Assert.Contains(text, shown);
		// Choosing the cloud sets 900 credits, drops the locally bought second ship and returns to
		// MainMenu.
		Run("click CloudConflictCloudButton");
		Assert.False(saves.IsConflict());
		Assert.Equal(900, GameManager.TotalCredits);
		Assert.False(GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.SecondShip).isBought);
		Assert.Equal("MainMenu", GameManager.MenuSystem.p_current.name);
	}
}

// The game flow: the record it saves.
public class FlowRules : RuleTest
{
	[Fact]
	public void RecordSavedOnlyWhenBeatenAndDistanceUnlocksTheNextWorld()
	{
		Run("seconds 3");
		// A 3200 run followed by a 1000 run leaves the record at 3200. That distance unlocks world
		// 2 but not world 3.
		GameManager.LevelManager.TotalDistance = 3200;
		GameManager.OnGameOver();
		Assert.Equal(State.Dead, GameManager.CurrentState);
		GameManager.LevelManager.TotalDistance = 1000;
		GameManager.OnGameOver();
		Start();
		Assert.Equal(3200, GameManager.WorldsInfo.GetWorldItemInfo(1).record);
		Assert.True(GameManager.WorldsInfo.GetWorldItemInfo(2).isBought);
		Assert.False(GameManager.WorldsInfo.GetWorldItemInfo(3).isBought);
	}
}
