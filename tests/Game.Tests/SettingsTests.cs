// Issue 3: the settings window of the main menu and the settings file.
using GameHost;
using UnityEngine;
using Xunit;
using static GameTests.MainMenuTests;

namespace GameTests
{
	public class SettingsTests : GameTest
	{
		/// <summary>
		/// Moves a named slider by setting its value directly; the assertions below show the window
		/// reacts at once.
		/// </summary>
		private static void Slide(string name, float value)
		{
			Game.Find(name).GetComponent<UISlider>().value = value;
		}

		[Fact]
		public void ChangesAreAppliedSavedAndShownOnTheNextStart()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnSettings");
				Game.Click("BtnControlTypeB");
				// The steer label is not the slider position times 100: 0.8 shows 30, while the
				// audio sliders below show 0.4 as 40.
				Slide("ProgSteerSensitivity", 0.8f);
				Assert.Equal("30", Text("LabelSteerSensitivityValue"));
				Game.Click("BtnAudio");
				Slide("ProgMusic", 0.3f);
				Slide("ProgSFX", 0.4f);
				Slide("ProgEngine", 0.5f);
				// Volumes take effect at once on the music playlist, the SFX bus and the engine
				// sound controller.
				Assert.Equal(0.3f, MasterAudio.PlaylistMasterVolume);
				Assert.Equal(0.4f, MasterAudio.BusVolumes["SFX"]);
				Assert.Equal(0.5f, CarSoundVolumeController.Instance.volume);
				Assert.Equal("40", Text("LabelSFXVol"));
				Game.Click("BtnDisplay");
				Game.Click("BtnCameraB");
				Game.Click("BtnMPH");
				// Closing hides the window; the second run shows the choices were saved.
				Game.Click("BtnClose");
				Assert.False(UIGameSettings.Instance.IsShow);
			});
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				GameSettings settings = GameSettings.Instance;
				// Control button B, camera B and MPH read back as MANUAL, FIRST_VIEW and MPH.
				Assert.Equal(GameSettings.CONTROL_TYPE.MANUAL, settings.ControlType);
				Assert.Equal(GameSettings.CAMERA_VIEW.FIRST_VIEW, settings.CameraView);
				Assert.Equal(GameSettings.SPEED_UNIT.MPH, settings.SpeedUnit);
				Game.Click("BtnSettings");
				// The reopened window shows the saved values on its toggle and labels.
				Assert.True(Game.Find("BtnControlTypeB").GetComponent<UIToggle>().value);
				Assert.Equal("30", Text("LabelSteerSensitivityValue"));
				Game.Click("BtnAudio");
				Assert.Equal("30", Text("LabelMusicVol"));
				Assert.Equal("40", Text("LabelSFXVol"));
				Assert.Equal("50", Text("LabelEngineVol"));
			});
		}

		[Fact]
		public void AQualityChangeReloadsTheMenuAtThatQuality()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnSettings");
				Game.Click("BtnDisplay");
				Assert.True(Shown("RootQuality"));
				Game.Click("BtnLow");
				// This value must rise by exactly one: closing after a quality change reloads main
				// once, at quality level 0.
				int loads = Application.loadedLevel;
				Game.Click("BtnClose");
				Assert.Equal(loads + 1, Application.loadedLevel);
				Assert.Equal("main", Application.loadedLevelName);
				Assert.Equal(0, QualitySettings.GetQualityLevel());
			});
			InNewRun(() =>
			{
				// A new run reads LOW back from the settings file.
				Assert.Equal(GameSettings.VISUAL_QUALITY.LOW, GameSettings.Instance.VisualQuality);
			});
		}

		[Fact]
		public void TheTutorialButtonClosesTheWindowAndLoadsTheTutorialTrack()
		{
			InNewRun(() =>
			{
				Game.Start("preparescreen");
				Game.Click("BtnSettings");
				// Hides the window, turns on tutorial mode and loads track 1's scene.
				Game.Click("BtnPlayTutorial");
				Assert.False(UIGameSettings.Instance.IsShow);
				Assert.True(CommonData.Instance.TutorialMode);
				Assert.Equal(CommonData.Instance.GetTrackData(1).sceneName, Application.loadedLevelName);
			});
		}

		/// <summary>
		/// The two rows swap every enum between values and use fractional floats; each value must
		/// come back exactly equal in a new run.
		/// </summary>
		[Theory]
		[InlineData(0, 0.25f, 1, 1, 0f, 0.55f, 1f, 0)]
		[InlineData(1, 1f, 0, 0, 0.07f, 1f, 0.33f, 3)]
		public void TheSettingsFileReadsBackWhatWasSaved(int control, float steer, int camera, int unit, float music, float sfx, float engine, int quality)
		{
			InNewRun(() =>
			{
				GameSettings s = GameSettings.Instance;
				s.ControlType = (GameSettings.CONTROL_TYPE)control;
				s.SteerSensitivity = steer;
				s.CameraView = (GameSettings.CAMERA_VIEW)camera;
				s.SpeedUnit = (GameSettings.SPEED_UNIT)unit;
				s.MusicVolume = music;
				s.SFXVolume = sfx;
				s.EngineVolume = engine;
				s.VisualQuality = (GameSettings.VISUAL_QUALITY)quality;
				s.Save();
			});
			InNewRun(() =>
			{
				GameSettings s = GameSettings.Instance;
				Assert.Equal((GameSettings.CONTROL_TYPE)control, s.ControlType);
				Assert.Equal(steer, s.SteerSensitivity);
				Assert.Equal((GameSettings.CAMERA_VIEW)camera, s.CameraView);
				Assert.Equal((GameSettings.SPEED_UNIT)unit, s.SpeedUnit);
				Assert.Equal(music, s.MusicVolume);
				Assert.Equal(sfx, s.SFXVolume);
				Assert.Equal(engine, s.EngineVolume);
				Assert.Equal((GameSettings.VISUAL_QUALITY)quality, s.VisualQuality);
			});
		}
	}
}
