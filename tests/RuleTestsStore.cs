using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The store's rules: upgrade prices, the upgrade-to-multiplier mapping, what the ship store charges and hints,
// the store card's buttons and the magnet's upgrade.
public class StoreRules : RuleTest
{
	static Upgrade NewUpgrade(int price)
	{
		Upgrade upgrade = new Upgrade();
		SetField(upgrade, "minValue", 1);
		SetField(upgrade, "maxValue", 6);
		SetField(upgrade, "price", price);
		return upgrade;
	}

	[Fact]
	public void UpgradePriceGrowsByAFifthAndRoundsDown()
	{
		Upgrade upgrade = NewUpgrade(1000);
		Assert.Equal(new[] { 1000, 1200, 1400, 1700, 2000 }, new[] { 2, 3, 4, 5, 6 }.Select(upgrade.GetPrice));
		// Below 100 the price rounds down to whole tens: 40 * 1.2 = 48.
		Assert.Equal(40, NewUpgrade(40).GetPrice(3));
	}

	[Fact]
	public void AdapterMapsLevelsOnto0To20()
	{
		UpgradeToMultiplierAdapter adapter = new UpgradeToMultiplierAdapter(new List<UpgradeInfo> {
			new UpgradeInfo { type = UpgradeEnum.Battery, value = 10 }, new UpgradeInfo { type = UpgradeEnum.Magnet, value = 30 } });
		Assert.Equal(0.5f, adapter.GetMultiplier(UpgradeEnum.Battery));
		Assert.Equal(2f, adapter.GetValue(UpgradeEnum.Battery, 1f, 3f));
		Assert.Equal(3f, adapter.GetValue(UpgradeEnum.Magnet, 1f, 3f));
		// A ship without the upgrade gets the bottom of the range.
		Assert.Equal(1f, adapter.GetValue(UpgradeEnum.Coins, 1f, 3f));
	}

	[Fact]
	public void StoreChargesWhatCreditsCoverUpToTheMaxLevel()
	{
		ShipStoreManager store = Singleton<ShipStoreManager>.Instance;
		GameManager.TotalCredits = 4999;
		Assert.False(store.TryBuyShip(ShipEnum.SecondShip));
		Assert.Equal(4999, GameManager.TotalCredits);
		GameManager.TotalCredits = 5000;
		Assert.True(store.TryBuyShip(ShipEnum.SecondShip));
		Assert.Equal(0, GameManager.TotalCredits);
		GameManager.TotalCredits = 10000;
		Assert.False(store.TryBuyShip(ShipEnum.SecondShip));
		Assert.False(store.TryBuyUpgrade(ShipEnum.SaltSHAKER, UpgradeEnum.Battery));

		UpgradeInfo battery = GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.FirstShip).GetUpgradeInfo(UpgradeEnum.Battery);
		battery.value = 5;
		Assert.True(store.TryBuyUpgrade(ShipEnum.FirstShip, UpgradeEnum.Battery));
		Assert.Equal(6, battery.value);
		Assert.Equal(10000 - 820, GameManager.TotalCredits);
		Assert.True(store.HasMaxLevel(ShipEnum.FirstShip, UpgradeEnum.Battery));
		Assert.False(store.TryBuyUpgrade(ShipEnum.FirstShip, UpgradeEnum.Battery));
		Assert.Equal(6, battery.value);
		Assert.Equal(10000 - 820, GameManager.TotalCredits);
	}

	[Fact]
	public void NewItemHintSkipsWhatWasShownAtExit()
	{
		ShipStoreManager store = Singleton<ShipStoreManager>.Instance;
		Assert.False(store.IsAnythingNewAffordable());
		GameManager.TotalCredits = 450;
		Assert.True(store.IsAnythingNewAffordable());
		store.OnShopExit();
		Assert.False(store.IsAnythingNewAffordable());
		GameManager.TotalCredits = 5000;
		Assert.True(store.IsAnythingNewAffordable());
	}

	[Fact]
	public void CardButtonsBuyTheirShipAndLeaveOnlyFromTheCentredOwnedOne()
	{
		Run("seconds 3", "click MainMenuPlayButton");
		ShipStoreInteraction[] cards = Menu("ShipStore").GetComponentsInChildren<ShipStoreInteraction>(true);
		ShipStoreInteraction first = cards.Single(c => c.shipEnum == ShipEnum.FirstShip), second = cards.Single(c => c.shipEnum == ShipEnum.SecondShip);
		GameManager.TotalCredits = 6000;
		second.BuyWithCoins();
		Assert.True(GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.SecondShip).isBought);
		Assert.Equal(1000, GameManager.TotalCredits);
		second.WorldSelectScreen();
		Assert.Equal("ShipStore", GameManager.MenuSystem.p_current.name);
		first.WorldSelectScreen();
		Assert.Equal("WorldSelection", GameManager.MenuSystem.p_current.name);
	}

	[Fact]
	public void MagnetWidenedByItsUpgrade()
	{
		GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.FirstShip).GetUpgradeInfo(UpgradeEnum.Magnet).value = 11;
		GameManager.SaveShipsInfo();
		StartRun();
		// Magnet range 1..3 at level 11 of 20.
		Assert.Equal(2.1f, Find<PickupMagnet>().transform.localScale.x, 3);
	}

	[Fact]
	public void RecordsToggleKeepsTheWorldIds()
	{
		Run("seconds 3", "click MainMenuDebugButton", "click DebugPanelRecordsButton");
		Assert.Equal(new[] { 1, 2, 3 }, GameManager.WorldsInfo.worldItemInfoList.Select(w => w.worldID));
		Assert.All(GameManager.WorldsInfo.worldItemInfoList, w => Assert.Equal(10001, w.record));
	}
}
