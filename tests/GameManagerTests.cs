/*
 * Checks GameManager's money, unlocks, hi-scores and saved purchases, each test working on a
 * manager from a fresh Host.Player.Start over the empty save folder that GameRun gives it. A
 * second Start in the same test reads back what the first one saved, and the last test uses this
 * to show that its purchases persist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// GameManager as the program makes it: the menu's ManagerInit instantiates the prefab with AllSettings and the databases.
public class GameManagerTests : GameRun
{
	static GameManager Start()
	{
		Host.Player.Start();
		return GameManager.Instance;
	}

	/// <summary>
	/// A new game has 36000 money and 20 gold: adding 500 gives 36500 and taking 5 gold leaves 15,
	/// and each change is announced once with its price type.
	/// </summary>
	[Theory]
	[InlineData(PriceType.Money, Operation.Add, 500, 36500)]
	[InlineData(PriceType.Money, Operation.Sub, 500, 35500)]
	[InlineData(PriceType.Gold, Operation.Add, 5, 25)]
	[InlineData(PriceType.Gold, Operation.Sub, 5, 15)]
	public void MoneyAndGoldAreAddedOrSubtractedAndAnnounced(PriceType type, Operation operation, int amount, int left)
	{
		GameManager gm = Start();
		List<PriceType> changed = new List<PriceType>();
		Delegates.FinanceDelegate listen = changed.Add;
		Delegates.OnFinanceChanged += listen;
		gm.UpdateMoney(amount, type, operation);
		Delegates.OnFinanceChanged -= listen;

		Assert.Equal(left, type == PriceType.Money ? gm.finance.money : gm.finance.gold);
		Assert.Equal(new[] { type }, changed);
	}

	[Theory]
	[InlineData(-1, false)]
	[InlineData(0, true)]
	public void UnlockIsRefusedOnShortFundsAndGrantedOtherwise(int overPrice, bool granted)
	{
		GameManager gm = Start();
		Vehicle lancer = gm.GetVehicleById("LancerEvo");
		// With one less than the price the unlock is refused and money is left at price - 1; with
		// exactly the price it succeeds and leaves 0.
		gm.finance.money = lancer.price + overPrice;
		Assert.Equal(granted, gm.UnlockVehicle(lancer));
		Assert.Equal(granted, gm.HasVehicle("LancerEvo"));
		Assert.Equal(granted ? 0 : lancer.price - 1, gm.finance.money);
	}

	// A time trial's 0 is no time yet.
	[Theory]
	[InlineData(ScoreType.Distance, 1000, 1500, 1500)]
	[InlineData(ScoreType.Distance, 1000, 500, 1000)]
	[InlineData(ScoreType.TimeTrial, 1000, 500, 500)]
	[InlineData(ScoreType.TimeTrial, 1000, 1500, 1000)]
	[InlineData(ScoreType.TimeTrial, 0, 1500, 1500)]
	public void HiScoreIsKeptOnlyWhenBetter(ScoreType type, long first, long score, long kept)
	{
		GameManager gm = Start();
		// Distance keeps the higher score and a time trial the lower one, except that a stored 0
		// gives way to any time: 0 then 1500 keeps 1500.
		gm.AddHiScore("Forest", type, first);
		gm.AddHiScore("Forest", type, score);
		Assert.Equal(kept, gm.GetUserHiScore("Forest", type).score);
	}

	[Fact]
	public void UpgradePaintAndHiScoreArePaidSavedAndLoadedByTheNextStart()
	{
		GameManager first = Start();
		Vehicle subaru = first.GetUserCurrentVehicleDetails();
		VehicleSpec upgrade = subaru.upgrades[0];
		VehicleColor red = subaru.colors[1];
		Assert.True(first.UpgradeVehicle(subaru.vehicleId, 0, upgrade.price, upgrade.priceType));
		Assert.Equal(0, ES2.Load<VehicleInventory>(Db.playerVehicles).vehicles[0].lastUpgradeInd);
		Assert.True(first.BuyVehiclePaintStyle(VehiclePaintStyle.Color, 1, red.price, red.priceType, subaru.vehicleId));
		first.AddHiScore("Forest", ScoreType.Distance, 1500);
		first.SaveLocalHiScores();

		GameManager gm = Start();
		Assert.NotSame(first, gm);
		// Both purchases come off the 36000 start; the upgrade takes the car from level 1 to level
		// 2 with lastUpgradeInd 0, and style 1 is the colour at index 1.
		Assert.Equal(36000 - upgrade.price - red.price, gm.finance.money);
		UserVehicle car = gm.GetUserCurrentVehicle();
		Assert.Equal(new[] { 0, 2, 1 }, new[] { car.lastUpgradeInd, car.currentLevel, car.currentStyleId });
		Assert.Equal(upgrade.garageEngine, gm.GetUserCurrentVehicleDetails().currentSpec.garageEngine);
		Assert.True(gm.HasVehicleStyle(VehiclePaintStyle.Color, subaru.vehicleId, 1));
		Assert.Equal(1500, gm.GetUserHiScore("Forest", ScoreType.Distance).score);
	}
}
