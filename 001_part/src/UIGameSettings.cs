/*
 * Builds a settings panel from a prefab and keeps it in step with GameSettings.Instance. Awake
 * creates the panel under this object, finds its named children, caches their NGUI toggles,
 * sliders and labels, hooks their events to the handlers below, and hides the panel. Show records
 * the calling scene object and whether play is in progress, loads the saved values into the
 * controls and animates the panel in. Each handler writes its change straight into
 * GameSettings.Instance and, where needed, into audio, camera or speed-meter objects. OnBtnClose
 * saves, hides or animates the panel out, and tells the scene object through SendMessage.
 */
using UnityEngine;

[AddComponentMenu("UI Scripts/Game Settings")]
public class UIGameSettings : MonoBehaviour
{
	public GameObject prefabGameSettings;
	
	/// <summary>
	/// Filled lazily by the Instance getter and then reused on later calls.
	/// </summary>
	private static UIGameSettings instance = null;
	
	/// <summary>
	/// Searches the loaded scene with FindObjectOfType only while the cache is null; if no
	/// UIGameSettings exists it logs and returns null, so callers get null rather than an
	/// exception.
	/// </summary>
	public static UIGameSettings Instance {
		get 
		{
			if (instance == null) {
				instance = FindObjectOfType(typeof(UIGameSettings)) as UIGameSettings;
				
				if (instance == null) {
					Debug.Log("Failed to get UIGameSettings.Instance");
				}
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Becomes true only when Show finds a built panel, and false again in OnBtnClose; Awake starts
	/// it false.
	/// </summary>
	public bool IsShow
	{
        get;
        private set;
    }
	
	/// <summary>
	/// Set by Show and used as the SendMessage target for ChangeControlType, OnBtnBackToGameMenu,
	/// OnBtnCloseSettings and OnBtnPlayTutorial; DontRequireReceiver lets a target without that
	/// method ignore the call.
	/// </summary>
	private GameObject moSceneScript = null;
	/// <summary>
	/// Created with the component, initialised in Start, then turned on by Show and off by
	/// OnBtnClose.
	/// </summary>
	private UIDimmer mUIDimmer = new UIDimmer();
	
	/// <summary>
	/// Stays null when no prefab is assigned; Show then only stores its arguments and shows
	/// nothing.
	/// </summary>
	private GameObject moSettingsPanelRoot = null;
	
	private UIToggle mTogWatchDemo = null;
	
	private UIToggle mTogConTypeA = null;
	private UIToggle mTogConTypeB = null;
	private UISlider mSlSteerSensitivity = null;
	
	private UISlider mSlMusic = null;
	private UISlider mSlSFX = null;
	private UISlider mSlEngine = null;
	
	private UIToggle mTogCameraA = null;
	private UIToggle mTogCameraB = null;
	
	private UIToggle mTogKMPH = null;
	private UIToggle mTogMPH = null;

	private UIToggle mTogQLow = null;
	private UIToggle mTogQMedium = null;
	private UIToggle mTogQHigh = null;
	private UIToggle mTogQVeryHigh = null;

	private UIToggle mTogControls = null;
	
	private UILabel mLbCloseButton = null;
	private UILabel mLbMusicVol = null;
	private UILabel mLbSFXVol = null;
	private UILabel mLbEngineVol = null;
	private UILabel mLbSteerSensitivityValue = null;
	
	private Transform mTrBtnPlayTutorial = null;
	private Transform mTrRootVisualQuality = null;
	private Transform mTrRootSettingsMain = null;
	
	/// <summary>
	/// Chosen by Show; in play the close button reads Back, the panel slides out on close, the
	/// tutorial and quality rows are hidden, and control-type changes reach the scene at once.
	/// </summary>
	private bool mIsInGame = false;
	
	void Awake()
	{
		IsShow = false;
		
		// Builds the panel only once, and only when a prefab is set. Each child is found by name,
		// and a missing child leaves its field null; the handlers dereference these fields without
		// checks, so the prefab must contain every named child.
		if(moSettingsPanelRoot == null && prefabGameSettings != null)
		{
			moSettingsPanelRoot = NGUITools.AddChild(this.gameObject, prefabGameSettings);
			mTrRootSettingsMain = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "RootSettings");
			
			// Control Type A
			Transform trBtnControlTypeA = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnControlTypeA");
			if(trBtnControlTypeA != null)
			{
				// Passing true makes GetComponentsInChildren include inactive objects; only the
				// first toggle found is kept, and a child with none makes the [0] index throw.
				mTogConTypeA = trBtnControlTypeA.GetComponentsInChildren<UIToggle>(true)[0];
				EventDelegate.Add(mTogConTypeA.onChange, OnBtnControlTypeAuto);
			}

			// Control Type B
			Transform trBtnControlTypeB = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnControlTypeB");
			if(trBtnControlTypeB != null)
			{
				mTogConTypeB = trBtnControlTypeB.GetComponentsInChildren<UIToggle>(true)[0];
				EventDelegate.Add(mTogConTypeB.onChange, OnBtnControlTypeManual);
			}

			// Steer Sensitivity
			Transform trProgSteerSensitivity = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "ProgSteerSensitivity");
			if(trProgSteerSensitivity != null)
			{
				mSlSteerSensitivity = trProgSteerSensitivity.GetComponentsInChildren<UISlider>(true)[0];
				EventDelegate.Add(mSlSteerSensitivity.onChange, OnChangeSteerSensivity);
			}
			
			// Steer Sensitivity Value
			Transform trLabelSteerSensitivityValue = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "LabelSteerSensitivityValue");
			if(trLabelSteerSensitivityValue != null)
			{
				mLbSteerSensitivityValue = trLabelSteerSensitivityValue.GetComponentsInChildren<UILabel>(true)[0];
			}
			
			// Music
			Transform trProgMusic = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "ProgMusic");
			if(trProgMusic != null)
			{
				mSlMusic = trProgMusic.GetComponentsInChildren<UISlider>(true)[0];
				EventDelegate.Add(mSlMusic.onChange, OnChangeMusicVolume);
			}

			// SFX
			Transform trProgSFX = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "ProgSFX");
			if(trProgSFX != null)
			{
				mSlSFX = trProgSFX.GetComponentsInChildren<UISlider>(true)[0];
				EventDelegate.Add(mSlSFX.onChange, OnChangeSFXVolume);
			}

			// Engine
			Transform trProgEngine = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "ProgEngine");
			if(trProgEngine != null)
			{
				mSlEngine = trProgEngine.GetComponentsInChildren<UISlider>(true)[0];
				EventDelegate.Add(mSlEngine.onChange, OnChangeEngineVolume);
			}

			// Music Value
			Transform trLabelMusicVol = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "LabelMusicVol");
			if(trLabelMusicVol != null)
			{
				mLbMusicVol = trLabelMusicVol.GetComponentsInChildren<UILabel>(true)[0];
			}

			// SFX Value
			Transform trLabelSFXVol = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "LabelSFXVol");
			if(trLabelSFXVol != null)
			{
				mLbSFXVol = trLabelSFXVol.GetComponentsInChildren<UILabel>(true)[0];
			}

			// Engine Value
			Transform trLabelEngineVol = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "LabelEngineVol");
			if(trLabelEngineVol != null)
			{
				mLbEngineVol = trLabelEngineVol.GetComponentsInChildren<UILabel>(true)[0];
			}

			// Camera A
			Transform trBtnCameraA = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnCameraA");
			if(trBtnCameraA != null)
			{
				mTogCameraA = trBtnCameraA.GetComponentsInChildren<UIToggle>(true)[0];
				EventDelegate.Add(mTogCameraA.onChange, OnBtnCameraA);
			}
			
			// Camera B
			Transform trBtnCameraB = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnCameraB");
			if(trBtnCameraB != null)
			{
				mTogCameraB = trBtnCameraB.GetComponentsInChildren<UIToggle>(true)[0];
				EventDelegate.Add(mTogCameraB.onChange, OnBtnCameraB);
			}
			
			// Speed KMPH
			Transform trBtnKMPH = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnKMPH");
			if(trBtnKMPH != null)
			{
				mTogKMPH = trBtnKMPH.GetComponentsInChildren<UIToggle>(true)[0];
				EventDelegate.Add(mTogKMPH.onChange, OnBtnKMPH);
			}
			
			// Speed MPH
			Transform trBtnMPH = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnMPH");
			if(trBtnMPH != null)
			{
				mTogMPH = trBtnMPH.GetComponentsInChildren<UIToggle>(true)[0];
				EventDelegate.Add(mTogMPH.onChange, OnBtnMPH);
			}

			// Visual Quality Root Transform
			mTrRootVisualQuality = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "RootQuality");

			// Visual Quality Low
			if(mTrRootVisualQuality != null)
			{
				// The quality buttons are looked up only under RootQuality, so same-named objects
				// elsewhere in the prefab are not matched.
				Transform trBtnQLow = MwUtil.FindChildRecursive(mTrRootVisualQuality, "BtnLow");
				if (trBtnQLow != null)
				{
					mTogQLow = trBtnQLow.GetComponentsInChildren<UIToggle>(true)[0];
					EventDelegate.Add(mTogQLow.onChange, OnBtnVisualQualityLow);
				}
				
				// Visual Quality Medium
				Transform trBtnQMedium = MwUtil.FindChildRecursive(mTrRootVisualQuality, "BtnMedium");
				if (trBtnQMedium != null)
				{
					mTogQMedium = trBtnQMedium.GetComponentsInChildren<UIToggle>(true)[0];
					EventDelegate.Add(mTogQMedium.onChange, OnBtnVisualQualityMedium);
				}
				
				// Visual Quality High
				Transform trBtnQHigh = MwUtil.FindChildRecursive(mTrRootVisualQuality, "BtnHigh");
				if (trBtnQHigh != null)
				{
					mTogQHigh = trBtnQHigh.GetComponentsInChildren<UIToggle>(true)[0];
					EventDelegate.Add(mTogQHigh.onChange, OnBtnVisualQualityHigh);
				}

				// Visual Quality Very High
				Transform trBtnQVeryHigh = MwUtil.FindChildRecursive(mTrRootVisualQuality, "BtnVeryHigh");
				if (trBtnQVeryHigh != null)
				{
					mTogQVeryHigh = trBtnQVeryHigh.GetComponentsInChildren<UIToggle>(true)[0];
					EventDelegate.Add(mTogQVeryHigh.onChange, OnBtnVisualQualityVeryHigh);
				}
			}
			
			// Controls Select
			Transform trBtnControls = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnControls");
			if(trBtnControls != null)
			{
				// The toggle is kept so Show can select the Controls tab. The click event, not the
				// toggle change, is what makes OnBtnControls refresh that tab.
				mTogControls = trBtnControls.GetComponentsInChildren<UIToggle>(true)[0];

				EventDelegate.Add(trBtnControls.GetComponentsInChildren<UIButton>(true)[0].onClick, OnBtnControls);
			}
			
			// Display Select
            Transform trBtnDisplay = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnDisplay");
			if(trBtnDisplay != null)
			{
				// Display and Audio keep no toggle; a click only reloads their controls from
				// GameSettings.
				EventDelegate.Add(trBtnDisplay.GetComponentsInChildren<UIButton>(true)[0].onClick, OnBtnDisplay);
			}
			
			// Audio Select
            Transform trBtnAudio = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnAudio");
			if(trBtnAudio != null)
			{
				EventDelegate.Add(trBtnAudio.GetComponentsInChildren<UIButton>(true)[0].onClick, OnBtnAudio);
			}
			
			// Close
            Transform trBtnClose = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnClose");
			if(trBtnClose != null)
			{
				// Kept so Show can switch the text between the Back and Close strings.
				mLbCloseButton = trBtnClose.GetComponentsInChildren<UILabel>(true)[0];
				
				EventDelegate.Add(trBtnClose.GetComponentsInChildren<UIButton>(true)[0].onClick, OnBtnClose);
			}
			
			// Tutorial Button
			mTrBtnPlayTutorial = MwUtil.FindChildRecursive(moSettingsPanelRoot.transform, "BtnPlayTutorial");
			if(mTrBtnPlayTutorial != null)
			{
				EventDelegate.Add(mTrBtnPlayTutorial.GetComponentsInChildren<UIButton>(true)[0].onClick, OnBtnPlayTutorial);
			}		
			
			// Stays hidden until Show activates it.
			NGUITools.SetActive(moSettingsPanelRoot, false);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Init runs before SetActive, so the dimmer starts out hidden.
		mUIDimmer.Init();
		mUIDimmer.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void OnBtnControlTypeAuto()
	{
		// UIToggle.current is the toggle raising this event. onChange fires both when a toggle is
		// checked and when it is unchecked, so only the newly checked option writes the setting.
		if(UIToggle.current.value)
		{
			GameSettings.Instance.ControlType = GameSettings.CONTROL_TYPE.AUTO;
		}

		// Runs whatever the toggle value is, so during play the scene can receive
		// ChangeControlType for the uncheck of one option as well as for the check of the other.
		if(moSceneScript != null && mIsInGame == true)
		{
			moSceneScript.SendMessage("ChangeControlType", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnBtnControlTypeManual()
	{
		if(UIToggle.current.value)
		{
			GameSettings.Instance.ControlType = GameSettings.CONTROL_TYPE.MANUAL;
		}
		
		if(moSceneScript != null && mIsInGame == true)
		{
			moSceneScript.SendMessage("ChangeControlType", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnChangeSteerSensivity()
	{
		// The slider's raw 0..1 value is stored as it is; only the label is rescaled.
		GameSettings.Instance.SteerSensitivity = mSlSteerSensitivity.value;

		// Maps the slider's 0..1 range onto -50..50 and rounds, so the ends show -50 and 50.
		float _round = (float)System.Math.Round(MwUtil.RemapVal(mSlSteerSensitivity.value, 0.0f, 1.0f, -50, 50));
		mLbSteerSensitivityValue.text = _round.ToString();
	}
	
	public void OnChangeMusicVolume()
	{
		GameSettings.Instance.MusicVolume = mSlMusic.value;

		// Shows the volume as a percentage. System.Math.Round rounds halves to even by default,
		// e.g. 0.125 gives 12.5, which shows as 12.
		float _round = (float)System.Math.Round(mSlMusic.value * 100);
		mLbMusicVol.text = _round.ToString();
		
		// Applies the stored music volume to the MasterAudio playlist master volume at once.
		MasterAudio.PlaylistMasterVolume = GameSettings.Instance.MusicVolume;
	}
	
	public void OnChangeSFXVolume()
	{
		GameSettings.Instance.SFXVolume = mSlSFX.value;

		float _round = (float)System.Math.Round(mSlSFX.value * 100);
		mLbSFXVol.text = _round.ToString();
		
		// SFX volume goes to the MasterAudio bus named "SFX".
		MasterAudio.SetBusVolumeByName("SFX", GameSettings.Instance.SFXVolume);
	}
	
	public void OnChangeEngineVolume()
	{
		GameSettings.Instance.EngineVolume = mSlEngine.value;

		float _round = (float)System.Math.Round(mSlEngine.value * 100);
		mLbEngineVol.text = _round.ToString();

		// Engine volume is pushed to the CarSoundVolumeController singleton, which must exist
		// whenever this slider changes.
		CarSoundVolumeController.Instance.volume = GameSettings.Instance.EngineVolume;
	}
	
	/// <summary>
	/// Camera A stands for THIRD_VIEW and camera B for FIRST_VIEW; CameraSetting receives the enum
	/// cast to int.
	/// </summary>
	public void OnBtnCameraA()
	{
		if(UIToggle.current.value)
		{
			GameSettings.Instance.CameraView = GameSettings.CAMERA_VIEW.THIRD_VIEW;
			
			// The truth test skips the call when GameSettings has no car-setting object to update.
			if(GameSettings.Instance.customizeCarsetting)
			{
				GameSettings.Instance.customizeCarsetting.CameraSetting((int)GameSettings.CAMERA_VIEW.THIRD_VIEW);
			}
		}
	}
	
	public void OnBtnCameraB()
	{
		if(UIToggle.current.value)
		{
			GameSettings.Instance.CameraView = GameSettings.CAMERA_VIEW.FIRST_VIEW;
			
			if(GameSettings.Instance.customizeCarsetting)
			{
				GameSettings.Instance.customizeCarsetting.CameraSetting((int)GameSettings.CAMERA_VIEW.FIRST_VIEW);
			}
		}
	}

	public void OnBtnKMPH()
	{
		if(UIToggle.current.value)
		{
			GameSettings.Instance.SpeedUnit = GameSettings.SPEED_UNIT.KMPH;
			ChangeSpeedUnit();
		}
	}
	
	public void OnBtnMPH()
	{
		if(UIToggle.current.value)
		{
			GameSettings.Instance.SpeedUnit = GameSettings.SPEED_UNIT.MPH;
			ChangeSpeedUnit();
		}
	}
	
	/// <summary>
	/// Finds the first UIRoot in the scene and its SpeedMeterUnit child, which shows "mph" for MPH
	/// and "kph" for any other unit; FollowerIndicator is then told the unit in every case, even
	/// when no meter label exists.
	/// </summary>
	private void ChangeSpeedUnit()
	{
		UIRoot uiRoot = (UIRoot)FindObjectOfType(typeof(UIRoot));
		Transform trSpeedMeterUnit = MwUtil.FindChildRecursive(uiRoot.transform, "SpeedMeterUnit");
	
		if(trSpeedMeterUnit)
		{
			UILabel lbSpeedMeterUnit = trSpeedMeterUnit.GetComponent<UILabel>();
			lbSpeedMeterUnit.text = GameSettings.Instance.SpeedUnit == GameSettings.SPEED_UNIT.MPH ? "mph":"kph";
		}
		
		FollowerIndicator.SetSpeedUnitString(GameSettings.Instance.SpeedUnit);
	}
	
	/// <summary>
	/// The quality handlers only store the choice; nothing here applies it.
	/// </summary>
	public void OnBtnVisualQualityLow()
	{
		if(UIToggle.current.value)
		{
			GameSettings.Instance.VisualQuality = GameSettings.VISUAL_QUALITY.LOW;
		}
	}
	
	public void OnBtnVisualQualityMedium()
	{
		if(UIToggle.current.value)
		{
			GameSettings.Instance.VisualQuality = GameSettings.VISUAL_QUALITY.MEDIUM;
		}
	}
	
	public void OnBtnVisualQualityHigh()
	{
		if(UIToggle.current.value)
		{
			GameSettings.Instance.VisualQuality = GameSettings.VISUAL_QUALITY.HIGH;
		}
	}

	public void OnBtnVisualQualityVeryHigh()
	{
		if(UIToggle.current.value)
		{
			GameSettings.Instance.VisualQuality = GameSettings.VISUAL_QUALITY.VERY_HIGH;
		}
	}

	/// <summary>
	/// Loads the saved control settings into the Controls tab. Setting a toggle or slider value can
	/// raise that control's onChange, so the handlers above may run and write the same value back.
	/// </summary>
	public void OnBtnControls()
	{
		if (GameSettings.Instance.ControlType==GameSettings.CONTROL_TYPE.AUTO)
		{
			mTogConTypeA.value = true;
		}
		else if (GameSettings.Instance.ControlType==GameSettings.CONTROL_TYPE.MANUAL)
		{
			mTogConTypeB.value = true;
		}
		
		// The label is rebuilt with the same -50..50 formula as OnChangeSteerSensivity, so the
		// text matches the slider even if no change event fires.
		mSlSteerSensitivity.value = GameSettings.Instance.SteerSensitivity;

		float _round = (float)System.Math.Round(MwUtil.RemapVal(mSlSteerSensitivity.value, 0.0f, 1.0f, -50, 50));
		mLbSteerSensitivityValue.text = _round.ToString();
	}
	
	/// <summary>
	/// Loads the saved camera, speed-unit and quality choices; a stored value outside the listed
	/// cases leaves its toggles untouched.
	/// </summary>
	public void OnBtnDisplay()
	{
		if (GameSettings.Instance.CameraView==GameSettings.CAMERA_VIEW.THIRD_VIEW)
		{
			mTogCameraA.value = true;
		}
		else if (GameSettings.Instance.CameraView==GameSettings.CAMERA_VIEW.FIRST_VIEW)
		{
			mTogCameraB.value = true;
		}
	
		if(GameSettings.Instance.SpeedUnit== GameSettings.SPEED_UNIT.KMPH)
		{
			mTogKMPH.value = true;
		}
		else if (GameSettings.Instance.SpeedUnit == GameSettings.SPEED_UNIT.MPH)
		{
			mTogMPH.value = true;
		}

		switch(GameSettings.Instance.VisualQuality)
		{
		case GameSettings.VISUAL_QUALITY.LOW:
			mTogQLow.value = true;
			break;
		case GameSettings.VISUAL_QUALITY.MEDIUM:
			mTogQMedium.value = true;
			break;
		case GameSettings.VISUAL_QUALITY.HIGH:
			mTogQHigh.value = true;
			break;
		case GameSettings.VISUAL_QUALITY.VERY_HIGH:
			mTogQVeryHigh.value = true;
			break;
		}
	}
	
	/// <summary>
	/// Loads the saved volumes and refreshes the percent labels, e.g. a stored 0.8 shows as 80.
	/// </summary>
	public void OnBtnAudio()
	{
		mSlMusic.value = GameSettings.Instance.MusicVolume;
		mSlSFX.value = GameSettings.Instance.SFXVolume;
		mSlEngine.value = GameSettings.Instance.EngineVolume;

		float _round;
		_round = (float)System.Math.Round(mSlMusic.value * 100);
		mLbMusicVol.text = _round.ToString();
		_round = (float)System.Math.Round(mSlSFX.value * 100);
		mLbSFXVol.text = _round.ToString();
		_round = (float)System.Math.Round(mSlEngine.value * 100);
		mLbEngineVol.text = _round.ToString();
	}
	
	public void OnBtnClose()
	{		
		IsShow = false;
		
		// Settings are saved only while IsVisualQualityChanged is false.
		if(GameSettings.Instance.IsVisualQualityChanged == false)
		{
			GameSettings.Instance.Save();
		}
		
		mUIDimmer.SetActive(false);

		// In the menu the panel closes at once with a sound. In play it slides out and fades, and
		// stays active until the tween finishes.
		if(mIsInGame == false)
		{
			MasterAudio.PlaySoundAndForget("ui_menu_close");
			
			NGUITools.SetActive(moSettingsPanelRoot, false);
		}
		else
		{
			// The panel slides to the same offset Show starts from, one twenty-fourth of the
			// screen width; for a 1280-wide screen that is x ≈ 53.3.
			Vector3 position = mTrRootSettingsMain.localPosition;
			position.x = UITools.ScreenWidth / 24.0f;
			
			// Cancels any tween still running on the root, such as Show's slide-in, so two
			// movements do not fight over the position.
			iTween.Stop(mTrRootSettingsMain.gameObject);
			iTween.MoveTo(mTrRootSettingsMain.gameObject, iTween.Hash("position", position, 
																	"islocal", true, 
																	"time", 0.5f, 
																	"ignoretimescale", true, 
																	"easetype", iTween.EaseType.easeOutQuint));
			
			
			// Fades alpha from 1 to 0 over 0.5 s and deactivates the panel in oncomplete.
			// ignoretimescale lets both tweens run while Time.timeScale is 0.
			iTween.ValueTo(mTrRootSettingsMain.gameObject, iTween.Hash("from", 1.0f, 
																	"to", 0.0f, 
																	"time", 0.5f, 
																	"ignoretimescale", true, 
																	"onupdate", (System.Action<System.Single>)((x) => {
																		mTrRootSettingsMain.GetComponent<UIWidget>().alpha = x;
																}),
																	"oncomplete", (System.Action<System.Single>)((x) => {
																		NGUITools.SetActive(moSettingsPanelRoot, false);
																}),																	   
																	"easetype", iTween.EaseType.easeOutQuint));
		}
		
		// The scene is told at once, while the close animation is still running.
		if(moSceneScript != null)
		{
			if(mIsInGame == true)
			{
				moSceneScript.SendMessage("OnBtnBackToGameMenu", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				moSceneScript.SendMessage("OnBtnCloseSettings", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Closes first, which outside play also sends OnBtnCloseSettings, and then asks the scene to
	/// start the tutorial; during play no tutorial request is sent.
	/// </summary>
	public void OnBtnPlayTutorial()
	{
		OnBtnClose();
		
		if(moSceneScript != null)
		{
			if(mIsInGame == false)
			{
				moSceneScript.SendMessage("OnBtnPlayTutorial", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// The scene object and mode are stored even when no panel was built, so later handlers use
	/// them either way.
	/// </summary>
	public void Show(GameObject goSceneScript, bool isInGame = false)
	{
		moSceneScript = goSceneScript;
		mIsInGame = isInGame;
		
		if(moSettingsPanelRoot != null)
		{
			IsShow = true;
			
			// The opening sound plays only when MwQualityCheck reports Low or Medium quality.
			MwQuality qual = MwQualityCheck.GetQuality();
			if(qual == MwQuality.Low		||
				qual == MwQuality.Medium)
			{
				MasterAudio.PlaySoundAndForget("ui_menu_open");
			}
			
			NGUITools.SetActive(moSettingsPanelRoot, true);
			
			mLbCloseButton.text = mIsInGame == true ? Localization.Get ("LB_BACK") : Localization.Get ("LB_CLOSE");
			
			// Selects the Controls tab and loads its values, so every Show opens on that tab.
			mTogControls.value = true;
			OnBtnControls();
			
			// Starts the root at one twenty-fourth of the screen width with alpha 0, then tweens
			// it to the local origin and to alpha 1 over 0.5 s, mirroring the close animation.
			Vector3 position = mTrRootSettingsMain.localPosition;
			position.x = UITools.ScreenWidth / 24.0f;
			mTrRootSettingsMain.localPosition = position;
			mTrRootSettingsMain.GetComponent<UIWidget>().alpha = 0.0f;
			
			iTween.Stop(mTrRootSettingsMain.gameObject);
			iTween.MoveTo(mTrRootSettingsMain.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), 
																	"islocal", true, 
																	"time", 0.5f, 
																	"ignoretimescale", true, 
																	"easetype", iTween.EaseType.easeOutQuint));
			
			
			iTween.ValueTo(mTrRootSettingsMain.gameObject, iTween.Hash("from", 0.0f, 
																	"to", 1.0f, 
																	"time", 0.5f, 
																	"ignoretimescale", true, 
																	"onupdate", (System.Action<System.Single>)((x) => {
																		mTrRootSettingsMain.GetComponent<UIWidget>().alpha = x;
																}),																	   
																	"easetype", iTween.EaseType.easeOutQuint));
			
			
			// In the menu the dimmer fades in over 0.5 s and the tutorial and quality rows are
			// shown. In play the dimmer turns on at once and both rows are hidden, so quality can
			// be changed only from the menu.
			if(mIsInGame == false)
			{
				//Sounds
				MasterAudio.PlaySoundAndForget("ui_dialogueBox");

				mUIDimmer.Show(0.5f);

				NGUITools.SetActive(mTrBtnPlayTutorial.gameObject, true);
				NGUITools.SetActive(mTrRootVisualQuality.gameObject, true);
			}
			else
			{
				mUIDimmer.SetActive(true);

				NGUITools.SetActive(mTrBtnPlayTutorial.gameObject, false);
				NGUITools.SetActive(mTrRootVisualQuality.gameObject, false);
			}
		}
	}
}
