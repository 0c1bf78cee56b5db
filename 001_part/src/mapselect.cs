/*
 * Runs an NGUI screen for choosing a season and then a track. Awake finds the widgets by name
 * under the orthographic UI root and builds the season progress bar. Start shows the saved season
 * page, fills each season's scroll view with track items through AddTrackList, and starts the
 * intro animation. Swiping changes SaveData.CurSeasonIndex and refreshes the status widgets.
 * Tapping a track stores CommonData.CurStage and opens an animated info window. Leaving goes
 * through StartHideUI, which Invokes a scene-loading method by name; Update then polls mAsync
 * while mIsLoading is set and handles Escape when it is not.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class mapselect : MonoBehaviour {
	/// <summary>
	/// Read from CommonData in Awake. It sets how many entries the three per-season lists get, how
	/// many progress-bar steps and tick labels are built, and how many pages AddTrackList lays out.
	/// </summary>
	private int SEASON_COUNT;

	/// <summary>
	/// Unlock prices for seasons 2 to 6. Index 0 belongs to season 2, as the OnBtnSeasonNUnlock
	/// handlers show. AddTrackList reads this array with firstLockedSeason - 2, so a first locked
	/// season of 3 gives index 1 and a price of 3000.
	/// </summary>
	private readonly int[] SEASON_UNLOCK_PRICE = new int[]
		{
			2000, 3000, 4000, 5000, 6000
		};

	///////////////////////////////////////////////////////////////////////////////
	// Following variables are defined in Editor, referenced by FindChildRecursive
	
	Transform	mTRUIRoot;
	Transform 	mTRSwipeView;
	UICenterOnChildExt mSwipeViewCenter;
	UIScrollView	mSwipeView;
	
	Transform	mTRSeasonProgressBar;
	UISlider	mSeasonSlider;
	UILabel		mThumbLabel;
	
	/// <summary>
	/// This list and the next two are parallel lists indexed by season number minus one. All three
	/// are filled in the same Awake loop, so the entries at one index always describe the same
	/// season.
	/// </summary>
	List<Transform>		mListTrackListRoot = new List<Transform>();
	List<BoxCollider>	mListColTrackListRoot = new List<BoxCollider>();
	List<UIScrollView>	mListTrackListScrollView = new List<UIScrollView>();
	
	UIButtonKeys	mBtnKeyBack;
	UILabel			mLbCash;
	UILabel			mLbSeason;
	UILabel			mLbStarScore;
	Transform		mTRSeasonBottomBarRoot;
	Transform		mTRRootStatusBar;
	Transform		mTRRootStatusOuterBarFrame;
	UISprite		mSprStatusOuterBarFrame;
	Transform		mTRRootSeasonBottomOuterBarFrame;
	UISprite		mSprSeasonBottomOuterBarFrame;
	
	Transform	mTrRootBackground;
	Transform	mTrRootTrackInfo;
	Transform	mTrTrackInfoMainWindow;
	Transform	mTrTrackInfoFrame;
	UILabel		mLbTrackName;
	UISprite	mSprTrackInfoTitleHeader;
	UISprite	mSprTrackInfoBottom;
	UITexture	mTexPreviewImage;
	UILabel		mLbConstraint;
	UILabel		mLbRacerCount;
	UILabel		mLbLaps;
	UILabel		mLbRaceType;
	UISprite[]	mSprStars = new UISprite[3];
	UILabel		mLbPosition;
	UISprite	mSprMission1;
	UISprite	mSprMission2;
	UILabel		mLbMission1;
	UILabel		mLbMission2;
	Transform	mTrStrikethroughMission1;
	Transform	mTrStrikethroughMission2;
	UILabel[]	mArrLbRaceEventRank = new UILabel[3];
	
	Transform		mTrRootReward;
	UITexture		mTxRewardItemImage;
	UILabel			mLbRewardName;
	Transform		mTrStrikethroughRewardName;
	
	/// <summary>
	/// Holds the track item whose stored star pair has Key &lt; Value. When several items qualify,
	/// AddTrackList keeps the last one it meets. StartShowUI plays that item's star animation once
	/// and then clears the field.
	/// </summary>
	UITrackItem		mUiTrackItemAni;

	/// <summary>
	/// A value of -1 means the frame's alpha from the editor has not been captured yet.
	/// ShowTrackInfoWindow records it on the first opening and then sets the alpha to 0. Later
	/// openings therefore still fade in to the original alpha and not to 0.
	/// </summary>
	float			mTrackInfoFrameAlpha = -1.0f;

	///////////////////////////////////////////////////////////////////////////////
	// Following variables are for internal use.

	bool			mIsShowTrackInfo;
	/// <summary>
	/// Stays true while the show or hide coroutine of the info window is running. Update refuses to
	/// start HideTrackInfo while it is set, so pressing Escape during an animation has no effect.
	/// </summary>
	bool			mIsProcessingTrackInfo;

	/// <summary>
	/// Assigned by the Load*Scene methods. While mIsLoading is true, Update reads mAsync every
	/// frame and skips Escape handling.
	/// </summary>
	AsyncOperation	mAsync;
	bool			mIsLoading;

	void Awake()
	{
		// The audio prefabs are instantiated only when no MasterAudio object exists yet, so
		// returning to this scene does not create duplicates. The spawned objects are not stored
		// anywhere.
		MasterAudio ma = FindObjectOfType(typeof (MasterAudio)) as MasterAudio;
		if (ma == null) {
            GameObject go = (GameObject)Instantiate((GameObject)Resources.Load("audio/PlaylistControllerUI"), Vector3.zero, Quaternion.identity);
			GameObject go2 = (GameObject)Instantiate((GameObject)Resources.Load("audio/MasterAudio"), Vector3.zero, Quaternion.identity);
		}
		
		MasterAudio.ChangePlaylistByName("UI", true);
		
		// 절대로 화면이 꺼지지 않도록!
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		//*******************************************************
		SEASON_COUNT = CommonData.Instance.SeasonCount;

		// Takes the first UIRoot whose child camera is orthographic. Every later
		// FindChildRecursive lookup in Awake searches under this root.
		List<UIRoot> listUIRoot = UIRoot.list;
		foreach (UIRoot uiRoot in listUIRoot)
		{
			Camera uiCam = uiRoot.gameObject.GetComponentInChildren<Camera>();
			if (uiCam.orthographic == true)
			{
				mTRUIRoot = uiRoot.gameObject.transform;
				break;
			}
		}

		mTrRootBackground = MwUtil.FindChildRecursive(mTRUIRoot, "RootBackground");

		mTRSwipeView = MwUtil.FindChildRecursive(mTRUIRoot, "SeasonSwipeView");
		mSwipeView = mTRSwipeView.GetComponent<UIScrollView>();
		mSwipeViewCenter = mTRSwipeView.GetComponent<UICenterOnChildExt>();
		mSwipeViewCenter.onStartCenter = SwipeStarted;

		for (int ii = 0; ii < SEASON_COUNT; ++ii)
		{
			// Scroll views are named "TrackScrollViewSeason:N", where N is one-based. SwipeStarted
			// reads the number after the ':' in the name of the centered object, so names handled
			// there must keep this form.
			string tsvName = string.Format("TrackScrollViewSeason:{0}", ii + 1);
			Transform trTrackScrollView = MwUtil.FindChildRecursive(mTRUIRoot, tsvName);

			UIScrollView sv = trTrackScrollView.GetComponent<UIScrollView>();
			// Each season's scroll view reports when it stops moving, so its offset can be
			// remembered across visits.
			sv.onStoppedMoving = ScrollViewStoppedMoving;
			mListTrackListScrollView.Add(sv);

			Transform trTrackListRoot = MwUtil.FindChildRecursive(trTrackScrollView, "TrackListRoot");
			mListTrackListRoot.Add(trTrackListRoot);
			// Takes the first BoxCollider under the list root, inactive ones included.
			// AddTrackList later resizes it to fit the laid-out track items.
			mListColTrackListRoot.Add(trTrackListRoot.GetComponentsInChildren<BoxCollider>(true)[0]);
		}

		Transform	trBtnBack = MwUtil.FindChildRecursive(mTRUIRoot, "BtnBack");
		// The back button is optional here; every other lookup in Awake indexes its result
		// directly.
		if (trBtnBack != null)
		{
			mBtnKeyBack = trBtnBack.GetComponent<UIButtonKeys>();
		}

		mTRSeasonBottomBarRoot = MwUtil.FindChildRecursive(mTRUIRoot, "RootSeasonBottomBar");
		// The bottom bar starts 60 units below its rest position and the status bar 80 units above
		// it. ShowStatusBar tweens both to local zero, and HideStatusBar sends them back to these
		// same offsets.
		Vector3 vTemp00 = mTRSeasonBottomBarRoot.localPosition;
		vTemp00.y = -60;
		mTRSeasonBottomBarRoot.localPosition = vTemp00;

		mTRRootStatusBar = MwUtil.FindChildRecursive(mTRUIRoot, "RootStatusBar");
		Vector3 vTemp01 = mTRRootStatusBar.localPosition;
		vTemp01.y = 80;
		mTRRootStatusBar.localPosition = vTemp01;
		
		Transform	trCash = MwUtil.FindChildRecursive(mTRRootStatusBar, "RootCash");
		// This and the following lookups take the first matching component among the children,
		// including inactive ones.
		mLbCash = trCash.GetComponentsInChildren<UILabel>(true)[0];

		Transform	trSeason = MwUtil.FindChildRecursive(mTRRootStatusBar, "RootSeason");
		mLbSeason = trSeason.GetComponentsInChildren<UILabel>(true)[0];
		
		Transform	trStarScore = MwUtil.FindChildRecursive(mTRRootStatusBar, "RootStarScore");
		mLbStarScore = trStarScore.GetComponentsInChildren<UILabel>(true)[0];

		mTRRootStatusOuterBarFrame = MwUtil.FindChildRecursive(mTRUIRoot, "RootStatusOuterBarFrame");
		mSprStatusOuterBarFrame = mTRRootStatusOuterBarFrame.GetComponentsInChildren<UISprite>(true)[0];					

		mTRRootSeasonBottomOuterBarFrame = MwUtil.FindChildRecursive(mTRUIRoot, "RootSeasonBottomOuterBarFrame");
		mSprSeasonBottomOuterBarFrame = mTRRootSeasonBottomOuterBarFrame.GetComponentsInChildren<UISprite>(true)[0];					
		
		// RootTrackInfo
		mTrRootTrackInfo			= MwUtil.FindChildRecursive(mTRUIRoot, "RootTrackInfo");
		mTrTrackInfoMainWindow		= MwUtil.FindChildRecursive(mTrRootTrackInfo, "RootMainWindow");
		mTrTrackInfoFrame			= MwUtil.FindChildRecursive(mTrRootTrackInfo, "MainFrame");
		mLbTrackName				= MwUtil.FindChildRecursive(mTrRootTrackInfo, "LabelTrackName").GetComponentsInChildren<UILabel>(true)[0];
		mSprTrackInfoTitleHeader	= MwUtil.FindChildRecursive(mTrRootTrackInfo, "TrackInfoHeader").GetComponentsInChildren<UISprite>(true)[0];
		mSprTrackInfoBottom			= MwUtil.FindChildRecursive(mTrRootTrackInfo, "FrameBottom").GetComponentsInChildren<UISprite>(true)[0];
		mTexPreviewImage			= MwUtil.FindChildRecursive(mTrRootTrackInfo, "PreviewImage").GetComponentsInChildren<UITexture>(true)[0];
		mLbConstraint				= MwUtil.FindChildRecursive(mTrRootTrackInfo, "LabelConstraint").GetComponentsInChildren<UILabel>(true)[0];
		mLbRacerCount				= MwUtil.FindChildRecursive(mTrRootTrackInfo, "LabelRacerCount").GetComponentsInChildren<UILabel>(true)[0];
		mLbLaps						= MwUtil.FindChildRecursive(mTrRootTrackInfo, "LabelLaps").GetComponentsInChildren<UILabel>(true)[0];
		mLbRaceType					= MwUtil.FindChildRecursive(mTrRootTrackInfo, "LabelRaceType").GetComponentsInChildren<UILabel>(true)[0];
		// Fills the three star sprites from objects named SprStar1 to SprStar3.
		for (int ii = 0; ii < mSprStars.Length; ++ii)
		{
			string starName = string.Format("SprStar{0}", ii + 1);
			mSprStars[ii]	= MwUtil.FindChildRecursive(mTrRootTrackInfo, starName).GetComponentsInChildren<UISprite>(true)[0];
		}

		mLbPosition					= MwUtil.FindChildRecursive(mTrRootTrackInfo, "LabelPosition").GetComponentsInChildren<UILabel>(true)[0];
		mSprMission1				= MwUtil.FindChildRecursive(mTrRootTrackInfo, "SprMission1").GetComponentsInChildren<UISprite>(true)[0];
		mSprMission2				= MwUtil.FindChildRecursive(mTrRootTrackInfo, "SprMission2").GetComponentsInChildren<UISprite>(true)[0];
		mLbMission1					= MwUtil.FindChildRecursive(mTrRootTrackInfo, "LabelMission1").GetComponentsInChildren<UILabel>(true)[0];
		mLbMission2					= MwUtil.FindChildRecursive(mTrRootTrackInfo, "LabelMission2").GetComponentsInChildren<UILabel>(true)[0];
		mTrStrikethroughMission1	= MwUtil.FindChildRecursive(mTrRootTrackInfo, "SprStrikethroughMission1");
		mTrStrikethroughMission2	= MwUtil.FindChildRecursive(mTrRootTrackInfo, "SprStrikethroughMission2");

		mTrRootReward				= MwUtil.FindChildRecursive(mTrRootTrackInfo, "RootReward");
		mTxRewardItemImage			= MwUtil.FindChildRecursive(mTrRootTrackInfo, "RewardItemImage").GetComponentsInChildren<UITexture>(true)[0];
		mLbRewardName				= MwUtil.FindChildRecursive(mTrRootTrackInfo, "LabelRewardName").GetComponentsInChildren<UILabel>(true)[0];
		mTrStrikethroughRewardName	= MwUtil.FindChildRecursive(mTrRootTrackInfo, "SprStrikethroughRewardName");
		
		// 처음엔 Track Information Window는 감춘다.
		NGUITools.SetActive(mTrRootTrackInfo.gameObject, false);

		///////////////////////////////////////////////////////////////////////////////
		// RootRaceEvent
		Transform	trRootRaceEvent		= MwUtil.FindChildRecursive(mTrRootTrackInfo, "RootRaceEvent");
		// Finds LabelRank1Reward to LabelRank3Reward. ShowTrackInfo writes the reward for ranks 1
		// to 3 into these labels.
		for (int ii = 0; ii < mArrLbRaceEventRank.Length; ++ii)
		{
			mArrLbRaceEventRank[ii] = MwUtil.FindChildRecursive(trRootRaceEvent, "LabelRank" + (ii + 1).ToString() + "Reward").GetComponentsInChildren<UILabel>(true)[0];
		}

		//*******************************************************
		// Init progress bar
		int NECESSARY_STAR_INTERVAL = 64;
		// Each season gets a cell 64 units wide on the progress bar.
		mTRSeasonProgressBar = MwUtil.FindChildRecursive(mTRSeasonBottomBarRoot, "SeasonProgressBar");
		Transform	trBarBack		= MwUtil.FindChildRecursive(mTRSeasonProgressBar, "Backdrop");
		int			barBackDepth	= trBarBack.GetComponent<UIWidget>().depth;
		
		// Resize back frame for progress bar
		UIWidget	widBackFrame	= mTRSeasonProgressBar.GetComponentsInChildren<UIWidget>(true)[0];
		// Centers the backdrop with a width of 64 per season. With 5 seasons, 64*5*1/2 gives 160
		// in integer math, so the anchors are -160 and 160, a width of 320.
		widBackFrame.leftAnchor.absolute = -NECESSARY_STAR_INTERVAL * SEASON_COUNT * 1 / 2;
		widBackFrame.rightAnchor.absolute = NECESSARY_STAR_INTERVAL * SEASON_COUNT * 1 / 2;
		
		mSeasonSlider = mTRSeasonProgressBar.GetComponentsInChildren<UISlider>(true)[0];
		// Uses 2*count+1 steps so that each season's center falls on a step. With 5 seasons there
		// are 11 steps of 0.1, and RefreshSeasonInfo places season 1 at 0.1 and season 5 at 0.9.
		mSeasonSlider.numberOfSteps = SEASON_COUNT * 2 + 1;
		
		mThumbLabel = mTRSeasonProgressBar.GetComponentsInChildren<UILabel>(true)[0];
		
		for (int ii = 0; ii < SEASON_COUNT; ++ii)
		{
			GameObject tickRes = Resources.Load("GUI/Templates/SeasonNumber") as GameObject;
			GameObject tickRoot = NGUITools.AddChild(mTRSeasonProgressBar.gameObject, tickRes);
			UILabel lbTemp = tickRoot.GetComponent<UILabel>();
			lbTemp.text = (ii + 1).ToString();
			// Draws each number one depth above the backdrop so the backdrop does not hide it.
			lbTemp.depth = barBackDepth + 1;
			tickRoot.name = "SeasonNumber" + (ii + 1).ToString();
			// x = 32 + ii*64 - 64*count/2, which is the center of cell ii. With 5 seasons the
			// ticks sit at -128, -64, 0, 64 and 128. Mapped over the 320-wide bar these are 0.1,
			// 0.3, 0.5, 0.7 and 0.9, the same values the slider uses.
			tickRoot.transform.localPosition = new Vector3(NECESSARY_STAR_INTERVAL / 2 + ii * NECESSARY_STAR_INTERVAL - NECESSARY_STAR_INTERVAL * SEASON_COUNT / 2, 0, 0);
		}
		//*******************************************************
	}
	
	///////////////////////////////////////////////////////////////////////////////
	
	// Use this for initialization
	IEnumerator Start()
	{		
		Vector3 swipeViewPos = mTRSwipeView.localPosition;
		// Moves the swipe view so the saved season's page is shown. AddTrackList places page ii at
		// ii*screenWidth, so this offset is its negative minus one unit; for example, season 3
		// with a width of 1280 gives -2561.
		swipeViewPos.x = (SaveData.Instance.CurSeasonIndex - 1) * (float)(-UITools.ScreenWidth) - 1.0f;
		mTRSwipeView.localPosition = swipeViewPos;
		
		AddTrackList();
		
		FadeScreen.FadeIn(0.3f);
		
		RefreshCash();
		
		// StartShowUI runs as its own coroutine, so Start goes on without waiting for the intro
		// animation to finish.
		StartCoroutine("StartShowUI");
		
		// Season labels and the grid are refreshed only after the first frame has ended.
		yield return new WaitForEndOfFrame();
		
		RefreshSeasonInfo();
	}
	
	void OnDestroy()
	{
		// Drops the reference to the preview texture that ShowTrackInfo loaded through
		// Resources.Load.
		if (mTexPreviewImage.mainTexture != null)
		{
			mTexPreviewImage.mainTexture = null;
		}
	}

	void RefreshCash()
	{
		// "N0" formats the value with group separators and no decimals, for example 12345 becomes
		// "12,345" in a culture that groups with commas.
		mLbCash.text = SaveData.Instance.Cash.ToString("N0");
	}
	
	void ScrollViewStoppedMoving()
	{		
		// Stores the panel's local y in CommonData.SeasonScrollOffsets. The slot is chosen by
		// SaveData.CurSeasonIndex minus one. On the next visit, AddTrackList springs the panel
		// back to this value if it is not NaN.
		CommonData.Instance.SeasonScrollOffsets[SaveData.Instance.CurSeasonIndex - 1] = mListTrackListScrollView[SaveData.Instance.CurSeasonIndex - 1].transform.GetComponent<UIPanel>().transform.localPosition.y;
	}

	void SwipeStarted()
	{
		if (mSwipeViewCenter.centeredObject != null)
		{
			string objName = mSwipeViewCenter.centeredObject.name;
			string[] arrStrTemp = objName.Split(':');
			
			// For a name such as "TrackScrollViewSeason:3" this reads 3. int.Parse throws if the
			// part after the ':' is not a number, and a name without ':' fails at the array index.
			int temp_SeasonNumber = int.Parse(arrStrTemp[1]);
			// Numbers outside 1..SEASON_COUNT are ignored, so the current season and the labels
			// stay as they were.
			if (0 < temp_SeasonNumber && temp_SeasonNumber <= SEASON_COUNT)
			{
				SaveData.Instance.CurSeasonIndex = temp_SeasonNumber;

				RefreshSeasonInfo();
			}
		}
	}

	void RefreshSeasonInfo()
	{
		int	seasonIndex = SaveData.Instance.CurSeasonIndex;

		mLbSeason.text		= string.Format(Localization.Get("LB_SEASON_WITH_NUM"), seasonIndex);
		mLbStarScore.text	= SaveData.Instance.GetStarScoreBySeason(seasonIndex) + " / " + CommonData.Instance.GetGoalStarScoreBySeason(seasonIndex);
		
		float tempValue = 1.0f / (mSeasonSlider.numberOfSteps - 1);
		// With 5 seasons, numberOfSteps is 11 and tempValue is 0.1. Season 2 then gives 0.1 +
		// 1*0.2 = 0.3, which is the position of tick 2 built in Awake.
		mSeasonSlider.value = tempValue + (seasonIndex - 1) * (tempValue * 2);
		
		mThumbLabel.text = seasonIndex.ToString();

		RefreshSeasonGrid();
	}

	void RefreshSeasonGrid()
	{
		int seasonIndex = SaveData.Instance.CurSeasonIndex;

		for (int ii = 0; ii < mListTrackListScrollView.Count; ++ii)
		{
			bool active = false;
			// Keeps zero-based indices from seasonIndex-2 to seasonIndex active, which are the
			// previous, current and next season. For season 3 that is indices 1 to 3, so seasons
			// 2, 3 and 4. Only the children are toggled, never the scroll view object itself.
			if (seasonIndex - 2 <= ii && ii <= seasonIndex + 0)
				active = true;
			
			NGUITools.SetActiveChildren(mListTrackListScrollView[ii].gameObject, active);
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (mIsLoading == true)
		{
			// The value is clamped to at least 1% and used only for the log line below.
			float progress = Mathf.Max(mAsync.progress, 0.01f);
			if (UILoadingScreen.Instance != null)
			{
				// Open Loading Screen
				if (UILoadingScreen.Instance.IsShow == false)
				{
					// The loading screen is opened only once; later frames update its progress.
					UILoadingScreen.Instance.Show("", "");
				}

				// When the load is done, the bar is set to 1 and mIsLoading is cleared. Both
				// happen only while a UILoadingScreen instance exists.
				if (mAsync.isDone == true)
				{
					UILoadingScreen.Instance.Progress(1.0f);
					mIsLoading = false;
				}
				else 
				{
					UILoadingScreen.Instance.Progress(mAsync.progress);
				}
			}
			
			Debug.Log("LOADING..." + (System.Int32)(progress * 100));
		}
		
		///////////////////////////////////////////////////////////////////////////
		
		else if (Input.GetKeyDown(KeyCode.Escape) == true)
		{
			// Escape is handled in priority order. An open message box is hidden unless it blocks;
			// next the store is closed; next the track info window is hidden unless it is
			// animating. Only when none of these is open does it act as the back button.
			if (UIMessageBox.IsShow == true)
			{
				if (UIMessageBox.IsBlockBox == false)
				{
					UIMessageBox.Hide();
				}
			}
			else if (UIInAppStore.Instance.IsShow == true)
			{
				UIInAppStore.Instance.OnButtonClose();
			}
			else
			{
				if (mIsShowTrackInfo == true)
				{
					if (mIsProcessingTrackInfo == false)
					{
						HideTrackInfo();
					}
				}			
				else
				{
					OnBtnBackClicked();
				}
			}
		}
	}

	void AddTrackList()
	{
		// Builds every season's page. It creates one TrackItem per track in a three-column grid,
		// sets the lock, new and star badges, shows the season unlock panel where needed, sizes
		// the drag collider, and restores the saved scroll offset.
		float screenWidth = UITools.ScreenWidth;
		
		int necessaryStar = 0;
		bool isFirstPlay = true;
		
		// Without a current car, necessaryStar stays 0. Otherwise it is the player's total star
		// score, and every star requirement below is compared with it.
		if (SaveData.Instance.CurrentCar != null)
		{
			isFirstPlay = false;
			necessaryStar = SaveData.Instance.StarScore;
		}

		///////////////////////////////////////////////////////////////////////////
		float tempHeight = -1.0f;
		// These layout values are taken once, from the first track item created, and are then
		// reused for every season.
		float tempWidth = 0.0f;
		float tempVerticalSpace = 0.0f;
		float tempHorizontalSpace = 0.0f;
		float[] tempArrPositionX = new float[3];
		
		GameObject trackItemRes = Resources.Load("GUI/TableItems/TrackItem") as GameObject;
		Transform trackItem = trackItemRes.transform;
		
		List<GameObject> listBtnTrack = new List<GameObject>();
		
		// 9999 means no locked season has been met yet. The comment in the unlock block describes
		// what the value holds after that.
		int firstLockedSeason = 9999;
		
		for (int ii = 0; ii < SEASON_COUNT; ++ii)
		{
			bool showSeasonUnlockWindow = true;
			// UnlockedSeasonIndex is one-based. A season numbered at or below it never shows the
			// unlock window.
			if (SaveData.Instance.UnlockedSeasonIndex >= ii + 1)
			{
				showSeasonUnlockWindow = false;
			}
			
			if (CommonData.Instance.IsUnlockedAllSeasonsTemporary() == true)
			{
				showSeasonUnlockWindow = false;
			}
			
			// Tracks the smallest star requirement in this season. If the season has no tracks, it
			// stays at 9999.
			int trackNecessaryStarScore = 9999;
			int trackHeightCount = 0;
			
			Vector3 vectorTemp = mListTrackListScrollView[ii].transform.localPosition;
			// Pages sit one screen width apart: page 0 at 0, page 1 at screenWidth, and so on.
			vectorTemp.x = (ii * screenWidth);
			mListTrackListScrollView[ii].transform.localPosition = vectorTemp;
			
			List<TrackInfo> list = CommonData.Instance.GetTrackListBySeason(ii + 1);
			foreach (TrackInfo info in list)
			{
				GameObject goTrackItem = NGUITools.AddChild(mListTrackListRoot[ii].gameObject, trackItemRes);
				// The name has the form "UID:stage:UID" with the first UID padded to three digits,
				// so UID 7 gives "007:stage:7". GetStageIndexByGameObject reads the third field.
				goTrackItem.name = String.Format("{0:D3}:stage:{1}", info.UID, info.UID);
				UIWidget widget = goTrackItem.GetComponent<UIWidget>();
				widget.depth = 10;
				
				UIEventListener el = UIEventListener.Get(goTrackItem);
				el.onClick = OnClickMapItem;
				
				///////////////////////////////////////////////////////////////////////////
				// UISwipeScrollView
				if (tempHeight < 0)
				{
					// Three columns with four equal gaps across the screen. With a width of 1280
					// and items 300 wide, the gap is (1280-900)/4 = 95, so the columns sit at x
					// -395, 0 and 395. Index 1 stays 0. The same gap is used vertically.
					tempHeight = widget.height;
					tempWidth = widget.width;
					
					tempHorizontalSpace = (screenWidth - tempWidth * 3) / 4.0f;
					tempVerticalSpace = tempHorizontalSpace;
					
					tempArrPositionX[0] = -tempWidth - tempHorizontalSpace;
					tempArrPositionX[2] = tempWidth + tempHorizontalSpace;
				}

				// add scroll view component at GUITrackItem and set scroll target,
				UISwipeScrollView iSwipeScrollView = goTrackItem.GetComponentsInChildren<UISwipeScrollView>(true)[0];
				// Links the item to its season's vertical scroll view and to the horizontal season
				// swipe view.
				iSwipeScrollView.scrollView = mListTrackListScrollView[ii];
				iSwipeScrollView.swipeView = mSwipeView;

				Vector3 pos = Vector3.zero;
				pos.x = tempArrPositionX[trackHeightCount % 3];
				// The row is trackHeightCount/3, and y is the row offset minus half a height, so
				// the top of the grid is at 0. With h=200 and gap=95, item index 4 (row 1) gets y
				// = -295 - 100 = -395.
				pos.y = -(tempHeight + tempVerticalSpace) * (trackHeightCount / 3) - tempHeight / 2;
				goTrackItem.transform.localPosition = pos;
				
				trackHeightCount++;
				///////////////////////////////////////////////////////////////////////////
				
				///////////////////////////////////////////////////////////////////////////
				// 별로 획득한 트로피 갯수에 따라 컬러 트로피 표시
				KeyValuePair<int, int> pairTrophyRecord = SaveData.Instance.GetStarScoreByTrack(info.UID);
				
				UITrackItem iTrackItem = goTrackItem.GetComponent<UITrackItem>();
				iTrackItem.SetTrackInfo(info);
				
				// If several tracks qualify, the last one met across all seasons is the one
				// animated.
				if (pairTrophyRecord.Key < pairTrophyRecord.Value)
				{
					// 만약 새롭게 별을 획득한 비트트랙이라면
					mUiTrackItemAni = iTrackItem;
				}

				///////////////////////////////////////////////////////////////////////////
				// 특정 스타 갯수 확보해야만 플레이 가능한 비트트랙
				bool showNecessaryStars = false;
				bool showNewWig = false;
				bool showLockWig = false;
				bool showAnyWigs = false;
				
				// A track counts as locked when the star total is below its requirement and its
				// zero-based season index ii is at or past UnlockedSeasonIndex, which means season
				// ii+1 is still locked. The temporary unlock-all check below overrides this.
				if (necessaryStar < info.necessaryStarScore
				    && ii >= SaveData.Instance.UnlockedSeasonIndex)
				{
					showNecessaryStars = true;
				}
				
				if (CommonData.Instance.IsUnlockedAllSeasonsTemporary() == true)
				{
					showNecessaryStars = false;
				}
				
				if (trackNecessaryStarScore > info.necessaryStarScore)
				{
					trackNecessaryStarScore = info.necessaryStarScore;
				}

				// Add NecessaryStar Info
				string lbStrarCount = showNecessaryStars == true ?
					string.Format(Localization.Get("LB_STARS_TO_UNLOCK"), info.necessaryStarScore.ToString()) : string.Empty;
				iTrackItem.ShowNecessaryStars(showNecessaryStars, lbStrarCount);

				// Locked tracks get the lock badge. Unlocked tracks get the new badge only when no
				// clear record exists for their UID.
				if (showNecessaryStars == true)
				{
					showLockWig = true;
					showAnyWigs = true;
				}
				else
				{
					showNewWig = SaveData.Instance.GetTrackClearInfo(info.UID) == null;
				}

				///////////////////////////////////////////////////////////////////////////
				// 획득한 별갯수 표시
				if (showNecessaryStars == false)
				{
					iTrackItem.SetObtainedStars(pairTrophyRecord.Key, pairTrophyRecord.Value);
				}
				
				// new wig 표시
				iTrackItem.SetNew(showNewWig);
				
				// lock wig 표시
				iTrackItem.SetLocked(showLockWig);

				// The star bar stays hidden on tracks that are new or locked.
				if (showNewWig == true ||
				    showLockWig == true)
					iTrackItem.ShowStarsBar(false);

				///////////////////////////////////////////////////////////////////////////
				// Show Specific Constraints
				if (showNecessaryStars == false)
				{
					// 등급 제한
					if (iTrackItem.ShowConstraintClass() == true) {
						showAnyWigs = true;
					}

					// 차종 제한
					if (iTrackItem.ShowConstraintSpecificCar() == true) {
						showAnyWigs = true;
					}
				}
				else
				{
					iTrackItem.HideConstraintClass();
					iTrackItem.HideConstraintSpecificCar();
				}
			}
			
			// The unlock window is dropped when the star total already meets the cheapest
			// requirement in the season. For example, with 40 stars and a minimum of 35, the
			// season opens.
			if (showSeasonUnlockWindow == true)
			{
				if (trackNecessaryStarScore <= necessaryStar)
				{
					showSeasonUnlockWindow = false;
				}
			}
			
			// RootSeasonPass is optional. Seasons without it never show an unlock window.
			Transform rootSeasonWigs = MwUtil.FindChildRecursive(mListTrackListScrollView[ii].transform, "RootSeasonPass");
			if (rootSeasonWigs != null)
			{
				NGUITools.SetActive(rootSeasonWigs.gameObject, showSeasonUnlockWindow);
				
				if (showSeasonUnlockWindow == true)
				{
					Transform lbTemp = MwUtil.FindChildRecursive(rootSeasonWigs, "LabelNecessaryStar");
					lbTemp.GetComponent<UILabel>().text = trackNecessaryStarScore.ToString();
					// Turning off the scroll view component stops a locked season from scrolling.
					// SeasonUnlock turns it back on.
					mListTrackListScrollView[ii].enabled = false;
					
					// firstLockedSeason holds the one-based number of the first
					// season that shows the unlock window. 9999 means no such season has been met
					// yet.
					if (firstLockedSeason > ii + 1)
					{
						firstLockedSeason = ii + 1;
					}
					
					Transform lbTemp2 = MwUtil.FindChildRecursive(rootSeasonWigs, "LabelNecessaryStarRemain");					
					lbTemp2.GetComponent<UILabel>().text = string.Format(Localization.Get("LB_STARS_TO_OPEN"), (trackNecessaryStarScore - necessaryStar));

					// Only the first locked season shows the buy button and the "unlock now"
					// label. Later locked seasons show the "unlock previous" label instead.
					bool showPrevStage = firstLockedSeason == ii + 1 ? false : true;
					
					Transform goBtnUnlock = MwUtil.FindChildRecursive(rootSeasonWigs, "BtnSeasonUnlock");
					UILabel lbTemp3 = MwUtil.FindChildRecursive(goBtnUnlock, "Label").GetComponentsInChildren<UILabel>(true)[0];
					// The price comes from the first locked season and not from ii, so season 2
					// shows 2000. On later seasons the button carrying this label is hidden.
					lbTemp3.text = "MC " + SEASON_UNLOCK_PRICE[firstLockedSeason - 2];
					
					Transform goUnlock = MwUtil.FindChildRecursive(rootSeasonWigs, "StaticLabelUnlockNow");
					
					NGUITools.SetActive(goBtnUnlock.gameObject, !showPrevStage);
					NGUITools.SetActive(goUnlock.gameObject, !showPrevStage);
					
					Transform goPrev = MwUtil.FindChildRecursive(rootSeasonWigs, "StaticLabelUnlockPrev");
					NGUITools.SetActive(goPrev.gameObject, showPrevStage);
				}
			}
			
			// The row count is the item count divided by 3, rounded up. Seven items give 2 + 1 = 3
			// rows, and the height is 3*(h+gap) - gap. That height is never allowed below the
			// screen height, so a short list can still be dragged.
			int tempCount = (trackHeightCount / 3) + (trackHeightCount % 3 == 0 ? 0 : 1);
			float panelHeight = tempCount * (tempHeight + tempVerticalSpace) - tempVerticalSpace;
			
			panelHeight = Mathf.Max(panelHeight, UITools.ScreenHeight);
			
			// The center is placed at -height/2, which puts the collider's top edge at 0. It then
			// covers the grid as it grows toward negative y.
			mListColTrackListRoot[ii].size = new Vector3(mListColTrackListRoot[ii].size.x, panelHeight, mListColTrackListRoot[ii].size.z);
			mListColTrackListRoot[ii].center = new Vector3(mListColTrackListRoot[ii].center.x, -panelHeight / 2.0f, mListColTrackListRoot[ii].center.z);
			
			///////////////////////////////////////////////////////////////////////////
			if (float.IsNaN(CommonData.Instance.SeasonScrollOffsets[ii]) == false)
			{
				UIPanel iUIPanel = mListTrackListScrollView[ii].transform.GetComponent<UIPanel>();
				Vector3 targetPaenlPos = iUIPanel.transform.localPosition;
				targetPaenlPos.y = CommonData.Instance.SeasonScrollOffsets[ii];
				
				if (targetPaenlPos.y != iUIPanel.transform.localPosition.y)
				{
					SpringPanel.Begin(iUIPanel.gameObject, targetPaenlPos, 100);
				}
			}
		}
	}

	/// <summary>
	/// Returns the third ':'-separated field of a name built in AddTrackList, for example 7 from
	/// "007:stage:7". A name with fewer fields, or with a non-number there, throws.
	/// </summary>
	int GetStageIndexByGameObject(GameObject go)
	{
		int	index = -1;
		
		// 문자열로부터 UID 추출
		string objName = go.name;
		string[] arrStrTemp = objName.Split(':');
		index = System.Int32.Parse(arrStrTemp[2]);
		
		return index;
	}

	public void OnBtnSeason2Unlock()
	{
		// Each handler passes its season number together with the price at index season minus 2.
		SeasonUnlock(2, SEASON_UNLOCK_PRICE[0]);
	}

	public void OnBtnSeason3Unlock()
	{
		SeasonUnlock(3, SEASON_UNLOCK_PRICE[1]);
	}

	public void OnBtnSeason4Unlock()
	{
		SeasonUnlock(4, SEASON_UNLOCK_PRICE[2]);
	}

	public void OnBtnSeason5Unlock()
	{
		SeasonUnlock(5, SEASON_UNLOCK_PRICE[3]);
	}

	public void OnBtnSeason6Unlock()
	{
		SeasonUnlock(6, SEASON_UNLOCK_PRICE[4]);
	}

	void SeasonUnlock(int seasonIndex, int cost)
	{
		// Cash is checked when the dialog opens. With enough cash the player is asked to confirm;
		// without it, the player is offered the store instead.
		if (SaveData.Instance.Cash >= cost)
		{
			UIMessageBox.Show(Localization.Get("MSG_SEASON_UNLOCK_TITLE"), Localization.Get("MSG_SEASON_UNLOCK_BODY"),
			                  Localization.Get("MSG_YES"), Localization.Get("MSG_NO"), delegate(bool response)
			{
				if (response == true)
				{
					SaveData.Instance.Cash -= cost;
					// Sets the unlocked season to exactly this season number. After that, this
					// season and every earlier one pass the UnlockedSeasonIndex checks in
					// AddTrackList and OnClickMapItem.
					SaveData.Instance.UnlockedSeasonIndex = seasonIndex;
					SaveData.Instance.Save(string.Empty);
					
					RefreshCash();
					
					int scrollViewIndex = seasonIndex - 1;
					
					// This undoes what AddTrackList did to a locked season. The loop below clears
					// the lock state on every track item of the page and marks each one as new.
					mListTrackListScrollView[scrollViewIndex].enabled = true;
					
					Transform tC = MwUtil.FindChildRecursive(mListTrackListScrollView[scrollViewIndex].transform, "RootSeasonPass");
					if (tC != null)
					{
						NGUITools.SetActive(tC.gameObject, false);
					}
					
					UITrackItem[] arrTemp = mListTrackListScrollView[scrollViewIndex].transform.GetComponentsInChildren<UITrackItem>(true);
					foreach (UITrackItem iTemp in arrTemp)
					{
						iTemp.SetNew(true);
						iTemp.SetLocked(false);
						iTemp.ShowNecessaryStars(false, string.Empty);
						iTemp.ShowConstraintClass();
						iTemp.ShowConstraintSpecificCar();
					}
				}
				else
				{
					// nothing to do.
				}
			});
		}
		else
		{
			UIMessageBox.Show(Localization.Get("MSG_SEASON_UNLOCK_TITLE"),
			                  Localization.Get("MSG_SEASON_UNLOCK_NOT_ENOUGH_MC") + "\n" + Localization.Get("MSG_NOT_ENOUGH_MC_BODY"),
			                  Localization.Get("MSG_YES"), Localization.Get("MSG_NO"), delegate(bool response)
			{
				if (response == true)
				{
					// Opens the store on top of this screen and passes this object to it.
					UIInAppStore.Instance.Show(this.gameObject);
				}
				else
				{
					// nothing to do.
				}
			});
		}
	}

	public void OnBtnBackClicked()
	{
		MasterAudio.PlaySoundAndForget("ui_btn_back");
		
		// Only the two listed modes lead away from this screen. In any other mode, pressing back
		// only plays the sound.
		if (CommonData.Instance.TrackSelectMode == CommonData.TRACK_SELECT_MODE.FROM_MAIN)
		{
			StartCoroutine("StartHideUI", "LoadMainScene");
		}
		else if (CommonData.Instance.TrackSelectMode == CommonData.TRACK_SELECT_MODE.FROM_GARAGE)
		{
			StartCoroutine("StartHideUI", "LoadGarageScene");
		}
	}

	public void OnClickMapItem(GameObject go)
	{
		int nIndex = GetStageIndexByGameObject(go);

		TrackInfo ti = CommonData.Instance.GetTrackData(nIndex);
		if (ti == null)
			return;

		// A track is refused only when all of these hold: a car is selected, the star total is
		// short, its season is past the unlocked one, and the temporary unlock-all is off. With no
		// current car, every track opens.
		if (SaveData.Instance.CurrentCar != null &&
			SaveData.Instance.StarScore < ti.necessaryStarScore &&
	        ti.season > SaveData.Instance.UnlockedSeasonIndex && 
	        CommonData.Instance.IsUnlockedAllSeasonsTemporary() == false)
		{
			return;
		}

		// ShowTrackInfo and LoadGameScene both read the chosen track from CurStage.
		CommonData.Instance.CurStage = nIndex;

		ShowTrackInfo();
	}
	
	public void OnBtnCloseTrackInfo()
	{
		HideTrackInfo();
	}

	public void OnBtnRaceStart()
	{
		MasterAudio.PlaySoundAndForget("ui_select");

		// Starting a race first goes to the garage scene, in car-select mode, through
		// LoadSelectCarScene.
		StartCoroutine("StartHideUI", "LoadSelectCarScene");
	}

	IEnumerator StartShowUI()
	{
		// Input stays blocked from this point until all intro animations are done, about 1.1 s, or
		// 2.1 s when a star animation plays.
		BlockInput.Enable();

		// Both frames are collapsed before the fade finishes so they can grow in afterwards: the
		// status frame from its left edge and the bottom frame from its right edge.
		mSprStatusOuterBarFrame.rightAnchor.relative = 0.0f;
		mSprSeasonBottomOuterBarFrame.leftAnchor.relative = 1.0f;

		///////////////////////////////////////////////////////////////////////////
		float fadeTime = 0.3f;
		FadeScreen.FadeTo(1.0f, 0.0f, fadeTime);
		yield return new WaitForSeconds(fadeTime);
		
		///////////////////////////////////////////////////////////////////////////
		iTween.Stop(mTRRootStatusOuterBarFrame.gameObject);
		iTween.ValueTo(mTRRootStatusOuterBarFrame.gameObject, iTween.Hash(
			"from", 0.0f
			, "to", 1.0f
			, "time", 0.5f
			, "onupdate", (Action<float>) ((x) =>
			{
				mSprStatusOuterBarFrame.rightAnchor.relative = x;
			})
			, "easetype", iTween.EaseType.easeOutQuint));
		
		///////////////////////////////////////////////////////////////////////////
		iTween.Stop(mTRRootSeasonBottomOuterBarFrame.gameObject);
		iTween.ValueTo(mTRRootSeasonBottomOuterBarFrame.gameObject, iTween.Hash(
			"from", 1.0f
			, "to", 0.0f
			, "time", 0.5f
			, "onupdate", (Action<float>) ((x) =>
			{
				mSprSeasonBottomOuterBarFrame.leftAnchor.relative = x;
			})
			, "easetype", iTween.EaseType.easeOutQuint));

		yield return new WaitForSeconds(0.3f);
		
		ShowStatusBar();

		yield return new WaitForSeconds(0.3f);
		
		if (mUiTrackItemAni != null)
		{
			mUiTrackItemAni.StartObtainedStarsAnimation(0.6f, 0.1f);
			mUiTrackItemAni =  null;
			
			yield return new WaitForSeconds(1.0f);
		}
		
		BlockInput.Disable();
		
		// A NewSeason value above 1 shows the new-season message, and its callback resets
		// NewSeason to -1 so the message does not come back. Otherwise the rating prompt may
		// appear, but only on High or Highest quality.
		if (CommonData.Instance.NewSeason > 1)
		{
			UIMessageBox.Show(string.Format(Localization.Get("MSG_NEW_SEASON_TITLE"), CommonData.Instance.NewSeason)
			                  , Localization.Get("MSG_NEW_SEASON_BODY"), Localization.Get("MSG_OK"), delegate(bool response)
			                  {
				CommonData.Instance.NewSeason = -1;
			});
		}
		else
		{
			// 별평가 유도
			if (SaveData.Instance.IsNeededQueryRate() == true)
			{
				if (MwQualityCheck.GetQuality() == MwQuality.High || MwQualityCheck.GetQuality() == MwQuality.Highest)
				{
					ShowRateMessageBox();
				}
			}
		}
	}

	void ShowStatusBar()
	{
		// Slides both bars from the offsets set in Awake to local zero and fades their alpha from
		// 0 to 1, all over 0.5 s.
		float tempTime = 0.5f;
		iTween.Stop(mTRRootStatusBar.gameObject);
		iTween.MoveTo(mTRRootStatusBar.gameObject, iTween.Hash
		              		(
			"position", Vector3.zero, "islocal", true, "time", tempTime, "easetype", iTween.EaseType.easeOutQuint
		));
		iTween.ValueTo(mTRRootStatusBar.gameObject, iTween.Hash(
			"from", 0.0f
			, "to", 1.0f
			, "time", tempTime
			, "onupdate", (Action<float>) ((x) =>
			{
				mTRRootStatusBar.GetComponent<UIWidget>().alpha = x;
			})
			, "easetype", iTween.EaseType.linear));
		
		iTween.Stop(mTRSeasonBottomBarRoot.gameObject);
		iTween.MoveTo(mTRSeasonBottomBarRoot.gameObject, iTween.Hash
		              		(
			"position", Vector3.zero, "islocal", true, "time", tempTime, "easetype", iTween.EaseType.easeOutQuint
		));
		iTween.ValueTo(mTRSeasonBottomBarRoot.gameObject, iTween.Hash(
			"from", 0.0f
			, "to", 1.0f
			, "time", tempTime
			, "onupdate", (Action<float>) ((x) =>
			{
				mTRSeasonBottomBarRoot.GetComponent<UIWidget>().alpha = x;
			})
			, "easetype", iTween.EaseType.linear));
	}

	IEnumerator StartHideUI(string functionName)
	{
		// Plays the intro in reverse and then calls the named method. The name must match a method
		// of this class, such as LoadMainScene. Input stays blocked for the roughly 0.9 s this
		// takes.
		BlockInput.Enable();

		HideStatusBar();

		yield return new WaitForSeconds(0.2f);

		///////////////////////////////////////////////////////////////////////////
		iTween.Stop(mTRRootStatusOuterBarFrame.gameObject);
		iTween.ValueTo(mTRRootStatusOuterBarFrame.gameObject, iTween.Hash(
			"from", 0.0f
			, "to", 1.0f
			, "time", 0.5f
			, "onupdate", (Action<float>) ((x) =>
			              {
				// Exiting moves the other anchor of each frame: the status frame's left anchor
				// goes from 0 to 1, and the bottom frame's right anchor goes from 1 to 0.
				mSprStatusOuterBarFrame.leftAnchor.relative = x;
			})
			, "easetype", iTween.EaseType.easeOutQuint));
		
		///////////////////////////////////////////////////////////////////////////
		iTween.Stop(mTRRootSeasonBottomOuterBarFrame.gameObject);
		iTween.ValueTo(mTRRootSeasonBottomOuterBarFrame.gameObject, iTween.Hash(
			"from", 1.0f
			, "to", 0.0f
			, "time", 0.5f
			, "onupdate", (Action<float>) ((x) =>
			              {
				mSprSeasonBottomOuterBarFrame.rightAnchor.relative = x;
			})
			, "easetype", iTween.EaseType.easeOutQuint));
		
		yield return new WaitForSeconds(0.3f);
		
		float fadeTime = 0.3f;
		FadeScreen.FadeTo(0.0f, 1.0f, fadeTime);
		yield return new WaitForSeconds(fadeTime + 0.1f);
		
		// Calls the scene-loading method by its string name with no delay.
		Invoke(functionName, 0.0f);
		BlockInput.Disable();
	}

	void HideStatusBar()
	{
		// The reverse of ShowStatusBar: the bars return to the 80 and -60 offsets used in Awake
		// and fade out over 0.5 s.
		float tempTime = 0.5f;
		iTween.Stop(mTRRootStatusBar.gameObject);
		Vector3 vTemp00 = mTRRootStatusBar.localPosition;
		vTemp00.y = 80;
		iTween.MoveTo(mTRRootStatusBar.gameObject, iTween.Hash
		              		(
			"position", vTemp00, "islocal", true, "time", tempTime, "easetype", iTween.EaseType.easeOutQuint
		));
		iTween.ValueTo(mTRRootStatusBar.gameObject, iTween.Hash(
			"from", 1.0f
			, "to", 0.0f
			, "time", tempTime
			, "onupdate", (Action<float>) ((x) =>
			              {
				mTRRootStatusBar.GetComponent<UIWidget>().alpha = x;
			})
			, "easetype", iTween.EaseType.easeOutQuint));
		
		
		////////////////////////////////////////////////////////////////////////////////
		iTween.Stop(mTRSeasonBottomBarRoot.gameObject);
		
		Vector3 vTemp01 = mTRSeasonBottomBarRoot.localPosition;
		vTemp01.y = -60;
		iTween.MoveTo(mTRSeasonBottomBarRoot.gameObject, iTween.Hash
		              		(
			"position", vTemp01, "islocal", true, "time", tempTime, "easetype", iTween.EaseType.easeOutQuint
		));
		
		
		iTween.ValueTo(mTRSeasonBottomBarRoot.gameObject, iTween.Hash(
			"from", 1.0f
			, "to", 0.0f
			, "time", tempTime
			, "onupdate", (Action<float>) ((x) =>
			              {
				mTRSeasonBottomBarRoot.GetComponent<UIWidget>().alpha = x;
			})
			, "easetype", iTween.EaseType.easeOutQuint));
	}

	void ShowTrackInfo()
	{
		// Fills the info window from the track's data and from any saved clear record, then starts
		// the open animation. An unknown stage returns before the flags are set, so Escape
		// handling is left as it was.
		TrackInfo	ti = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
		if (ti == null)
		{
			return;
		}
		
		mIsShowTrackInfo = true;
		mIsProcessingTrackInfo = true;

		MasterAudio.PlaySoundAndForget("ui_dialogueBox");

		string	highlight = "[90EE90]"; // lightgreen

		///////////////////////////////////////////////////////////////////////////
		mLbTrackName.text		= ti.name;
		
		mTexPreviewImage.mainTexture = Resources.Load("GUI/TrackPreviewImages/" + ti.previewImageName, typeof(Texture2D)) as Texture2D;

		// Constraint
		string constraint = "";
		// CAR_CLASS gets the highlight color plus " CLASS". SPECIFIC_CAR gets the plain constraint
		// string. Any other type leaves the label empty.
		switch (ti.ConstraintType)
		{
		case TrackInfo.CONSTRAINT_TYPE.CAR_CLASS:
			constraint = ti.GetConstraintString(highlight) + " CLASS";
			break;
			
		case TrackInfo.CONSTRAINT_TYPE.SPECIFIC_CAR:
			constraint = ti.GetConstraintString("");
			break;
			
		default:
			break;
		}

		// The racer count shown below is botCount + 1, which counts the player.
		mLbConstraint.text		= constraint;

		// RacerCount
		mLbRacerCount.text		= highlight + Localization.Get("LB_RACERS") + "[-] " + (ti.botCount + 1);

		// LapCount
		if (ti.raceType == TrackInfo.RACE_TYPE.ELIMINATION)
		{
			// Elimination races show no lap count.
			mLbLaps.text		= string.Empty;
		}
		else
		{
			mLbLaps.text		= highlight + Localization.Get("LB_LAPS") + "[-] " + ti.lapCount;
		}

		mLbRaceType.text		= ti.GetRaceTypeString();
		mLbMission1.text		= ti.GetMission1String(highlight);
		mLbMission2.text		= ti.GetMission2String(highlight);

		// Rank rewards depend on the track's season and not on the track itself.
		mArrLbRaceEventRank[0].text	= "MC " + ResultData.GetRankReward(1, ti.season).ToString();
		mArrLbRaceEventRank[1].text	= "MC " + ResultData.GetRankReward(2, ti.season).ToString();
		mArrLbRaceEventRank[2].text	= "MC " + ResultData.GetRankReward(3, ti.season).ToString();

		///////////////////////////////////////////////////////////////////////////
		// Sprite
		for (int ii = 0; ii < mSprStars.Length; ++ii)
		{
			// The same widgets are reused each time the window opens, so stars, the position
			// label, the mission icons and the strikethroughs are all reset before the clear
			// record is applied.
			mSprStars[ii].spriteName	= "icon_trophy_gray54";
		}
		
		mLbPosition.text		= string.Empty;
		
		mSprMission1.spriteName	= "icon_trophy_gray54";
		mSprMission2.spriteName	= "icon_trophy_gray54";

		// Strikethough
		NGUITools.SetActive(mTrStrikethroughMission1.gameObject, false);
		NGUITools.SetActive(mTrStrikethroughMission2.gameObject, false);

		// Action
		TrackClearInfo tci = SaveData.Instance.GetTrackClearInfo(CommonData.Instance.CurStage);
		if (tci != null)
		{
			// POSITION_1, POSITION_2, POSITION_3
			string positionAcievement	= Localization.Get("LB_POSITION_" + tci.rank.ToString());

			int starCount = 0;
			
			// The rank maps to stars as 1 → 3, 2 → 2 and 3 → 1. Any other rank gives none.
			switch (tci.rank)
			{
			case 1:
				starCount = 3;
				break;
				
			case 2:
				starCount = 2;
				break;
				
			case 3:
				starCount = 1;
				break;
				
			default:
				starCount = 0;
				break;
			}
			
			for (int ii = 0; ii < starCount; ++ii)
			{
				mSprStars[ii].spriteName	= "icon_trophy54";
			}
			
			// The position label is filled only when the localized text for "LB_POSITION_" plus
			// the rank is not empty.
			if (string.IsNullOrEmpty(positionAcievement) == false)
			{
				mLbPosition.text		= positionAcievement;
			}
			
			// A strikethrough and a colored icon mark each mission that has been achieved.
			NGUITools.SetActive(mTrStrikethroughMission1.gameObject, tci.achievement1);
			NGUITools.SetActive(mTrStrikethroughMission2.gameObject, tci.achievement2);
			
			if (tci.achievement1 == true)
			{
				mSprMission1.spriteName	= "icon_trophy54";
			}
			
			if (tci.achievement2 == true)
			{
				mSprMission2.spriteName	= "icon_trophy54";
			}
		}
		
		if (ti.rewardItem != SItemData.none)
		{
			NGUITools.SetActive(mTrStrikethroughRewardName.gameObject, false);
			NGUITools.SetActive(mTrRootReward.gameObject, true);
			// A reward of type NONE with an index above 0 is paid in cash, and the index is the
			// amount. Its name is struck through once the clear record has 3 or more stars. Every
			// other reward is looked up as an item and struck through when SaveData reports it as
			// not locked.
			if (ti.rewardItem.type == SItemData.PART_TYPE.NONE &&
				ti.rewardItem.index > 0)
			{
				mTxRewardItemImage.mainTexture	= Resources.Load("GUI/ItemImages/reward_cash", typeof(Texture2D)) as Texture2D;
				mLbRewardName.text				= "MC " + ti.rewardItem.index;
				
				if (tci != null &&
				    tci.GetStarScore() >= 3)
				{
					NGUITools.SetActive(mTrStrikethroughRewardName.gameObject, true);
				}
			}
			else
			{
				BasePartInfo iBpi = ItemManager.Instance.GetItemByIndex(ti.rewardItem.type, ti.rewardItem.index);
				if (iBpi != null)
				{
					mTxRewardItemImage.mainTexture	= Resources.Load("GUI/ItemImages2x/" + iBpi.imageName, typeof(Texture2D)) as Texture2D;
					mLbRewardName.text				= iBpi.partName;

					if (SaveData.Instance.IsLockedItem(ti.rewardItem) == false)
					{
						NGUITools.SetActive(mTrStrikethroughRewardName.gameObject, true);
					}
				}
			}
		}
		else
		{
			NGUITools.SetActive(mTrRootReward.gameObject, false);
		}

		// Started by name, in the same way as the other coroutines of this class.
		StartCoroutine("ShowTrackInfoWindow");
	}

	IEnumerator ShowTrackInfoWindow()
	{
		NGUITools.SetActive(mTrRootTrackInfo.gameObject, true);

		// Background
		if (mTrackInfoFrameAlpha < 0.0f)
		{
			// Captured only once; see mTrackInfoFrameAlpha.
			mTrackInfoFrameAlpha = mTrTrackInfoFrame.GetComponent<UISprite>().alpha;
		}

		mTrTrackInfoFrame.GetComponent<UISprite>().alpha = 0.0f;
		
		Vector3 mainWindowPos = mTrTrackInfoMainWindow.localPosition;
		// The window starts shifted right by 1/24 of the screen width, about 53 at a width of
		// 1280, and slides to zero while it fades in.
		mainWindowPos.x = UITools.ScreenWidth / 24.0f;
		mTrTrackInfoMainWindow.localPosition = mainWindowPos;
		mTrTrackInfoMainWindow.GetComponent<UIWidget>().alpha = 0.0f;
		
		// 타이틀 헤더 원 사이즈로
		mSprTrackInfoTitleHeader.rightAnchor.relative = 0.0f;
		
		// 하단 닷 원 사이즈로
		mSprTrackInfoBottom.leftAnchor.relative = 1.0f;

		// Background 보임
		iTween.Stop(mTrTrackInfoFrame.gameObject);
		iTween.ValueTo(mTrTrackInfoFrame.gameObject, iTween.Hash(
			"from", 0.0f
			, "to", mTrackInfoFrameAlpha
			, "time", 0.3f
			, "onupdate", (Action<float>) ((x) => {
				mTrTrackInfoFrame.GetComponent<UISprite>().alpha = x;
			})
			, "easetype", iTween.EaseType.easeOutQuint));
		
		// The steps are staggered by 0.1 s: background, then the window, then the header and
		// bottom lines grow. mIsProcessingTrackInfo is released after about 0.4 s.
		yield return new WaitForSeconds(0.1f);

		// Window scale and fade
		iTween.Stop(mTrTrackInfoMainWindow.gameObject);
		iTween.MoveTo(mTrTrackInfoMainWindow.gameObject, iTween.Hash(
			"position", Vector3.zero
			, "islocal", true
			, "time", 0.3f
			, "easetype", iTween.EaseType.easeOutQuint
			));
		iTween.ValueTo(mTrTrackInfoMainWindow.gameObject, iTween.Hash(
			"from", 0.0f
			, "to", 1.0f
			, "time", 0.3f
			, "onupdate", (Action<float>) ((x) =>
			{
				mTrTrackInfoMainWindow.GetComponent<UIWidget>().alpha = x;
			})
			, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.1f);

		iTween.Stop(mSprTrackInfoTitleHeader.gameObject);
		iTween.ValueTo(mSprTrackInfoTitleHeader.gameObject, iTween.Hash(
			"from", 0.0f
			, "to", 1.0f
			, "time", 0.3f
			, "onupdate", (Action<float>) ((x) => {
				mSprTrackInfoTitleHeader.rightAnchor.relative = x;
			})
			, "easetype", iTween.EaseType.easeOutQuint));

		iTween.Stop(mSprTrackInfoBottom.gameObject);
		iTween.ValueTo(mSprTrackInfoBottom.gameObject, iTween.Hash(
			"from", 1.0f
			, "to", 0.0f
			, "time", 0.3f
			, "onupdate", (Action<float>) ((x) => {
				mSprTrackInfoBottom.leftAnchor.relative = x;
			})
			, "easetype", iTween.EaseType.easeOutQuint));

		yield return new WaitForSeconds(0.2f);
		
		mIsProcessingTrackInfo = false;
	}

	void HideTrackInfo()
	{
		// Set before the coroutine starts, so a second Escape press during the hide animation is
		// ignored.
		mIsProcessingTrackInfo = true;
		
		StartCoroutine("HideTrackInfoWindow");
	}

	IEnumerator HideTrackInfoWindow()
	{
		Vector3 mainWindowPos = mTrTrackInfoMainWindow.localPosition;
		// On close, the window slides left by 1/24 of the screen width, the opposite side of its
		// entry.
		mainWindowPos.x = UITools.ScreenWidth / -24.0f;
		
		// Window scale and fade
		iTween.Stop(mTrTrackInfoMainWindow.gameObject);
		iTween.MoveTo(mTrTrackInfoMainWindow.gameObject, iTween.Hash(
			"position", mainWindowPos
			, "islocal", true
			, "time", 0.3f
			, "easetype", iTween.EaseType.easeOutQuint
			));
		iTween.ValueTo(mTrTrackInfoMainWindow.gameObject, iTween.Hash(
			"from", 1.0f
			, "to", 0.0f
			, "time", 0.3f
			, "onupdate", (Action<float>) ((x) =>
			{
				mTrTrackInfoMainWindow.GetComponent<UIWidget>().alpha = x;
			})
			, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.1f);

		// The background fades from its current alpha, so closing works even if the fade-in has
		// not finished.
		float curAlpha = mTrTrackInfoFrame.GetComponent<UISprite>().alpha;

		// Background Hide
		iTween.Stop(mTrTrackInfoFrame.gameObject);
		iTween.ValueTo(mTrTrackInfoFrame.gameObject, iTween.Hash(
			"from", curAlpha
			, "to", 0.0f
			, "time", 0.3f
			, "onupdate", (Action<float>) ((x) => {
				mTrTrackInfoFrame.GetComponent<UISprite>().alpha = x;
			})
			, "easetype", iTween.EaseType.easeOutQuint));

		// Waits 0.35 s, longer than the 0.3 s tween, before deactivating the window and clearing
		// both flags.
		yield return new WaitForSeconds(0.35f);
		
		NGUITools.SetActive(mTrRootTrackInfo.gameObject, false);

		mIsShowTrackInfo = false;
		mIsProcessingTrackInfo = false;
	}

	void ShowRateMessageBox()
	{
		UIMessageBox.ShowRate(Localization.Get("MSG_RATE_TITLE"), Localization.Get("MSG_RATE_BODY"), Localization.Get("MSG_YES"), Localization.Get("LB_NOT_NOW"), delegate (bool response) {
			if (response == true)
			{
				// Only a "yes" answer records that the player has rated, saves, and opens the
				// rating page. "Not now" leaves the state unchanged, so the prompt can come back.
				SaveData.Instance.SetRated();
				
				SaveData.Instance.Save(string.Empty);
				
				CommonData.Instance.OpenRateMR();
			}
		});
	}

	void LoadSelectCarScene()
	{
		// Saves before starting to load. The two garage loaders open the same "garage" scene and
		// differ only in the GarageMode they set.
		SaveData.Instance.Save(string.Empty);
		
		CommonData.Instance.GarageMode = CommonData.GARAGE_MODE.SELECT_CAR;
		
		// Update reads mAsync on later frames, so setting the flag just before the assignment is
		// enough.
		mIsLoading  = true;
		mAsync = Application.LoadLevelAsync("garage");
	}

	void LoadGarageScene()
	{
		SaveData.Instance.Save(string.Empty);
		
		CommonData.Instance.GarageMode = CommonData.GARAGE_MODE.GARAGE;
		
		mIsLoading = true;
		mAsync = Application.LoadLevelAsync("garage");
	}

	void LoadGameScene()
	{
		SaveData.Instance.Save(string.Empty);
		
		mIsLoading = true;

		// Loads the scene named by the CurStage track. If the track is not found, the name stays
		// empty.
		string trackSceneName = string.Empty;
		TrackInfo ti = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
		if (ti != null)
		{
			trackSceneName = ti.sceneName;
		}
		
		mAsync = Application.LoadLevelAsync(trackSceneName);
		
		// Forces a full garbage collection once the asynchronous load has started.
		System.GC.Collect();
	}

	void LoadMainScene()
	{
		SaveData.Instance.Save(string.Empty);
		
		mIsLoading = true;
		
		// Goes back to the "main" scene; OnBtnBackClicked chooses this when the screen was opened
		// from main.
		mAsync = Application.LoadLevelAsync("main");

		System.GC.Collect();
	}
};
