// Issue 3: the in-app store window, the special-offer bundles and the fulfilment of purchases.
using GameHost;
using Unibill;
using UnityEngine;
using Xunit;
using static GameTests.MainMenuTests;

namespace GameTests
{
	public class StoreTests : GameTest
	{
		/// <summary>
		/// Product ids are this prefix plus a short name such as mcunit1v2 or classa.
		/// </summary>
		private const string Prefix = "com.melteto.MetalRacer.";

		[Fact]
		public void TheStoreListsCashPacksAndCarPacksWithOwnedPacksShownOwned()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				SaveData.Instance.SetOwnedCarPack(CarChasisInfo.CAR_CLASS.B);
				Game.Click("BtnStore");
				// Rows are found by product code; larger cash packs also show a bonus percentage.
				Assert.Equal("MC 10,000", Text("MC_UNIT000001/ProductName"));
				Assert.Equal("$0.99", Text("MC_UNIT000001/BtnBuy/Label"));
				Assert.Equal("MC 260,000", Text("MC_UNIT000020/ProductName"));
				Assert.Equal("+30%", Text("MC_UNIT000020/ProductBonus"));
				Game.Click("BtnCarPacks");
				Assert.Equal("$5.99", Text("BtnClassA/LabelPrice"));
				// Class B, owned before the store opens, shows LB_OWNED instead of a price.
				Assert.Equal("LB_OWNED", Text("BtnClassB/LabelPrice"));
			});
		}

		[Fact]
		public void AnUnpaidPurchaseFailsAndAPaidOneCreditsTheCash()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnStore");
				// Buy only starts a purchase, so there is no message box and no cash until
				// completion is reported.
				Game.Click("BtnBuy");
				Assert.False(UIMessageBox.IsShow);
				Assert.Equal(3000, SaveData.Instance.Cash);
				// Completion credits 10,000, so 3000 becomes 13,000 in both the cash bar and the
				// status bar.
				Unibiller.TestCompletePurchase(Prefix + "mcunit1v2");
				Assert.Equal("MSG_PURCHASE_COMPLETE_TITLE", Text("UIMessageBox/LabelTitle"));
				Assert.Equal("13,000", Text("RootCashBar/LabelCash"));
				Assert.Equal("13,000", Text("RootStatusBar/BtnCash"));
			});
			InNewRun(() =>
			{
				// Read back in a new run, showing the credit was saved.
				SaveData.Instance.Load();
				Assert.Equal(13000, SaveData.Instance.Cash);
			});
		}

		[Theory]
		[InlineData("mcunit2v2", 21000, CarChasisInfo.CAR_CLASS.NONE)]
		[InlineData("classc", 0, CarChasisInfo.CAR_CLASS.C)]
		[InlineData("classdbundle", 21000, CarChasisInfo.CAR_CLASS.D)]
		[InlineData("classall", 0, CarChasisInfo.CAR_CLASS.ALL)]
		public void ACompletedPurchaseCreditsOnceWhateverScreensListen(string product, int cash, CarChasisInfo.CAR_CLASS pack)
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				// Opening, closing and reopening the store lets more than one screen listen for
				// purchases; each product must still be credited once.
				Game.Click("BtnCloseDailyBonus");
				Game.Click("BtnStore");
				Game.Click("BtnClose");
				Game.Click("BtnStore");
				Unibiller.TestCompletePurchase(Prefix + product);
				Assert.Equal(3000 + cash, SaveData.Instance.Cash);
				if (pack != CarChasisInfo.CAR_CLASS.NONE)
				{
					Assert.True(SaveData.Instance.IsOwnedCarPack(pack));
					// A repeat completion for an owned pack credits no cash again, including a
					// bundle's 21000.
					Unibiller.TestCompletePurchase(Prefix + product);
					Assert.Equal(3000 + cash, SaveData.Instance.Cash);
				}
			});
		}

		[Fact]
		public void ADoubleRewardPurchaseStartsItAndIsSaved()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				// Completed with no store window open.
				Unibiller.TestCompletePurchase(Prefix + "doublereward");
				Assert.True(SaveData.Instance.IsDoubleReward());
			});
			InNewRun(() =>
			{
				SaveData.Instance.Load();
				Assert.True(SaveData.Instance.IsDoubleReward());
			});
		}

		[Fact]
		public void AnOwnedPackIsNotBoughtAgain()
		{
			InNewRun(() =>
			{
				int attempts = 0;
				// Counts purchase-failed events; clicking class E produces one.
				Unibiller.onPurchaseFailed += e => attempts++;
				Game.Start("preparescreen");
				Game.Click("BtnStore");
				Game.Click("BtnCarPacks");
				Game.Click("BtnClassE");
				Assert.Equal(1, attempts);
				Unibiller.TestCompletePurchase(Prefix + "classe");
				Game.Click("BtnYes");
				// Once the pack is owned, clicking it starts no purchase and shows no message.
				Assert.Equal("LB_OWNED", Text("BtnClassE/LabelPrice"));
				Game.Click("BtnClassE");
				Assert.Equal(1, attempts);
				Assert.False(UIMessageBox.IsShow);
			});
		}

		[Theory]
		[InlineData(true, null)]
		[InlineData(false, "MSG_RESTORE_PURCHASES_FAILED")]
		public void RestoreGrantsWhatTheStoreReports(bool succeeds, string message)
		{
			InNewRun(() =>
			{
				// The restore outcome and its ids are set before the game starts.
				Unibiller.TestRestoreSucceeds = succeeds;
				Unibiller.TestRestoredIds.Add(Prefix + "classa");
				Game.Start("preparescreen");
				Game.Click("BtnStore");
				Game.Click("BtnCarPacks");
				Game.Click("BtnRestore");
				// Success grants class A and shows it owned with no message. Failure leaves the
				// price and shows MSG_RESTORE_PURCHASES_FAILED.
				Assert.Equal(succeeds, SaveData.Instance.IsOwnedCarPack(CarChasisInfo.CAR_CLASS.A));
				Assert.Equal(succeeds ? "LB_OWNED" : "$5.99", Text("BtnClassA/LabelPrice"));
				Assert.Equal(message, Text("UIMessageBox/LabelBody"));
			});
		}

		[Fact]
		public void SpecialOfferBundlesArePricedBoughtAndThenOwned()
		{
			InNewRun(() =>
			{
				int attempts = 0;
				Unibiller.onPurchaseFailed += e => attempts++;
				Game.Start("preparescreen");
				Game.Click("BtnSpecialOffer");
				Assert.Equal("$19.99", Text("BundleItemA/Price"));
				Assert.Equal("$24", Text("BundleItemA/FlagTextTop"));
				Assert.Equal("$14.99", Text("BundleItemAll/FlagTextBottom"));
				Game.Click("BundleItemA");
				Assert.Equal(1, attempts);
				Assert.False(UIMessageBox.IsShow);
				Unibiller.TestCompletePurchase(Prefix + "classabundle");
				Assert.Equal("LB_OWNED", Text("BundleItemA/Price"));
				// The bundle also pays cash: 3000 plus 260,000 shows as 263,000, and bundle A then
				// shows as owned.
				Assert.Equal("263,000", Text("RootStatusBar/BtnCash"));
				Assert.Equal("MSG_PURCHASE_COMPLETE_TITLE", Text("UIMessageBox/LabelTitle"));
				Game.Click("BtnYes");
				// Clicking an owned bundle makes no new purchase attempt.
				Game.Click("BundleItemA");
				Assert.Equal(1, attempts);
			});
		}
	}
}
