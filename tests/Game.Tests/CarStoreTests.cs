// Issue 5: the car store (carstore): browsing, the dashboard, buying a car, the recommended car.
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Each test sets up a player, enters the car store and checks the labels, the save file and
	/// the scene objects after clicks, waits and key presses.
	/// </summary>
	public class CarStoreTests : GameTest
	{
		/// <summary>A player with cash and cars from earlier runs, the first car owned current.</summary>
		private static void NewPlayer(int cash, params int[] cars)
		{
			SaveData s = SaveData.Instance;
			// Loading first keeps the other saved fields at their defaults; Save writes the cash
			// and cars before any scene starts.
			s.Load();
			s.Cash = cash;
			foreach (int uid in cars)
			{
				s.AddNewCar(uid);
			}
			s.Save();
		}

		private static void OpenStore()
		{
			// The store is entered from main by its button, as a player reaches it.
			Game.Start("main");
			Game.Click("BtnCarStore");
			Assert.Equal("carstore", Application.loadedLevelName);
		}

		private static KGFOrbitCam OrbitCam
		{
			// Looked up each time from the one carstore object in the loaded scene.
			get { return Object.FindObjectOfType<carstore>().itsKGFOrbitCam; }
		}

		[Fact]
		public void BrowsingShowsEachCarWithItsDashboard()
		{
			InNewRun(() =>
			{
				NewPlayer(3000);
				OpenStore();
				Assert.Equal("TITUS", Game.Label("LabelCarName"));
				Assert.Equal("2,000", Game.Label("LabelCost"));
				Assert.Equal("170 km/h", Game.Label("LabelCarStateUp3"));

				// From TITUS, BtnRight steps to BENZI; two BtnLeft clicks from there pass TITUS
				// and reach RAZER.
				Game.Click("BtnRight");
				Assert.Equal("BENZI", Game.Label("LabelCarName"));
				Assert.Equal("2,500", Game.Label("LabelCost"));
				Assert.Equal("250", Game.Label("LabelCarState1"));
				Assert.Equal("9.5 s", Game.Label("LabelCarStateUp2"));
				Assert.Equal("180 km/h", Game.Label("LabelCarStateUp3"));
				Assert.Equal("1.1 Gs", Game.Label("LabelCarStateUp4"));
				Assert.Equal("0 / 6", Game.Label("LabelCarOwnState"));

				Game.Click("BtnLeft");
				Game.Click("BtnLeft");
				Assert.Equal("RAZER", Game.Label("LabelCarName"));
				Assert.Equal("0 / 4", Game.Label("LabelCarOwnState"));

				// A class button jumps straight to a car of that class, here PYTHON for class D.
				Game.Click("BtnClassD");
				Assert.Equal("PYTHON", Game.Label("LabelCarName"));
				Assert.Equal("9,500", Game.Label("LabelCost"));
				Assert.Equal("0 / 6", Game.Label("LabelCarOwnState"));

				// The class popup, wired to the store as the scene wires it.
				UIPopupList popup = Game.Find("PopupListClass").GetComponent<UIPopupList>();
				EventDelegate.Add(popup.onChange, Object.FindObjectOfType<carstore>().OnPopupListClassChanged);
				// Setting the value fires onChange, which calls the store's handler and shows the
				// first listed class C car.
				popup.value = "CLASS C";
				Assert.Equal("CELENG", Game.Label("LabelCarName"));
				Assert.Equal("21,000", Game.Label("LabelCost"));
				Assert.Equal("190 km/h", Game.Label("LabelCarStateUp3"));
			});
		}

		[Fact]
		public void BuyingACarTakesCashSavesAndPlaysTheTour()
		{
			InNewRun(() =>
			{
				NewPlayer(3000);
				OpenStore();
				Game.Click("BtnBuyCar");
				// The confirm popup's title is the message key itself.
				Assert.Equal("MSG_BUY_A_CAR_TITLE", Game.Label("LabelTitle"));
				Game.Click("BtnYes");

				// 3000 cash minus TITUS's 2000 leaves 1,000.
				Assert.Equal("1,000", Game.Label("BtnCash"));
				Assert.Equal("1 / 6", Game.Label("LabelCarOwnState"));
				Assert.Null(Game.Find("BtnBuyCar"));
				// While the tour's camera path plays, the orbit camera is off; after 30 s it is
				// back on and the main screen is fully visible.
				Assert.False(OrbitCam.enabled);
				Assert.True(Game.Find("StartCameraPath1").GetComponent<CameraPathBezierAnimator>().isPlaying);
				Game.Wait(30f);
				Assert.True(OrbitCam.enabled);
				Assert.Equal(1f, Game.Find("RootMainScreen").GetComponent<UIWidget>().alpha);

				Game.Click("BtnBack");
				Assert.Equal("main", Application.loadedLevelName);
				// Reloading from file proves the purchase was saved, with TITUS (101) as the
				// current car.
				SaveData.Instance.Load();
				Assert.Equal(1000, SaveData.Instance.Cash);
				Assert.NotNull(SaveData.Instance.CurrentCar);
				Assert.Equal(101, SaveData.Instance.CurCarUID);
			});
		}

		[Theory]
		[InlineData(2500, 102, 0)]
		[InlineData(2499, 101, 2499)]
		public void ABoughtCarBecomesCurrentAndShortCashIsRefusedWithTheStore(int cash, int current, int cashLeft)
		{
			InNewRun(() =>
			{
				NewPlayer(cash, 101);
				OpenStore();
				Game.Click("BtnRight");
				Game.Click("BtnBuyCar");
				Game.Click("BtnYes");
				if (cash < 2500)
				{
					Assert.True(UIInAppStore.Instance.IsShow);
					Game.Key("Escape");
				}
				// The wait lets the tour end in the buying case before Back is clicked.
				Game.Wait(30f);

				Game.Click("BtnBack");
				Assert.Equal("main", Application.loadedLevelName);
				SaveData.Instance.Load();
				Assert.Equal(current, SaveData.Instance.CurCarUID);
				Assert.Equal(cashLeft, SaveData.Instance.Cash);
				Assert.Equal(cash >= 2500, SaveData.Instance.GetCarByUID(102) != null);
			});
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void TheRecommendedCarIsOfferedAfterTheTour(bool buy)
		{
			InNewRun(() =>
			{
				NewPlayer(3000, 101);
				CommonData.Instance.RecommendedCarUID = 102;	// as the result screen leaves it
				Game.Start("carstore");
				// The offer is not on screen at start; after 20 s it shows BENZI (car 102) and the
				// recommendation is cleared to -1.
				Assert.Null(Game.Find("RootRecommendBuyCarScreen"));
				Game.Wait(20f);
				Assert.Equal(-1, CommonData.Instance.RecommendedCarUID);
				Assert.Equal("BENZI", Game.Label("RootRecommendBuyCarScreen"));

				if (buy)
				{
					Game.Click("BtnRecommendBuyCar");
					Game.Click("BtnYes");
					Assert.Null(Game.Find("RootRecommendBuyCarScreen"));
					SaveData.Instance.Load();
					// 3000 minus BENZI's 2500 leaves 500.
					Assert.Equal(500, SaveData.Instance.Cash);
					Assert.NotNull(SaveData.Instance.GetCarByUID(102));
				}
				else
				{
					// Declining moves on to mapselect and buys nothing.
					Game.Click("BtnRecommendNext");
					Assert.Equal("mapselect", Application.loadedLevelName);
					Assert.Null(SaveData.Instance.GetCarByUID(102));
				}
			});
		}
	}
}
