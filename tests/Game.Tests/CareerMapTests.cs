// Issue 5: the career map (mapselect): season pages of track cards, season unlock, track info.
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Drives the career map scene from start to finish. Each test seeds the save through
	/// NewPlayer, enters the map, and then reads labels and the active flags of named UI objects.
	/// Cards and season pages are found by building their object names from track uids and season
	/// numbers, so every lookup depends on that naming. Assertions made on SaveData after a reload
	/// check that what the map shows was also written to storage.
	/// </summary>
	public class CareerMapTests : GameTest
	{
		/// <summary>A player owning the first car, with cash and track results (uid, rank, missions done) from earlier runs.</summary>
		private static void NewPlayer(int cash = 3000, int unlockedSeason = 1, params int[] clears)
		{
			// Loading first starts from the fresh run's save. The Save then Load at the end makes
			// the map read the written values back from storage, not from fields that were only
			// set in memory.
			SaveData s = SaveData.Instance;
			s.Load();
			s.AddNewCar(101);
			s.Cash = cash;
			s.UnlockedSeasonIndex = unlockedSeason;
			// clears is read as triples (uid, rank, missions done), so its length must be a
			// multiple of three or clears[i + 2] throws. A missions value of 1 sets only the first
			// achievement and 2 sets both, so 101, 1, 2 records track 101 at rank 1 with both
			// missions.
			for (int i = 0; i < clears.Length; i += 3)
			{
				s.SetTrackClearInfo(clears[i], clears[i + 1], clears[i + 2] > 0, clears[i + 2] > 1, 60f);
			}
			s.Save();
			s.Load();
		}

		/// <summary>From the main menu to the map, declining the tutorial when asked.</summary>
		private static void OpenCareer()
		{
			Game.Start("main");
			Game.Click("BtnCareer");
			// Still being on main after the click means the tutorial question appeared instead of
			// the map.
			if (Application.loadedLevelName == "main")
			{
				Game.Click("BtnNo");
			}
			Assert.Equal("mapselect", Application.loadedLevelName);
		}

		/// <summary>The object of that name in the scene, shown or not.</summary>
		private static Transform Part(string name)
		{
			// The true argument includes inactive objects, so hidden cards and panels are found
			// too. First throws if no object has the name.
			return Game.Find("UI Root").GetComponentsInChildren<Transform>(true).First(t => t.name == name);
		}

		private static Transform Card(int uid)
		{
			// D3 pads only the first use: uid 101 gives "101:stage:101", and uid 5 would give
			// "005:stage:5".
			return Part(string.Format("{0:D3}:stage:{0}", uid));
		}

		private static Transform SeasonPass(int season)
		{
			return Part("TrackScrollViewSeason:" + season).GetComponentsInChildren<Transform>(true).First(t => t.name == "RootSeasonPass");
		}

		private static bool Shown(Transform card, string part)
		{
			// activeSelf reads the object's own flag, not whether a parent hides it.
			return card.Find(part).gameObject.activeSelf;
		}

		[Fact]
		public void MapShowsSeasonCardsWithStarsLocksAndKeepsTheSwipe()
		{
			InNewRun(() =>
			{
				// By the star rule traced in TracksAndSeasonsLockByStarScoreAndUnlockIndex (rank
				// 1, 2 or 3 is worth 3, 2 or 1 stars, plus one per mission), 101 gives 5, 102
				// gives 2 and 103 gives 2. That is the 9 asserted below.
				NewPlayer(3000, 1, 101, 1, 2, 102, 2, 0);
				SaveData.Instance.SetTrackClearInfo(103, 3, true, false, 60f);	// the race just run: its stars come in animated
				OpenCareer();

				Assert.Equal("3,000", Game.Label("RootCash"));
				Assert.Equal("9 / 60", Game.Label("RootStarScore"));
				Assert.Equal("FR speedway", Game.Label("101:stage:101"));
				// Card 104 has no result, so it shows as new. Card 201 is the first track of
				// season 2, which is still locked.
				Transform full = Card(101), two = Card(102), won = Card(103), fresh = Card(104), locked = Card(201);
				Assert.True(Shown(full, "RootComplete") && Shown(full, "RootComplete/Star") && !Shown(full, "RootProgress"));
				Assert.True(Shown(two, "RootProgress/Star2") && !Shown(two, "RootProgress/Star3") && !Shown(two, "RootNew"));
				// Card 102 is not the race just run, so its progress star is expected at its
				// resting scale of one.
				Assert.Equal(Vector3.one, two.Find("RootProgress/ProgressStar").localScale);
				Assert.True(Shown(won, "RootProgress/Star2") && !Shown(won, "RootProgress/Star3"));
				Assert.True(Shown(fresh, "RootNew") && !Shown(fresh, "RootLocked"));
				Assert.True(Shown(locked, "RootLocked") && Shown(locked, "RootNecessaryStars"));
				Assert.Equal("40", Game.Label("LabelNecessaryStar"));
				Assert.Equal("MC 2000", Game.Label("BtnSeasonUnlock"));

				// The player swipes to season 2 and scrolls its list down.
				UICenterOnChildExt center = Game.Find("SeasonSwipeView").GetComponent<UICenterOnChildExt>();
				center.centeredObject = Game.Find("TrackScrollViewSeason:2");
				center.onStartCenter();
				GameObject page = Game.Find("TrackScrollViewSeason:2");
				page.transform.localPosition = new Vector3(page.transform.localPosition.x, 250f, 0f);
				page.GetComponent<UIScrollView>().onStoppedMoving();
				Assert.Equal("0 / 60", Game.Label("RootStarScore"));
				Assert.Equal(2, SaveData.Instance.CurSeasonIndex);

				// Leaving and reopening the map checks that the season page and its scroll offset
				// come back as they were left.
				Game.Click("BtnBack");
				Assert.Equal("main", Application.loadedLevelName);
				OpenCareer();
				Assert.Equal("2", Game.Label("SeasonProgressBar"));
				Assert.Equal(-1281f, Game.Find("SeasonSwipeView").transform.localPosition.x);
				Assert.Equal(250f, Game.Find("TrackScrollViewSeason:2").transform.localPosition.y);
			});
		}

		[Fact]
		public void SeasonUnlockTakesCashAndOpensTheSeason()
		{
			InNewRun(() =>
			{
				// The default cash is 3000 and season 2 costs 2000, which leaves the 1,000
				// asserted below. The pass overlay on season 2 hides and its first card opens as
				// new.
				NewPlayer();
				OpenCareer();
				Game.Click("BtnSeason2Unlock");
				Game.Click("BtnYes");

				Assert.Equal("1,000", Game.Label("RootCash"));
				Assert.False(SeasonPass(2).gameObject.activeSelf);
				Transform card = Card(201);
				Assert.True(Shown(card, "RootNew") && !Shown(card, "RootLocked") && !Shown(card, "RootNecessaryStars"));
				// Reloading shows that the cash and the unlock index were written to storage, not
				// only changed in memory.
				SaveData.Instance.Load();
				Assert.Equal(1000, SaveData.Instance.Cash);
				Assert.Equal(2, SaveData.Instance.UnlockedSeasonIndex);
			});
		}

		[Theory]
		[InlineData(2, 2000)]
		[InlineData(3, 3000)]
		[InlineData(4, 4000)]
		[InlineData(5, 5000)]
		[InlineData(6, 6000)]
		public void SeasonUnlockCostsItsPriceAndShortCashIsRefusedWithTheStore(int season, int price)
		{
			InNewRun(() =>
			{
				// Cash is one short of the price, and the previous season is unlocked so this
				// season is the next one on sale. For season 4 that is 3999 MC with index 3.
				NewPlayer(price - 1, season - 1);
				OpenCareer();
				Game.Click("BtnSeason" + season + "Unlock");
				Assert.StartsWith("MSG_SEASON_UNLOCK_NOT_ENOUGH_MC", Game.Label("LabelBody"));
				Game.Click("BtnYes");
				Assert.True(UIInAppStore.Instance.IsShow);
				Assert.Equal(season - 1, SaveData.Instance.UnlockedSeasonIndex);

				// Cash is set in memory only and Escape closes the store. The purchase itself must
				// then save, and the reload below checks that cash is exactly zero.
				SaveData.Instance.Cash = price;
				Game.Key("Escape");
				Game.Click("BtnSeason" + season + "Unlock");
				Game.Click("BtnYes");
				SaveData.Instance.Load();
				Assert.Equal(0, SaveData.Instance.Cash);
				Assert.Equal(season, SaveData.Instance.UnlockedSeasonIndex);
			});
		}

		[Theory]
		// stars, unlocked season: the first season still locked (7 = none), and whether it is the one sold
		[InlineData(0, 1, 2)]
		[InlineData(39, 1, 2)]
		[InlineData(40, 1, 3)]
		[InlineData(0, 3, 4)]
		[InlineData(80, 2, 4)]
		[InlineData(0, 6, 7)]
		public void TracksAndSeasonsLockByStarScoreAndUnlockIndex(int stars, int unlockedSeason, int firstLocked)
		{
			// Rows get one track per five stars, rounded up: 39 stars gives (39 + 4) / 5 = 8
			// tracks and 24 ints.
			int[] clears = new int[(stars + 4) / 5 * 3];
			for (int i = 0; i < clears.Length / 3; i++)
			{
				// Five stars a track (first place, both missions) on seasons 1 and 2; the last one short of five.
				int left = stars - 5 * i;
				// Season 1 holds tracks 101 to 112. Index 12 maps to 189 + 12 = 201, so later
				// tracks fall in season 2.
				clears[3 * i] = (i < 12 ? 101 : 189) + i;
				clears[3 * i + 1] = left >= 3 ? 1 : 4 - left;
				clears[3 * i + 2] = System.Math.Max(0, System.Math.Min(2, left - 3));
			}
			NewPlayer(100000, unlockedSeason, clears);
			Assert.Equal(stars, SaveData.Instance.StarScore);
			OpenCareer();

			// The rows show two routes to opening a season. With unlock index 1, 40 stars open
			// season 2. With index 3 and no stars, seasons 2 and 3 are open.
			for (int season = 2; season <= 6; season++)
			{
				bool locked = season >= firstLocked;
				Transform card = Card(season * 100 + 1);
				Assert.Equal(locked, Shown(card, "RootLocked"));
				Transform pass = SeasonPass(season);
				Assert.Equal(locked, pass.gameObject.activeSelf);
				// Only the first locked season offers its unlock button; later locked seasons show
				// the pass without it.
				Assert.Equal(season == firstLocked, locked && pass.Find("BtnSeasonUnlock").gameObject.activeSelf);
			}
			// A locked card does not open; an open one does.
			Card(firstLocked <= 6 ? firstLocked * 100 + 1 : 601).SendMessage("OnClick");
			Game.Wait(1f);
			Assert.Equal(firstLocked > 6, Game.Find("RootTrackInfo") != null);
		}

		[Fact]
		public void TrackInfoShowsTheRaceAndStartsItInTheGarage()
		{
			InNewRun(() =>
			{
				// Track 101 is recorded at rank 2 with only the first mission done, which is why
				// position 2 and only the first strikethrough are expected.
				NewPlayer(3000, 1, 101, 2, 1);
				OpenCareer();
				Game.Click("101:stage:101");

				Assert.Equal("FR speedway", Game.Label("LabelTrackName"));
				// The expected texts keep localisation keys and NGUI colour codes as raw strings.
				Assert.Equal("[90EE90]LB_RACERS[-] 8", Game.Label("LabelRacerCount"));
				Assert.Equal("[90EE90]LB_LAPS[-] 1", Game.Label("LabelLaps"));
				Assert.Equal("LB_POSITION_2", Game.Label("LabelPosition"));
				Assert.Equal("MC 400", Game.Label("LabelRank1Reward"));
				Assert.Equal("MC 200", Game.Label("LabelRank2Reward"));
				Assert.Equal("MC 100", Game.Label("LabelRank3Reward"));
				Assert.NotEqual(string.Empty, Game.Label("LabelMission1"));
				Assert.True(Game.Find("SprStrikethroughMission1") != null && Game.Find("SprStrikethroughMission2") == null);

				// Starting the race opens the garage in car-selection mode with the chosen track
				// kept as the current stage.
				Game.Click("BtnRaceStart");
				Assert.Equal("garage", Application.loadedLevelName);
				Assert.Equal(101, CommonData.Instance.CurStage);
				Assert.Equal(CommonData.GARAGE_MODE.SELECT_CAR, CommonData.Instance.GarageMode);
			});
		}

		[Theory]
		[InlineData(CommonData.TRACK_SELECT_MODE.FROM_MAIN, "main")]
		[InlineData(CommonData.TRACK_SELECT_MODE.FROM_GARAGE, "garage")]
		public void BackGoesWhereTheMapWasOpenedFrom(CommonData.TRACK_SELECT_MODE from, string scene)
		{
			InNewRun(() =>
			{
				NewPlayer();
				// The origin is set before the map scene starts, and Back must return to it.
				CommonData.Instance.TrackSelectMode = from;
				Game.Start("mapselect");
				Game.Click("102:stage:102");
				// The first Escape only closes the track info panel; the second leaves the map for
				// the scene it was opened from.
				Game.Key("Escape");
				Assert.Null(Game.Find("RootTrackInfo"));
				Game.Key("Escape");
				Assert.Equal(scene, Application.loadedLevelName);
			});
		}
	}
}
