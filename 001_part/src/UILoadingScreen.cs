/*
 * Drives two loading overlays, a plain one and one with race details. Awake builds each one once
 * from its prefab as a child, caches its gauge, labels, sprites and texture by finding children by
 * name, and leaves it hidden. Show and ShowRaceInfo each fill and activate one overlay above the
 * fade screen's panel depth. Both share the IsShow flag, so only the first of them takes effect
 * until Hide turns both overlays off. Progress moves whichever gauges exist, and Instance finds
 * the component in the scene on first use and caches it.
 */
using UnityEngine;

/// <summary>
/// Loading screen
/// </summary>
[AddComponentMenu("UI Scripts/Loading Screen")]
public class UILoadingScreen : MonoBehaviour
{
	/// <summary>
	/// Awake builds the plain overlay only when this is assigned; otherwise every reference for
	/// that overlay stays null.
	/// </summary>
	public GameObject prefabLoadingScreen;
	/// <summary>
	/// Source of the race-info overlay, built the same way in Awake.
	/// </summary>
	public GameObject prefabLoadingScreenRaceInfo;
	
	private GameObject mLoadingScreenRoot = null;
	private GameObject mLoadingScreenRaceInfoRoot = null;
	private UISprite mUIGauge = null;
	private UILabel mUIText = null;
	private UITexture mUITexture = null;
	private GameObject mGOLoadingCircle = null;
	private UILabel mUILoadingText = null;
		
	private UISprite mRIGauge = null;
	private UITexture mRITexture = null;
	private GameObject mRILoadingCircle = null;
	private UILabel mRILoadingText = null;
	private UILabel mRILblTrackName = null;
	private UILabel mRILblConstraint = null;
	private UILabel mRILblRacerCount = null;
	private UILabel mRILblLaps = null;
	private UISprite mRISprMission1 = null;
	private UISprite mRISprMission2 = null;
	private UILabel mRILblMission1 = null;
	private UILabel mRILblMission2 = null;
	/// <summary>
	/// One slot per star sprite, filled from index 0 according to the finishing position.
	/// </summary>
	private UISprite[] mRISprStars = new UISprite[3];
	private UILabel mRILblRaceType = null;
	private UILabel mRILblTipOfToday = null;
	private UILabel mRILblPosition = null;
	private Vector2 mImageAnchorOffest = Vector2.zero;
	
	// 표시 중인지의 여부
	public bool IsShow
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Reads and writes only the plain overlay's tip label; without that label it reads as empty
	/// and ignores writes.
	/// </summary>
	public string Text
	{
		get
		{
			if (null != mUIText)
				return mUIText.text;
			
			return string.Empty;
		}
		
		set
		{
			if (null != mUIText)
				mUIText.text = value;
		}
	}
	
	void Awake()
	{
		IsShow = false;
		
		if (null == mLoadingScreenRoot &&
			null != prefabLoadingScreen)
		{
			mLoadingScreenRoot = NGUITools.AddChild(gameObject, prefabLoadingScreen);
			// Each lookup searches the whole hierarchy by name, and a missing child only leaves
			// its field null.
			Transform tr = MwUtil.FindChildRecursive(mLoadingScreenRoot.transform, "LoadingGauge");
			if (null != tr)
				mUIGauge = tr.GetComponent<UISprite>();

			tr = MwUtil.FindChildRecursive(mLoadingScreenRoot.transform, "LabelTipOfToday");
			if (null != tr)
				mUIText = tr.GetComponent<UILabel>();
			
			tr = MwUtil.FindChildRecursive(mLoadingScreenRoot.transform, "Image");
			if (null != tr)
				mUITexture = tr.GetComponent<UITexture>();
			
			tr = MwUtil.FindChildRecursive(mLoadingScreenRoot.transform, "LoadingCircle");
			if (null != tr)
				mGOLoadingCircle = tr.gameObject;

			tr = MwUtil.FindChildRecursive(mLoadingScreenRoot.transform, "LoadingText");
			if (null != tr)
				mUILoadingText = tr.GetComponent<UILabel>();
			
			// Created hidden; Show turns it on.
			NGUITools.SetActive(mLoadingScreenRoot, false);
		}
		
		if (null == mLoadingScreenRaceInfoRoot &&
			null != prefabLoadingScreenRaceInfo)
		{
			mLoadingScreenRaceInfoRoot = NGUITools.AddChild(gameObject, prefabLoadingScreenRaceInfo);
			Transform tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LoadingGauge");
			if (null != tr)
				mRIGauge = tr.GetComponent<UISprite>();
			
			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LabelTipOfToday");
			if (null != tr)
				mRILblTipOfToday = tr.GetComponent<UILabel>();
			
			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "Image");
			if (null != tr)
				mRITexture = tr.GetComponent<UITexture>();
			
			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LoadingCircle");
			if (null != tr)
				mRILoadingCircle = tr.gameObject;

			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LoadingText");
			if (null != tr)
				mRILoadingText = tr.GetComponent<UILabel>();

			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LabelTrackName");
			if (null != tr)
				mRILblTrackName = tr.GetComponent<UILabel>();

			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LabelConstraint");
			if (null != tr)
				mRILblConstraint = tr.GetComponent<UILabel>();

			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LabelRacerCount");
			if (null != tr)
				mRILblRacerCount = tr.GetComponent<UILabel>();

			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LabelLaps");
			if (null != tr)
				mRILblLaps = tr.GetComponent<UILabel>();
			
			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LabelRaceType");
			if (null != tr) 
				mRILblRaceType = tr.GetComponent<UILabel>();

			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "SprMission1");
			if (null != tr)
				mRISprMission1 = tr.GetComponent<UISprite>();

			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "SprMission2");
			if (null != tr)
				mRISprMission2 = tr.GetComponent<UISprite>();

			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LabelMission1");
			if (null != tr)
				mRILblMission1 = tr.GetComponent<UILabel>();

			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LabelMission2");
			if (null != tr)
				mRILblMission2 = tr.GetComponent<UILabel>();

			for (int i = 0; i < 3; i++)
			{
				// Names are SprStar1 to SprStar3, stored at indices 0 to 2.
				tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "SprStar" + (i + 1).ToString());
				if (null != tr)
					mRISprStars[i] = tr.GetComponent<UISprite>();
			}

			tr = MwUtil.FindChildRecursive(mLoadingScreenRaceInfoRoot.transform, "LabelPosition");
			if (null != tr)
				mRILblPosition = tr.GetComponent<UILabel>();

			// Hidden until ShowRaceInfo turns it on.
			NGUITools.SetActive(mLoadingScreenRaceInfoRoot, false);
		}
	}
	
	private static UILoadingScreen instance = null;
	
	public static UILoadingScreen Instance
	{
		get
		{
			if (null == instance)
			{
				// The scene is searched only while the cached reference is null; on failure this
				// logs and returns null, so the next access searches again.
				instance = FindObjectOfType(typeof(UILoadingScreen)) as UILoadingScreen;
				if (null == instance)
					Debug.Log("Failed to get UILoadingScreen.Instance");
			}
			
			return instance;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		// 좌우에 까만 스트립이 생기지 않도록 하기 위해서		
		if (null != mLoadingScreenRoot)
		{
			Camera cam = null;
			// The first UIRoot with an orthographic child camera supplies the camera for the plain
			// overlay's UIStretch; the race-info overlay is not adjusted here.
			foreach (UIRoot root in UIRoot.list)
			{
				Camera _cam = root.gameObject.GetComponentInChildren<Camera>();
				if (_cam.orthographic)
				{
					cam = _cam;
					break;
				}
			}
			
			if (null != cam)
			{
				UIStretch stretch = mLoadingScreenRoot.GetComponent<UIStretch>();
				if (null != stretch)
					stretch.uiCamera = cam;
			}
		}
	}
	
	void OnDestroy()
	{
		// Releases the texture loaded into the plain overlay's image only.
		if (null != mUITexture)
			Resources.UnloadAsset(mUITexture.mainTexture);
	}
	
	public void Show(string imageName = "", string text = "")
	{
		// 이미 보여주고 있는 중이라면 이쪽은 무시한다
		if (IsShow)
			return;
		
		IsShow = true;
		
		// One above the fade screen's panel depth, so the overlay draws over the fade.
		NGUITools.SetActive(mLoadingScreenRoot, true);
		UIPanel panel = mLoadingScreenRoot.GetComponent<UIPanel>();
		if (null != panel)
			panel.depth = FadeScreen.GetPanelDepth() + 1;

		// The empty default clears any tip left from an earlier show.
		Text = text;
		NGUITools.SetActive(mUIGauge.gameObject, true);
		NGUITools.SetActive(mGOLoadingCircle, true);
		
		// With no image name, the image object keeps whatever state and texture it had before.
		if (null != mUITexture && !string.IsNullOrEmpty(imageName))
		{
			NGUITools.SetActive(mUITexture.gameObject, true);
			mUITexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			// Loads by name from GUI/Images/ in Resources; a name not found there leaves
			// mainTexture null through the as cast.
			mUITexture.mainTexture = Resources.Load("GUI/Images/" + imageName, typeof(Texture2D)) as Texture2D;
		}
	}
	
	public void ShowRaceInfo(string trackName, string constraint, int racerCount, int laps, string raceType, int position, 
		bool bMission1comp, string mission1, 
		bool bMission2comp, string mission2,
		string tipOfToday, string imageName = "")
	{
		// 이미 보여주고 있는 중이라면 이쪽은 무시한다
		if (IsShow)
			return;
		
		IsShow = true;
		
		// Every reference cached for this overlay is used without a null check, so the prefab
		// needs all of those named children.
		NGUITools.SetActive(mLoadingScreenRaceInfoRoot, true);
		
		UIPanel panel = mLoadingScreenRaceInfoRoot.GetComponent<UIPanel>();
		if (null != panel)
			panel.depth = FadeScreen.GetPanelDepth() + 1;
		
		NGUITools.SetActive(mRIGauge.gameObject, true);
		NGUITools.SetActive(mRILoadingCircle, true);

		// NGUI colour tag: text after it takes this colour until the [-] tag, so only the caption
		// is tinted and the number keeps the label's colour.
		const string LABEL_COLOR = "[B5B293]";
		mRILblTrackName.text = trackName;

		// A racer count of zero shows only the track name and the LB_LEARN_TO_DRIVE text; every
		// other detail is hidden until a later call with racers shows it again.
		if (racerCount == 0)
		{
			mRILblRacerCount.text = Localization.Get("LB_LEARN_TO_DRIVE");

			NGUITools.SetActive(mRILblConstraint.gameObject, false);
			NGUITools.SetActive(mRILblLaps.gameObject, false);
			NGUITools.SetActive(mRILblRaceType.gameObject, false);
			NGUITools.SetActive(mRISprMission1.gameObject, false);
			NGUITools.SetActive(mRISprMission2.gameObject, false);
			NGUITools.SetActive(mRILblMission1.gameObject, false);
			NGUITools.SetActive(mRILblMission2.gameObject, false);
			NGUITools.SetActive(mRILblTipOfToday.gameObject, false);
			for (int i = 0; i < 3; ++i)
				NGUITools.SetActive(mRISprStars[i].gameObject, false);
			NGUITools.SetActive(mRILblPosition.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(mRILblConstraint.gameObject, true);
			NGUITools.SetActive(mRILblLaps.gameObject, true);
			NGUITools.SetActive(mRILblRaceType.gameObject, true);
			NGUITools.SetActive(mRISprMission1.gameObject, true);
			NGUITools.SetActive(mRISprMission2.gameObject, true);
			NGUITools.SetActive(mRILblMission1.gameObject, true);
			NGUITools.SetActive(mRILblMission2.gameObject, true);
			NGUITools.SetActive(mRILblTipOfToday.gameObject, true);
			for (int i = 0; i < 3; ++i)
				NGUITools.SetActive(mRISprStars[i].gameObject, true);
			NGUITools.SetActive(mRILblPosition.gameObject, true);

			mRILblConstraint.text = constraint;
			mRILblRacerCount.text = LABEL_COLOR + Localization.Get("LB_RACERS") + "[-] " + racerCount.ToString();
			// Zero laps blanks the text while the label stays active.
			if (laps == 0)
			{
				mRILblLaps.text = string.Empty;
			}
			else
			{
				mRILblLaps.text = LABEL_COLOR + Localization.Get("LB_LAPS") + "[-] " + laps.ToString();
			}
			mRILblRaceType.text = raceType;
			
			// Only a completed mission changes the sprite; otherwise the sprite name set by an
			// earlier call stays.
			if (bMission1comp)
				mRISprMission1.spriteName = "icon_trophy54";
			mRILblMission1.text = mission1;
			
			if (bMission2comp)
				mRISprMission2.spriteName = "icon_trophy54";
			mRILblMission2.text = mission2;
			
			mRILblTipOfToday.text = tipOfToday;

			string strPosition = string.Empty;
			int stars = 0;
			// Positions 1, 2 and 3 give 3, 2 and 1 stars and the LB_POSITION_n text; any other
			// value gives no stars and an empty label. For example, position 2 sets stars 0 and 1
			// and shows LB_POSITION_2.
			switch (position)
			{
			case 1:
				stars = 3;
				strPosition = Localization.Get("LB_POSITION_" + position.ToString());
				break;
			case 2:
				stars = 2;
				strPosition = Localization.Get("LB_POSITION_" + position.ToString());
				break;
			case 3:
				stars = 1;
				strPosition = Localization.Get("LB_POSITION_" + position.ToString());
				break;
			default:
				stars = 0;
				break;
			}
			
			// Stars beyond the count are not reset, so sprites set by an earlier call remain.
			for (int i = 0; i < stars; ++i)
				mRISprStars[i].spriteName = "icon_trophy54";
			
			mRILblPosition.text = strPosition;
		}
		
		if (null != mRITexture && !string.IsNullOrEmpty(imageName))
		{
			NGUITools.SetActive(mRITexture.gameObject, true);
			mRITexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			mRITexture.mainTexture = Resources.Load("GUI/Images/" + imageName, typeof(Texture2D)) as Texture2D;
		}
	}

	public void Hide()
	{
		// Whichever overlay was opened, both are turned off.
		if (!IsShow)
			return;
		
		IsShow = false;
		
		NGUITools.SetActive(mLoadingScreenRoot, false);
		NGUITools.SetActive(mLoadingScreenRaceInfoRoot, false);
	}

	// Loading gauge
	public void Progress(float progress)
	{
		// Sets the gauge's right anchor to the given fraction, clamped below at 0.01, so 0 becomes
		// 0.01 and 0.5 puts the edge halfway. Both gauges update whether or not their overlay is
		// shown.
		if (null != mUIGauge)
		{
			progress = Mathf.Max(progress, 0.01f);
			mUIGauge.rightAnchor.Set(progress, 0f);
		}

		if (null != mRIGauge)
		{
			progress = Mathf.Max(progress, 0.01f);
			mRIGauge.rightAnchor.Set(progress, 0f);
		}
	}
}
