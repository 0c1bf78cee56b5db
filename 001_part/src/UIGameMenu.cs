/*
 * Runs an in-race pause menu. Awake creates the menu prefab as a child of this object, finds its
 * labels, sprites and buttons by child name, wires the button clicks and leaves the panel hidden.
 * Show fills in the current stage's track and mission details and slides and fades the main root
 * in over a dimmer. The button handlers hide the panel, switch to the info view, or slide the
 * panel out toward settings, and most of them report the choice to the scene object given to Show
 * through SendMessage. Show must run before a button can reach that scene object, because only
 * Show sets it.
 */
using UnityEngine;
using System;
using DarkTonic.MasterAudio;

[AddComponentMenu("UI Scripts/Game Menu")]
public class UIGameMenu : MonoBehaviour {

	// refs
	public GameObject prefabGameMenu;

	// data
	private GameObject moSceneScript;
	/// <summary>
	/// Instance of prefabGameMenu; it stays null when no prefab is assigned, and then Show only
	/// stores the scene object.
	/// </summary>
	private GameObject moGameMenuPanelRoot;
	private Transform mTrRootContents;
	private Transform mTrRootInfo;
	private Transform mTrRootMissionDesc;
	private UILabel mLbTrackName;
	private UILabel mLbRaceType;
	private UILabel mLbMission1;
	private UILabel mLbMission2;
	private Transform mTrMission1Comp;
	private Transform mTrMission2Comp;
	private UILabel mLbKills;
	private Transform mTrRootGameMenuMain;

	/// <summary>
	/// Backdrop behind the menu; Start sets it up and hides it, and Show turns it on again.
	/// </summary>
	private UIDimmer mUIDimmer = new UIDimmer();

	// singleton
	private static UIGameMenu instance = null;

	/// <summary>
	/// Set to true by Show and cleared by Hide or OnBtnSettings.
	/// </summary>
	public bool IsShow { get; private set; }

	/// <summary>
	/// Builds the panel only when a prefab is assigned and no panel exists yet.
	/// </summary>
	void Awake() {
		IsShow = false;

		// load prefab
		if (moGameMenuPanelRoot == null && prefabGameMenu != null) {
			moGameMenuPanelRoot = NGUITools.AddChild (gameObject, prefabGameMenu);

			// get root
			mTrRootGameMenuMain = moGameMenuPanelRoot.transform.FindChildRecursive ("RootGameMenu");

			// track label
			Transform childTrackName = moGameMenuPanelRoot.transform.FindChildRecursive("LabelTrackName");
			if (childTrackName != null) {
				// The found child must have a UILabel on itself or below, including inactive ones,
				// or indexing [0] throws.
				mLbTrackName =  childTrackName.GetComponentsInChildren<UILabel> (true)[0];
			}

			// race type
			Transform childRaceType = moGameMenuPanelRoot.transform.FindChildRecursive("LabelRaceType");
			if (childRaceType != null) {
				mLbRaceType =  childRaceType.GetComponentsInChildren<UILabel> (true)[0];
			}

			mTrRootContents = moGameMenuPanelRoot.transform.FindChildRecursive ("RootContents");
			// RootContents and RootMissionDesc are used without null checks, so the prefab must
			// contain both, and RootInfo as well.
			mTrRootMissionDesc = mTrRootContents.FindChildRecursive ("RootMissionDesc");
			mTrRootInfo = moGameMenuPanelRoot.transform.FindChildRecursive ("RootInfo");

			// mission label
			Transform childMission1 = mTrRootMissionDesc.FindChildRecursive("LabelMission1");
			if (childMission1 != null) {
				mLbMission1 =  childMission1.GetComponentsInChildren<UILabel> (true)[0];
			}
			Transform childMission2 = mTrRootMissionDesc.FindChildRecursive("LabelMission2");
			if (childMission2 != null) {
				mLbMission2 =  childMission2.GetComponentsInChildren<UILabel> (true)[0];
			}

			// mission completed
			mTrMission1Comp = mTrRootMissionDesc.FindChildRecursive("SprMission1Complete");
			mTrMission2Comp = mTrRootMissionDesc.FindChildRecursive("SprMission2Complete");

			// kill label
			Transform childKills = mTrRootMissionDesc.FindChildRecursive("LabelKills");
			if (childKills != null) {
				mLbKills =  childKills.GetComponentsInChildren<UILabel> (true)[0];
			}

			// event : buttons
			Transform childResume = moGameMenuPanelRoot.transform.FindChildRecursive("BtnResume");
			if (childResume != null) {
				// Each button object that is found must carry a UIButton component.
				EventDelegate.Add( childResume.GetComponent<UIButton>().onClick, OnBtnResume );
			}
			Transform childSettings = moGameMenuPanelRoot.transform.FindChildRecursive("BtnSettings");
			if (childSettings != null) {
				EventDelegate.Add( childSettings.GetComponent<UIButton>().onClick, OnBtnSettings );
			}
			Transform childInfo = moGameMenuPanelRoot.transform.FindChildRecursive("BtnInfo");
			if (childInfo != null) {
				EventDelegate.Add( childInfo.GetComponent<UIButton>().onClick, OnBtnInfo );
			}
			Transform childQuit = moGameMenuPanelRoot.transform.FindChildRecursive("BtnQuit");
			if (childQuit != null) {
				EventDelegate.Add( childQuit.GetComponent<UIButton>().onClick, OnBtnQuit );
			}
			Transform childRate = moGameMenuPanelRoot.transform.FindChildRecursive("BtnRate");
			if (childRate != null) {
				EventDelegate.Add( childRate.GetComponent<UIButton>().onClick, OnBtnRate );
			}
			Transform childVisit = moGameMenuPanelRoot.transform.FindChildRecursive("BtnVisitHomepage");
			if (childVisit != null) {
				EventDelegate.Add( childVisit.GetComponent<UIButton>().onClick, OnBtnVisitHomepage );
			}

			// The info view starts hidden, and the whole panel is turned off until Show runs.
			NGUITools.SetActive(mTrRootInfo.gameObject, false, false);
			NGUITools.SetActive (moGameMenuPanelRoot, false);
		}
	}

	/// <summary>
	/// The dimmer is prepared in Start, after Awake has built the panel.
	/// </summary>
	void Start () {
		mUIDimmer.Init ();
		mUIDimmer.SetActive (false);
	}

	void Update () {

	}

	/// <summary>
	/// Hide plays the close sound and turns off the panel and the dimmer, but it does not notify
	/// the scene; the calling handlers do that.
	/// </summary>
	private void Hide() {
		IsShow = false;
		MasterAudio.PlaySoundAndForget ("ui_menu_close");
		NGUITools.SetActive (moGameMenuPanelRoot, false);
		mUIDimmer.SetActive (false);
	}

	public void OnBtnResume() {
		Hide ();

		// call context 
		if (moSceneScript != null) moSceneScript.SendMessage( "OnBtnGameMenuResume", SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// Unlike Hide, no close sound plays, and the panel stays active until its fade-out finishes.
	/// </summary>
	public void OnBtnSettings() {
		IsShow = false;

		// hide dimmer
		mUIDimmer.SetActive (false);

		// panel move to left
		Vector3 localPos = mTrRootGameMenuMain.localPosition;
		// Offset is one twenty-fourth of the screen width to the left, so a 1920-wide screen gives
		// -80; Show with isFromSettings starts from this same spot.
		localPos.x = UITools.ScreenWidth * -1f / 24f;
		// Stops any slide or fade still running from Show, so the two animations don't drive the
		// same object at once.
		iTween.Stop (mTrRootGameMenuMain.gameObject);
		// With ignoretimescale the tween keeps moving even when Time.timeScale is 0.
		iTween.MoveTo( mTrRootGameMenuMain.gameObject, iTween.Hash( "position", localPos,
			                                                        "islocal", true,
			                                                        "time", 0.3f,
			                                                        "ignoretimescale", true,
			                                                        "easetype", iTween.EaseType.easeOutQuint ) );
		
		// fade out
		iTween.ValueTo( mTrRootGameMenuMain.gameObject, iTween.Hash("from", 1.0f,
			                                                            "to", 0.0f,
			                                                            "time", 0.3f,
			                                                            "ignoretimescale", true,
			                                                            "onupdate", (Action<float>)((x) => {
			mTrRootGameMenuMain.GetComponent<UIWidget>().alpha = x;} ), 
			                                                         "oncomplete", (Action<float>)((x) => {
			// The panel is turned off only when the 0.3 s fade is done, so the slide-out stays
			// visible.
			NGUITools.SetActive (moGameMenuPanelRoot, false);} ), 
			                                                         "easetype", iTween.EaseType.easeOutQuint ));

		// call context 
		if (moSceneScript != null) moSceneScript.SendMessage( "OnBtnGameMenuSettings", SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// Swaps the contents view for the info view inside the open menu; the next Show switches back.
	/// </summary>
	public void OnBtnInfo() {
		NGUITools.SetActive (mTrRootContents.gameObject, false, false);
		NGUITools.SetActive (mTrRootInfo.gameObject, true, false);
	}

	public void OnBtnQuit() {
		Hide();
		
		// call context 
		if (moSceneScript != null) moSceneScript.SendMessage( "OnBtnGameMenuQuitRace", SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// These two buttons leave the menu open and don't notify the scene.
	/// </summary>
	public void OnBtnRate() {
		CommonData.Instance.OpenRateMR ();
	}

	public void OnBtnVisitHomepage() {
		CommonData.Instance.OpenHomepage ();
	}


	public void Show(GameObject goSceneScript,
	                 bool mission1,
	                 bool mission2,
	                 int kills,
	                 bool isFromSettings = false) {

		// Stored even when no panel exists, so that later button callbacks know whom to notify.
		moSceneScript = goSceneScript;

		if (moGameMenuPanelRoot != null) {
			IsShow = true;

			MasterAudio.PlaySoundAndForget ("ui_menu_open");

			// root contents
			NGUITools.SetActive (mTrRootContents.gameObject, true, false);
			NGUITools.SetActive (mTrRootInfo.gameObject, false, false);
			 
			// mission desc
			string color = "[B5B293]";  // check UILabel popList

			// A normal race shows the track, race type, missions and kills, while tutorial mode
			// shows only the track name and a localized label.
			if (!CommonData.Instance.TutorialMode) {
				TrackInfo info = CommonData.Instance.GetTrackData (CommonData.Instance.CurStage);
				// When the stage has no track data, the labels keep their earlier text.
				if (info != null) {
					mLbTrackName.text = info.name;
					mLbRaceType.text = info.GetRaceTypeString ();
					mLbMission1.text = info.GetMission1String (color); 
					mLbMission2.text = info.GetMission2String (color); 
				}

				// Completion sprites follow the mission1 and mission2 flags passed in.
				NGUITools.SetActive (mTrMission1Comp.gameObject, mission1);
				NGUITools.SetActive (mTrMission2Comp.gameObject, mission2);
				mLbKills.text = "KILLS " + color + kills.ToString () + "[-]";
			} else {
				TrackInfo info = CommonData.Instance.GetTrackData (CommonData.Instance.CurStage);
				if (info != null) {
					mLbTrackName.text = info.name;
				}
				mLbRaceType.text = Localization.Get( "LB_LEARN_TO_DRIVE" );
				// In tutorial mode the whole mission block is hidden.
				NGUITools.SetActive (mTrRootMissionDesc.gameObject, false);
			}
			
			NGUITools.SetActive (moGameMenuPanelRoot, true);

			// show main menu
			Vector3 localPos = mTrRootGameMenuMain.localPosition;
			// Starts one twenty-fourth of the screen width to the right, or to the left when
			// coming back from settings, which matches where OnBtnSettings left the panel. It then
			// slides to zero over 0.5 s.
			localPos.x = UITools.ScreenWidth / 24f * (isFromSettings ? -1f : 1f);
			mTrRootGameMenuMain.localPosition = localPos;
			// Alpha starts at 0 so the panel doesn't flash before the fade-in begins.
			mTrRootGameMenuMain.GetComponent<UIWidget>().alpha = 0f;
			iTween.Stop (mTrRootGameMenuMain.gameObject);
			iTween.MoveTo( mTrRootGameMenuMain.gameObject, iTween.Hash( "position", Vector3.zero,
				                                                        "islocal", true,
				                                                        "time", 0.5f,
				                                                        "ignoretimescale", true,
				                                                        "easetype", iTween.EaseType.easeOutQuint ) );
			iTween.ValueTo( mTrRootGameMenuMain.gameObject, iTween.Hash("from", 0.0f,
				                                                            "to", 1.0f,
				                                                            "time", 0.5f,
				                                                            "ignoretimescale", true,
				                                                            "onupdate", (Action<float>)((x) => {
				mTrRootGameMenuMain.GetComponent<UIWidget>().alpha = x;} ), 
				                                                         "easetype", iTween.EaseType.easeOutQuint ));
			
			// show back dimmer
			if (isFromSettings) {
				mUIDimmer.SetActive(true);
			} else {
				MasterAudio.PlaySoundAndForget ("ui_dialogueBox");
				mUIDimmer.Show(0.5f);
			}
		}
	}

	// instance
	public static UIGameMenu Instance
	{
		get
		{
			// Looks up the component in the scene on first use and keeps the result; Awake never
			// sets this field.
			if (null == instance)
			{
				instance = FindObjectOfType( typeof( UIGameMenu ) ) as UIGameMenu;
				if (null == instance)
				{
					// Only a log is written, and the getter returns null, so callers must check
					// the result.
					Debug.Log( "Failed to get UIGameMenu.Instance" );
				}
			}
			return instance;
		}
	}

}
