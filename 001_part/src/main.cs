/*
 * Runs the main-menu scene: it builds the player's car model for display, wires up the NGUI
 * widgets, animates the menu in and out, and starts async loads of other scenes. Awake loads the
 * save and binds the social account ID, then Start finds the UI nodes and launches StartShowUI.
 * StartShowUI ends by showing at most one popup in order: account conflict, daily bonus, then the
 * special offer. Every scene change goes through StartHideUI, which invokes a Load* method by name
 * after the fade; that method sets mIsLoading so Update drives the loading screen. Purchases go
 * through Unibill events, which are subscribed only while the special-offer window is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Unibill;

/// <summary>
/// Each NGUI transform below is looked up by child name in Start, so renaming a node in the scene
/// breaks the matching lookup there.
/// </summary>
public class main : MonoBehaviour
{
    /// <summary>
    /// Shared with CommonData so the displayed car survives scene loads; InitCar rebuilds its
    /// children and LoadTutorialScene destroys it.
    /// </summary>
    private GameObject mCarModelRoot;
    /// <summary>
    /// Optional; every use checks for null before touching the camera.
    /// </summary>
    public KGFOrbitCam itsKGFOrbitCam;

    /// <summary>
    /// Starts at -1 to mean "not captured yet"; ShowProfileWindow stores the frame's designed alpha
    /// here on the first open, because later opens start from 0 and reading the alpha again would
    /// give 0.
    /// </summary>
    private float mProfileWindowFrameAlpha = -1.0f;
    /// <summary>
    /// Same -1 sentinel as the profile frame alpha, used by ShowSpecialOfferWindow.
    /// </summary>
    private float mSpecialOfferWindowFrameAlpha = -1.0f;

    private GameObject mCamUIPosProxy;
    private GameObject mCamPosProxy;
    private GameObject mCamRotProxy;
    private Vector3 mMainCameraLocalPos;
    /// <summary>
    /// Set by each Load* method and polled by Update while mIsLoading is true.
    /// </summary>
    private AsyncOperation mAsync;
    /// <summary>
    /// Switches Update from Escape handling to loading-screen progress; only the Load* methods set
    /// it and only a finished load clears it.
    /// </summary>
    private bool mIsLoading = false;

    private UIKeyNavigation mKeyNavGarage;
    private UIKeyNavigation mKeyNavSettings;
    private UIKeyNavigation mKeyNavCampaign;
    private UIKeyNavigation mKeyNavCareer;

    private UILabel mLbUserName;
    private UILabel mLbCash;
    private UILabel mLbStarScore;

    private Transform mTrRootCarPacks;
    private Transform mTrRootGarage;
    private Transform mTrRootCareer;
    private Transform mTrRootMW3;
    private Transform mTRUIRoot;

    private Transform mTRRootStatusBar;

    private Transform mTRRootStatusOuterBarFrame;
    private UISprite mSprStatusOuterBarFrame;

    private Transform mTrRootDailyBonus;

    private Transform mTrRootProfile;
    private Transform mTrProfileMainWindow;
    private Transform mTrProfileWindowFrame;

    /// <summary>
    /// Set when a window opens or closes; the Processing flags stay true until the show coroutine's
    /// tweens have had time to finish.
    /// </summary>
    private bool mIsShowProfileWindow = false;
    private bool mIsProcessingProfileWindow = false;

    private UILabel mLbProfileName;
    private UILabel mLbProfileTotalPlayTime;
    private UILabel mLbProfileLastPlayed;
    private UILabel mLbProfileCarsOwned;
    private UILabel mLbProfileKill;
    private UILabel mLbProfileRam;
    private UILabel mLbProfileFavoriteCar;
    private UILabel mLbProfileFavoriteWeapon;
    private UILabel mLbProfileTotalRaces;
    private UISlider mSlProfileCareerProgress;

    private Transform mTrRootSpecialOffer;
    private Transform mTrSpecialOfferMainWindow;
    private Transform mTrSpecialOfferWindowFrame;

    private bool mIsShowSpecialOfferWindow = false;
    private bool mIsProcessingSpecialOfferWindow = false;
    /// <summary>
    /// Guards the Unibill subscription so opening the offer twice never subscribes the handlers
    /// twice and closing never removes what was not added.
    /// </summary>
    private bool mIsHandlerAdded = false;

    /// <summary>
    /// Its onStartCenter callback drives the page indicator through SpecialOfferSwipeStarted.
    /// </summary>
    private UICenterOnChildExt mSpecialOfferSwipeViewCenter;
    private UISlider mSpecialOfferPageSlider;

    /// <summary>
    /// Indexed 0 for the all-classes bundle and 1 to 5 for classes A to E; Start,
    /// RefreshSpecialOffer and the bundle buttons all rely on this order and on the length 6.
    /// </summary>
    private UILabel[] mArrLbPriceBundle = new UILabel[6];
    private UILabel[] mArrLbFlagBeforePrice = new UILabel[6];
    private UILabel[] mArrLbFlagAfterPrice = new UILabel[6];
    private CRegulator test = new CRegulator(1.0f);

    public Cubemap defaultCubemap;

    /// <summary>
    /// Set just before a tutorial load so Update shows the track-1 race info instead of the plain
    /// loading screen.
    /// </summary>
    private bool isNextTutorial = false;
    /// <summary>
    /// Set in Awake when the saved ID differs from the signed-in one; the conflict box waits until
    /// StartShowUI finishes so it is not covered by the intro animation.
    /// </summary>
    private bool mIsSocialIdDifferent = false;

    /// <summary>
    /// Runs before Start, so the save, the car model and the audio objects exist before any UI
    /// reads them.
    /// </summary>
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (CommonData.Instance.CarModelRoot == null)
        {
            // Created only once per run and marked DontDestroyOnLoad, so returning to this scene
            // reuses the same root instead of stacking copies.
            CommonData.Instance.CarModelRoot = GameObject.Instantiate(Resources.Load("RootCarModel") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            GameObject.DontDestroyOnLoad(CommonData.Instance.CarModelRoot);
        }

        mCarModelRoot = CommonData.Instance.CarModelRoot;

        // Loads the save only when it is not loaded yet, so repeat visits do not reload it. It
        // comes before the ID check, which reads and may save it.
        if (!SaveData.Instance.IsLoaded)
        {
            SaveData.Instance.Load();
        }

        // When the user is not signed in yet, the ID binding is deferred to AuthenticateSuccess.
        // When they are, it happens now: an empty saved ID is filled in, and a different ID is
        // flagged as a conflict.
        if (!SocialManager.Instance.IsAuthenticated)
        {
            SocialManager.Instance.authenticateSuccess = AuthenticateSuccess;
        }
        else
        {
            if (SaveData.Instance.PlayerID == string.Empty)
            {
                SaveData.Instance.PlayerID = SocialManager.Instance.UserID;
                // The social user name replaces only the placeholder name, so a name the player
                // set is kept.
                if (SaveData.Instance.PlayerName == "PLAYER") SaveData.Instance.PlayerName = SocialManager.Instance.UserName;
                SaveData.Instance.Save();
            }
            else
            {
                if (SaveData.Instance.PlayerID != SocialManager.Instance.UserID)
                {
                    mIsSocialIdDifferent = true;
                }
            }
        }

        GameSettings.Instance.Save();

        InitCar();
        QualitySettings.lodBias = 2.0f;

        // Audio prefabs are created only when no MasterAudio exists yet, which keeps a single
        // audio system across scene reloads.
        MasterAudio masterAudio = FindObjectOfType(typeof(MasterAudio)) as MasterAudio;
        if (masterAudio == null)
        {
            GameObject playlistControllerUI = GameObject.Instantiate(Resources.Load("audio/PlaylistControllerUI") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            GameObject masterAudioGo = GameObject.Instantiate(Resources.Load("audio/MasterAudio") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        }
    }

    /// <summary>
    /// Runs as a coroutine so the playlist change can wait one frame after the UI setup and the
    /// start of the intro animation.
    /// </summary>
    IEnumerator Start()
    {
        List<UIRoot> uiRoots = UIRoot.list;
        // Takes the first UI root whose child camera is orthographic; every later lookup searches
        // under that root.
        foreach (UIRoot rt in uiRoots)
        {
            Camera cam = rt.gameObject.GetComponentInChildren<Camera>();
            if (cam.orthographic)
            {
                mTRUIRoot = rt.gameObject.transform;
                break;
            }
        }

        mTrRootMW3 = mTRUIRoot.FindChildRecursive("RootMW3");

        mTrRootCarPacks = mTRUIRoot.FindChildRecursive("RootCarPacks");
        Vector3 carPacksPos = mTrRootCarPacks.localPosition;
        // Parks the panel below its rest position, for example at y = -60 when the screen height
        // is 720, so StartShowUI can slide it up to zero.
        carPacksPos.y = UITools.ScreenHeight / -12.0f;
        mTrRootCarPacks.localPosition = carPacksPos;

        mTrRootGarage = mTRUIRoot.FindChildRecursive("RootGarage");
        Vector3 garagePos = mTrRootGarage.localPosition;
        garagePos.y = UITools.ScreenHeight / -12.0f;
        mTrRootGarage.localPosition = garagePos;

        mTrRootCareer = mTRUIRoot.FindChildRecursive("RootCareer");
        Vector3 careerPos = mTrRootCareer.localPosition;
        careerPos.y = UITools.ScreenHeight / -12.0f;
        mTrRootCareer.localPosition = careerPos;

        mTrRootDailyBonus = mTRUIRoot.FindChildRecursive("RootDailyBonus");
        NGUITools.SetActive(mTrRootDailyBonus.gameObject, false);

        mTrRootProfile = mTRUIRoot.FindChildRecursive("RootProfile");
        mTrProfileMainWindow = mTrRootProfile.FindChildRecursive("RootMainWindow");
        mTrProfileWindowFrame = mTrRootProfile.FindChildRecursive("MainFrame");

        Transform trRootInfo = mTrProfileMainWindow.FindChildRecursive("RootInfo");

        mLbProfileName = trRootInfo.FindChildRecursive("LabelName").GetComponent<UILabel>();
        mLbProfileTotalPlayTime = trRootInfo.FindChildRecursive("LabelTotalPlayTime").GetComponent<UILabel>();
        mLbProfileLastPlayed = trRootInfo.FindChildRecursive("LabelLastPlayed").GetComponent<UILabel>();
        mLbProfileCarsOwned = trRootInfo.FindChildRecursive("LabelCarsOwned").GetComponent<UILabel>();
        mLbProfileKill = trRootInfo.FindChildRecursive("LabelKill").GetComponent<UILabel>();
        mLbProfileRam = trRootInfo.FindChildRecursive("LabelRam").GetComponent<UILabel>();

        Transform trRootInfo2 = mTrProfileMainWindow.FindChildRecursive("RootInfo2");

        mLbProfileFavoriteCar = trRootInfo2.FindChildRecursive("LabelFavoriteCar").GetComponent<UILabel>();
        mLbProfileFavoriteWeapon = trRootInfo2.FindChildRecursive("LabelFavoriteWeapon").GetComponent<UILabel>();
        mLbProfileTotalRaces = trRootInfo2.FindChildRecursive("LabelTotalRaces").GetComponent<UILabel>();
        mSlProfileCareerProgress = trRootInfo2.FindChildRecursive("CareerProgressBar").GetComponent<UISlider>();

        NGUITools.SetActive(mTrRootProfile.gameObject, false);

        mTrRootSpecialOffer = mTRUIRoot.FindChildRecursive("RootSpecialOffer");
        mTrSpecialOfferMainWindow = mTrRootSpecialOffer.FindChildRecursive("RootMainWindow");
        mTrSpecialOfferWindowFrame = mTrRootSpecialOffer.FindChildRecursive("MainFrame");

        // The names and callbacks line up by index with the label arrays: 0 is the all-classes
        // bundle and 1 to 5 are A to E.
        string[] strClass = new string[] { "All", "A", "B", "C", "D", "E" };
        EventDelegate.Callback[] cbs = new EventDelegate.Callback[] { OnBtnBundleAll, OnBtnBundleA, OnBtnBundleB, OnBtnBundleC, OnBtnBundleD, OnBtnBundleE };

        for (int ii = 0; ii < strClass.Length; ii++)
        {
            Transform trBtn = mTrRootSpecialOffer.FindChildRecursive("BundleItem" + strClass[ii]);
            // Takes the first UIButton found under each bundle node, including inactive ones,
            // since the offer root is turned off just below.
            EventDelegate.Add(trBtn.GetComponentsInChildren<UIButton>(true)[0].onClick, cbs[ii]);
            mArrLbPriceBundle[ii] = trBtn.FindChildRecursive("Price").GetComponentsInChildren<UILabel>(true)[0];
            mArrLbFlagBeforePrice[ii] = trBtn.FindChildRecursive("FlagTextTop").GetComponentsInChildren<UILabel>(true)[0];
            mArrLbFlagAfterPrice[ii] = trBtn.FindChildRecursive("FlagTextBottom").GetComponentsInChildren<UILabel>(true)[0];
        }

        Transform trSpecialOfferSwipeView = mTrRootSpecialOffer.FindChildRecursive("SwipeView");
        UIScrollView sv = trSpecialOfferSwipeView.GetComponent<UIScrollView>();
        mSpecialOfferSwipeViewCenter = sv.GetComponent<UICenterOnChildExt>();
        // Hooked before the offer root is deactivated so the indicator updates as soon as the user
        // swipes.
        mSpecialOfferSwipeViewCenter.onStartCenter = SpecialOfferSwipeStarted;

        Transform trSpecialOfferPageSlider = mTrRootSpecialOffer.FindChildRecursive("PageSlider");
        mSpecialOfferPageSlider = trSpecialOfferPageSlider.GetComponentsInChildren<UISlider>(true)[0];

        NGUITools.SetActive(mTrRootSpecialOffer.gameObject, false);

        Transform trBtnCampaign = mTrRootCarPacks.FindChildRecursive("BtnCampaign");
        if (trBtnCampaign != null)
        {
            mKeyNavCampaign = trBtnCampaign.GetComponent<UIKeyNavigation>();
        }

        Transform trBtnCareer = mTrRootCarPacks.FindChildRecursive("BtnCareer");
        if (trBtnCareer != null)
        {
            mKeyNavCareer = trBtnCareer.GetComponent<UIKeyNavigation>();
        }

        mTRRootStatusBar = mTRUIRoot.FindChildRecursive("RootStatusBar");
        if (mTRRootStatusBar != null)
        {
            Vector3 statusBarPos = mTRRootStatusBar.localPosition;
            // Starts 80 units up, the same hidden position HideStatusBar returns it to, so
            // ShowStatusBar can move it down to zero.
            statusBarPos.y = 80.0f;
            mTRRootStatusBar.localPosition = statusBarPos;
            {
                Transform trBtnGarage = mTRRootStatusBar.FindChildRecursive("BtnGarage");
                if (trBtnGarage != null)
                {
                    mKeyNavGarage = trBtnGarage.GetComponent<UIKeyNavigation>();
                }
            }
            {
                Transform trBtnSettings = mTRRootStatusBar.FindChildRecursive("BtnSettings");
                if (trBtnSettings != null)
                {
                    mKeyNavSettings = trBtnSettings.GetComponent<UIKeyNavigation>();
                }
            }
            {
                Transform trBtnCash = mTRRootStatusBar.FindChildRecursive("BtnCash");
                if (trBtnCash != null)
                {
                    mLbCash = trBtnCash.GetComponentsInChildren<UILabel>(true)[0];
                }
            }
            {
                Transform trRootStarScore = mTRRootStatusBar.FindChildRecursive("RootStarScore");
                if (trRootStarScore != null)
                {
                    mLbStarScore = trRootStarScore.GetComponentsInChildren<UILabel>(true)[0];
                }
            }
            {
                Transform trBtnPlayerInfo = mTRRootStatusBar.FindChildRecursive("BtnPlayerInfo");
                if (trBtnPlayerInfo != null)
                {
                    mLbUserName = trBtnPlayerInfo.GetComponentsInChildren<UILabel>(true)[0];
                }
            }
        }

        mTRRootStatusOuterBarFrame = mTRUIRoot.FindChildRecursive("RootStatusOuterBarFrame");
        mSprStatusOuterBarFrame = mTRRootStatusOuterBarFrame.GetComponentsInChildren<UISprite>(true)[0];

        GameObject goBackground = mTRUIRoot.FindChildRecursive("BackgroundCollider").gameObject;
        UIEventListener listener = UIEventListener.Get(goBackground);
        listener.onPress = OnPressBackground;

        // Needs the status-bar labels found above; if BtnCash, RootStarScore or BtnPlayerInfo is
        // missing, the matching label stays null.
        RefreshAllUI();

        // With a controller, the Career button gets the initial focus so navigation has a start
        // point.
        if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
        {
            UICamera.selectedObject = mKeyNavCareer.gameObject;
        }

        float ambientIntensity = 0.55f;

        Color ambientColor = RenderSettings.ambientLight;
        // Sets only red, green and blue, keeping the ambient alpha, which gives a neutral grey of
        // 0.55.
        ambientColor.r = ambientIntensity;
        ambientColor.g = ambientIntensity;
        ambientColor.b = ambientIntensity;
        RenderSettings.ambientLight = ambientColor;

        CheckUnlockPaintsButton();
        CheckUnlockSeasonsButton();

        // Started by name, as the hide coroutine is.
        StartCoroutine("StartShowUI");

        yield return null;

        MasterAudio.ChangePlaylistByName("UI", true);

        // Starts the playlist only if it is not already playing, so music carried over from
        // another scene is not restarted.
        if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
          MasterAudio.StartPlaylist("UI");
    }

    /// <summary>
    /// Clears the callback so a sign-in that finishes after leaving this scene does not call into a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        SocialManager.Instance.authenticateSuccess = null;
    }

    /// <summary>
    /// Clears the shared root and then builds the current car from its shop prefab, with paint,
    /// cubemap and weapons. It does nothing more when there is no current car or its data is
    /// missing.
    /// </summary>
    void InitCar()
    {
        if (mCarModelRoot != null)
        {
            MwUtil.DestroyAllChildren(mCarModelRoot.transform, false);
        }

        SCar selectedCar = SaveData.Instance.CurrentCar;

        if (selectedCar != null)
        {
            CarChasisInfo carInfo = ItemManager.Instance.GetCarData(selectedCar.carUID);

            if (carInfo != null)
            {
                string strPrefabName = "carShop/" + carInfo.shopPrefabName;
                GameObject goPrefab = Resources.Load(strPrefabName) as GameObject;

                GameObject goPlayerCarModel = GameObject.Instantiate(goPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                goPlayerCarModel.transform.parent = mCarModelRoot.transform;

                Rigidbody rb = goPlayerCarModel.GetComponent<Rigidbody>();

                if (rb != null)
                {
                    // Gravity is turned off so the display model stays in place instead of
                    // falling.
                    rb.useGravity = false;
                }

                CarDiffuseColorSetter colorSetter = goPlayerCarModel.GetComponentsInChildren<CarDiffuseColorSetter>(true)[0];

                if (colorSetter != null)
                {
                    colorSetter.SetNightMode(false, false);
                    colorSetter.SetColor(SaveData.Instance.GetCarPaintInfo(selectedCar.carUID));
                    colorSetter.cubemap = defaultCubemap;
                    colorSetter.InitCubemap();
                }

                // Attaches a weapon only for slots whose inventory index resolves to an item, so
                // empty slots are skipped.
                for (int ii = 0; ii < SCar.WEAPON_SLOT_COUNT; ii++)
                {
                    SItemData itemData;
                    if (SaveData.Instance.GetItemDataByInventoryIndex(selectedCar.arrWeaponIndices[ii], out itemData))
                        WeaponAttacher.AttachWeapon(goPlayerCarModel.transform, null, itemData.index, ii);
                }
            }
        }
    }

    void RefreshAllUI()
    {
        RefreshUserName();
        RefreshCash();
        RefreshStarScore();
    }

    void RefreshUserName()
    {
        mLbUserName.text = SaveData.Instance.PlayerName;
    }

    /// <summary>
    /// The deferred half of Awake's ID binding, run when sign-in completes after this scene
    /// started; it refreshes the name label right away because the UI already exists.
    /// </summary>
    void AuthenticateSuccess()
    {
        if (SaveData.Instance.PlayerID == string.Empty)
        {
            SaveData.Instance.PlayerID = SocialManager.Instance.UserID;
            if (SaveData.Instance.PlayerName == "PLAYER") SaveData.Instance.PlayerName = SocialManager.Instance.UserName;
            SaveData.Instance.Save();
            RefreshUserName();
        }
        else
        {
            if (SaveData.Instance.PlayerID != SocialManager.Instance.UserID)
            {
                ShowSocialIdIsDifferent();
            }
        }
    }

    void RefreshCash()
    {
        // "N0" adds group separators and no decimals, so 1234567 shows as 1,234,567 in an English
        // culture.
        mLbCash.text = SaveData.Instance.Cash.ToString("N0");
    }

    void RefreshStarScore()
    {
        // Each track is worth 5 stars, so with 12 tracks the label reads "score / 60".
        mLbStarScore.text = SaveData.Instance.StarScore.ToString() + " / " + (CommonData.Instance.GetAllTrackList().Count * 5).ToString();
    }

    /// <summary>
    /// Reads the page number from the centered child's name, the integer after the first ':'. Only
    /// pages 1 and 2 move the indicator.
    /// </summary>
    void SpecialOfferSwipeStarted()
    {
        if(mSpecialOfferSwipeViewCenter.centeredObject != null)
        {
            string strName = mSpecialOfferSwipeViewCenter.centeredObject.name;

            string[] arrSplit = strName.Split(':');
            int iViewIndex = int.Parse(arrSplit[1]);

            if(iViewIndex > 0 && iViewIndex <= 2)
                RefreshSpecialOfferSwipeViewIndicator(iViewIndex);
        }
    }

    void RefreshSpecialOfferSwipeViewIndicator(int viewIndex)
    {
        // Maps page 1 and page 2 to the middle of the first and second halves of the slider: with
        // 5 steps the unit is 0.25, so page 1 gives 0.25 and page 2 gives 0.75.
        float fUnit = 1.0f / (mSpecialOfferPageSlider.numberOfSteps - 1);
        mSpecialOfferPageSlider.value = fUnit + ((viewIndex - 1) * (fUnit * 2.0f));
    }

    void Update()
    {
        // While a scene loads, the loading screen is shown once and then fed the async progress
        // each frame.
        if(mIsLoading)
        {
            // Clamped to at least 1% only for the log line below; the loading screen gets the raw
            // progress.
            float fPercentage = Mathf.Max(mAsync.progress, 0.01f);

            if (UILoadingScreen.Instance != null)
            {
                if (!UILoadingScreen.Instance.IsShow)
                {
                    if (!isNextTutorial)
                    {
                        UILoadingScreen.Instance.Show();
                    }
                    else
                    {
                        TrackInfo trackInfo = CommonData.Instance.GetTrackData(1);

                        if (trackInfo != null)
                        {
                            UILoadingScreen.Instance.ShowRaceInfo(trackInfo.name, string.Empty, 0, 0, string.Empty, 0, false, string.Empty, false, string.Empty, string.Empty, "loading_engine");
                        }
                        else
                            UILoadingScreen.Instance.Show();
                    }
                }

                // Once the load is done, the bar is set to full and polling stops.
                if (mAsync.isDone)
                {
                    UILoadingScreen.Instance.Progress(1.0f);
                    mIsLoading = false;
                }
                else
                {
                    UILoadingScreen.Instance.Progress(mAsync.progress);
                }
            }

            Debug.Log("LOADING..." + ((int)(fPercentage * 100)).ToString());
        }
        else
        {
            // Escape closes the topmost layer in order: a message box that is not blocking, then
            // settings, then the in-app store. With none open, it asks to quit.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (UIMessageBox.IsShow)
                {
                    if (!UIMessageBox.IsBlockBox)
                        UIMessageBox.Hide();
                }
                else if (UIGameSettings.Instance.IsShow)
                {
                    UIGameSettings.Instance.OnBtnClose();
                }
                else if (UIInAppStore.Instance.IsShow)
                {
                    UIInAppStore.Instance.OnButtonClose();
                }
                else
                {
                    UIMessageBox.Show(Localization.Get("MSG_EXIT_TITLE"), Localization.Get("MSG_EXIT_BODY"), Localization.Get("MSG_YES"), Localization.Get("MSG_NO"),
                                      (response) =>
                                      {
                                          if (response)
                                          {
                                              Application.Quit();
                                          }
                                          else { }
                                      });
                }
            }
        }
    }

    /// <summary>
    /// The orbit camera rotates only while the background collider is held, and stops on release.
    /// </summary>
    void OnPressBackground(GameObject go, bool press)
    {
        if (itsKGFOrbitCam != null)
        {
            itsKGFOrbitCam.SetRotationEnable(press);
        }
    }

    public void OnBtnUserName()
    {
        ShowProfile();
    }

    public void OnBtnCloseProfileWindow()
    {
        HideProfile();
    }

    public void OnBtnAchievementsClicked()
    {
        SocialManager.Instance.ShowAchievementsUI();
    }

    /// <summary>
    /// Opens an external store page through Application.OpenURL.
    /// </summary>
    public void OnBtnMW3Clicked()
    {
        string mw3StoreUrl = "https://play.google.com/store/apps/details?id=com.melteto.MetalWars3";
        Application.OpenURL(mw3StoreUrl);
    }

    /// <summary>
    /// Does nothing until the store manager reports it is initialised, because the offer labels
    /// read prices from Unibill.
    /// </summary>
    public void OnBtnSpecialOffer()
    {
        if (!StoreManager.Instance.Initialised)
            return;

        ShowSpecialOffer();
    }

    public void OnBtnCloseSpecialOffer()
    {
        HideSpecialOffer();
    }

    /// <summary>
    /// Paired with RemoveUnibillHandlers; ShowSpecialOffer adds the handlers and HideSpecialOffer
    /// removes them, so purchase events only reach this screen while the offer is open.
    /// </summary>
    private void AddUnibillHandlers()
    {
        if (mIsHandlerAdded)
        {
            return;
        }

        mIsHandlerAdded = true;

        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
    }

    private void RemoveUnibillHandlers()
    {
        if (!mIsHandlerAdded)
        {
            return;
        }

        mIsHandlerAdded = false;

        Unibiller.onPurchaseFailed -= onFailed;
        Unibiller.onPurchaseCompleteEvent -= onPurchased;
    }

    /// <summary>
    /// Refreshes cash and the bundle labels so a bought bundle shows as owned, then replaces the
    /// waiting box with a completion message.
    /// </summary>
    private void PurchaseComplete()
    {
        RefreshCash();
        RefreshSpecialOffer();
        UIMessageBox.Hide();
        UIMessageBox.Show(Localization.Get("MSG_PURCHASE_COMPLETE_TITLE"), Localization.Get("MSG_PURCHASE_COMPLETE_BODY"), Localization.Get("MSG_OK"), (response) => { });
    }

    private void onPurchased(PurchaseEvent e)
    {
        PurchaseComplete();
    }

    /// <summary>
    /// Only closes the waiting box opened by the bundle button; it shows no error message.
    /// </summary>
    private void onFailed(PurchaseFailedEvent e)
    {
        UIMessageBox.Hide();
    }


    /// <summary>
    /// The six bundle buttons share one pattern. An owned pack returns at once; otherwise a waiting
    /// box is shown and the store purchase for that bundle's product ID starts. The box is closed
    /// by onPurchased or onFailed.
    /// </summary>
    public void OnBtnBundleE()
    {
        Debug.Log("OnBtnBundleE");

        if (SaveData.Instance.IsOwnedCarPack(CarChasisInfo.CAR_CLASS.E))
        {
            return;
        }

        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classebundle");
    }

    public void OnBtnBundleD()
    {
        Debug.Log("OnBtnBundleD");

        if (SaveData.Instance.IsOwnedCarPack(CarChasisInfo.CAR_CLASS.D))
        {
            return;
        }

        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classdbundle");
    }

    public void OnBtnBundleC()
    {
        Debug.Log("OnBtnBundleC");

        if (SaveData.Instance.IsOwnedCarPack(CarChasisInfo.CAR_CLASS.C))
        {
            return;
        }

        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classcbundle");
    }

    public void OnBtnBundleB()
    {
        Debug.Log("OnBtnBundleB");

        if (SaveData.Instance.IsOwnedCarPack(CarChasisInfo.CAR_CLASS.B))
        {
            return;
        }

        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classbbundle");
    }

    public void OnBtnBundleA()
    {
        Debug.Log("OnBtnBundleA");

        if (SaveData.Instance.IsOwnedCarPack(CarChasisInfo.CAR_CLASS.A))
        {
            return;
        }

        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classabundle");
    }

    public void OnBtnBundleAll()
    {
        Debug.Log("OnBtnBundleAll");

        if (SaveData.Instance.IsOwnedCarPack(CarChasisInfo.CAR_CLASS.ALL))
        {
            return;
        }

        UIMessageBox.Show(Localization.Get("MSG_WAITING_FOR_STORE_BODY"), (response) => { });
        StoreManager.Instance.BeginPurchase("com.melteto.MetalRacer.classall");
    }

    /// <summary>
    /// Fills each bundle's labels. The "before" flag shows the summed prices of the class items and
    /// unit items it covers, and the "after" flag shows the bundle's real price. The price label
    /// shows that price, or "owned".
    /// </summary>
    void RefreshSpecialOffer()
    {
        PurchasableItem[] items = Unibiller.AllNonConsumablePurchasableItems;

        if (items != null)
        {
            // Index 0 collects all five class prices; indexes 1 to 5 collect one class each plus
            // one consumable item.
            int[] arrOriginalPrice = new int[6];

            for (int ii = 0; ii < 6; ii++)
            {
                arrOriginalPrice[ii] = 0;
            }

            foreach (PurchasableItem item in items)
            {
                string strItemID = item.Id;
                // Keeps the text after the last '.', or the whole ID if there is no dot, since
                // LastIndexOf then returns -1.
                strItemID = strItemID.Substring(strItemID.LastIndexOf(".") + 1);

                if (strItemID == "classa")
                {
                    // Prices are cut to whole units, so a price of 2.99 adds 2.
                    arrOriginalPrice[1] += (int)item.priceInLocalCurrency;
                    arrOriginalPrice[0] += (int)item.priceInLocalCurrency;
                }
                else if (strItemID == "classb")
                {
                    arrOriginalPrice[2] += (int)item.priceInLocalCurrency;
                    arrOriginalPrice[0] += (int)item.priceInLocalCurrency;
                }
                else if (strItemID == "classc")
                {
                    arrOriginalPrice[3] += (int)item.priceInLocalCurrency;
                    arrOriginalPrice[0] += (int)item.priceInLocalCurrency;
                }
                else if (strItemID == "classd")
                {
                    arrOriginalPrice[4] += (int)item.priceInLocalCurrency;
                    arrOriginalPrice[0] += (int)item.priceInLocalCurrency;
                }
                else if (strItemID == "classe")
                {
                    arrOriginalPrice[5] += (int)item.priceInLocalCurrency;
                    arrOriginalPrice[0] += (int)item.priceInLocalCurrency;
                }
            }

            PurchasableItem[] licenses = Unibiller.AllConsumablePurchasableItems;

            foreach (PurchasableItem license in licenses)
            {
                string strItemID = license.Id;
                strItemID = strItemID.Substring(strItemID.LastIndexOf(".") + 1);

                // Each of these consumables adds its price only to its one class slot, never to
                // index 0.
                if (strItemID == "mcunit1v2")
                {
                    arrOriginalPrice[5] += (int)license.priceInLocalCurrency;
                }
                else if (strItemID == "mcunit2v2")
                {
                    arrOriginalPrice[4] += (int)license.priceInLocalCurrency;
                }
                else if (strItemID == "mcunit5v2")
                {
                    arrOriginalPrice[3] += (int)license.priceInLocalCurrency;
                }
                else if (strItemID == "mcunit10v2")
                {
                    arrOriginalPrice[2] += (int)license.priceInLocalCurrency;
                }
                else if (strItemID == "mcunit20v2")
                {
                    arrOriginalPrice[1] += (int)license.priceInLocalCurrency;
                }
            }

            // A second pass over the non-consumables, this time matching the bundle IDs; class
            // items and unknown IDs are skipped by the continue.
            foreach (PurchasableItem item in items)
            {
                string strItemID = item.Id;
                strItemID = strItemID.Substring(strItemID.LastIndexOf(".") + 1);

                int iNameIndex = -1;
                CarChasisInfo.CAR_CLASS eCarClass = CarChasisInfo.CAR_CLASS.NONE;

                if (strItemID == "classall")
                {
                    iNameIndex = 0;
                    eCarClass = CarChasisInfo.CAR_CLASS.ALL;
                }
                else if (strItemID == "classabundle")
                {
                    iNameIndex = 1;
                    eCarClass = CarChasisInfo.CAR_CLASS.A;
                }
                else if (strItemID == "classbbundle")
                {
                    iNameIndex = 2;
                    eCarClass = CarChasisInfo.CAR_CLASS.B;
                }
                else if (strItemID == "classcbundle")
                {
                    iNameIndex = 3;
                    eCarClass = CarChasisInfo.CAR_CLASS.C;
                }
                else if (strItemID == "classdbundle")
                {
                    iNameIndex = 4;
                    eCarClass = CarChasisInfo.CAR_CLASS.D;
                }
                else if (strItemID == "classebundle")
                {
                    iNameIndex = 5;
                    eCarClass = CarChasisInfo.CAR_CLASS.E;
                }
                else
                {
                    continue;
                }

                string localizedPriceWithoutNumber = string.Empty;

                if (!string.IsNullOrEmpty(item.localizedPriceString))
                {
                    // Removes digits, commas and periods to keep only the currency text, so
                    // "$4.99" becomes "$" and the flag reads, for example, "$12".
                    localizedPriceWithoutNumber = Regex.Replace(item.localizedPriceString, "[0-9,.]+", string.Empty);
                }

                mArrLbFlagBeforePrice[iNameIndex].text = localizedPriceWithoutNumber + arrOriginalPrice[iNameIndex].ToString();
                mArrLbFlagAfterPrice[iNameIndex].text = item.localizedPriceString;

                if (!SaveData.Instance.IsOwnedCarPack(eCarClass))
                {
                    mArrLbPriceBundle[iNameIndex].text = item.localizedPriceString;
                }
                else
                {
                    mArrLbPriceBundle[iNameIndex].text = Localization.Get("LB_OWNED");
                }
            }
        }
    }

    /// <summary>
    /// Subscribes to purchases and fills the labels before the window opens, so the prices are
    /// current when it appears.
    /// </summary>
    void ShowSpecialOffer()
    {
        AddUnibillHandlers();
        MasterAudio.PlaySoundAndForget("ui_dialogueBox");

        RefreshSpecialOffer();
        StartCoroutine("ShowSpecialOfferWindow");
        mIsShowSpecialOfferWindow = true;
        mIsProcessingSpecialOfferWindow = true;
    }

    /// <summary>
    /// Fades the frame from 0 to its cached alpha. After 0.1 s the main window slides from
    /// ScreenWidth/24 to zero and fades in over 0.3 s, then the processing flag is cleared.
    /// </summary>
    IEnumerator ShowSpecialOfferWindow()
    {
        NGUITools.SetActive(mTrRootSpecialOffer.gameObject, true);
        if (mSpecialOfferWindowFrameAlpha < 0)
        {
            mSpecialOfferWindowFrameAlpha = mTrSpecialOfferWindowFrame.GetComponent<UISprite>().alpha;
        }

        mTrSpecialOfferWindowFrame.GetComponent<UISprite>().alpha = 0.0f;

        Vector3 mainWindowPos = mTrSpecialOfferMainWindow.localPosition;
        mainWindowPos.x = UITools.ScreenWidth / 24.0f;
        mTrSpecialOfferMainWindow.localPosition = mainWindowPos;
        mTrSpecialOfferMainWindow.GetComponent<UIWidget>().alpha = 0.0f;

        // Stops any running tween on the object first, so a fast reopen does not leave two tweens
        // fighting over the same alpha.
        iTween.Stop(mTrSpecialOfferWindowFrame.gameObject);
        iTween.ValueTo(
          mTrSpecialOfferWindowFrame.gameObject,
           iTween.Hash("from", 0.0f, "to", mSpecialOfferWindowFrameAlpha, "time", 0.3f, "onupdate", (Action<float>)((float x) => { mTrSpecialOfferWindowFrame.GetComponent<UISprite>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );
        yield return new WaitForSeconds(0.1f);

        iTween.Stop(mTrSpecialOfferMainWindow.gameObject);
        iTween.MoveTo(
          mTrSpecialOfferMainWindow.gameObject,
           iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutQuint)
        );
        iTween.ValueTo(
          mTrSpecialOfferMainWindow.gameObject,
           iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.3f, "onupdate", (Action<float>)((float x) => { mTrSpecialOfferMainWindow.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.linear)
        );
        yield return new WaitForSeconds(0.3f);

        mIsProcessingSpecialOfferWindow = false;
    }

    void HideSpecialOffer()
    {
        // Unsubscribes before deactivating, so a late purchase event cannot refresh labels of a
        // hidden window.
        RemoveUnibillHandlers();
        NGUITools.SetActive(mTrRootSpecialOffer.gameObject, false);
        mIsShowSpecialOfferWindow = false;
    }

    public void OnBtnTestClicked()
    {
    }

    /// <summary>
    /// Sets the tutorial flag before the hide coroutine, because Update reads it when the loading
    /// screen appears.
    /// </summary>
    public void OnBtnPlayTutorial()
    {
        isNextTutorial = true;
        StartCoroutine("StartHideUI", "LoadTutorialScene");
    }

    /// <summary>
    /// After confirmation, it resets the save through TestingInit and reloads this scene through
    /// the usual hide sequence.
    /// </summary>
    public void OnBtnClearSave()
    {
        UIMessageBox.Show(Localization.Get("MSG_NOTICE_TITLE"), "Are you sure you want to delete the save file?", Localization.Get("MSG_YES"), Localization.Get("MSG_NO"),
                          (response) =>
                          {
                              if (response)
                              {
                                  // 데이타 초기화를 하고
                                  SaveData.Instance.TestingInit();

                                  // 다시 로딩한다
                                  StartCoroutine("StartHideUI", "LoadMyself");
                              }
                              else { }
                          });
    }

    /// <summary>
    /// Marks the game rated and saves before opening the rating page, so the prompt state is stored
    /// even if the app is left.
    /// </summary>
    void ShowRateMessageBox()
    {
        UIMessageBox.ShowRate(Localization.Get("MSG_RATE_TITLE"), Localization.Get("MSG_RATE_BODY"), Localization.Get("MSG_YES"), Localization.Get("LB_NOT_NOW"),
                                      (response) =>
                                      {
                                          if (response)
                                          {
                                              SaveData.Instance.SetRated();
                                              SaveData.Instance.Save();
                                              CommonData.Instance.OpenRateMR();
                                          }
                                          else { }
                                      });
    }

    /// <summary>
    /// The label shows the action the button will take: "LOCK PAINTS" while paints are temporarily
    /// unlocked, "UNLOCK PAINTS" otherwise.
    /// </summary>
    void CheckUnlockPaintsButton()
    {
        Transform trBtnPaintToggle = mTRUIRoot.FindChildRecursive("BtnUnlockAllPaints");
        UILabel labelPaintLocked = (trBtnPaintToggle.GetComponentsInChildren<UILabel>(true))[0];
        if (labelPaintLocked != null)
        {
            if (SaveData.Instance.IsUnlockedAllPaintsTemporary())
            {
                labelPaintLocked.text = "LOCK PAINTS";
            }
            else
            {
                labelPaintLocked.text = "UNLOCK PAINTS";
            }
        }
    }

    /// <summary>
    /// Toggles first, then rereads the state, so the label always matches the stored flag.
    /// </summary>
    public void OnBtnUnlockAllPaints()
    {
        SaveData.Instance.UnlockAllPaintsTemporaryToggle();
        CheckUnlockPaintsButton();
    }

    /// <summary>
    /// Same pattern as the paints button, reading the seasons flag from CommonData.
    /// </summary>
    void CheckUnlockSeasonsButton()
    {
        Transform trBtnSeasonToggle = mTRUIRoot.FindChildRecursive("BtnUnlockSeasons");
        UILabel labelSeasonLocked = (trBtnSeasonToggle.GetComponentsInChildren<UILabel>(true))[0];
        if (labelSeasonLocked != null)
        {
            if (CommonData.Instance.IsUnlockedAllSeasonsTemporary())
            {
                labelSeasonLocked.text = "LOCK SEASONS";
            }
            else
            {
                labelSeasonLocked.text = "UNLOCK SEASONS";
            }
        }
    }

    public void OnBtnUnlockAllSeasons()
    {
        CommonData.Instance.UnlockAllSeasonssTemporaryToggle();
        CheckUnlockSeasonsButton();
    }

    /// <summary>
    /// The second argument picks which store view opens; the Car Packs button passes true.
    /// </summary>
    public void OnBtnStoreClicked()
    {
        UIInAppStore.Instance.Show(gameObject, false);
    }

    public void OnBtnCarStoreClicked()
    {
        StartCoroutine("StartHideUI", "LoadCarStoreScene");
    }

    public void OnBtnCarPacksClicked()
    {
        UIInAppStore.Instance.Show(gameObject, true);
    }

    public void OnBtnGarageClicked()
    {
        StartCoroutine("StartHideUI", "LoadGarageScene");
    }

    /// <summary>
    /// On the first visit, the new-player flag is cleared and saved before the prompt, so the
    /// tutorial question is asked only once whatever the answer.
    /// </summary>
    public void OnBtnCareerClicked()
    {
        if (SaveData.Instance.IsNewToMetalRacer)
        {
            SaveData.Instance.IsNewToMetalRacer = false;
            SaveData.Instance.Save();

            UIMessageBox.Show(Localization.Get("MSG_TUTORIAL_TITLE"), Localization.Get("MSG_TUTORIAL_BODY"), Localization.Get("MSG_YES"), Localization.Get("MSG_NO"),
                              (response) =>
                              {
                                  if (response)
                                  {
                                      isNextTutorial = true;
                                      StartCoroutine("StartHideUI", "LoadTutorialScene");
                                  }
                                  else
                                  {
                                      StartCoroutine("StartHideUI", "LoadCareerScene");
                                  }
                              });
        }
        else
        {
            StartCoroutine("StartHideUI", "LoadCareerScene");
        }
    }

    public void OnBtnSettingsClicked()
    {
        UIGameSettings.Instance.Show(gameObject, false);
    }

    /// <summary>
    /// Runs the intro with input blocked. Every panel goes to alpha 0, the screen fades in over 0.3
    /// s, and the bar frame grows out. Then the status bar and the panels slide in one after
    /// another, 0.1 s apart.
    /// </summary>
    IEnumerator StartShowUI()
    {
        BlockInput.Enable();

        mSprStatusOuterBarFrame.rightAnchor.relative = 0.0f;
        mTrRootMW3.GetComponent<UIWidget>().alpha = 0.0f;
        mTrRootCarPacks.GetComponent<UIWidget>().alpha = 0.0f;
        mTrRootGarage.GetComponent<UIWidget>().alpha = 0.0f;
        mTrRootCareer.GetComponent<UIWidget>().alpha = 0.0f;

        float fadeTime = 0.3f;
        FadeScreen.FadeTo(1.0f, 0.0f, fadeTime);
        yield return new WaitForSeconds(fadeTime);

        iTween.Stop(mTRRootStatusOuterBarFrame.gameObject);
        iTween.ValueTo(
          mTRRootStatusOuterBarFrame.gameObject,
           iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f, "onupdate", (Action<float>)((float x) => { mSprStatusOuterBarFrame.rightAnchor.relative = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );

        yield return new WaitForSeconds(0.2f);

        float timeToShow = 0.3f;

        ShowStatusBar();

        iTween.Stop(mTrRootCareer.gameObject);
        iTween.MoveTo(
          mTrRootCareer.gameObject,
           iTween.Hash("position", Vector3.zero, "islocal", true, "time", timeToShow, "easetype", iTween.EaseType.easeOutQuint)
        );
        iTween.ValueTo(
          mTrRootCareer.gameObject,
           iTween.Hash("from", 0.0f, "to", 1.0f, "time", timeToShow, "onupdate", (Action<float>)((float x) => { mTrRootCareer.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );

        iTween.Stop(mTrRootGarage.gameObject);
        iTween.MoveTo(
          mTrRootGarage.gameObject,
           iTween.Hash("position", Vector3.zero, "islocal", true, "time", timeToShow, "delay", 0.1f, "easetype", iTween.EaseType.easeOutQuint)
        );
        iTween.ValueTo(
          mTrRootGarage.gameObject,
           iTween.Hash("from", 0.0f, "to", 1.0f, "time", timeToShow, "delay", 0.1f, "onupdate", (Action<float>)((float x) => { mTrRootGarage.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );

        iTween.Stop(mTrRootCarPacks.gameObject);
        iTween.MoveTo(
          mTrRootCarPacks.gameObject,
           iTween.Hash("position", Vector3.zero, "islocal", true, "time", timeToShow, "delay", 0.2f, "easetype", iTween.EaseType.easeOutQuint)
        );
        iTween.ValueTo(
          mTrRootCarPacks.gameObject,
           iTween.Hash("from", 0.0f, "to", 1.0f, "time", timeToShow, "delay", 0.2f, "onupdate", (Action<float>)((float x) => { mTrRootCarPacks.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );

        iTween.Stop(mTrRootMW3.gameObject);
        iTween.ValueTo(
          mTrRootMW3.gameObject,
           iTween.Hash("from", 0.0f, "to", 1.0f, "time", timeToShow, "onupdate", (Action<float>)((float x) => { mTrRootMW3.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );

        // Waits 0.5 s, the last panel's 0.2 s delay plus its 0.3 s tween, so input unblocks only
        // after all panels have arrived.
        yield return new WaitForSeconds(timeToShow + 0.2f);

        BlockInput.Disable();

        // At most one popup opens here; if the daily bonus is shown, the special offer is chained
        // from OnBtnCloseDailyBonus instead.
        if (mIsSocialIdDifferent)
        {
            ShowSocialIdIsDifferent();
        }
        else if (SaveData.Instance.CheckDailyBonusPlayDate())
        {
            ShowDailyBonus();
        }
        else if (!SaveData.Instance.IsSpecialOffered)
        {
            // The flag is saved before the window opens, so the automatic offer appears only once
            // per save.
            SaveData.Instance.IsSpecialOffered = true;
            SaveData.Instance.Save();
            ShowSpecialOffer();
        }

        if (itsKGFOrbitCam != null)
        {
            itsKGFOrbitCam.itsTarget.itsPositionSpeed = 4.0f;
            itsKGFOrbitCam.itsTarget.itsRotationSpeed = 4.0f;
            itsKGFOrbitCam.SetRotationEnable(false);
        }
    }

    /// <summary>
    /// Plays the intro in reverse, fades to black and then calls the method named by functionName
    /// through Invoke. The name must match a parameterless method on this class, such as
    /// LoadGarageScene.
    /// </summary>
    IEnumerator StartHideUI(string functionName)
    {
        BlockInput.Enable();

        HideStatusBar();

        iTween.Stop(mTrRootCareer.gameObject);

        Vector3 tarPos3 = mTrRootCareer.localPosition;
        // Each panel returns to the same ScreenHeight/-12 offset Start used, keeping its current
        // x.
        tarPos3.y = UITools.ScreenHeight / -12.0f;

        iTween.MoveTo(
          mTrRootCareer.gameObject,
           iTween.Hash("position", tarPos3, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutQuint)
        );
        iTween.ValueTo(
          mTrRootCareer.gameObject,
           iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.3f, "onupdate", (Action<float>)((float x) => { mTrRootCareer.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );

        iTween.Stop(mTrRootGarage.gameObject);

        Vector3 tarPos2 = mTrRootGarage.localPosition;
        tarPos2.y = UITools.ScreenHeight / -12.0f;

        iTween.MoveTo(
          mTrRootGarage.gameObject,
           iTween.Hash("position", tarPos2, "islocal", true, "time", 0.3f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutQuint)
        );
        iTween.ValueTo(
          mTrRootGarage.gameObject,
           iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.3f, "delay", 0.1f, "onupdate", (Action<float>)((float x) => { mTrRootGarage.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );

        iTween.Stop(mTrRootCarPacks.gameObject);

        Vector3 tarPos = mTrRootCarPacks.localPosition;
        tarPos.y = UITools.ScreenHeight / -12.0f;

        iTween.MoveTo(
          mTrRootCarPacks.gameObject,
           iTween.Hash("position", tarPos, "islocal", true, "time", 0.3f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutQuint)
        );
        iTween.ValueTo(
          mTrRootCarPacks.gameObject,
           iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.3f, "delay", 0.2f, "onupdate", (Action<float>)((float x) => { mTrRootCarPacks.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );

        iTween.Stop(mTrRootMW3.gameObject);
        iTween.ValueTo(
          mTrRootMW3.gameObject,
           iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.3f, "onupdate", (Action<float>)((float x) => { mTrRootMW3.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );

        yield return new WaitForSeconds(0.3f);

        // Tweens the left anchor this time, so the frame closes from the opposite side to how
        // StartShowUI opened it.
        iTween.Stop(mTRRootStatusOuterBarFrame.gameObject);
        iTween.ValueTo(
          mTRRootStatusOuterBarFrame.gameObject,
           iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f, "onupdate", (Action<float>)((float x) => { mSprStatusOuterBarFrame.leftAnchor.relative = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );

        yield return new WaitForSeconds(0.3f);

        float fadeTime = 0.3f;
        FadeScreen.FadeTo(0.0f, 1.0f, fadeTime);
        // The load starts about 1 s after the call: 0.3 s of panel tweens, 0.3 s for the frame,
        // and 0.4 s for the fade and its margin.
        yield return new WaitForSeconds(fadeTime + 0.1f);
        
        Invoke(functionName, 0);

        BlockInput.Disable();
    }

    /// <summary>
    /// Closes any open message box first so the conflict notice is the one shown; the body is
    /// formatted with the saved player name.
    /// </summary>
    void ShowSocialIdIsDifferent()
    {
        UIMessageBox.Hide();

        UIMessageBox.Show(Localization.Get("MSG_ACCOUNT_CONFLICT_TITLE"),
                          string.Format(Localization.Get("MSG_ACCOUNT_CONFLICT_BODY"), SaveData.Instance.PlayerName),
                          Localization.Get("MSG_OK"), (response) => { });
    }

    /// <summary>
    /// Marks days 1 through DailyBonus as reached and restyles the current day's label. With
    /// DailyBonus 3, RootDay1 to RootDay3 show their RootToday marker and day 3 gets the gradient
    /// and outline.
    /// </summary>
    void ShowDailyBonus()
    {
        NGUITools.SetActive(mTrRootDailyBonus.gameObject, true);

        for (int ii = 1; ii <= SaveData.Instance.DailyBonus; ii++)
        {
            Transform dayRoot = mTrRootDailyBonus.FindChildRecursive("RootDay" + ii.ToString());
            Transform todayRoot = dayRoot.FindChildRecursive("RootToday");
            NGUITools.SetActive(todayRoot.gameObject, true);

            if (ii == SaveData.Instance.DailyBonus)
            {
                Transform trLabelDay = dayRoot.FindChildRecursive("LabelDay");
                UILabel labelDay = trLabelDay.GetComponentInChildren<UILabel>();
                labelDay.applyGradient = true;
                labelDay.gradientTop = new Color(112.0f / 255.0f, 240.0f / 255.0f, 255.0f / 255.0f);
                labelDay.gradientBottom = new Color(181.0f / 255.0f, 251.0f / 255.0f, 255.0f / 255.0f);
                labelDay.effectStyle = UILabel.Effect.Outline;
                labelDay.effectDistance = new Vector2(2.0f, 2.0f);
                labelDay.effectColor = new Color(19.0f / 255.0f, 21.0f / 255.0f, 155.0f / 255.0f);
            }
        }
    }

    /// <summary>
    /// Closing the bonus chains to the one-time special offer, the next popup StartShowUI would
    /// have shown.
    /// </summary>
    public void OnBtnCloseDailyBonus()
    {
        NGUITools.SetActive(mTrRootDailyBonus.gameObject, false);

        if (!SaveData.Instance.IsSpecialOffered)
        {
            SaveData.Instance.IsSpecialOffered = true;
            SaveData.Instance.Save();
            ShowSpecialOffer();
        }
    }

    /// <summary>
    /// Moves the bar from its hidden y of 80 to zero and fades it in over 0.5 s.
    /// </summary>
    void ShowStatusBar()
    {
        iTween.Stop(mTRRootStatusBar.gameObject);

        float fTime = 0.5f;

        iTween.MoveTo(
          mTRRootStatusBar.gameObject,
           iTween.Hash("position", Vector3.zero, "islocal", true, "time", fTime, "easetype", iTween.EaseType.easeOutQuint)
        );
        iTween.ValueTo(
          mTRRootStatusBar.gameObject,
           iTween.Hash("from", 0.0f, "to", 1.0f, "time", fTime, "onupdate", (Action<float>)((float x) => { mTRRootStatusBar.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.linear)
        );
    }

    void HideStatusBar()
    {
        iTween.Stop(mTRRootStatusBar.gameObject);

        Vector3 posTarget = mTRRootStatusBar.localPosition;
        posTarget.y = 80.0f;

        float fTime = 0.5f;

        iTween.MoveTo(
          mTRRootStatusBar.gameObject,
           iTween.Hash("position", posTarget, "islocal", true, "time", fTime, "easetype", iTween.EaseType.easeOutQuint)
        );
        iTween.ValueTo(
          mTRRootStatusBar.gameObject,
           iTween.Hash("from", 1.0f, "to", 0.0f, "time", fTime, "onupdate", (Action<float>)((float x) => { mTRRootStatusBar.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );
    }

    /// <summary>
    /// Fills every profile label from the save before starting the show coroutine, so the window
    /// never appears with old values.
    /// </summary>
    void ShowProfile()
    {
        MasterAudio.PlaySoundAndForget("ui_dialogueBox");

        mLbProfileName.text = SaveData.Instance.PlayerName;

        TimeSpan playTimeSpan = TimeSpan.FromSeconds(SaveData.Instance.PlayTime);
        string strFormatDays = Localization.Get("LB_REMAIN_TIME_DAYS");
        string strFormatHours = Localization.Get("LB_REMAIN_TIME_HOURS");
        // Shows days, hours and minutes once play time reaches a day, otherwise hours, minutes and
        // seconds. For example, 90061 seconds is 1 day, 1 hour, 1 minute.
        if (playTimeSpan.Days > 0)
        {
            mLbProfileTotalPlayTime.text = string.Format(strFormatDays, playTimeSpan.Days, playTimeSpan.Hours, playTimeSpan.Minutes);
        }
        else
        {
            mLbProfileTotalPlayTime.text = string.Format(strFormatHours, playTimeSpan.Hours, playTimeSpan.Minutes, playTimeSpan.Seconds);
        }
        mLbProfileLastPlayed.text = SaveData.Instance.LastPlayedTime.ToString();
        // Passing NONE as the class gives the full car list, which is the total in "owned /
        // total".
        List<KeyValuePair<int, CarChasisInfo>> carList = ItemManager.Instance.GetCarList(CarChasisInfo.CAR_CLASS.NONE);
        mLbProfileCarsOwned.text = SaveData.Instance.CarCount.ToString() + " / " + carList.Count.ToString();
        mLbProfileKill.text = SaveData.Instance.KillCount.ToString();
        mLbProfileRam.text = SaveData.Instance.RamCount.ToString();

        mLbProfileFavoriteCar.text = "-";
        mLbProfileFavoriteWeapon.text = "-";

        KeyValuePair<int, int> favCarUID = SaveData.Instance.GetFavoriteCarUID();

        // A key of 0 means no favourite, so the label keeps its "-".
        if (favCarUID.Key != 0)
        {
            CarChasisInfo carInfo = ItemManager.Instance.GetCarData(favCarUID.Key);
            if (carInfo != null)
                mLbProfileFavoriteCar.text = carInfo.partName;
        }

        KeyValuePair<int, int> favWeaponID = SaveData.Instance.GetFavoriteWeaponID();

        if (favWeaponID.Key != 0)
        {
            BasePartInfo info = ItemManager.Instance.GetItemByIndex<WeaponPartInfo>(favWeaponID.Key);
            if (info != null)
                mLbProfileFavoriteWeapon.text = info.partName;
        }

        mLbProfileTotalRaces.text = SaveData.Instance.RaceCountTotal.ToString("N0");
        // The same star ratio as the status bar, 5 stars per track, given as a 0 to 1 slider
        // value.
        mSlProfileCareerProgress.value = (float)SaveData.Instance.StarScore / (float)(CommonData.Instance.GetAllTrackList().Count * 5);

        StartCoroutine("ShowProfileWindow");
        mIsShowProfileWindow = true;
        mIsProcessingProfileWindow = true;
    }

    /// <summary>
    /// Same sequence as ShowSpecialOfferWindow, using the profile frame's own cached alpha.
    /// </summary>
    IEnumerator ShowProfileWindow()
    {
        NGUITools.SetActive(mTrRootProfile.gameObject, true);
        if (mProfileWindowFrameAlpha < 0)
        {
            mProfileWindowFrameAlpha = mTrProfileWindowFrame.GetComponent<UISprite>().alpha;
        }

        mTrProfileWindowFrame.GetComponent<UISprite>().alpha = 0.0f;

        Vector3 mainWindowPos = mTrProfileMainWindow.localPosition;
        mainWindowPos.x = UITools.ScreenWidth / 24.0f;
        mTrProfileMainWindow.localPosition = mainWindowPos;
        mTrProfileMainWindow.GetComponent<UIWidget>().alpha = 0.0f;

        iTween.Stop(mTrProfileWindowFrame.gameObject);
        iTween.ValueTo(
          mTrProfileWindowFrame.gameObject,
           iTween.Hash("from", 0.0f, "to", mProfileWindowFrameAlpha, "time", 0.3f, "onupdate", (Action<float>)((float x) => { mTrProfileWindowFrame.GetComponent<UISprite>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint)
        );
        yield return new WaitForSeconds(0.1f);

        iTween.Stop(mTrProfileMainWindow.gameObject);
        iTween.MoveTo(
          mTrProfileMainWindow.gameObject,
           iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutQuint)
        );
        iTween.ValueTo(
          mTrProfileMainWindow.gameObject,
           iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.3f, "onupdate", (Action<float>)((float x) => { mTrProfileMainWindow.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.linear)
        );
        // Together these waits make 0.3 s, the length of the main window's tweens.
        yield return new WaitForSeconds(0.1f);

        yield return new WaitForSeconds(0.2f);

        mIsProcessingProfileWindow = false;
    }

    void HideProfile()
    {
        NGUITools.SetActive(mTrRootProfile.gameObject, false);
        mIsShowProfileWindow = false;
    }

    /// <summary>
    /// Acts only if visual quality changed. It applies the level the quality check picks, from 0
    /// for Low to 3 for Highest, then reloads this scene. Unknown results keep index 1, and
    /// QualitySettings must define at least 4 levels.
    /// </summary>
    public void OnBtnCloseSettings()
    {
        if (GameSettings.Instance.IsVisualQualityChanged)
        {
            GameSettings.Instance.IsVisualQualityChanged = false;

            int bestQualityIndex = 1;
            MwQuality bestQuality = MwQualityCheck.GetQuality();
            switch (bestQuality)
            {
                case MwQuality.Highest: bestQualityIndex = 3; break;
                case MwQuality.High: bestQualityIndex = 2; break;
                case MwQuality.Medium: bestQualityIndex = 1; break;
                case MwQuality.Low: bestQualityIndex = 0; break;
            }

            string[] arrQualityNames = QualitySettings.names;
            QualitySettings.SetQualityLevel(bestQualityIndex);
            Debug.Log("QualitySettings.SetQualityLevel = " + arrQualityNames[bestQualityIndex]);
            // Set again after changing the level, matching the value Awake sets.
            QualitySettings.lodBias = 2.0f;
            StartCoroutine("StartHideUI", "LoadMyself");
        }
    }

    /// <summary>
    /// Each Load* method is called only by name from StartHideUI; setting mIsLoading hands control
    /// to Update, which watches mAsync.
    /// </summary>
    private void LoadCarStoreScene()
    {
        mIsLoading = true;
        mAsync = Application.LoadLevelAsync("carstore");
        System.GC.Collect();
    }

    private void LoadGarageScene()
    {
        // The mode is stored in CommonData before loading, so the next scene can read it.
        CommonData.Instance.GarageMode = CommonData.GARAGE_MODE.GARAGE;
        mIsLoading = true;
        mAsync = Application.LoadLevelAsync("garage");
        System.GC.Collect();
    }

    private void LoadCareerScene()
    {
        CommonData.Instance.TrackSelectMode = CommonData.TRACK_SELECT_MODE.FROM_MAIN;
        mIsLoading = true;
        mAsync = Application.LoadLevelAsync("mapselect");
        System.GC.Collect();
    }

    private void LoadTutorialScene()
    {
        // The shared car root is destroyed and cleared, so Awake builds a fresh one the next time
        // this scene opens.
        Destroy(CommonData.Instance.CarModelRoot);
        CommonData.Instance.CarModelRoot = null;
        CommonData.Instance.TutorialMode = true;
        mIsLoading = true;
        string strSceneName = string.Empty;

        // Loads the scene of track 1; if that track has no data, the scene name stays empty.
        TrackInfo trackInfo = CommonData.Instance.GetTrackData(1);
        if (trackInfo != null)
            strSceneName = trackInfo.sceneName;

        mAsync = Application.LoadLevelAsync(strSceneName);
        System.GC.Collect();
    }

    /// <summary>
    /// Reloads this scene, which runs Awake and Start again with the current save and settings.
    /// </summary>
    private void LoadMyself()
    {
        mIsLoading = true;
        mAsync = Application.LoadLevelAsync("main");
        System.GC.Collect();
    }
}
