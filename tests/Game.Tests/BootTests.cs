// Issue: build, the start and the boot to the main menu.
using System.IO;
using GameHost;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Each fact runs its blocks in separate runs, so only what was saved to disk carries from one
	/// block to the next.
	/// </summary>
	public class BootTests : GameTest
	{
		[Fact]
		public void BootReachesMainAndShowsTheSavedCashAndName()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Assert.Equal("main", UnityEngine.Application.loadedLevelName);
				// The default cash of 3000 (see SaveFileTests) is shown with a group separator.
				Assert.Equal("3,000", Game.Label("BtnCash"));
				Assert.Equal("PLAYER", Game.Label("BtnPlayerInfo"));
				// These values are set after the checks and saved explicitly, so the second run,
				// which starts from the file, must show 123456 as "123,456" and the new name.
				SaveData.Instance.Cash = 123456;
				SaveData.Instance.PlayerName = "ACE";
				SaveData.Instance.Save();
			});
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Assert.Equal("123,456", Game.Label("BtnCash"));
				Assert.Equal("ACE", Game.Label("BtnPlayerInfo"));
				Assert.Equal("0 / 395", Game.Label("RootStarScore"));
			});
		}
	}
}

namespace GameTests
{
	public class SaveFileTests : GameTest
	{
		[Fact]
		public void FirstRunWithoutASaveFileGivesTheDefaults()
		{
			InNewRun(() =>
			{
				// With no save file, Load still reports the data as loaded and fills in the
				// defaults asserted below.
				SaveData.Instance.Load();
				Assert.True(SaveData.Instance.IsLoaded);
				Assert.Equal(3000, SaveData.Instance.Cash);
				Assert.Equal("PLAYER", SaveData.Instance.PlayerName);
				Assert.Equal(string.Empty, SaveData.Instance.PlayerID);
				Assert.Equal(1, SaveData.Instance.UnlockedSeasonIndex);
				// No track has been cleared yet, so there is no record at all rather than an empty
				// one.
				Assert.Null(SaveData.Instance.GetTrackClearInfo(1));
			});
		}

		[Fact]
		public void TheSaveIsWrittenEncryptedAndReadBackWhole()
		{
			InNewRun(() =>
			{
				SaveData save = SaveData.Instance;
				save.Load();
				save.AddNewCar(101);
				save.GetCarByUID(101).arrUpgradeLevels[2] = 4;
				// The returned value is an inventory index, and storing it in the car's first
				// weapon slot lets the reload follow it back to the item.
				int item = save.AddItemToInventory(SItemData.PART_TYPE.WEAPON, 1);
				save.GetCarByUID(101).arrWeaponIndices[0] = item;
				// Track 1 with rank 2, first achievement set, second not, and a best lap of 83.5,
				// all checked after the reload.
				save.SetTrackClearInfo(1, 2, true, false, 83.5f);
				save.Save();
			});
			// This runs between the two runs, on the file the first one left: the default name
			// must not appear in its text, so the save is not stored in plain form.
			Assert.DoesNotContain("PLAYER", File.ReadAllText(Path.Combine(DataDir, "savedata")));
			InNewRun(() =>
			{
				SaveData save = SaveData.Instance;
				save.Load();
				SCar car = save.GetCarByUID(101);
				Assert.Equal(4, car.arrUpgradeLevels[2]);
				SItemData data;
				Assert.True(save.GetItemDataByInventoryIndex(car.arrWeaponIndices[0], out data));
				Assert.Equal(SItemData.PART_TYPE.WEAPON, (SItemData.PART_TYPE)data.type);
				Assert.Equal(1, data.index);
				TrackClearInfo info = save.GetTrackClearInfo(1);
				Assert.Equal(2, info.rank);
				Assert.True(info.achievement1);
				Assert.False(info.achievement2);
				Assert.Equal(83.5f, info.bestLapTime);
			});
		}

		[Fact]
		public void ACarFromASaveBeforeVersion13MovesItsLevelsUpASlotWithinThatSlotsMaximum()
		{
			InNewRun(() =>
			{
				// Car 101 goes to AP 3, acceleration 4, speed 4, grip 3; a file before v13 starts at acceleration.
				SCar old = new SCar { carUID = 101, arrUpgradeLevels = new[] { 4, 4, 3, 0, 0 } };
				MemoryStream stream = new MemoryStream();
				// The stream is rewound after writing so that Read starts at the first byte.
				old.Write(new BinaryWriter(stream));
				stream.Position = 0;
				// Reading as version 12 shifts every level up one slot, so {4,4,3,0,0} becomes
				// {0,4,4,3,0} and slot 0 starts empty.
				Assert.Equal(new[] { 0, 4, 4, 3, 0 }, SCar.Read(new BinaryReader(stream), 12).arrUpgradeLevels);
			});
		}
	}
}

namespace GameTests
{
	public class CloudSaveTests : GameTest
	{
		[Fact]
		public void TheCloudIsUnavailableWhileNobodyIsSignedIn()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				// No test user is signed in, and saved starts as true, so the assertion below
				// passes only if the callback ran and reported false.
				Assert.False(SaveData.IsCloudAvailable());
				bool saved = true;
				SaveData.Instance.SaveToCloud((ok, message) => saved = ok);
				Assert.False(saved);
			});
		}

		[Fact]
		public void ACloudCopyThatDiffersIsOfferedAtBootAndCanBeTaken()
		{
			InNewRun(() =>
			{
				// A test user is signed in before the start so the cloud is available in this run.
				Prime31.PlayGameServices.TestSignIn("ACE", "p1");
				Game.Start("preparescreen");
				Assert.True(SaveData.IsCloudAvailable());
				SaveData.Instance.Cash = 5000;
				// The cloud copy gets 5000, then the local file gets 100, so at the next boot the
				// two copies differ.
				SaveData.Instance.SaveToCloud(null);
				SaveData.Instance.Cash = 100;
				SaveData.Instance.Save();
			});
			InNewRun(() =>
			{
				Prime31.PlayGameServices.TestSignIn("ACE", "p1");
				Game.Start("preparescreen");
				// Because the copies differ, boot stops at preparescreen to offer both, with local
				// cash "100" (no separator below 1000) and cloud cash "5,000".
				Assert.Equal("preparescreen", UnityEngine.Application.loadedLevelName);
				Assert.Equal("100", Game.Label("BtnLocalData/LabelMC"));
				Assert.Equal("5,000", Game.Label("BtnCloudData/LabelMC"));
				// Taking the cloud copy goes on to main with the cloud cash.
				Game.Click("BtnCloudData");
				Assert.Equal("main", UnityEngine.Application.loadedLevelName);
				Assert.Equal("5,000", Game.Label("BtnCash"));
			});
		}
	}
}
