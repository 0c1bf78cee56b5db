// Issue 4: the garage, from the main menu (GARAGE) and from the career map (SELECT_CAR).
using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Exercises the garage scene, reached from the main menu (GARAGE) or from a career track
	/// (SELECT_CAR). Prepare and AddPart build the save first. The tests then click, press and key
	/// named objects and check labels and message box titles, and after SaveData.Load they check
	/// what was written to storage. Many expected values assume car 101 (TITUS) at base stats: 400
	/// AP, 200 support weight and 170 km/h. Utilities are written as negative ids for AddPart and
	/// the mounting theory.
	/// </summary>
	public class GarageTests : GameTest
	{
		/// <summary>A save with the tutorial question answered, the cash and the cars, the first one current.</summary>
		private static SaveData Prepare(int cash, params int[] cars)
		{
			SaveData save = SaveData.Instance;
			save.Load();
			// Clearing this flag keeps the tutorial question from appearing when the career button
			// is used.
			save.IsNewToMetalRacer = false;
			save.Cash = cash;
			foreach (int car in cars)
			{
				save.AddNewCar(car);
			}
			// When no cars are given, the current car is left as loaded.
			save.CurCarUID = cars.Length > 0 ? cars[0] : save.CurCarUID;
			save.Save();
			return save;
		}

		/// <summary>Adds a part to the inventory and fits it to the car when one is given; saves.</summary>
		private static int AddPart(int part, int fitTo = 0)
		{
			SaveData save = SaveData.Instance;
			// A negative id means a utility, so -111 adds UTIL part 111 and 100 adds WEAPON part
			// 100. The returned inventory index is what tests later mount or check.
			int item = save.AddItemToInventory(part < 0 ? SItemData.PART_TYPE.UTIL : SItemData.PART_TYPE.WEAPON, System.Math.Abs(part));
			if (fitTo != 0)
			{
				// fitTo 0 leaves the part in the inventory only. Otherwise the mount must succeed
				// or the test fails here.
				Assert.Equal(SaveData.ITEM_ERROR_CODE.SUCCESS, save.MountItem(item, fitTo));
			}
			save.Save();
			return item;
		}

		private static void OpenGarage()
		{
			Game.Start("main");
			Game.Click("BtnGarage");
			Assert.Equal("garage", Application.loadedLevelName);
		}

		private static void OpenSelectCar(int track)
		{
			Game.Start("main");
			Game.Click("BtnCareer");
			// The card name repeats the uid, which matches the map's naming for three-digit uids.
			Game.Click(track + ":stage:" + track);
			Game.Click("BtnRaceStart");
			Assert.Equal("garage", Application.loadedLevelName);
		}

		private static void DoubleClick(string name)
		{
			Game.Click(name);
			Game.Click(name);
		}

		private static string CarName { get { return Game.Label("RootCarInfo/LabelCarName"); } }
		private static string BoxTitle { get { return Game.Label("UIMessageBox/LabelTitle"); } }

		[Fact]
		public void BrowsingShowsEachCarAndItsStatsAndTheAllCarsToggleIsSaved()
		{
			InNewRun(() =>
			{
				Prepare(3000, 101);
				OpenGarage();
				Assert.Equal("TITUS", CarName);
				// The first state label shows parts weight over support. Base stats show with a
				// trailing space when there is no bonus.
				Assert.Equal("0/200", Game.Label("LabelCarState1"));
				Assert.Equal("400 ", Game.Label("LabelCarStateUp1"));
				Assert.Equal("170 km/h", Game.Label("LabelCarStateUp3"));
				// Here the star score is out of 395, whereas select-car mode shows season 1 out of
				// 60.
				Assert.Equal("0 / 395", Game.Label("RootStarScore/LabelScore"));
				Assert.Null(Game.Find("BtnBuyCar"));
				// From TITUS, Right goes to BENZI, which is priced 2,500 and offered for sale. Two
				// Lefts then pass TITUS to RAZER.
				Game.Click("BtnRight");
				Assert.Equal("BENZI", CarName);
				Assert.Equal("2,500", Game.Label("BtnBuyCar/LabelCost"));
				Game.Click("BtnLeft");
				Game.Click("BtnLeft");
				Assert.Equal("RAZER", CarName);
				UIPopupList popup = Game.Find("PopupListClass").GetComponent<UIPopupList>();
				// Choosing class D in the popup jumps to that class's first car, PYTHON. The class
				// C button shows a car costing 21,000.
				popup.value = popup.items.First(item => item.Contains("CLASS D"));
				Game.Wait(1);
				Assert.Equal("PYTHON", CarName);
				Game.Click("BtnClassC");
				Assert.Equal("21,000", Game.Label("BtnBuyCar/LabelCost"));
				// Clicking the toggle turns all-car mode off: the view returns to the owned TITUS,
				// the arrows hide, and the flag is saved as false. The second run confirms the
				// saved flag after a restart.
				Game.Click("CheckboxAllCar");
				Assert.Equal("TITUS", CarName);
				Assert.Null(Game.Find("RootLRBtns"));
				Assert.False(SaveData.Instance.IsShowAllCar);
			});
			InNewRun(() =>
			{
				OpenGarage();
				Assert.False(Game.Find("CheckboxAllCar").GetComponent<UIToggle>().value);
				Assert.False(SaveData.Instance.IsShowAllCar);
			});
		}

		[Theory]
		[InlineData(102, "PYTHON", true)]	// no rule: the current car
		[InlineData(103, "TITUS", true)]	// class E: the first car of the class
		[InlineData(101, "TITUS", false)]	// TITUS only: no other car to step to
		public void SelectingACarForATrackKeepsToItsRule(int track, string car, bool canStep)
		{
			InNewRun(() =>
			{
				// The current car is 201 (PYTHON) and TITUS is also owned, so each row shows which
				// of them the track's rule picks. Track 101 allows only TITUS, so the arrows are
				// hidden.
				Prepare(3000, 201, 101);
				OpenSelectCar(track);
				Assert.Equal(car, CarName);
				Assert.Equal(canStep, Game.Find("RootLRBtns") != null);
				Assert.Equal("0 / 60", Game.Label("RootStarScore/LabelScore"));
				Assert.Equal("S1", Game.Label("RootStarScore/LabelSeason"));
			});
		}

		[Fact]
		public void BuyingACarTakesItsPriceAndTooLittleCashOffersTheStore()
		{
			InNewRun(() =>
			{
				// From a fresh save, buying the first car leaves 1,000. BENZI at 2,500 is then
				// refused and the store opens, and after a reload only car 101 is owned.
				OpenGarage();
				Game.Click("BtnBuyCar");
				Assert.Equal("MSG_BUY_A_CAR_TITLE", BoxTitle);
				Game.Click("BtnYes");
				Assert.Equal("1,000", Game.Label("BtnCash"));
				Game.Wait(31);
				Game.Click("BtnRight");
				Game.Click("BtnBuyCar");
				Assert.StartsWith("MSG_BUY_A_CAR_NOT_ENOUGH_MC", Game.Label("UIMessageBox/LabelBody"));
				Game.Click("BtnYes");
				Assert.True(UIInAppStore.Instance.IsShow);
				SaveData.Instance.Load();
				Assert.Equal(1000, SaveData.Instance.Cash);
				Assert.NotNull(SaveData.Instance.GetCarByUID(101));
				Assert.Null(SaveData.Instance.GetCarByUID(102));
			});
		}

		[Theory]
		[InlineData("BtnShopWeapons", "ShopItem(Clone)_000500_100", 3000, "MSG_BUY_PART_TITLE", 2500, true, false)]
		[InlineData("BtnShopMines", "ShopItem(Clone)_islocked000800_600", 3000, "MSG_UNLOCK_PART_TITLE", 2000, false, false)]
		[InlineData("BtnShopUtilities", "ShopItem(Clone)_islocked001000_101", 1500, "MSG_NOT_ENOUGH_MC_TITLE", 1500, false, true)]
		[InlineData("BtnShopWeapons", "ShopItem(Clone)_003500_220", 3000, "MSG_NOT_ENOUGH_MC_TITLE", 3000, false, false)]
		public void ShopBuysOrUnlocksAPart(string tab, string item, int cash, string box, int cashAfter, bool bought, bool locked)
		{
			InNewRun(() =>
			{
				Prepare(cash, 101);
				OpenGarage();
				Game.Click("BtnShop");
				Game.Click(tab);
				// Shop and inventory items act on a double click; a single click only selects
				// them.
				DoubleClick(item);
				Assert.Equal(box, BoxTitle);
				// A not-enough box is declined, and every other box is confirmed.
				Game.Click(box == "MSG_NOT_ENOUGH_MC_TITLE" ? "BtnNo" : "BtnYes");
				Assert.Equal(cashAfter.ToString("N0"), Game.Label("BtnCash"));
				SaveData.Instance.Load();
				Assert.Equal(cashAfter, SaveData.Instance.Cash);
				// The part id is the number after the last underscore of the item name, so
				// "_islocked001000_101" gives 101.
				SItemData part = new SItemData(tab == "BtnShopUtilities" ? SItemData.PART_TYPE.UTIL : SItemData.PART_TYPE.WEAPON, int.Parse(item.Substring(item.LastIndexOf('_') + 1)));
				SItemData first;
				// A purchase must land in inventory slot 0 of the empty inventory. An unlock (mine
				// 600) opens the part without adding it, and the refused utility stays locked.
				Assert.Equal(bought, SaveData.Instance.GetItemDataByInventoryIndex(0, out first) && first == part);
				Assert.Equal(locked, SaveData.Instance.IsLockedItem(part));
			});
		}

		[Fact]
		public void AssemblyFitsAndRemovesPartsAndMovesOneFromAnotherCar()
		{
			InNewRun(() =>
			{
				Prepare(3000, 101, 102);
				// Item 0 is a spare weapon 100, and item 1 is weapon 300 fitted to car 102.
				AddPart(100);
				AddPart(300, 102);
				OpenGarage();
				Game.Click("BtnAssembly");
				Game.Click("BtnAssemblyWeapons");
				DoubleClick("InvenItem(Clone)_100");
				// Fitting 100 uses 50 of TITUS's 200 support, and unmounting it returns the weight
				// to 0.
				Assert.Equal("50/200", Game.Label("LabelCarState1"));
				Assert.Equal("TITUS", Game.Label("InvenItem(Clone)_100/LabelInUse"));
				Assert.Equal("LB_UNMOUNT", Game.Label("BtnItemInfoLeft"));
				Game.Click("BtnItemInfoLeft");
				Assert.Equal("0/200", Game.Label("LabelCarState1"));
				Assert.Equal(string.Empty, Game.Label("InvenItem(Clone)_100/LabelInUse"));
				// Taking part 300 from car 102 asks first. Confirming moves it into TITUS's first
				// weapon slot as item 1, at 60/200, and frees it from car 102.
				DoubleClick("InvenItem(Clone)_inuse_300");
				Assert.Equal("MSG_PART_IS_IN_USE_TITLE", BoxTitle);
				Game.Click("BtnYes");
				Assert.Equal("60/200", Game.Label("LabelCarState1"));
				SaveData.Instance.Load();
				Assert.Equal(1, SaveData.Instance.GetCarByUID(101).arrWeaponIndices[0]);
				Assert.False(SaveData.Instance.GetCarByUID(102).IsInUse(1));
				Assert.False(SaveData.Instance.IsInUse(0));
			});
		}

		[Fact]
		public void AUtilityOfTheSameTypeIsReplacedOnConfirmAndASuspensionStaysOn()
		{
			InNewRun(() =>
			{
				Prepare(3000, 101);
				// Items 0 and 1 are utilities 101 and 111, both fitted to TITUS, and item 2 is a
				// spare 101.
				AddPart(-101, 101);
				AddPart(-111, 101);
				AddPart(-101);
				OpenGarage();
				Game.Click("BtnAssembly");
				Game.Click("BtnAssemblyUtilities");
				// The spare 101 conflicts with the fitted one of the same type, and confirming
				// swaps item 2 in for item 0. The fitted 111, a suspension, refuses to come off,
				// so the car ends with items 1 and 2.
				DoubleClick("InvenItem(Clone)_101");
				Assert.Equal("MSG_SAME_TYPE_UTIL_TITLE", BoxTitle);
				Game.Click("BtnYes");
				DoubleClick("InvenItem(Clone)_inuse_111");
				Assert.Equal("MSG_CANT_UNMOUNT_TITLE", BoxTitle);
				Game.Click("BtnYes");
				SaveData.Instance.Load();
				Assert.Equal(new[] { 1, 2 }, SaveData.Instance.GetCarByUID(101).listUtilIndices.OrderBy(i => i));
			});
		}

		[Theory]
		[InlineData("BtnShop", "BtnShopWeapons", "ShopItem(Clone)_000500_100", "MSG_BUY_PART_TITLE")]
		[InlineData("BtnAssembly", "BtnAssemblyWeapons", "InvenItem(Clone)_100", null)]
		public void APadControllerConfirmsTheItemATouchSelected(string screen, string tab, string item, string box)
		{
			InNewRun(() =>
			{
				Prepare(3000, 101);
				AddPart(100);
				OpenGarage();
				Game.Click(screen);
				Game.Click(tab);
				Game.Click(item);
				// After the touch selection, the scheme switches to Controller and a press and
				// release confirms the item. In the shop that opens the buy box; in the assembly
				// it fits the part without a box, so item 0 ends up in use.
				UICamera.currentScheme = UICamera.ControlScheme.Controller;
				Game.Press(item, true);
				Game.Press(item, false);
				Assert.Equal(box, BoxTitle);
				Assert.Equal(box == null, SaveData.Instance.IsInUse(0));
			});
		}

		[Theory]
		[InlineData("BtnClassD", "1 / 6")]
		public void AClassButtonShowsTheFirstCarOfTheClassAndItsOwnedCount(string button, string count)
		{
			InNewRun(() =>
			{
				Prepare(3000, 101, 102, 201);
				OpenGarage();
				// With 101, 102 and 201 owned, TITUS's class shows 2 of 6. Class D holds one of
				// them, and its first car is PYTHON.
				Assert.Equal("2 / 6", Game.Label("LabelOwnState"));
				Game.Click(button);
				Assert.Equal(count, Game.Label("LabelOwnState"));
				Assert.Equal("PYTHON", CarName);
			});
		}

		[Fact]
		public void UnmountingAMineKeepsTheGunsModel()
		{
			InNewRun(() =>
			{
				Prepare(3000, 101);
				AddPart(100, 101);
				AddPart(600, 101);
				OpenGarage();
				Assert.NotNull(Game.Find("WeaponSlot0"));
				Game.Click("BtnAssembly");
				Game.Click("BtnAssemblyMines");
				// Unmounting the mine must leave the gun model in WeaponSlot0, and it empties the
				// mine slot to -1.
				Game.Click("InvenItem(Clone)_inuse_600");
				Game.Click("BtnItemInfoLeft");
				Assert.NotNull(Game.Find("WeaponSlot0"));
				Assert.Equal(-1, SaveData.Instance.GetCarByUID(101).arrMineIndices[0]);
			});
		}

		/// <summary>TITUS (101): two weapons, one mine, two utilities, 200 support weight; utilities are negative, 0 no part.</summary>
		[Theory]
		[InlineData("", 100, 101, SaveData.ITEM_ERROR_CODE.SUCCESS)]
		[InlineData("100,100", 100, 101, SaveData.ITEM_ERROR_CODE.TOO_MANY_WEAPONS)]
		[InlineData("600", 610, 101, SaveData.ITEM_ERROR_CODE.TOO_MANY_MINES)]
		[InlineData("-101", -101, 101, SaveData.ITEM_ERROR_CODE.ALREADY_MOUNTED_SAME_TYPE_UTIL_PART)]
		[InlineData("220", 210, 101, SaveData.ITEM_ERROR_CODE.OVERWEIGHT_PARTS)]
		[InlineData("210,600", -101, 101, SaveData.ITEM_ERROR_CODE.SUCCESS)]		// 200 of 200
		[InlineData("210,600,-101", -111, 101, SaveData.ITEM_ERROR_CODE.SUCCESS)]	// 220 of 220 with the suspension
		[InlineData("-111,220", 210, 101, SaveData.ITEM_ERROR_CODE.OVERWEIGHT_PARTS)]	// 240 of 220
		[InlineData("", 9999, 101, SaveData.ITEM_ERROR_CODE.WRONG_ITEM_INDEX)]
		[InlineData("", 0, 101, SaveData.ITEM_ERROR_CODE.WRONG_INVENTORY_INDEX)]
		[InlineData("", 100, 102, SaveData.ITEM_ERROR_CODE.FAIL)]					// a car not owned
		public void MountingFollowsTheSlotAndWeightRules(string fitted, int part, int car, SaveData.ITEM_ERROR_CODE expected)
		{
			InNewRun(() =>
			{
				Prepare(0, 101);
				// Splitting "" yields one empty string, which the Length filter drops.
				foreach (string p in fitted.Split(',').Where(p => p.Length > 0))
				{
					AddPart(int.Parse(p), 101);
				}
				// Part 0 mounts index 99, past the inventory, which gives WRONG_INVENTORY_INDEX.
				int item = part == 0 ? 99 : AddPart(part);
				Assert.Equal(expected, SaveData.Instance.MountItem(item, car));
				// A part counts as in use only when its mount succeeded.
				Assert.Equal(expected == SaveData.ITEM_ERROR_CODE.SUCCESS, SaveData.Instance.IsInUse(item));
			});
		}

		[Theory]
		[InlineData(100, false, 50, true)]		// a spare part
		[InlineData(100, true, 50, true)]
		[InlineData(-111, true, 0, false)]		// a fitted suspension cannot come off
		public void SellingAPartRefundsATenthOfItsPrice(int part, bool fitted, int refund, bool sold)
		{
			InNewRun(() =>
			{
				Prepare(1000, 101);
				AddPart(part, fitted ? 101 : 0);
				OpenGarage();
				Game.Click("BtnAssembly");
				Game.Click(part < 0 ? "BtnAssemblyUtilities" : "BtnAssemblyWeapons");
				// The grid's first child is the only part in the list.
				Game.Click(Game.Find("AssemblyListGrid").transform.GetChild(0).name);
				Game.Click("BtnItemInfoRight");
				Assert.Equal("MSG_SELL_PART_TITLE", BoxTitle);
				Game.Click("BtnYes");
				Assert.Equal((1000 + refund).ToString("N0"), Game.Label("BtnCash"));
				SaveData.Instance.Load();
				Assert.Equal(1000 + refund, SaveData.Instance.Cash);
				// Part 100 refunds 50 whether spare or fitted. The fitted suspension is kept,
				// refunds nothing and still fills slot 0.
				Assert.Equal(!sold, SaveData.Instance.GetItemDataByInventoryIndex(0, out SItemData data));
			});
		}

		[Theory]
		[InlineData(0, 1000, "MSG_UPGRADE_TITLE AP", 1, 800, "430 ")]
		[InlineData(3, 1000, null, 3, 1000, "490 ")]						// the last level: no more
		[InlineData(0, 100, "MSG_NOT_ENOUGH_MC_TITLE", 0, 100, "400 ")]
		public void UpgradingTheCarTakesTheCostOfTheNextLevel(int level, int cash, string box, int levelAfter, int cashAfter, string ap)
		{
			InNewRun(() =>
			{
				// From level 0, 1000 cash pays 200 and AP goes from 400 to 430. Level 3 is the
				// last one, so no box opens and AP stays 490. With 100 cash the upgrade is
				// refused.
				Prepare(cash, 101).GetCarByUID(101).arrUpgradeLevels[0] = level;
				SaveData.Instance.Save();
				OpenGarage();
				Game.Click("BtnUpgrade");
				Game.Click("BtnUpgradeCars");
				Game.Click("BtnUpgrade1");
				Assert.Equal(box, BoxTitle);
				if (box != null)
				{
					Game.Click(box == "MSG_NOT_ENOUGH_MC_TITLE" ? "BtnNo" : "BtnYes");
				}
				Assert.Equal(ap, Game.Label("LabelUpgrade1Current"));
				SaveData.Instance.Load();
				Assert.Equal(levelAfter, SaveData.Instance.GetCarByUID(101).arrUpgradeLevels[0]);
				Assert.Equal(cashAfter, SaveData.Instance.Cash);
			});
		}

		[Fact]
		public void TheLastUpgradeOfTheFirstCarReportsItFullyUpgraded()
		{
			InNewRun(() =>
			{
				// Raising the AP level from 2 to 3 leaves every level at its top, which reports
				// the car as fully upgraded.
				Prepare(1000, 101).GetCarByUID(101).arrUpgradeLevels = new[] { 2, 4, 4, 3, 0 };
				SaveData.Instance.Save();
				OpenGarage();
				// The sign-in lets the achievement unlock be recorded and read back below.
				Prime31.PlayGameServices.TestSignIn("ACE", "p1");
				Game.Click("BtnUpgrade");
				Game.Click("BtnUpgradeCars");
				Game.Click("BtnUpgrade1");
				Game.Click("BtnYes");
				Assert.Equal(new[] { GPGSIds.achievement_mr_fully_up_1 }, Prime31.PlayGameServices.UnlockedAchievements);
			});
		}

		[Theory]
		[InlineData("BtnWeaponUpgrade1", 1000, "MSG_UPGRADE_TITLE AP", new[] { 1, 0, 0 }, 700)]
		[InlineData("BtnWeaponUpgrade3", 1000, null, new[] { 0, 0, 0 }, 1000)]	// its weight has no levels
		[InlineData("BtnWeaponUpgrade2", 100, "MSG_NOT_ENOUGH_MC_TITLE", new[] { 0, 0, 0 }, 100)]
		public void UpgradingAWeaponTakesTheCostOfTheNextLevel(string button, int cash, string box, int[] levels, int cashAfter)
		{
			InNewRun(() =>
			{
				Prepare(cash, 101);
				AddPart(100);
				OpenGarage();
				Game.Click("BtnUpgrade");
				Game.Click("BtnUpgradeWeapons");
				// Weapon 100 is item 0. Button 1 costs 300 and raises the first level; button 3
				// (weight) has no levels, so no box opens; 100 cash cannot pay for button 2.
				Game.Click("WeaponUpItem(Clone)_100");
				Assert.Equal("MG-001", Game.Label("RootWeaponUpgrade/LabelItemName"));
				Game.Click(button);
				Assert.Equal(box, BoxTitle);
				if (box != null)
				{
					Game.Click(box == "MSG_NOT_ENOUGH_MC_TITLE" ? "BtnNo" : "BtnYes");
				}
				SaveData.Instance.Load();
				CInvenData data;
				SaveData.Instance.GetInventoryItemDataByIndex(0, out data);
				Assert.Equal(levels, data.arrUpgradeLevels);
				Assert.Equal(cashAfter, SaveData.Instance.Cash);
			});
		}

		[Fact]
		public void PaintingRefusesALockedPaintAndSavesAnOpenOne()
		{
			InNewRun(() =>
			{
				Prepare(1000, 101).UnlockPaintConvenience(101);
				SaveData.Instance.Save();
				OpenGarage();
				Game.Click("BtnPaint");
				Game.Click("CheckboxRandomColor");
				// Paint 2 is refused as locked. Paint 1 is taken and closes the list, and the save
				// keeps paint 1 with random colour on.
				DoubleClick("PAINT:2");
				Assert.Equal("MSG_LOCKED_PAINT_TITLE", BoxTitle);
				Game.Click("BtnYes");
				DoubleClick("PAINT:1");
				Assert.Null(Game.Find("RootPaintList"));
				SaveData.Instance.Load();
				Assert.Equal(1, SaveData.Instance.GetCarPaintInfo(101));
				Assert.True(SaveData.Instance.IsRandomColor);
			});
		}

		[Theory]
		[InlineData(102, false, "MSG_NO_WEAPONS_TITLE")]	// a battle race wants a weapon
		[InlineData(102, true, null)]
		[InlineData(103, false, null)]						// a speed race does not
		public void NextChecksTheCarIsReadyForABattleRace(int track, bool armed, string box)
		{
			InNewRun(() =>
			{
				Prepare(3000, 101);
				// Battle race 102 refuses a car without weapons, while speed race 103 accepts one.
				// Passing the check shows the boosts screen.
				if (armed)
				{
					AddPart(100, 101);
				}
				OpenSelectCar(track);
				Game.Click("BtnNext");
				Assert.Equal(box, BoxTitle);
				Assert.Equal(box == null, Game.Find("RootBoosts") != null);
			});
		}

		[Theory]
		[InlineData(15000, 3000, true)]
		[InlineData(5000, 5000, false)]
		public void ThePowerPackageIsBoughtWithCash(int cash, int cashAfter, bool bought)
		{
			InNewRun(() =>
			{
				Prepare(cash, 101);
				OpenSelectCar(103);
				Game.Click("BtnNext");
				Assert.Equal(string.Empty, Game.Label("RootPowerPackage/LabelRemainTime"));
				// 15000 pays 12000 for the package, leaving 3000, and AP shows 430 instead of 400.
				// 5000 is refused.
				Game.Click("BtnPowerPackage");
				Assert.Equal(bought ? null : "MSG_NOT_ENOUGH_MC_TITLE", BoxTitle);
				Game.Wait(1);
				Assert.Equal(bought ? "LB_REMAIN_TIME_HOURS" : string.Empty, Game.Label("RootPowerPackage/LabelRemainTime"));
				Assert.Equal(bought ? "430 " : "400 ", Game.Label("LabelCarStateUp1"));
				SaveData.Instance.Load();
				Assert.Equal(cashAfter, SaveData.Instance.Cash);
				Assert.Equal(bought, SaveData.Instance.IsPowerPackageBooster());
			});
		}

		[Theory]
		[InlineData(false, ShowResult.Finished, false)]		// no ad ready
		[InlineData(true, ShowResult.Skipped, false)]
		[InlineData(true, ShowResult.Finished, true)]
		public void TheDoubleRewardComesWithAWatchedAd(bool ready, ShowResult result, bool doubled)
		{
			InNewRun(() =>
			{
				Prepare(3000, 101);
				OpenSelectCar(103);
				if (ready)
				{
					// Without TestMakeReady no ad is available and the button is disabled. Only a
					// Finished result after the click grants the one doubled race.
					Advertisement.TestMakeReady();
				}
				Game.Click("BtnNext");
				Assert.Equal(ready, Game.Find("BtnDoubleReward").GetComponent<UIButton>().isEnabled);
				if (ready)
				{
					Game.Click("BtnDoubleReward");
				}
				Advertisement.TestFinish(result);
				Game.Wait(1);
				Assert.Equal(doubled, SaveData.Instance.IsDoubleReward());
				Assert.Equal(doubled ? "1 TIME" : string.Empty, Game.Label("RootDoubleReward/LabelRemainTime"));
			});
		}

		[Theory]
		[InlineData(false, "newScene4")]
		[InlineData(true, "newScene4_low")]
		public void StartingTheRaceLoadsTheTrackWithTheChosenCar(bool lowSpec, string level)
		{
			InNewRun(() =>
			{
				Prepare(3000, 101, 102);
				AddPart(100, 102);
				// Empty entries register both track scenes with the host so they can load. The
				// low-spec flag then picks the _low variant.
				Scenes.Table["newScene4"] = new System.Type[0];
				Scenes.Table["newScene4_low"] = new System.Type[0];
				QualityManager.useLowSpecStage = lowSpec;
				OpenSelectCar(102);
				// Right steps from TITUS to car 102, which carries weapon 100 and so can enter
				// battle track 102. The chosen car is saved as the current one.
				Game.Click("BtnRight");
				Game.Click("BtnNext");
				Game.Click("BtnStartRace");
				Assert.Equal(level, CommonData.Instance.LevelName);
				Assert.Equal(level, Application.loadedLevelName);
				SaveData.Instance.Load();
				Assert.Equal(102, SaveData.Instance.CurCarUID);
			});
		}

		[Theory]
		[InlineData(false, "BtnBack", "main")]
		[InlineData(false, "BtnPlay", "mapselect")]
		[InlineData(true, "BtnBack", "mapselect")]
		public void LeavingTheGarageGoesBackThroughItsScreens(bool selectCar, string button, string scene)
		{
			InNewRun(() =>
			{
				Prepare(3000, 101, 102);
				if (selectCar)
				{
					OpenSelectCar(102);
				}
				else
				{
					OpenGarage();
				}
				Game.Click("BtnRight");
				Game.Click("BtnShop");
				Game.Click("BtnShopWeapons");
				// The first Escape leaves the weapons tab for the shop menu, the second closes the
				// shop, and the scene stays garage. Back from the menu garage returns to main,
				// Play goes to the map, and Back in select-car mode returns to the map. In every
				// case the car picked with Right (102) is saved.
				Game.Key("Escape");
				Assert.NotNull(Game.Find("RootShopMenu"));
				Game.Key("Escape");
				Assert.Null(Game.Find("RootShopMenu"));
				Assert.Equal("garage", Application.loadedLevelName);
				Game.Click(button);
				Assert.Equal(scene, Application.loadedLevelName);
				SaveData.Instance.Load();
				Assert.Equal(102, SaveData.Instance.CurCarUID);
			});
		}
	}
}
