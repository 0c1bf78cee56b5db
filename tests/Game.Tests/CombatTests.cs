// Issue 7: combat in the race: weapons, damage, pickups, missions and the HUD.
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Exercises combat in a running race. Race builds the save with car 101 and weapon parts,
	/// fixes the random seed and enters the race through the garage, and UntilArmed then steps the
	/// engine until firing is allowed. Tests stage fights by moving cars with Only so that chosen
	/// cars face each other alone, and they send Unity messages (OnPress, OnTriggerEnter,
	/// OnCollisionEnter) straight to objects. Results are read from health, the weapon controllers,
	/// the stage's mission flags and the message labels. Expected ammo figures such as 260 rounds
	/// for MG-001 rely on the capacity level 2 that Race gives every weapon.
	/// </summary>
	public class CombatTests : GameTest
	{
		/// <summary>
		/// Saves car 101 armed with the given weapon parts (each at capacity level 2) and starts the race on the track
		/// from the garage, until the start signal.
		/// </summary>
		static void Race(int track, params int[] weapons)
		{
			// A fixed seed makes Unity's random draws, and with them the bots' choices, repeat
			// from run to run.
			Random.InitState(7);
			SaveData save = SaveData.Instance;
			save.Load();
			save.AddNewCar(101);
			save.CurCarUID = 101;
			for (int i = 0; i < weapons.Length; i++)
			{
				CInvenData data;
				// The capacity upgrade is raised on the item's inventory data, and slot i of the
				// car is pointed at the item directly, so weapon order in the race follows
				// argument order. Writing arrWeaponIndices skips MountItem and its slot and weight
				// checks.
				int item = save.AddItemToInventory(SItemData.PART_TYPE.WEAPON, weapons[i]);
				save.GetInventoryItemDataByIndex(item, out data);
				data.arrUpgradeLevels[CInvenData.UPGRADE_TYPE_AMMO_CAPACITY] = 2;
				save.GetCarByUID(101).arrWeaponIndices[i] = item;
			}
			save.Save();
			CommonData.Instance.CurStage = track;
			CommonData.Instance.GarageMode = CommonData.GARAGE_MODE.SELECT_CAR;
			Game.Start("garage");
			Game.Click("BtnNext");
			Game.Click("BtnStartRace");
			Game.Wait(12);
		}

		static EntityInfo Player { get { return EntityInfo.controlPlayerInfo; } }

		static BaseWeaponController Weapons(EntityInfo car) { return car.GetComponent<CustomizeCarSetting>().weaponController; }

		/// <summary>
		/// place is the position among non-player cars in objList order, not the race ranking.
		/// ElementAt throws when there are too few bots.
		/// </summary>
		static EntityInfo Bot(int place) { return EntityInfo.objList.Where(car => !car.isControlPlayer).ElementAt(place); }

		/// <summary>Runs the race until the weapon countdown has ended and the player's first weapon is out.</summary>
		static void UntilArmed()
		{
			// There is no time limit; the loop steps until both conditions hold.
			while (!Weapons(Player).enableFire || !Weapons(Player).GetCurWeapon().IsSelected)
			{
				Engine.Step();
			}
		}

		/// <summary>
		/// Leaves the given cars alone together: the others go far apart, each out of everyone's sight, and each given car
		/// after the first is put the gap ahead of the one before it, facing the same way.
		/// </summary>
		static void Only(float gap, params EntityInfo[] cars)
		{
			int far = 1;
			foreach (EntityInfo car in EntityInfo.objList.Except(cars).ToList())
			{
				// Each car left out is sent 1000 units further along x (1000, 2000, ...) at height
				// 500.
				car.transform.position = new Vector3(1000f * far++, 500f, 0f);
			}
			for (int i = 1; i < cars.Length; i++)
			{
				cars[i].transform.rotation = cars[0].transform.rotation;
				// Every offset uses the first car's forward vector, so the cars form a line. With
				// gap 20, cars[1] sits 20 units ahead of cars[0] and cars[2] would sit 40 ahead.
				cars[i].transform.position = cars[i - 1].transform.position + cars[0].transform.forward * gap;
			}
		}

		/// <summary>The in-race messages shown now, top first.</summary>
		static string[] Messages()
		{
			// Each label entry joins the path and the text with " = ", so the text starts three
			// characters after that separator.
			return Game.Labels().Where(l => l.Contains("UIMessageManager/Message")).Select(l => l.Substring(l.IndexOf(" = ") + 3)).ToArray();
		}

		/// <summary>Saves car 101 at AP level 1 (430) with an AP-Up part (10%) fitted.</summary>
		static void SaveUpgradedCar()
		{
			SaveData save = SaveData.Instance;
			save.Load();
			save.AddNewCar(101);
			save.CurCarUID = 101;
			// Upgrade slot 0 is the AP upgrade. With the 10 % part the garage shows 430 + 43, and
			// the car enters the race with 473 AP.
			save.GetCarByUID(101).arrUpgradeLevels[0] = 1;
			save.MountItem(save.AddItemToInventory(SItemData.PART_TYPE.UTIL, 101), 101);
			save.Save();
		}

		/// <summary>The bot on track 111 raced at AP level 1: BENZI, 430 AP.</summary>
		static EntityInfo UpgradedBot()
		{
			CustomStageStarter starter = Object.FindObjectOfType<CustomStageStarter>();
			// botMap is keyed by driver name; the bot wanted is the one whose entry has AP upgrade
			// level 1.
			return EntityInfo.objList.First(car => !car.isControlPlayer && starter.botMap[car.GetComponent<IRDSCarControllerAI>().GetDriverName()].apUpgradeLevel == 1);
		}

		[Fact]
		public void EachCarStartsTheRaceWithTheAPOfItsUpgradesAndParts()
		{
			InNewRun(() =>
			{
				SaveUpgradedCar();
				Game.Start("garage");
				Assert.StartsWith("430[00FF00]+43[-]", Game.Label("LabelCarStateUp1"));
				Race(111, 100);
				Assert.Equal(new[] { 473f, 473f }, new[] { Player.health.maxHealth, Player.health.curHealth });
				Assert.Equal(430f, UpgradedBot().health.maxHealth);
			});
		}

		[Fact]
		public void DamageThatACarWithMoreAPSurvivesKillsOneWithLess()
		{
			InNewRun(() =>
			{
				SaveUpgradedCar();
				Race(111, 100);
				EntityInfo bot = UpgradedBot();
				// 450 damage leaves the player with 473 - 450 = 23, while the bot at 430 falls
				// below zero and is queued for destruction.
				Player.health.OnDamage(450f, Vector3.forward, bot.transform.GetInstanceID(), false);
				bot.health.OnDamage(450f, Vector3.forward, Player.transform.GetInstanceID(), false);
				Assert.Equal(23f, Player.health.curHealth);
				Assert.False(Player.health.alreadyDestroyQueued);
				Assert.True(bot.health.alreadyDestroyQueued);
			});
		}

		[Fact]
		public void ThePlayersCarTakesItsGarageWeaponsAndFiresOnlyAfterTheCountdown()
		{
			InNewRun(() =>
			{
				Race(101, 100, 200);
				BaseWeaponController weapons = Weapons(Player);
				Assert.Equal(new[] { "MG-001", "RMG-7" }, weapons.weaponSet.Select(w => w.weaponName));
				// At capacity level 2, MG-001 holds 260 rounds and RMG-7 holds 14.
				Assert.Equal(new[] { 260, 14 }, weapons.weaponSet.Select(w => w.curAmmoCount));
				Assert.Equal("MG-001", Game.Label("WeaponListInfo(Clone)"));
				Assert.StartsWith("LB_FIRE_RESTRICT_TIME", Game.Label("WeaponLimitLabel"));
				// Until the countdown ends, the fire button does not exist and the limit label
				// shows the restriction.
				Assert.Null(Game.Find("FireButton"));
				UntilArmed();
				Assert.Equal("260", Game.Label("ammoCount"));
				Game.Press("FireButton", true);
				Game.Press("FireButton", false);
				// One press and release fires a short burst, so between 10 and 30 rounds are gone
				// (260 - 250 and 260 - 230).
				Assert.InRange(weapons.weaponSet[0].curAmmoCount, 230, 250);
				Assert.Equal(weapons.weaponSet[0].curAmmoCount.ToString(), Game.Label("ammoCount"));
			});
		}

		[Fact]
		public void TheFireButtonShootsAtTheCarAheadAndTheChangeAreaSwitchesWeapon()
		{
			InNewRun(() =>
			{
				Race(101, 100, 200);
				UntilArmed();
				EntityInfo target = Bot(0);
				Only(20f, Player, target);
				Game.Wait(1);
				BaseWeaponController weapons = Weapons(Player);
				// Holding the button fires continuously. The player's shot must be aimed at the
				// target placed 20 units ahead and carry a power of 2.
				Game.Find("FireButton").SendMessage("OnPress", true);
				Game.Wait(0.5f);
				simpleProjectile shot = Object.FindObjectsOfType<simpleProjectile>().First(p => p.shooterInstanceID == Player.transform.GetInstanceID());
				Assert.True(shot.isControlPlayerProjectile);
				Assert.Same(target, shot.target);
				Assert.Equal(2f, shot.power);
				Game.Wait(1.5f);
				Game.Press("FireButton", false);
				// Each round costs 2 of 100 energy, so after 12 rounds the energy is 76, compared
				// to 3 decimals.
				int shots = 260 - weapons.weaponSet[0].curAmmoCount;
				Assert.Equal(100f - 2f * shots, weapons.curWeaponEnergy, 3);
				Assert.True(target.health.curHealth < target.health.maxHealth);

				// Pressing the change area moves the current weapon to index 1, the RMG-7, and the
				// weapon label follows.
				Game.Press("ColliderChangeWeapon", true);
				Game.Press("ColliderChangeWeapon", false);
				Assert.Equal(1, weapons.curWeaponNum);
				Assert.Equal("RMG-7", Game.Label("WeaponListInfo(Clone)"));
			});
		}
	
		[Fact]
		public void AShotTheRangeEndedShowsItsTrailAgainWhenThePoolFiresItOnceMore()
		{
			InNewRun(() =>
			{
				Race(101, 100);
				// The bullet's art: a trail that stays a moment after the shot has died.
				GameObject bullet = (GameObject)Resources.Load("parts/weapon/Bullet");
				bullet.GetComponent<simpleProjectile>().destroyTime = 0.5f;
				new GameObject("Trail").transform.parent = bullet.transform;
				UntilArmed();
				Game.Press("FireButton", true);
				simpleProjectile[] flying = Object.FindObjectsOfType<simpleProjectile>().Where(p => !p.alreadyKilled).ToArray();
				Assert.NotEmpty(flying);
				// Every projectile still flying must have its first child active.
				Assert.All(flying, p => Assert.True(p.transform.GetChild(0).gameObject.activeSelf));
			});
		}

		[Fact]
		public void ShotsWearACarDownAndAtZeroAPItDiesOnceAndLeavesTheRace()
		{
			InNewRun(() =>
			{
				Race(101, 100);
				UntilArmed();
				EntityInfo target = Bot(0);
				Only(8f, Player, target);
				// The ranking size is read before the kill so that the drop by one can be checked
				// after the removal delay.
				int cars = RankingCalulator.Instance.GetSize();
				Game.Find("FireButton").SendMessage("OnPress", true);
				// The loop also checks that ammo never runs out, so the kill comes from these
				// shots alone.
				while (target.health.curHealth > 0f)
				{
					Assert.True(Weapons(Player).GetCurWeapon().curAmmoCount > 0);
					Engine.Step();
				}
				// The dead car leaves objList at once and its follower indicator is hidden. The
				// kill count and message arrive a second later, and the ranking shrinks later
				// still.
				Assert.DoesNotContain(target, EntityInfo.objList);
				Assert.False(target.GetComponent<FollowerIndicator>().moIndicator.gameObject.activeSelf);
				Game.Wait(1f);
				Assert.Equal(1, SaveData.Instance.KillCount);
				Assert.Equal(1, Messages().Count(m => m == "MSG_YOU_KILLED"));
				Game.Wait(2f);
				Assert.Equal(cars - 1, RankingCalulator.Instance.GetSize());
				// Unity's overloaded == makes a destroyed object compare equal to null, so this
				// passes once the car's object is destroyed.
				Assert.True(target == null);
			});
		}

		[Theory]
		[InlineData(true, false, 1f)]
		[InlineData(false, false, 0.3f)]
		[InlineData(false, true, 1f)]
		public void AShotFromAnAICarHurtsAnotherAICarAtAThird(bool playerShoots, bool playerHit, float share)
		{
			InNewRun(() =>
			{
				Race(101, 100);
				UntilArmed();
				// Bots fire on their own. Sending OnPress with playerShoots false keeps the
				// player's button released when a bot is the shooter.
				EntityInfo shooter = playerShoots ? Player : Bot(0), target = playerHit ? Player : Bot(1);
				Only(8f, shooter, target);
				Game.Find("FireButton").SendMessage("OnPress", playerShoots);
				float before = target.health.curHealth;
				while (target.health.curHealth == before)
				{
					Engine.Step();
				}
				// A round of power 2 takes 2 AP when the player shoots or is hit, and 2 * 0.3 =
				// 0.6 between two AI cars.
				Assert.Equal(before - 2f * share, target.health.curHealth, 3);
			});
		}

		[Fact]
		public void AnAICarFiresAtTheCarAheadLaysMinesWithoutOneAndRefillsWhenEmpty()
		{
			InNewRun(() =>
			{
				Race(201, 100);
				UntilArmed();
				// On track 201 the second bot carries two guns and a mine in its third slot.
				EntityInfo layer = Bot(1);
				BaseWeaponController weapons = Weapons(layer);
				Assert.Equal(new[] { false, false, true }, weapons.weaponSet.Select(w => w.isMineType));
				// With the player 8 units ahead of the layer, the layer fires its first weapon at
				// him and spends ammo.
				Only(8f, layer, Player);
				Game.Wait(3f);
				Assert.True(Player.health.curHealth < Player.health.maxHealth);
				Assert.Equal(0, weapons.curWeaponNum);
				Assert.True(weapons.GetCurWeapon().curAmmoCount < weapons.GetCurWeapon().ammoCount);

				// Moving the player 70 units ahead and then leaving the layer alone gives it no
				// car ahead, so it switches to the mine.
				Only(70f, layer, Player);
				Game.Wait(1f);
				Only(8f, layer);
				Game.Wait(4f);
				Assert.Equal(2, weapons.curWeaponNum);
				BaseWeapon mine = weapons.GetCurWeapon();
				Assert.True(mine.curAmmoCount < mine.ammoCount);
				mine.curAmmoCount = 0;
				// Fire is disabled so the refill is not spent as soon as it arrives.
				weapons.enableFire = false;
				float emptied = Time.time;
				while (mine.curAmmoCount == 0)
				{
					Engine.Step();
				}
				// The refill must come 10 to 11 seconds after emptying. For a capacity of 14, say,
				// it must be 9 (14 * 7 / 10 in integers) or 8.
				Assert.InRange(Time.time - emptied, 10f, 11f);
				// 70 % of the capacity, truncated.
				Assert.InRange(mine.curAmmoCount, mine.ammoCount * 7 / 10 - 1, mine.ammoCount * 7 / 10);
			});
		}

		[Fact]
		public void ThePlayersLockOnMakesTheAICarAheadSwerveUntilItEnds()
		{
			InNewRun(() =>
			{
				Race(101, 100);
				UntilArmed();
				EntityInfo target = Bot(0);
				Only(30f, Player, target);
				Game.Wait(2f);
				Assert.Same(target, Player.GetComponent<playerSearchTarget>().GetTarget());
				// Once locked on, the bot ahead steers off its line, and the HUD shows its name
				// and target mark.
				Assert.NotEqual(0f, target.GetComponent<IRDSUnityCarAIController>().steering);
				Assert.Equal("VIPER", Game.Label("NameInfo2(Clone)"));
				Assert.NotNull(Game.Find("TargetInfo3(Clone)"));

				Only(30f, Player);
				Game.Wait(1f);
				// With the bot moved away, the lock ends and the bot stops steering.
				Assert.Null(Player.GetComponent<playerSearchTarget>().GetTarget());
				Assert.Equal(0f, target.GetComponent<IRDSUnityCarAIController>().steering);
			});
		}
	
		/// <summary>A pickup of the kind and value put on the track, and touched by a car, the player's unless told.</summary>
		static Item Touch(Item.Type type, float value, EntityInfo car = null)
		{
			// The item is a plain object with a trigger sphere and a 5-second regrow time. One
			// engine step lets it run a frame before the car is sent OnTriggerEnter with its
			// collider.
			GameObject go = new GameObject("Item");
			go.AddComponent<SphereCollider>().isTrigger = true;
			Item item = go.AddComponent<Item>();
			item.type = type;
			item.value = value;
			item.regenTime = 5f;
			Engine.Step();
			(car ?? Player).SendMessage("OnTriggerEnter", go.collider);
			return item;
		}

		[Fact]
		public void APickupIsTakenOnTouchAndComesBackAfterItsTime()
		{
			InNewRun(() =>
			{
				Race(101, 100);
				UntilArmed();
				Only(8f, Player);
				BaseWeapon mg = Weapons(Player).GetCurWeapon();
				// 100 rounds plus 50 % of the 260 capacity gives 230.
				mg.curAmmoCount = 100;
				Item ammo = Touch(Item.Type.AmmoUpPercent, 50f);
				Assert.Equal(230, mg.curAmmoCount);
				Assert.False(ammo.gameObject.activeSelf);
				// Touching the taken, inactive item again adds nothing.
				Player.SendMessage("OnTriggerEnter", ammo.collider);
				Assert.Equal(230, mg.curAmmoCount);
				Game.Wait(1f);
				Assert.Contains("MSG_AMMO_UP", Messages());
				// 1 + 4.5 = 5.5 seconds is past the 5-second regrow time, so the item is back.
				Game.Wait(4.5f);
				Assert.True(ammo.gameObject.activeSelf);
			});
		}

		[Theory]
		[InlineData(0, 50f, 100f, 230f)]
		[InlineData(0, 500f, 250f, 260f)]
		[InlineData(1, 25f, 40f, 140f)]
		[InlineData(1, 80f, 300f, 400f)]
		public void APickupAddsItsShareOfTheCapacityUpToTheFull(int kind, float value, float before, float after)
		{
			InNewRun(() =>
			{
				Race(101, 100);
				UntilArmed();
				BaseWeapon mg = Weapons(Player).GetCurWeapon();
				// The same before value is set as both ammo and AP, and kind picks which of the
				// two the row checks. For kind 0, 100 + 50 % of 260 gives 230, and 250 + 500 %
				// caps at 260. For kind 1, 40 + 25 % of 400 AP gives 140, and 300 + 80 % caps at
				// 400.
				mg.curAmmoCount = (int)before;
				Player.health.curHealth = before;
				Touch((Item.Type)kind, value);
				Assert.Equal(after, kind == 0 ? mg.curAmmoCount : Player.health.curHealth);
			});
		}

		[Fact]
		public void RamsCountTowardTheRamMissionUntilItIsCleared()
		{
			InNewRun(() =>
			{
				Race(101, 100);
				Collider other = Bot(0).transform.Find("Collider").collider;
				for (int i = 0; i < 3; i++)
				{
					// There are three collisions with the first bot, and only the second, at
					// relative speed 25 against 5, counts as a power ram.
					Player.SendMessage("OnCollisionEnter", new Collision { collider = other, relativeVelocity = new Vector3(0f, 0f, i == 1 ? 25f : 5f) });
				}
				Game.Wait(0.5f);
				Assert.Equal(new[] { "MSG_RAM_ATTACK 1 / 3", "MSG_POWER_RAM_ATTACK 2 / 3", "MSG_RAM_ATTACK 3 / 3" }, Messages());
				Assert.True(Object.FindObjectOfType<BaseStage>().isMission1Clear);
				Assert.Equal(3, SaveData.Instance.RamCount);
				// Three seconds later the ram messages are gone and only the cleared notice
				// remains.
				Game.Wait(3f);
				Assert.Equal(new[] { "MSG_MISSION_CLEARED" }, Messages());
			});
		}

		[Theory]
		[InlineData(1.5f, true)]
		[InlineData(2.5f, false)]
		public void HitsCloserThanTwoSecondsApartMakeTheStreakOfTheHitMission(float gap, bool cleared)
		{
			InNewRun(() =>
			{
				Race(101, 100);
				BaseStage stage = Object.FindObjectOfType<BaseStage>();
				// Ten hits come at a fixed gap: 1.5 seconds keeps the streak alive and 2.5 breaks
				// it.
				for (int i = 0; i < 10; i++)
				{
					stage.HitProjectileAttack();
					Game.Wait(gap);
				}
				Assert.Equal(cleared, stage.isMission2Clear);
			});
		}

		[Fact]
		public void PassingCarsCountTowardTheOvertakeMission()
		{
			InNewRun(() =>
			{
				Race(102, 100);
				Transform start = IRDSWPManager.wayPointsRace[0];
				// The player is put 30 units behind the first race waypoint and then 2 ahead of
				// it, passing three cars in one jump.
				Player.transform.position = start.position - start.forward * 30f;
				Game.Wait(1f);
				Player.transform.position = start.position + start.forward * 2f;
				Game.Wait(0.5f);
				Assert.Equal(new[] { "MSG_OVERTAKE 1 / 3", "MSG_OVERTAKE 2 / 3", "MSG_OVERTAKE 3 / 3" }, Messages());
				Assert.True(Object.FindObjectOfType<BaseStage>().isMission2Clear);
			});
		}

		[Theory]
		[InlineData(109, 1, 1)]
		[InlineData(109, 0, 0)]
		[InlineData(102, 3, 1)]
		public void KillingTheNamedRacerOrAnyRacerClearsItsMission(int track, int victim, int mission)
		{
			InNewRun(() =>
			{
				Race(track, 100);
				UntilArmed();
				EntityInfo target = Bot(victim);
				BaseStage stage = Object.FindObjectOfType<BaseStage>();
				// Track 109 marks its named racer with two target labels. Track 102 has none, so
				// any kill clears its mission there.
				Assert.Equal(track == 109 ? 2 : 0, Resources.FindObjectsOfTypeAll(typeof(UILabel)).Count(l => ((UILabel)l).text == "[ffcc00]LB_TARGET[-]"));
				// 1000 damage kills the bot outright with the player as the killer. On 109 only
				// victim 1 clears the mission.
				target.health.OnDamage(1000f, Vector3.forward, Player.transform.GetInstanceID(), false);
				Assert.Equal(mission == 1, stage.isMission1Clear);
			});
		}
	
		[Fact]
		public void TheMissionItemClearsTheItemMissionForThePlayerOnly()
		{
			InNewRun(() =>
			{
				Race(401, 100);
				// A bot taking the mission item removes it without clearing the mission. After the
				// 5-second regrow, the player's touch clears it.
				Item item = Touch(Item.Type.Mission, 0f, Bot(0));
				Assert.False(Object.FindObjectOfType<BaseStage>().isMission1Clear);
				Assert.False(item.gameObject.activeSelf);
				Game.Wait(5.5f);
				Player.SendMessage("OnTriggerEnter", item.collider);
				Assert.True(Object.FindObjectOfType<BaseStage>().isMission1Clear);
			});
		}

		[Theory]
		[InlineData(111, 60f, 0f, 2, true)]
		[InlineData(111, 40f, 0f, 2, false)]
		[InlineData(108, 100f, 0f, 1, true)]
		[InlineData(108, 100f, 140f, 1, false)]
		public void TheAPLeftAndTheRaceTimeMissionsAreJudgedAtTheFinish(int track, float ap, float wait, int mission, bool cleared)
		{
			InNewRun(() =>
			{
				Race(track, 100);
				Only(8f, Player);
				// AP is set as a share of the maximum. On 111, 60 % left clears mission 2 and 40 %
				// does not. On 108, waiting 140 seconds before driving fails the time mission.
				Player.health.curHealth = Player.health.maxHealth * ap / 100f;
				Game.Wait(wait);
				for (int lap = 0; lap < CommonData.Instance.GetTrackData(track).lapCount; lap++)
				{
					// The laps are driven by RaceTests.DriveLap, and the result is read from the
					// save three seconds after the finish.
					RaceTests.DriveLap(Player);
				}
				Game.Wait(3f);
				TrackClearInfo info = SaveData.Instance.GetTrackClearInfo(track);
				Assert.Equal(cleared, mission == 1 ? info.achievement1 : info.achievement2);
			});
		}

		[Theory]
		[InlineData(0, "VIPER  20m")]
		[InlineData(1, "VIPER  66ft")]
		public void TheHudShowsTheCrosshairAndWarnsOfTheCarBehindInTheSpeedUnit(int unit, string warning)
		{
			InNewRun(() =>
			{
				GameSettings.Instance.SpeedUnit = (GameSettings.SPEED_UNIT)unit;
				Race(101, 100);
				UntilArmed();
				Assert.NotNull(Game.Find("FireIndicator(Clone)"));
				Assert.Equal("260", Game.Label("ammoCount"));
				Only(8f, Player);
				// The bot is put 20 units behind the camera. That is 20 m, or about 65.6 ft, shown
				// as 66.
				Bot(0).transform.position = Camera.main.transform.position - Camera.main.transform.forward * 20f;
				Game.Wait(0.5f);
				Assert.Equal(warning, Game.Label("FollowerIndicator(Clone)"));
			});
		}
	
		[Fact]
		public void TheHudShowsTheBrakeIconWhilePressedAndTheBoosterImagesByTheSave()
		{
			InNewRun(() =>
			{
				SaveData.Instance.Load();
				// A saved one-race double reward makes its icon use the active sprite, while the
				// power package keeps the idle one.
				SaveData.Instance.StartDoubleRewardFor1Time();
				SaveData.Instance.Save();
				Race(101, 100);
				Assert.Equal("bg_booster2", Game.Find("RootBoosters/DoubleReward").GetComponent<UISprite>().spriteName);
				Assert.Equal("bg_booster", Game.Find("RootBoosters/PowerPackage").GetComponent<UISprite>().spriteName);
				GameObject area = Game.Find("ColliderChangeWeapon");
				area.SendMessage("OnPress", true);
				// The brake icon is the first child of BrakeIndicator's parentGameObject. It shows
				// on press and hides within half a second of release.
				GameObject icon = area.GetComponent<BrakeIndicator>().parentGameObject.transform.GetChild(0).gameObject;
				Assert.True(icon.activeSelf);
				area.SendMessage("OnPress", false);
				Game.Wait(0.5f);
				Assert.False(icon.activeSelf);
			});
		}
	}
}
