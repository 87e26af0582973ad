/*
 * Checks the store's numbers and rules. It covers upgrade prices per level and how
 * UpgradeToMultiplierAdapter maps upgrade values onto multipliers and ranges. It also covers ship
 * and upgrade purchases, the affordable-item hint, the go button's centred-card rule and the
 * magnet's scale. Ship prices and upgrades come from the ShipStore screen's definitions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The store's rules: upgrade prices, the upgrade-to-multiplier mapping, what the ship store charges and hints,
// the store card's buttons and the magnet's upgrade.
public class StoreRules : RuleTest
{
	/// <summary>
	/// The private fields are set by reflection, giving levels 1 to 6 and a base price.
	/// </summary>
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
		// Level n costs the base times 1.2 to the power n minus 2, rounded down to hundreds. For
		// example, 1000 × 1.44 = 1440 gives 1400, 1728 gives 1700, and 2073.6 gives 2000.
		Assert.Equal(new[] { 1000, 1200, 1400, 1700, 2000 }, new[] { 2, 3, 4, 5, 6 }.Select(upgrade.GetPrice));
		// Below 100 the price rounds down to whole tens: 40 * 1.2 = 48.
		Assert.Equal(40, NewUpgrade(40).GetPrice(3));
	}

	[Fact]
	public void AdapterMapsLevelsOnto0To20()
	{
		UpgradeToMultiplierAdapter adapter = new UpgradeToMultiplierAdapter(new List<UpgradeInfo> {
			new UpgradeInfo { type = UpgradeEnum.Battery, value = 10 }, new UpgradeInfo { type = UpgradeEnum.Magnet, value = 30 } });
		// Battery value 10 out of 20 gives 0.5, and halfway through 1 to 3 gives 2. Magnet value
		// 30 lies past 20 and yields the top, 3.
		Assert.Equal(0.5f, adapter.GetMultiplier(UpgradeEnum.Battery));
		Assert.Equal(2f, adapter.GetValue(UpgradeEnum.Battery, 1f, 3f));
		Assert.Equal(3f, adapter.GetValue(UpgradeEnum.Magnet, 1f, 3f));
		// A ship without the upgrade gets the bottom of the range.
		Assert.Equal(1f, adapter.GetValue(UpgradeEnum.Coins, 1f, 3f));
	}

	static ShipDefinition Definition(ShipEnum ship)
	{
		return In<ShipStoreBuildier>("ShipStore").shipDefinitionList.Find(d => d.ShipEnum == ship);
	}

	[Fact]
	public void StoreSellsAtExactlyThePriceOnceAndUpgradesOnlyOwnedShips()
	{
		Run("seconds 3", "click MainMenuPlayButton");
		ShipStoreManager store = Singleton<ShipStoreManager>.Instance;
		// Credits equal to the price buy the ship and leave 0. Buying it again is refused even
		// with 100000 credits, as is an upgrade for the unowned SaltSHAKER, and neither costs
		// anything.
		GameManager.TotalCredits = Definition(ShipEnum.SecondShip).Price;
		Assert.True(store.TryBuyShip(ShipEnum.SecondShip));
		Assert.Equal(0, GameManager.TotalCredits);
		GameManager.TotalCredits = 100000;
		Assert.False(store.TryBuyShip(ShipEnum.SecondShip));
		Assert.False(store.TryBuyUpgrade(ShipEnum.SaltSHAKER, UpgradeEnum.Battery));
		Assert.Equal(100000, GameManager.TotalCredits);
	}

	[Fact]
	public void NewItemHintSkipsWhatWasShownAtExit()
	{
		Run("seconds 3", "click MainMenuPlayButton");
		ShipStoreManager store = Singleton<ShipStoreManager>.Instance;
		Assert.False(store.IsAnythingNewAffordable());
		// Enough credits for the first ship's Battery at level 2 raise the hint. OnShopExit marks
		// it as seen, and only the dearer second ship raises the hint again.
		GameManager.TotalCredits = Definition(ShipEnum.FirstShip).GetUpgrade(UpgradeEnum.Battery).GetPrice(2);
		Assert.True(store.IsAnythingNewAffordable());
		store.OnShopExit();
		Assert.False(store.IsAnythingNewAffordable());
		GameManager.TotalCredits = Definition(ShipEnum.SecondShip).Price;
		Assert.True(store.IsAnythingNewAffordable());
	}

	[Fact]
	public void GoButtonLeavesOnlyFromTheCentredCard()
	{
		Run("seconds 3", "click MainMenuPlayButton", "seconds 1");
		ShipStoreInteraction first = Menu("ShipStore").GetComponentsInChildren<ShipStoreInteraction>(true).Single(c => c.shipEnum == ShipEnum.FirstShip);
		// The first visits open on the second card: the first ship is owned but off centre.
		Assert.NotSame(first.transform, Find<RoundedScroll>().GetClosestCenterItem().transform);
		// Asked from the off-centre card, the world selection does not open.
		first.WorldSelectScreen();
		Assert.Equal("ShipStore", GameManager.MenuSystem.p_current.name);
	}

	[Fact]
	public void MagnetWidenedByItsUpgrade()
	{
		// A Magnet value of 11 must give the magnet's scale the upgrade's multiplier rather than
		// 1.
		GameManager.ShipsInfo.GetShipItemInfo(ShipEnum.FirstShip).GetUpgradeInfo(UpgradeEnum.Magnet).value = 11;
		GameManager.SaveShipsInfo();
		StartRun();
		float scale = Find<PickupMagnet>().transform.localScale.x;
		Assert.NotEqual(1f, scale);
		Assert.Equal(PowerupManager.GetMultiplier(UpgradeEnum.Magnet), scale);
	}
}
