// Issue 6: race loading, the race and its end.
using System.Collections.Generic;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Tests the loading screen, the race scene and the move to the results scene. EnterRace is the
	/// shared way in: SaveCar makes car 101 the saved current car, CommonData gets the stage and
	/// scene, and the loading screen starts. DriveLap moves a car through every race waypoint, one
	/// frame each, and this is how tests complete laps. Player, Bots and Rank read the live car
	/// list and the ranking. Tests then let time pass with Game.Wait or Game.Settle and check the
	/// loaded scene, ResultData and the save.
	/// </summary>
	public class RaceTests : GameTest
	{
		/// <summary>
		/// Gets into a running race of a career track: saves car 101 as the current car, sets the stage as the map and
		/// the garage do, and starts at the loading screen. It returns about a second after the start camera tour ended
		/// and the race began (IRDSStatistics.GetCanRace()). Call it inside InNewRun.
		/// </summary>
		public static void EnterRace(int track)
		{
			SaveCar();
			CommonData.Instance.CurStage = track;
			// The loading screen's target scene comes from LevelName, so it must match the track's
			// scene name.
			CommonData.Instance.LevelName = CommonData.Instance.GetTrackData(track).sceneName;
			Game.Start("loadscreen");
		}

		private static void SaveCar()
		{
			// Car 101 is added to the loaded save and made current, and it is saved so the race
			// setup finds it; the stage's selected car is asserted to be its prefab.
			SaveData.Instance.Load();
			SaveData.Instance.AddNewCar(101);
			SaveData.Instance.CurCarUID = 101;
			SaveData.Instance.Save();
		}

		/// <summary>Drives a car once round the track, a waypoint a frame (the stand-in's cars do not move by themselves).</summary>
		public static void DriveLap(EntityInfo car)
		{
			// Waypoints are copied to an array first; each car is placed one unit along the
			// waypoint's forward direction, and a frame is stepped so every waypoint is reached in
			// its own frame.
			foreach (Transform waypoint in IRDSWPManager.wayPointsRace.ToArray())
			{
				car.transform.position = waypoint.position + waypoint.forward;
				Engine.Step();
			}
		}

		private static EntityInfo Player { get { return EntityInfo.controlPlayerInfo; } }
		/// <summary>
		/// Each access queries objList again, so counts taken after cars are removed reflect the
		/// list at that moment.
		/// </summary>
		private static IEnumerable<EntityInfo> Bots { get { return EntityInfo.objList.Where(e => !e.isControlPlayer).ToArray(); } }
		/// <summary>
		/// Ranks start at 1 for the leading car.
		/// </summary>
		private static int Rank(EntityInfo car) { return RankingCalulator.Instance.GetRanking(car.GetComponent<RankingIndicator>()); }

		[Theory]
		[InlineData(103, "E CLASS", 7, "[B5B293]LB_LAPS[-] 1", "LB_SPEED_RACE")]
		[InlineData(106, "", 9, "", "LB_ELIMINATION")]
		public void LoadingShowsTheRaceInfoThenLoadsTheTrack(int track, string constraint, int racers, string laps, string raceType)
		{
			InNewRun(() =>
			{
				SaveCar();
				// A saved clear at rank 2 is what the position label reports as LB_POSITION_2.
				SaveData.Instance.SetTrackClearInfo(track, 2, true, false, 80f);
				CommonData.Instance.CurStage = track;
				CommonData.Instance.LevelName = CommonData.Instance.GetTrackData(track).sceneName;
				Scenes.Install();
				// The loading screen is loaded directly and stepped once, so its labels are read
				// before it moves on to the track.
				Engine.LoadNow("loadscreen");
				Engine.Step();
				Assert.Equal(CommonData.Instance.GetTrackData(track).name, Game.Label("LabelTrackName"));
				Assert.Equal(constraint, Game.Label("LabelConstraint"));
				Assert.Equal("[B5B293]LB_RACERS[-] " + racers, Game.Label("LabelRacerCount"));
				Assert.Equal(laps, Game.Label("LabelLaps"));
				Assert.Equal(raceType, Game.Label("LabelRaceType"));
				Assert.Equal("LB_POSITION_2", Game.Label("LabelPosition"));
				Assert.Equal("icon_trophy54", Game.Find("SprMission1").GetComponent<UISprite>().spriteName);
				// Letting a second pass loads the track scene named in LevelName.
				Game.Settle(1f);
				Assert.Equal(CommonData.Instance.LevelName, Application.loadedLevelName);
			});
		}

		[Fact]
		public void TheStageSetsUpTheSavedCarTheBotsAndTheHud()
		{
			InNewRun(() =>
			{
				// The MPH setting shows up as the "mph" unit on the speedometer.
				GameSettings.Instance.SpeedUnit = GameSettings.SPEED_UNIT.MPH;
				EnterRace(101);
				IRDSLevelLoadVariables level = Object.FindObjectOfType<IRDSLevelLoadVariables>();
				Assert.Equal(ItemManager.Instance.GetCarData(101).prefabName, level.selectedCar);
				Assert.Equal(1, level.laps);
				BotSet bots = new BotSet();
				// The bots are BotSet entries 100 to 106 in that order, seven in all.
				Assert.Equal(Enumerable.Range(100, 7).Select(i => bots.dataSet[i].playerInfo.name), Bots.Select(e => e.driverName));
				Assert.Same(ItemManager.Instance.GetCarData(101), Player.GetComponent<CustomizeCarSetting>().carChasisInfo);
				Assert.Equal("mph", Game.Label("SpeedMeterUnit"));
				// EnterRace returns about a second into the race, so the fire-restriction
				// countdown reads 29.
				Assert.Equal("LB_FIRE_RESTRICT_TIME  29", Game.Label("WeaponLimitLabel"));
				Game.Wait(2f);
				// Two more seconds of waiting give a race time starting with "00:02.".
				Assert.StartsWith("00:02.", Game.Label("LabelRaceTime"));
			});
		}

		[Fact]
		public void RandomPaintPicksAmongAllPaints()
		{
			InNewRun(() =>
			{
				EnterRace(101);
				SaveData.Instance.IsRandomColor = true;
				// With random color on and all paints unlocked, each private PlayerCarSetting call
				// picks a paint. After 200 calls every index must have come up; for example, 6
				// paints must yield exactly 0 to 5.
				SaveData.Instance.UnlockAllPaintsTemporaryToggle();
				CustomStageStarter starter = Object.FindObjectOfType<CustomStageStarter>();
				HashSet<int> picked = new HashSet<int>();
				for (int i = 0; i < 200; i++)
				{
					typeof(CustomStageStarter).GetMethod("PlayerCarSetting", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(starter, null);
					picked.Add(starter.playerColorNum);
				}
				Assert.Equal(Enumerable.Range(0, ItemManager.Instance.GetCarData(101).paintList.Count), picked.OrderBy(i => i));
			});
		}

		[Fact]
		public void TheRaceTakesTheQualityTierPickedInSettings()
		{
			InNewRun(() =>
			{
				Game.Start("main");
				Game.Click("BtnSettings");
				// The Low tier chosen in the menu's settings carries into the race: the quality is
				// Low and the car layer's cull distance is 220.
				Game.Click("BtnLow");
				Game.Click("BtnClose");
				EnterRace(101);
				Assert.Equal(MwQuality.Low, QualityManager.quality);
				Assert.Equal(220f, Camera.main.layerCullDistances[(int)GameObjectLayer.Car]);
			});
		}

		[Fact]
		public void TheRaceStartsAfterTheCameraTour()
		{
			InNewRun(() =>
			{
				SaveCar();
				SaveData.Instance.MountItem(SaveData.Instance.AddItemToInventory(SItemData.PART_TYPE.WEAPON, 100), 101);
				SaveData.Instance.Save();
				CommonData.Instance.CurStage = 101;
				CommonData.Instance.LevelName = "newScene3";
				// In SELECT_CAR mode the garage's Next and Start Race buttons go to the race scene
				// named in LevelName.
				CommonData.Instance.GarageMode = CommonData.GARAGE_MODE.SELECT_CAR;
				Game.Start("garage");
				Game.Click("BtnNext");
				Game.Click("BtnStartRace");
				Assert.Equal("newScene3", Application.loadedLevelName);
				// Right after loading, the camera tour is still running, so no car may race yet.
				Assert.False(IRDSStatistics.GetCanRace());
				Assert.DoesNotContain(EntityInfo.objList, e => e.isStartRace);
				Game.Wait(10f);
				Assert.True(IRDSStatistics.GetCanRace());
				Assert.All(EntityInfo.objList, e => Assert.True(e.isStartRace));
				// Once the race starts, the player's car no longer has its shop object.
				Assert.True(Player.GetComponent<CustomizeCarSetting>().shopGameObject == null);
			});
		}

		[Fact]
		public void WithoutTheCameraTourTheRaceStartsAtOnce()
		{
			InNewRun(() =>
			{
				SaveCar();
				CommonData.Instance.CurStage = 101;
				Scenes.Install();
				Engine.LoadNow("newScene3");
				// Turning off the start cinema right after loading lets the race start within one
				// second.
				Object.FindObjectOfType<BaseStage>().enableStartCinema = false;
				Game.Wait(1f);
				Assert.True(IRDSStatistics.GetCanRace());
				Assert.True(Player.GetComponent<CustomizeCarSetting>().shopGameObject == null);
			});
		}

		/// <summary>
		/// The modes' delays are 30 seconds for a normal race, 10 for last man standing, 5 in the
		/// tutorial, and none for a speed race.
		/// </summary>
		[Theory]
		[InlineData(TrackInfo.RACE_TYPE.NORMAL, false, 30)]
		[InlineData(TrackInfo.RACE_TYPE.LAST_MAN_STANDING, false, 10)]
		[InlineData(TrackInfo.RACE_TYPE.NORMAL, true, 5)]
		[InlineData(TrackInfo.RACE_TYPE.SPEED, false, 0)]
		public void WeaponsUnlockAfterTheModesDelay(TrackInfo.RACE_TYPE raceType, bool tutorial, int delay)
		{
			InNewRun(() =>
			{
				CommonData.Instance.TutorialMode = tutorial;
				CommonData.Instance.GetTrackData(101).raceType = raceType;
				EnterRace(101);
				// EnterRace already returns about a second in, so for delay 30 this waits 28.5 and
				// checks near 29.5 seconds, then one more second passes 30.
				Game.Wait(delay - 1.5f);
				Assert.DoesNotContain(EntityInfo.objList, e => e.GetComponent<BaseWeaponController>().enableFire);
				// A speed race is checked after a further 60 seconds, and its weapons must still
				// be unable to fire.
				Game.Wait(delay == 0 ? 60f : 1f);
				Assert.All(EntityInfo.objList, e => Assert.Equal(delay != 0, e.GetComponent<BaseWeaponController>().enableFire));
			});
		}

		[Fact]
		public void LapsAndPositionsRankTheCars()
		{
			InNewRun(() =>
			{
				EnterRace(104);
				// The player's car out of the camera's view, as its renderer reports it.
				Player.SendMessage("BecameInvisible");
				EntityInfo last = Bots.Last();
				// At the start the player ranks first and the last bot is reported as the last
				// car.
				Assert.Equal(1, Rank(Player));
				Assert.Same(last.GetComponent<RankingIndicator>(), RankingCalulator.Instance.GetLastPlayrer());
				DriveLap(last);
				Engine.Step();
				Assert.Equal(2, last.ai.GetLap());
				// After one lap the last bot is on lap 2 and takes first place; the bot before it
				// becomes last.
				Assert.Equal(1, Rank(last));
				Assert.Equal(2, Rank(Player));
				Assert.Same(Bots.Reverse().ElementAt(1).GetComponent<RankingIndicator>(), RankingCalulator.Instance.GetLastPlayrer());
				Assert.False(last.isEndRace);
				// The second lap driven ends that bot's race.
				DriveLap(last);
				Assert.True(last.isEndRace);
				// Nothing may have logged an error during all of this.
				Assert.Empty(Debug.Errors);
			});
		}

		[Fact]
		public void OnAYellowFlagOnlyTheRestrictedZoneIsSlowed()
		{
			InNewRun(() =>
			{
				EnterRace(101);
				// The flag and its zone are set directly on the first bot's AI, and a lap is then
				// driven so that it fills listSpeedContainer.
				IRDSCarControllerAI car = Bots.First().GetComponent<IRDSCarControllerAI>();
				car.yellowFlag = true;
				car.firstWaypointSpdRest = 2;
				car.lastWaypointSpdRest = 5;
				car.spdLimit = 10f;
				DriveLap(Bots.First());
				// The zone's waypoints 3 and 4, and the two its look-ahead reaches from there.
				Assert.Equal(new[] { 3, 4, 5, 6 }, Enumerable.Range(0, car.listSpeedContainer.Length).Where(i => car.listSpeedContainer[i] == 10f));
			});
		}

		[Theory]
		[InlineData(101, "newScene3")]
		[InlineData(108, "newScene4")]
		public void FinishingFirstGoesToTheResultsWithTheRankAndTheReward(int track, string scene)
		{
			InNewRun(() =>
			{
				SaveCar();
				// Weapon 1 goes straight into slot 0 of the current car, and the save is written
				// before the race reads it.
				SaveData.Instance.CurrentCar.arrWeaponIndices[0] = SaveData.Instance.AddItemToInventory(SItemData.PART_TYPE.WEAPON, 1);
				SaveData.Instance.Save();
				EnterRace(track);
				DriveLap(Player);
				// Finishing leaves the race scene up for a moment; the results come only after
				// Settle.
				Assert.Equal(scene, Application.loadedLevelName);
				Game.Settle(3f);
				Assert.Equal("resultScene", Application.loadedLevelName);
				Assert.Equal(1, ResultData.Instance.myRank);
				Assert.Equal(Player.driverName, ResultData.Instance.resultList[0].name);
				// The results list the player plus every bot on the track.
				Assert.Equal(CommonData.Instance.GetTrackData(track).botCount + 1, ResultData.Instance.resultList.Count);
				// Track 101 reports the weapon used, while track 108 reports no weapon set at all.
				Assert.Equal(track == 108 ? null : new[] { 1 }, ResultData.Instance.weaponNumSet?.Select(w => w.weaponNum));
				Assert.Equal(1, SaveData.Instance.GetTrackClearInfo(track).rank);
				// The cash is the starting 3,000 plus the basic reward, which must be positive.
				Assert.Equal(3000 + ResultData.Instance.basicRewardCash, SaveData.Instance.Cash);
				Assert.True(ResultData.Instance.basicRewardCash > 0);
			});
		}

		[Theory]
		[InlineData(128.0f, true)]
		[InlineData(128.9f, false)]
		public void TheRaceTimeMissionCountsTheMilliseconds(float wait, bool cleared)
		{
			// On track 108, waits of 128.0 and 128.9 seconds fall on either side of the mission's
			// time limit. This shows that fractions of a second count.
			InNewRun(() =>
			{
				EnterRace(108);
				Game.Wait(wait);
				DriveLap(Player);
				Game.Settle(3f);
				Assert.Equal(cleared, SaveData.Instance.GetTrackClearInfo(108).achievement1);
			});
		}

		[Fact]
		public void WhenAllEnemiesFinishThePlayerHasTwentySeconds()
		{
			InNewRun(() =>
			{
				EnterRace(101);
				foreach (EntityInfo bot in Bots)
				{
					DriveLap(bot);
				}
				// After all bots finish, the player still has 20 seconds: at 19.5 the race scene
				// remains, and the results then give last place, 8th.
				Game.Wait(19.5f);
				Assert.Equal("newScene3", Application.loadedLevelName);
				Game.Settle(3f);
				Assert.Equal("resultScene", Application.loadedLevelName);
				Assert.Equal(8, ResultData.Instance.myRank);
			});
			InNewRun(() =>
			{
				EnterRace(101);
				// While one bot is still racing after the player finishes, the countdown label
				// stays empty.
				DriveLap(Player);
				foreach (EntityInfo bot in Bots.Skip(1))
				{
					DriveLap(bot);
				}
				Assert.Equal("newScene3", Application.loadedLevelName);
				Assert.Equal(string.Empty, Game.Label("MiniTimer"));
			});
		}

		[Fact]
		public void EliminationRemovesTheLastCarEveryThirtySeconds()
		{
			InNewRun(() =>
			{
				EnterRace(112);
				// This elimination race runs with 99 laps, so the race never ends by laps.
				Assert.Equal(99, Object.FindObjectOfType<CustomStageStarter>().totalLaps);
				// The bots, lined up on the grid, hold their fire: only the timer removes cars here.
				foreach (EntityInfo bot in Bots)
				{
					bot.GetComponent<AIWeaponController>().enabled = false;
				}
				// The first removal comes between 61 and 63 seconds after EnterRace returns,
				// taking the bots from 5 to 4.
				Game.Wait(61f);
				Assert.Equal(5, Bots.Count());
				Game.Wait(2f);
				Assert.Equal(4, Bots.Count());
				// Further removals continue until the player is the only car left and wins.
				Game.Wait(150f);
				Assert.Equal("resultScene", Application.loadedLevelName);
				Assert.Equal(1, ResultData.Instance.myRank);
			});
		}

		[Fact]
		public void EliminationEndsTheRaceWhenThePlayerIsLast()
		{
			InNewRun(() =>
			{
				EnterRace(112);
				foreach (EntityInfo bot in Bots)
				{
					// With every bot moved ahead onto waypoint 1, the player is last, so the first
					// removal ends the race with the player 6th.
					bot.transform.position = IRDSWPManager.wayPointsRace[1].position;
				}
				Game.Wait(65f);
				Assert.Equal("resultScene", Application.loadedLevelName);
				Assert.Equal(6, ResultData.Instance.myRank);
			});
		}

		[Fact]
		public void LastManBattleIsWonWhenEveryBotIsDestroyed()
		{
			InNewRun(() =>
			{
				CommonData.Instance.GetTrackData(101).raceType = TrackInfo.RACE_TYPE.LAST_MAN_STANDING;
				EnterRace(101);
				// Last man standing runs with 100 laps, so the race can only be won by destroying
				// the bots.
				Assert.Equal(100, Object.FindObjectOfType<IRDSLevelLoadVariables>().laps);
				foreach (EntityInfo bot in Bots)
				{
					EntityInfo.DestroyPlayer(bot.gameObject);
				}
				// The race scene stays up for a while after the last bot is destroyed before the
				// results load.
				Game.Wait(4.5f);
				Assert.Equal("newScene3", Application.loadedLevelName);
				Game.Settle(3f);
				Assert.Equal("resultScene", Application.loadedLevelName);
				Assert.Equal(1, ResultData.Instance.myRank);
			});
		}

		[Fact]
		public void ADestroyedPlayerTakesTheWorstPlaceStillOpen()
		{
			InNewRun(() =>
			{
				EnterRace(101);
				EntityInfo.DestroyPlayer(Bots.First().gameObject);
				// With 8 cars, the bot destroyed first takes 8th place, so the player destroyed
				// next takes 7th.
				EntityInfo.DestroyPlayer(Player.gameObject);
				Game.Settle(3f);
				Assert.Equal("resultScene", Application.loadedLevelName);
				Assert.Equal(7, ResultData.Instance.myRank);
			});
		}

		[Fact]
		public void PauseMenuPausesResumesAndQuitsWithRankZero()
		{
			InNewRun(() =>
			{
				EnterRace(101);
				Game.Key("Escape");
				// Escape pauses the race by setting the time scale to 0 and shows the pause menu.
				Assert.Equal(0f, Time.timeScale);
				Assert.True(UIGameMenu.Instance.IsShow);
				Assert.Equal("KILLS [B5B293]0[-]", Game.Label("LabelKills"));
				Game.Click("BtnResume");
				Assert.Equal(1f, Time.timeScale);
				Assert.False(UIGameMenu.Instance.IsShow);
				Game.Key("Escape");
				Game.Click("BtnSettings");
				Assert.True(UIGameSettings.Instance.IsShow);
				// Escape in the settings opened from the pause menu returns to that menu, and time
				// stays stopped.
				Game.Key("Escape");
				Assert.True(UIGameMenu.Instance.IsShow);
				Assert.Equal(0f, Time.timeScale);
				// Quitting restores the time scale and gives rank 0 in the results. It earns no
				// cash and saves no clear info for the track.
				Game.Click("BtnQuit");
				Game.Settle(3f);
				Assert.Equal("resultScene", Application.loadedLevelName);
				Assert.Equal(1f, Time.timeScale);
				Assert.Equal(0, ResultData.Instance.myRank);
				Assert.Equal(3000, SaveData.Instance.Cash);
				Assert.Null(SaveData.Instance.GetTrackClearInfo(101));
			});
		}

		[Fact]
		public void QuittingTheTutorialGoesBackToTheMainMenu()
		{
			InNewRun(() =>
			{
				CommonData.Instance.TutorialMode = true;
				EnterRace(1);
				Game.Key("Escape");
				Game.Click("BtnQuit");
				// Quitting the tutorial goes to "main" instead of the results and turns tutorial
				// mode off.
				Assert.Equal("main", Application.loadedLevelName);
				Assert.False(CommonData.Instance.TutorialMode);
			});
		}
	}
}
