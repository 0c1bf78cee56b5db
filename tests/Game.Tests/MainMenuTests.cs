// Issue 3: the main menu: intro and its one popup, profile, account binding, navigation, test buttons.
using System.Linq;
using GameHost;
using Prime31;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Tests the main menu reached through "preparescreen" by driving it with Game.Start,
	/// Game.Click and Game.Key and checking labels, found objects and SaveData. Most tests chain
	/// several InNewRun blocks as successive launches, so what one block saves is what the next one
	/// finds. Reordering those blocks therefore changes what they test. Text and Shown are the two
	/// lookups all assertions use.
	/// </summary>
	public class MainMenuTests : GameTest
	{
		/// <summary>The text of the active label whose path ends with the given one; null when there is none.</summary>
		internal static string Text(string path)
		{
			// A label matches when its whole path is the given one or ends in "/" plus it, so
			// "LabelName" does not match "XLabelName". The first match wins if several are active.
			string line = Game.Labels().FirstOrDefault(l => l.StartsWith(path + " = ") || l.Contains("/" + path + " = "));
			// The value starts after the first " = ", so "RootStatusBar/BtnCash = 3,000" gives
			// "3,000".
			return line == null ? null : line.Substring(line.IndexOf(" = ") + 3);
		}

		internal static bool Shown(string name)
		{
			return Game.Find(name) != null;
		}

		[Fact]
		public void IntroSlidesThePanelsInThenShowsTheDailyBonusOnceADayThenTheOfferOnce()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Transform career = Game.Find("RootCareer").transform;
				// When Start returns, the career panel is expected at rest: y at 0 and alpha at 1.
				Assert.Equal(0f, career.localPosition.y, 3);
				Assert.Equal(1f, career.GetComponent<UIWidget>().alpha, 3);
				Assert.True(Shown("RootDailyBonus"));
				Assert.Equal(1, SaveData.Instance.DailyBonus);
				// A first launch is day 1 of the bonus, so the day-1 slot carries the "today"
				// marker.
				Assert.True(Game.Find("RootDailyBonus").transform.Find("RootDay1/RootToday").gameObject.activeSelf);
				Assert.False(Shown("RootSpecialOffer"));
			});
			// A second launch the same day shows the offer in place of the bonus.
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Assert.False(Shown("RootDailyBonus"));
				Assert.True(Shown("RootSpecialOffer"));
				Assert.Equal("$19.99", Text("BundleItemA/Price"));
			});
			// A third launch shows neither, because the offer appears only once.
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Assert.False(Shown("RootDailyBonus"));
				Assert.False(Shown("RootSpecialOffer"));
			});
		}

		[Fact]
		public void ClosingTheDailyBonusOpensTheOffer()
		{
			InNewRun(() =>
			{
				// Within one run, closing the bonus brings up the offer that a later launch would
				// otherwise show.
				Game.Start("preparescreen");
				Game.Click("BtnCloseDailyBonus");
				Assert.False(Shown("RootDailyBonus"));
				Assert.True(Shown("RootSpecialOffer"));
				Game.Click("BtnCloseSpecialOffer");
				Assert.False(Shown("RootSpecialOffer"));
			});
		}

		[Fact]
		public void ASignedInAccountOtherThanTheSavedOneIsNoticedAfterTheIntro()
		{
			InNewRun(() =>
			{
				// The first launch binds the signed-in account to the save.
				Game.Start("preparescreen");
				PlayGameServices.TestSignIn("Ann", "id-ann");
				Assert.Equal("id-ann", SaveData.Instance.PlayerID);
			});
			InNewRun(() =>
			{
				// Signing in as another account before boot leads to a conflict message, while the
				// saved id and the shown name stay those of the first account.
				PlayGameServices.TestSignIn("Bob", "id-bob");
				Game.Start("preparescreen");
				Assert.Equal("MSG_ACCOUNT_CONFLICT_TITLE", Text("UIMessageBox/LabelTitle"));
				Assert.Equal("id-ann", SaveData.Instance.PlayerID);
				Assert.Equal("Ann", Text("BtnPlayerInfo"));
			});
		}

		[Fact]
		public void EscapeClosesTheSettingsThenAsksToQuit()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnSettings");
				// The first Escape only closes the open settings window; the next one asks to
				// quit.
				Game.Key("Escape");
				Assert.False(UIGameSettings.Instance.IsShow);
				Game.Key("Escape");
				Assert.Equal("MSG_EXIT_TITLE", Text("UIMessageBox/LabelTitle"));
				Game.Click("BtnNo");
				// No leaves the quit unrequested; Escape then reopens the dialog, and Yes requests
				// the quit.
				Assert.False(Application.QuitRequested);
				Game.Key("Escape");
				Game.Click("BtnYes");
				Assert.True(Application.QuitRequested);
			});
		}

		[Fact]
		public void ProfileShowsTheSavedRecord()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				SaveData save = SaveData.Instance;
				save.PlayerName = "ACE";
				save.AddNewCar(101);
				save.CurCarUID = 101;
				// MountItem reports its result as an error code, and SUCCESS is required so that
				// the profile's favorite weapon exists in the next run.
				Assert.Equal(SaveData.ITEM_ERROR_CODE.SUCCESS, save.MountItem(save.AddItemToInventory(SItemData.PART_TYPE.WEAPON, 1), 101));
				save.SetTrackClearInfo(CommonData.Instance.GetAllTrackList()[0].UID, 1, true, true, 60f);
				save.IncreaseKillCount();
				save.IncreaseKillCount();
				save.IncreaseRamCount();
				// The record is saved here so that the second launch reads it back from the save.
				save.Save();
			});
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnPlayerInfo");
				Assert.Equal("ACE", Text("RootInfo/LabelName"));
				Assert.Equal("1 / " + ItemManager.Instance.GetCarList().Count, Text("LabelCarsOwned"));
				Assert.Equal("2", Text("LabelKill"));
				Assert.Equal("1", Text("LabelRam"));
				Assert.Equal(ItemManager.Instance.GetCarData(101).partName, Text("LabelFavoriteCar"));
				Assert.Equal("MG M01", Text("LabelFavoriteWeapon"));
				Assert.Equal("1", Text("LabelTotalRaces"));
				// For example, a StarScore of 3 over 20 tracks gives 3 / 100 = 0.03 on the slider.
				float progress = SaveData.Instance.StarScore / (CommonData.Instance.GetAllTrackList().Count * 5f);
				// A nonzero value keeps the slider check from passing on an empty bar.
				Assert.True(progress > 0f);
				Assert.Equal(progress, Game.Find("CareerProgressBar").GetComponent<UISlider>().value, 4);
				Game.Click("BtnCloseProfileWindow");
				Assert.False(Shown("RootProfile"));
			});
		}

		/// <summary>
		/// The three cases are: signed in before boot with the default name (the name becomes Bob);
		/// signed in before boot with a saved name (ACE is kept); and signed in after the menu is
		/// up (also bound).
		/// </summary>
		[Theory]
		[InlineData(true, "PLAYER", "Bob")]
		[InlineData(true, "ACE", "ACE")]
		[InlineData(false, "PLAYER", "Bob")]
		public void TheSignedInAccountIsBoundToAnUnboundSave(bool atBoot, string savedName, string expectedName)
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				// An empty PlayerID is what makes the save unbound.
				Assert.Equal(string.Empty, SaveData.Instance.PlayerID);
				SaveData.Instance.PlayerName = savedName;
				SaveData.Instance.Save();
			});
			InNewRun(() =>
			{
				if (atBoot)
				{
					PlayGameServices.TestSignIn("Bob", "id-bob");
				}
				Game.Start("preparescreen");
				if (!atBoot)
				{
					PlayGameServices.TestSignIn("Bob", "id-bob");
				}
				Assert.Equal(expectedName, Text("BtnPlayerInfo"));
				// Unlike the conflict case, binding an unbound save shows no message box.
				Assert.Null(Text("UIMessageBox/LabelTitle"));
			});
			InNewRun(() =>
			{
				// A third launch reloads the save to prove that the id and name were written, not
				// only held in memory.
				SaveData.Instance.Load();
				Assert.Equal("id-bob", SaveData.Instance.PlayerID);
				Assert.Equal(expectedName, SaveData.Instance.PlayerName);
			});
		}

		[Theory]
		[InlineData("BtnGarage", "garage")]
		[InlineData("BtnCarStore", "carstore")]
		public void MenuButtonsLoadTheirScenes(string button, string scene)
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click(button);
				Assert.Equal(scene, Application.loadedLevelName);
				// Both buttons leave the garage mode at GARAGE.
				Assert.Equal(CommonData.GARAGE_MODE.GARAGE, CommonData.Instance.GarageMode);
			});
		}

		[Fact]
		public void CareerAsksTheTutorialQuestionOnlyTheFirstTime()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnCareer");
				// Only the first Career click asks the tutorial question, and No goes to map
				// selection from the main menu.
				Assert.Equal("MSG_TUTORIAL_TITLE", Text("UIMessageBox/LabelTitle"));
				Game.Click("BtnNo");
				Assert.Equal("mapselect", Application.loadedLevelName);
				Assert.Equal(CommonData.TRACK_SELECT_MODE.FROM_MAIN, CommonData.Instance.TrackSelectMode);
			});
			// In a later launch the question is skipped and Career goes straight to map selection.
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnCareer");
				Assert.Equal("mapselect", Application.loadedLevelName);
			});
		}

		[Fact]
		public void TheTutorialAnswerLoadsTheTutorialTrack()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnCareer");
				Game.Click("BtnYes");
				Assert.True(CommonData.Instance.TutorialMode);
				// Yes turns on tutorial mode and loads the scene of track 1.
				Assert.Equal(CommonData.Instance.GetTrackData(1).sceneName, Application.loadedLevelName);
			});
		}

		[Fact]
		public void MenuWindowsAndLinksOpen()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnSettings");
				Assert.True(UIGameSettings.Instance.IsShow);
				Game.Click("BtnClose");
				Game.Click("BtnStore");
				Assert.True(UIInAppStore.Instance.IsShow);
				Game.Click("BtnClose");
				Assert.False(UIInAppStore.Instance.IsShow);
				Game.Click("BtnAchievements");
				// With game services off, Achievements shows this message instead of opening
				// anything.
				Assert.Equal("MSG_GAME_SERVICES_ARE_DISABLED", Text("UIMessageBox/LabelBody"));
				Game.Click("BtnYes");
				Game.Click("BtnMW3");
				// The link button opens exactly one URL.
				Assert.Single(Application.OpenedURLs);
			});
		}

		[Fact]
		public void TestButtonsToggleForTheSessionAndClearTheSave()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnUnlockAllPaints");
				Game.Click("BtnUnlockSeasons");
				// Each test button flips its own caption, and pressing Seasons a second time flips
				// it back.
				Assert.Equal("LOCK PAINTS", Text("BtnUnlockAllPaints"));
				Assert.Equal("LOCK SEASONS", Text("BtnUnlockSeasons"));
				Assert.True(SaveData.Instance.IsUnlockedAllPaintsTemporary());
				Assert.True(CommonData.Instance.IsUnlockedAllSeasonsTemporary());
				Game.Click("BtnUnlockSeasons");
				Assert.Equal("UNLOCK SEASONS", Text("BtnUnlockSeasons"));
				SaveData.Instance.Cash = 99999;
				SaveData.Instance.Save();
				// Clearing the save reloads "main", and the cash of 99,999 is replaced by 3,000.
				Game.Click("BtnClearSave");
				Game.Click("BtnYes");
				Assert.Equal("main", Application.loadedLevelName);
				Assert.Equal("3,000", Text("RootStatusBar/BtnCash"));
			});
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				// The next launch keeps the cleared cash, but the paints toggle is back to UNLOCK:
				// it lasts only for the session.
				Assert.Equal(3000, SaveData.Instance.Cash);
				Assert.Equal("UNLOCK PAINTS", Text("BtnUnlockAllPaints"));
			});
		}
	}
}
