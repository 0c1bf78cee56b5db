// Issue 8: the result screen, rewards, records and achievements. The race's end is issue 6's: EndRace writes what
// BaseStage.ProcessResultDataAndGoResultScene writes, then the result scene is loaded through the host.
using System.Collections.Generic;
using System.Linq;
using GameHost;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace GameTests
{
	public class ResultTests : GameTest
	{
		/// <summary>
		/// Track 101 shows each racer's time as mm:ss.fff and a destroyed racer as
		/// LB_RESULT_LAP_DESTROYED. Track 106 shows winner and loser labels instead, and there the
		/// destroyed racer gets the same loser label as the others.
		/// </summary>
		[Theory]
		[InlineData(101, "01:30.000", "01:40.000", "01:50.000", "02:10.000")]
		[InlineData(106, "LB_RESULT_LAP_WINNER", "LB_RESULT_LAP_LOSER", "LB_RESULT_LAP_LOSER", "LB_RESULT_LAP_LOSER")]
		public void RankListShowsEveryRacerAndMarksThePlayer(int track, string time1, string time2, string time3, string time4)
		{
			InNewRun(() =>
			{
				NewPlayer();
				EndRace(track, 2);
				Show();
				// Rank 2 puts PLAYER at index 1. The rows are ACE 90 s (01:30.000), PLAYER 100 s,
				// BOB 110 s, CAT 130 s and DOG with time -1. Only the player's row has an active
				// FrameRank, which adds the trailing " *".
				Assert.Equal(new[] { "1 ACE " + time1, "2 PLAYER " + time2 + " *", "3 BOB " + time3, "4 CAT " + time4,
					"5 DOG " + (track == 106 ? time4 : "LB_RESULT_LAP_DESTROYED") }, RankList());
				Assert.Equal("2", Game.Label("LabelRank"));
			});
		}

		[Fact]
		public void RewardsAreShownRowByRowAndCreditedOnce()
		{
			InNewRun(() =>
			{
				NewPlayer();
				// Sets up the daily bonus that produces the 10% row asserted below.
				SaveData.Instance.CheckDailyBonusPlayDate();
				SaveData.Instance.StartDoubleRewardFor1Time();
				// EndRace reads the doubling flag from CommonData rather than SaveData, so it is
				// copied across here.
				CommonData.Instance.IsDoubleReward = SaveData.Instance.IsDoubleReward();
				EndRace(101, 1, hits: 5, overtakes: 1, rams: 2, powerRams: 1, kills: 1, mission1: true, mission2: true);
				Show();
				// Rank 1 plus both missions is five stars, paying 500, and rank 1 pays 400. The
				// elements pay 5×10 + 1×20 + 2×10 + 1×30 + 1×50 = 170, for 1070 in all. The daily
				// bonus adds (int)(1070 × 0.1) = 107, so the total is 1177 before doubling.
				Assert.Equal(new[] { "LB_REWARD_STAR_SCORE = 500", "LB_POSITION_1 = 400", "LB_REWARD_HIT x5 = 50", "LB_REWARD_OVERTAKE x1 = 20",
					"LB_REWARD_RAM_ATTACK x2 = 20", "LB_REWARD_POWER_RAM_ATTACK x1 = 30", "LB_REWARD_KILL x1 = 50",
					"LB_REWARD_DAILY_BONUS " + string.Format("{0:P0}", 0.1f) + " = 107" }, Rows);
				// LabelReward shows the total before doubling and LabelBonus shows the doubled
				// extra; both are 1177.
				Assert.Equal(1177.ToString("N0"), Game.Label("LabelReward"));
				Assert.Equal(1177.ToString("N0"), Game.Label("LabelBonus"));
				// A new player starts with 3000 cash. EndRace credits the doubled 2354 itself, so
				// showing the result scene must add nothing more.
				Assert.Equal(3000 + 2 * 1177, SaveData.Instance.Cash);
				// Rank 1 gives the track three stars, so EndRace unlocks the track's locked reward
				// item, weapon 300, and the scene announces it.
				Assert.Equal("LB_NEW_ITEM_IS_UNLOCKED", Game.Label("LabelTitle"));
				Assert.Equal(ItemManager.Instance.GetItemByIndex(SItemData.PART_TYPE.WEAPON, 300).partName, Game.Label("LabelItemName"));
				Assert.False(SaveData.Instance.IsLockedItem(new SItemData(SItemData.PART_TYPE.WEAPON, 300)));
			});
		}

		[Fact]
		public void RecordsStarsAndPaintsAreKept()
		{
			InNewRun(() =>
			{
				NewPlayer();
				// This is the first clear, at rank 2 with mission 1 and no earlier time, so no
				// new-record label is shown. The podium finish unlocks a paint for the current
				// car.
				EndRace(101, 2, mission1: true, raceTime: 100f);
				Show();
				Assert.Equal(string.Empty, Game.Label("LabelNewRecord"));
				Assert.Equal("TITUS", Game.Label("LabelPaintName"));
				// This race has a worse rank but a faster time. Rank 2 stays the best, 95.5 s
				// replaces 100 s, and both times are shown.
				EndRace(101, 3, raceTime: 95.5f);
				Show();
				Assert.Equal("01:40.000", Game.Label("LabelLastRecord"));
				Assert.Equal("01:35.500", Game.Label("LabelNewRecord"));
				// The kept rank 2 lights two rank stars and leaves the third empty. Mission 1's
				// star is lit and mission 2's is empty.
				Assert.Equal(new[] { "icon_trophy", "icon_trophy", null, "icon_trophy54", null },
					new[] { "SprStar1", "SprStar2", "SprStar3", "SprStarMission1", "SprStarMission2" }.Select(n => Game.Find(n).GetComponent<UISprite>().spriteName));
			});
			InNewRun(() =>
			{
				// A fresh run reads back what EndRace's Save wrote: best rank, best time, the
				// mission flag and a season star total of 2 + 1 = 3.
				SaveData.Instance.Load();
				TrackClearInfo tci = SaveData.Instance.GetTrackClearInfo(101);
				Assert.Equal(2, tci.rank);
				Assert.Equal(95.5f, tci.bestLapTime);
				Assert.True(tci.achievement1);
				Assert.Equal(3, SaveData.Instance.GetStarScoreBySeason(1));
				Assert.False(SaveData.Instance.IsLockedPaint(101, 2));
				Assert.True(SaveData.Instance.IsLockedPaint(101, 3));
			});
		}

		[Fact]
		public void WatchingAnAdPaysItsRewardOnce()
		{
			InNewRun(() =>
			{
				NewPlayer();
				EndRace(101, 4);
				Show();
				// With no ad ready, the command bar appears but the watch-ads button does not.
				Assert.NotNull(Game.Find("RootCommandBar"));
				Assert.Null(Game.Find("BtnWatchAds"));
				// Once an ad is ready, a second result screen offers the button.
				Advertisement.TestMakeReady();
				EndRace(101, 4);
				Show();
				Assert.Equal("GET 200MC FREE", Game.Label("BtnWatchAds"));
				int cash = SaveData.Instance.Cash;
				Game.Click("BtnWatchAds");
				// The reward is paid when the ad reports Finished. The button is then removed, so
				// it pays only once.
				Advertisement.TestFinish(ShowResult.Finished);
				Assert.Equal(cash + ResultData.GetAdReward(1), SaveData.Instance.Cash);
				Assert.Null(Game.Find("BtnWatchAds"));
			});
		}

		[Fact]
		public void RestartLoadsTheSameTrack()
		{
			InNewRun(() =>
			{
				NewPlayer();
				EndRace(102, 1);
				Show();
				// The track's scene is the race's (issue 6): the loading screen is the step checked here.
				Scenes.Scripts.OfType<ResultStage>().Single().OnBtnRestartClicked();
				// One step lets the restart go through the loading screen, which receives the
				// track's scene name to load next.
				Engine.Step();
				Assert.Equal("loadscreen", Application.loadedLevelName);
				Assert.Equal(CommonData.Instance.GetTrackData(102).sceneName, CommonData.Instance.LevelName);
			});
		}

		/// <summary>
		/// With 3000 cash, Next leads to the car store recommending CARABO. With no cash it goes to
		/// map selection, and after the tutorial it goes to the main menu. Tutorial mode is cleared
		/// in every row.
		/// </summary>
		[Theory]
		[InlineData(3000, false, "carstore", "CARABO")]
		[InlineData(0, false, "mapselect", null)]
		[InlineData(0, true, "main", null)]
		public void NextGoesToARecommendedCarElseTheMap(int cash, bool tutorial, string scene, string car)
		{
			InNewRun(() =>
			{
				NewPlayer();
				SaveData.Instance.Cash = cash;
				CommonData.Instance.TutorialMode = tutorial;
				EndRace(101, 2);
				Show();
				Game.Click("BtnNext");
				Assert.Equal(scene, Application.loadedLevelName);
				Assert.False(CommonData.Instance.TutorialMode);
				if (car != null)
				{
					Assert.Equal(car, Game.Label("LabelCarName"));
				}
			});
		}

		[Fact]
		public void AchievementsReachTheStandInWhenSignedIn()
		{
			InNewRun(() =>
			{
				NewPlayer();
				// Before sign-in, rank 5 meets the nice-guy check and 100 hits plus a kill pay
				// 1050, yet nothing is recorded.
				EndRace(101, 5, hits: 100, kills: 1);
				Assert.Empty(PlayGameServices.UnlockedAchievements);
				PlayGameServices.TestSignIn("ACE", "ace-id");
				// Eleven tracks at rank 1 with both missions add 5 stars each, 55 in all.
				for (int track = 102; track <= 112; ++track)
				{
					SaveData.Instance.SetTrackClearInfo(track, 1, true, true, 100f);
				}
				// Five more stars on track 101 take the total from 55 to exactly 60, the first
				// career threshold, so MR_NOVICE is reported.
				EndRace(101, 1, mission1: true, mission2: true);
				// The reward of 100×10 + 50 = 1050 exceeds 1000, reporting MR_MONEY. Rank 5 equals
				// the five-row list, reporting MR_NICE_GUY.
				EndRace(101, 5, hits: 100, kills: 1);
				Assert.Equal(new[] { GPGSIds.achievement_mr_novice, GPGSIds.achievement_mr_money, GPGSIds.achievement_mr_nice_guy },
					PlayGameServices.UnlockedAchievements);
			});
		}

		/// <summary>
		/// Rank 1 pays 300 for three stars and 400 for the rank, plus 10 for one hit and 90 for
		/// three power rams. Rank 3 pays 100 for its one star and 100 for the rank. Rank 4 pays
		/// only for its two kills. Rank 0 pays nothing whatever the counts and shows LB_DNF.
		/// </summary>
		[Theory]
		[InlineData(101, 1, 1, 0, 0, 3, 0, 300 + 400 + 10 + 90)]
		[InlineData(101, 3, 0, 2, 1, 0, 0, 100 + 100 + 40 + 10)]
		[InlineData(101, 4, 0, 0, 0, 0, 2, 100)]
		[InlineData(201, 2, 0, 1, 0, 0, 1, 225 + 225 + 20 + 50)]
		[InlineData(101, 0, 9, 9, 9, 9, 9, 0)]
		public void RewardTotalShownIsWhatWasPaid(int track, int rank, int hits, int overtakes, int rams, int powerRams, int kills, int total)
		{
			InNewRun(() =>
			{
				NewPlayer();
				EndRace(track, rank, hits, overtakes, rams, powerRams, kills);
				Show();
				Assert.Equal(total.ToString("N0"), Game.Label("LabelReward"));
				Assert.Equal(3000 + total, SaveData.Instance.Cash);
				Assert.Equal(rank == 0 ? "LB_DNF" : rank.ToString(), Game.Label("LabelRank"));
			});
		}

		/// <summary>
		/// Ranks 1 to 4 are worth 3, 2, 1 and 0 stars, and before = 0 means no earlier clear.
		/// SetTrackClearInfo returns only the rise over the kept rank: rank 3 then rank 1 gains 2,
		/// while rank 1 then rank 2 gains 0.
		/// </summary>
		[Theory]
		[InlineData(0, 1, 3)]
		[InlineData(0, 2, 2)]
		[InlineData(0, 4, 0)]
		[InlineData(2, 1, 1)]
		[InlineData(3, 1, 2)]
		[InlineData(3, 2, 1)]
		[InlineData(4, 3, 1)]
		[InlineData(1, 2, 0)]
		public void StarsGainedAreTheDifferenceBetweenRanks(int before, int rank, int gained)
		{
			InNewRun(() =>
			{
				if (before > 0)
				{
					SaveData.Instance.SetTrackClearInfo(101, before, false, false, 100f);
				}
				Assert.Equal(gained, SaveData.Instance.SetTrackClearInfo(101, rank, false, false, 100f));
			});
		}

		/// <summary>
		/// Rank and time are kept separately. In row 1, rank 2 stays but the faster 95 s is taken
		/// and marks a new record; a slower or equal time does not.
		/// </summary>
		[Theory]
		[InlineData(2, 100f, 3, 95f, 2, 95f, true)]
		[InlineData(3, 95f, 2, 100f, 2, 95f, false)]
		[InlineData(1, 95f, 1, 95f, 1, 95f, false)]
		public void RecordIsKeptOnlyWhenBetter(int rank1, float time1, int rank2, float time2, int bestRank, float bestTime, bool newRecord)
		{
			InNewRun(() =>
			{
				SaveData.Instance.SetTrackClearInfo(101, rank1, false, false, time1);
				// A first clear is not flagged as a new record.
				Assert.False(SaveData.Instance.GetTrackClearInfo(101).IsNewRecord);
				SaveData.Instance.SetTrackClearInfo(101, rank2, false, false, time2);
				TrackClearInfo tci = SaveData.Instance.GetTrackClearInfo(101);
				Assert.Equal(bestRank, tci.rank);
				Assert.Equal(bestTime, tci.bestLapTime);
				Assert.Equal(newRecord, tci.IsNewRecord);
			});
		}

		[Fact]
		public void TrackCashIsPaidOnlyForTheNewStars()
		{
			InNewRun(() =>
			{
				NewPlayer();
				// Track 105 rewards 200 cash rather than an item. Its first three-star clear pays
				// 300 + 400, plus that 200.
				EndRace(105, 1);
				Show();
				Assert.Equal("MC 200", Game.Label("LabelItemName"));
				Assert.Equal(3000 + 700 + 200, SaveData.Instance.Cash);
				// Repeating rank 1 gains no new stars, so only the 400 rank reward is paid and no
				// cash item is shown.
				EndRace(105, 1);
				Show();
				Assert.Equal(string.Empty, Game.Label("LabelItemName"));
				Assert.Equal(3900 + 400, SaveData.Instance.Cash);
			});
		}

		[Fact]
		public void DoubleRewardIsUsedOnce()
		{
			InNewRun(() =>
			{
				NewPlayer();
				SaveData.Instance.StartDoubleRewardFor1Time();
				CommonData.Instance.IsDoubleReward = SaveData.Instance.IsDoubleReward();
				// Two kills pay 100, doubled to 200; LabelBonus shows the extra 100.
				EndRace(102, 4, kills: 2);
				Show();
				Assert.Equal("100", Game.Label("LabelBonus"));
				Assert.Equal(3200, SaveData.Instance.Cash);
				// Showing the result uses up the purchased double reward.
				Assert.False(SaveData.Instance.IsDoubleReward());
				// Restart also clears CommonData's copy of the flag, so the next race pays 100
				// with no bonus.
				Scenes.Scripts.OfType<ResultStage>().Single().OnBtnRestartClicked();
				Assert.False(CommonData.Instance.IsDoubleReward);
				EndRace(102, 4, kills: 2);
				Show();
				Assert.Equal("0", Game.Label("LabelBonus"));
				Assert.Equal(3300, SaveData.Instance.Cash);
			});
		}

		[Theory]
		[InlineData(106, 141, "AP-Up R")]
		public void AUtilityRewardIsShownAndThenSoldInTheShop(int track, int part, string name)
		{
			InNewRun(() =>
			{
				NewPlayer();
				EndRace(track, 1);
				Show();
				Assert.Equal(name, Game.Label("LabelItemName"));
				Game.Start("main");
				Game.Click("BtnGarage");
				Game.Click("BtnShop");
				Game.Click("BtnShopUtilities");
				// Shop entries are named by six-digit zero-padded price and part index; for
				// example, a price of 1500 gives ShopItem(Clone)_001500_141.
				string item = "ShopItem(Clone)_" + ItemManager.Instance.GetItemByIndex(SItemData.PART_TYPE.UTIL, part).price.ToString("D6") + "_" + part;
				Game.Click(item);
				Game.Click(item);
				Game.Click("BtnYes");
				SaveData.Instance.Load();
				// After reloading, the bought utility is the only one in the inventory.
				Assert.Equal(new SItemData(SItemData.PART_TYPE.UTIL, part), SaveData.Instance.GetInventory<UtilInfo>().Values.Single().itemData);
			});
		}

		[Fact]
		public void AfterTheTutorialTheCarStoreLeadsToTheCareersOwnTracks()
		{
			InNewRun(() =>
			{
				NewPlayer();
				CommonData.Instance.TutorialMode = true;
				EndRace(101, 2);
				Show();
				Game.Click("BtnNext");
				// Lets the car store run before its recommend-next button is used.
				Game.Wait(20f);
				Game.Click("BtnRecommendNext");
				// Map selection offers track 102. Starting it goes to the garage with CurStage
				// pointing to track 102.
				Game.Click("102:stage:102");
				Assert.Equal("Af desert", Game.Label("LabelTrackName"));
				Game.Click("BtnRaceStart");
				Assert.Equal("garage", Application.loadedLevelName);
				Assert.Equal(102, CommonData.Instance.GetTrackData(CommonData.Instance.CurStage).UID);
			});
		}

		/// <summary>A player with the first car, on this test's data folder.</summary>
		private static void NewPlayer()
		{
			// A new player in this folder has 3000 cash; car 101 is then added and selected.
			SaveData.Instance.Load();
			SaveData.Instance.AddNewCar(101);
			SaveData.Instance.CurCarUID = 101;
		}

		/// <summary>
		/// What BaseStage.ProcessResultDataAndGoResultScene writes at a race's end: four racers in time order with the
		/// player (PLAYER) at rank (0: quit, after the others), DOG destroyed (fifth: rank 5 is after it).
		/// </summary>
		private static void EndRace(int trackUID, int rank, int hits = 0, int overtakes = 0, int rams = 0, int powerRams = 0, int kills = 0,
			bool mission1 = false, bool mission2 = false, float raceTime = 100f)
		{
			// The order must match ResultData.RewardElement values 0 to 4, because both loops cast
			// the index to that enum.
			int[] elements = { hits, overtakes, rams, powerRams, kills };
			CommonData.Instance.CurStage = trackUID;
			TrackInfo track = CommonData.Instance.GetTrackData(trackUID);
			ResultData r = ResultData.Instance;
			// ACE, BOB and CAT finish in 90, 110 and 130 seconds.
			List<RankResult> list = new[] { "ACE", "BOB", "CAT" }.Select((n, i) => new RankResult(n, 90f + 20f * i)).ToList();
			// A time of -1 marks DOG as destroyed. DOG stays fifth unless the player finishes
			// behind it.
			list.Add(new RankResult("DOG", -1f));
			// Rank r puts PLAYER at index r - 1, so rank 2 falls between ACE and BOB. Rank 0
			// (quit) goes to index 3, after CAT and before DOG, and rank 5 goes to index 4, after
			// DOG.
			list.Insert(rank == 0 ? 3 : rank - 1, new RankResult("PLAYER", raceTime));
			r.myRank = rank;
			r.resultList = list;
			r.controlPlayerKillCount = kills;
			// ResultData is one instance shared by every EndRace in a run, so stars, bonus rate,
			// item and paint from an earlier race are cleared first.
			r.obtainedStarScore = 0;
			r.dailyBonusRate = 0;
			r.rewardItem = SItemData.none;
			r.unlockPaint = r.unlockPaintDesc = string.Empty;
			for (int i = 0; i < 5; ++i)
			{
				r.rewardMap[(ResultData.RewardElement)i] = elements[i];
			}
			CarChasisInfo car = ItemManager.Instance.GetCarData(SaveData.Instance.CurCarUID);
			r.carShopName = car.shopPrefabName;
			// Rank 0 pays nothing and writes no record; only the nice-guy check below still runs.
			if (rank > 0)
			{
				// Kept to tell whether this race raised the total onto a career threshold.
				int prevStars = SaveData.Instance.StarScore;
				// Returns only the stars gained over the kept best, so a repeat clear earns no
				// star reward.
				int stars = SaveData.Instance.SetTrackClearInfo(trackUID, rank, mission1, mission2, raceTime);
				int reward = ResultData.GetStarScoreReward(stars, track.season) + ResultData.GetRankReward(rank, track.season);
				for (int i = 0; i < 5; ++i)
				{
					reward += ResultData.GetRewardByElement((ResultData.RewardElement)i, elements[i]);
				}
				// The bonus is truncated to int; for example, 1070 × 0.1 gives 107.
				if (SaveData.Instance.IsNeededDailyBonus)
				{
					r.dailyBonusRate = SaveData.Instance.DailyBonusRateValue;
					reward += (int)(reward * r.dailyBonusRate);
				}
				// Doubling comes after the daily bonus, so 1177 is paid as 2354.
				if (CommonData.Instance.IsDoubleReward)
				{
					reward *= 2;
				}
				SaveData.Instance.Cash += reward;
				r.basicRewardCash = reward;
				r.obtainedStarScore = stars;
				TrackClearInfo tci = SaveData.Instance.GetTrackClearInfo(trackUID);
				// The track reward needs three stars on the kept record, not only in this race.
				if (tci.GetStarScore() >= 3)
				{
					if (track.rewardItem != SItemData.none && SaveData.Instance.IsLockedItem(track.rewardItem))
					{
						if (SaveData.Instance.UnlockItem(track.rewardItem))
						{
							r.rewardItem = new SItemData(track.rewardItem);
						}
					}
					else if (track.rewardItem.type == SItemData.PART_TYPE.NONE && track.rewardItem.index > 0 && tci.IsNewStarScore)
					{
						SaveData.Instance.Cash += track.rewardItem.index;
						r.rewardItem = new SItemData(track.rewardItem);
					}
				}
				// Thresholds and achievement names pair by index. An achievement is reported only
				// when the new total equals a threshold exactly, for example 55 rising to 60
				// reports MR_NOVICE.
				int[] careerStars = { 60, 120, 180, 320, 395 };
				string[] career = { "MR_NOVICE", "MR_AMATEUR", "MR_EXPERT", "MR_MASTER", "MR_GRANDMASTER" };
				int nextStars = SaveData.Instance.StarScore;
				if (nextStars > prevStars && careerStars.Contains(nextStars))
				{
					SocialManager.Instance.ReportProgress(career[System.Array.IndexOf(careerStars, nextStars)], 100);
				}
				// Checked after the bonus and doubling: 1050 qualifies, 1000 would not.
				if (reward > 1000)
				{
					SocialManager.Instance.ReportProgress("MR_MONEY", 100);
				}
				// Podium ranks unlock a paint of the current car, described by the car's part
				// name.
				if (rank <= 3)
				{
					r.unlockPaint = SaveData.Instance.UnlockPaintConvenience(SaveData.Instance.CurCarUID);
					r.unlockPaintDesc = car.partName;
				}
				// Saving lets a later InNewRun read the record back with Load.
				SaveData.Instance.Save();
			}
			// With five rows, only rank 5, behind the destroyed DOG, matches; rank 0 never does.
			if (list.Count == rank)
			{
				SocialManager.Instance.ReportProgress("MR_NICE_GUY", 100);
			}
		}

		/// <summary>The reward rows as they came in: "item = value".</summary>
		private static readonly List<string> Rows = new List<string>();

		/// <summary>Loads the result scene as the host does and runs its sequence to the command bar, noting each reward row.</summary>
		private static void Show()
		{
			// A fresh engine and scene setup, then the result scene is loaded the way the host
			// does.
			Engine.Reset();
			Scenes.Install();
			Engine.LoadNow("resultScene");
			Rows.Clear();
			string last = null;
			// Runs 2400 frames. A row is noted each time the detail label changes to new,
			// non-empty text, so the same text after a blank frame is noted again.
			for (int frame = 0; frame < 40 * 60; ++frame)
			{
				Engine.Step();
				string item = Game.Label("LabelRewardDetailItem");
				if (!string.IsNullOrEmpty(item) && item != last)
				{
					Rows.Add(item + " = " + Game.Label("LabelRewardDetailValue"));
				}
				last = item;
			}
		}

		/// <summary>The rank list's rows: rank, name and time, with " *" on the player's row.</summary>
		private static List<string> RankList()
		{
			// Each UIRankItem row joins its labels' texts with spaces and appends " *" when its
			// FrameRank child is active.
			return Game.Find("RankListGrid").GetComponentsInChildren<UIRankItem>().Select(row =>
				string.Join(" ", row.GetComponentsInChildren<UILabel>().Select(l => l.text))
				+ (MwUtil.FindChildRecursive(row.transform, "FrameRank").gameObject.activeSelf ? " *" : string.Empty)).ToList();
		}
	}
}
