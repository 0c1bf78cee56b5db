/*
 * Runs a car showroom screen: it keeps one selected car id, spawns that car's shop model under a
 * root object that persists across scenes, and fills NGUI labels, gauges and a class popup from
 * the item and save data for that id. Awake finds every UI node by name and loads the first car.
 * Start then refreshes the UI and runs either a fade-in or, when a recommended car is pending, a
 * three-part camera flight that ends on a buy screen. Browse, class and popup handlers change the
 * id, then call LoadCar and RefreshAllUI in that order. Buying spends cash, saves and plays the
 * flight; leaving hides the UI and starts an async scene load that Update reports on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Unibill;
using DarkTonic.MasterAudio;

public class carstore : MonoBehaviour
{
    /// <summary>
    /// Sets the size of the per-upgrade UI arrays declared below.
    /// </summary>
    private const int UPGRADE_TYPE_COUNT = 4;

    public KGFOrbitCam itsKGFOrbitCam;

    Transform mTRUIRoot;
    UILabel mLbCash;
    UILabel mLbOwnState;

    UILabel[] mArrLbBtnUpgradeLevel = new UILabel[UPGRADE_TYPE_COUNT];
    UILabel[] mArrLbBtnUpgradeCost = new UILabel[UPGRADE_TYPE_COUNT];
    UILabel mLbUpgradeCarName;
    UILabel[] mArrLbUpgradeCurrent = new UILabel[UPGRADE_TYPE_COUNT];
    UILabel[] mArrLbUpgradeNext = new UILabel[UPGRADE_TYPE_COUNT];
    Transform[] mArrTrUpgradeSprCash = new Transform[UPGRADE_TYPE_COUNT];
    Transform[] mArrTrUpgradeArrow = new Transform[UPGRADE_TYPE_COUNT];
    UISprite[] mArrSprUpgradeProgBase = new UISprite[UPGRADE_TYPE_COUNT];
    UISlider[] mArrProgUpgrade = new UISlider[UPGRADE_TYPE_COUNT];

    CameraPathBezierAnimator startCameraPath1;
    CameraPathBezierAnimator startCameraPath2;
    CameraPathBezierAnimator startCameraPath3;

    Transform mTRRootMainScreen;
    Transform mTRRootCarInfoScreen;
    Transform mTrRootRecommendCarBuyScreen;
    UILabel mLbRecommendCarName;

    Transform mTRRootStatusBar;
    Transform mTRRootStatusOuterBarFrame;
    UISprite mSprStatusOuterBarFrame;

    Transform mTRRootCarInfo;

    /// <summary>
    /// Sized by the enum's MAX, so it holds one slot per CAR_INFO entry; currently that is only
    /// LOAD, giving a length of 1.
    /// </summary>
    UILabel[] mArrCarInfoLabel = new UILabel[(int)CAR_INFO.MAX];
    /// <summary>
    /// Holds one slot per upgrade stat (AP, ACCEL, SPEED, GRIP), so its length is 4. Index i here
    /// lines up with the UI objects whose names end in i + 1.
    /// </summary>
    UILabel[] mArrCarUpInfoLabel = new UILabel[(int)CAR_UP_INFO.MAX];
    UILabel mLbCarName;

    UISprite[] mArrSprCarUpProgBase = new UISprite[(int)CAR_UP_INFO.MAX];
    UISlider[] mArrCarUpInfoProg = new UISlider[(int)CAR_UP_INFO.MAX];

    GameObject moBtnBuyCar;
    UILabel mLbBuyCar;

    UIPopupList mPopupListClass;

    /// <summary>
    /// MIN and MAX bound the fill loops in Awake and RefreshDashboard. An entry added before MAX
    /// grows the arrays and loops, and needs a matching "LabelCarState" child in the scene.
    /// </summary>
    private enum CAR_INFO
    {
        MIN = 0,
        LOAD = MIN,

        MAX,
    };

    /// <summary>
    /// The numeric value of each entry doubles as the stat index passed to GetValue, GetUnitString
    /// and GetMaxUpgradeLevel. Reordering the entries therefore changes which stat each row shows.
    /// </summary>
    private enum CAR_UP_INFO
    {
        MIN = 0,
        AP = MIN,
        ACCEL,
        SPEED,
        GRIP,

        MAX,
    };

    /// <summary>
    /// Id of the car currently on display, which may be a car the player does not own. LoadCar,
    /// every Refresh method and the buy handlers all read it, so it must be set before any of them
    /// is called.
    /// </summary>
    int mCurCarUID;

    /// <summary>
    /// Shared with CommonData so the same root survives scene changes. LoadCar clears its children
    /// before adding a new model.
    /// </summary>
    GameObject mCarModelRoot = null;

    UIKeyNavigation mKeyNavBack;
    /// <summary>
    /// Set by the two scene-load methods and polled by Update while mIsLoading is true.
    /// </summary>
    AsyncOperation mAsync;
    bool mIsLoading;

    void OnDestroy()
    {
        // The purchase event belongs to Unibiller rather than to this object. Removing the handler
        // stops a destroyed showroom from still receiving purchase callbacks.
        SaveData.Instance.SaveToCloud(null);
        Unibiller.onPurchaseCompleteEvent -= onPurchased;
    }

    void Awake()
    {
        // Never sleep
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // IAP
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        
        // Setting Car Model
        if (CommonData.Instance.CarModelRoot == null)
        {
            CommonData.Instance.CarModelRoot = Instantiate(Resources.Load("RootCarModel") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            DontDestroyOnLoad(CommonData.Instance.CarModelRoot);
        }
        mCarModelRoot = CommonData.Instance.CarModelRoot;
        
        // Decidi l'auto consigliata
        mCurCarUID = SaveData.START_CAR_UID;
        // A value of -1 means no recommendation is pending. Start later resets it to -1, so the
        // recommendation flow runs only once.
        if (CommonData.Instance.RecommendedCarUID != -1)
        {
            mCurCarUID = CommonData.Instance.RecommendedCarUID;
        }
        
        // Search UI Root
        // Try finding camera in each root GameObject
        foreach (UIRoot rootUi in UIRoot.list)
        {
            
            Camera currentCamera = rootUi.GetComponentInChildren<Camera>();
            
            // Screen is the right one
            if (currentCamera.orthographic)
            {
                // Exctract the Transform and quit loop
                mTRUIRoot = rootUi.gameObject.transform;
                break;
            }
            
        }
        
        // Main screen navigation buttons
        mTRRootMainScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootMainScreen");
        mTRRootCarInfoScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootCarInfoScreen");

        // Setting Recommend UI
        mTrRootRecommendCarBuyScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootRecommendBuyCarScreen");
        Transform trRecomCarName = MwUtil.FindChildRecursive(mTrRootRecommendCarBuyScreen, "LabelCarName");
        mLbRecommendCarName = trRecomCarName.GetComponent<UILabel>();
        // The recommend buy screen stays hidden until PlayCameraRecommend finishes its flight.
        NGUITools.SetActive(mTrRootRecommendCarBuyScreen.gameObject, false);

        // Setting car info
        mTRRootCarInfo = MwUtil.FindChildRecursive(mTRRootCarInfoScreen, "RootCarInfo");
        Transform trLabelCarName = MwUtil.FindChildRecursive(mTRRootCarInfo, "LabelCarName");
        mLbCarName = trLabelCarName.GetComponent<UILabel>();

        Transform trBtnBuyCar = MwUtil.FindChildRecursive(mTRRootMainScreen, "BtnBuyCar");
        moBtnBuyCar = trBtnBuyCar.gameObject;
        Transform trBuyCarCost = MwUtil.FindChildRecursive(trBtnBuyCar, "LabelCost");
        // Passing true includes inactive children, so the label is found even while the button is
        // switched off on the next line.
        mLbBuyCar = trBuyCarCost.GetComponentsInChildren<UILabel>(true)[0];
        // LoadCar runs at the end of Awake and decides whether this button is shown.
        NGUITools.SetActive(moBtnBuyCar, false);

        // Binds each info label by index. For i = 0 the search name is "LabelCarState1".
        for (int i = (int)CAR_INFO.MIN; i < (int)CAR_INFO.MAX; ++i)
        {
            mArrCarInfoLabel[i] =
                MwUtil.FindChildRecursive(mTRRootCarInfo, "LabelCarState" + (i + 1).ToString()).
                GetComponentsInChildren<UILabel>(true)[0];
        }

        // For each stat i (0 to 3) this binds three nodes whose names end in i + 1. For example,
        // GRIP (3) binds "LabelCarStateUp4", "ProgStateBase4" and "ProgStateUp4".
        for (int i = (int)CAR_UP_INFO.MIN; i < (int)CAR_UP_INFO.MAX; ++i)
        {
            // Label.
            mArrCarUpInfoLabel[i] =
                MwUtil.FindChildRecursive(mTRRootCarInfo, "LabelCarStateUp" + (i + 1).ToString()).
                GetComponentsInChildren<UILabel>(true)[0];

            // Progress Bar
            mArrSprCarUpProgBase[i] =
                MwUtil.FindChildRecursive(mTRRootCarInfo, "ProgStateBase" + (i + 1).ToString()).
                GetComponentsInChildren<UISprite>(true)[0];
            mArrCarUpInfoProg[i] =
                MwUtil.FindChildRecursive(mTRRootCarInfo, "ProgStateUp" + (i + 1).ToString()).
                GetComponentsInChildren<UISlider>(true)[0];
        }

        // Back button
        Transform trBackButton = MwUtil.FindChildRecursive(mTRUIRoot, "BtnBack");
        mKeyNavBack = trBackButton.GetComponent<UIKeyNavigation>();

        // Setting up Status UI
        mTRRootStatusBar = MwUtil.FindChildRecursive(mTRUIRoot, "RootStatusBar");
        Vector3 localStatusBarPos = mTRRootStatusBar.localPosition;
        // Starts the status bar 80 units above its resting spot. ShowStatusBar slides it down to y
        // = 0, and HideStatusBar sends it back to 80.
        localStatusBarPos.y = 80.0f;
        mTRRootStatusBar.localPosition = localStatusBarPos;
        mTRRootStatusOuterBarFrame = MwUtil.FindChildRecursive(mTRUIRoot, "RootStatusOuterBarFrame");
        mSprStatusOuterBarFrame = mTRRootStatusOuterBarFrame.GetComponentsInChildren<UISprite>(true)[0];


        // Setting up popup list
        Transform trPopupListClass = MwUtil.FindChildRecursive(mTRRootMainScreen, "PopupListClass");
        mPopupListClass = trPopupListClass.GetComponent<UIPopupList>();

        // Get own state label
        Transform trBtnCash = MwUtil.FindChildRecursive(mTRRootStatusBar, "BtnCash");
        mLbCash = trBtnCash.GetComponentsInChildren<UILabel>(true)[0];
        Transform trOwnState = MwUtil.FindChildRecursive(mTRRootStatusBar, "LabelCarOwnState");
        mLbOwnState = trOwnState.GetComponent<UILabel>();

        // Setting EventListener
        GameObject backgroundColliderObject = MwUtil.FindChildRecursive(mTRUIRoot, "BackgroundCollider").gameObject;
        UIEventListener eventListener = UIEventListener.Get(backgroundColliderObject);
        // Touching the background toggles orbit rotation; see OnPressBackground.
        eventListener.onPress = OnPressBackground;

        // Setting camera path animation
        GameObject cameraPathObject = GameObject.Find("StartCameraPath1");
        if (cameraPathObject)
        {
            startCameraPath1 = cameraPathObject.GetComponent<CameraPathBezierAnimator>();
        }

        cameraPathObject = GameObject.Find("StartCameraPath2");
        if (cameraPathObject)
        {
            startCameraPath2 = cameraPathObject.GetComponent<CameraPathBezierAnimator>();
        }

        cameraPathObject = GameObject.Find("StartCameraPath3");
        if (cameraPathObject)
        {
            startCameraPath3 = cameraPathObject.GetComponent<CameraPathBezierAnimator>();
        }

        // load starting car
        LoadCar();
    }

    void Start()
    {
        RefreshAllUI();

        // Sets the ambient RGB to a flat 0.55 grey and keeps the existing alpha.
        float amtOfBump = 0.55f;
        Color renderColor = RenderSettings.ambientLight;
        renderColor.r = amtOfBump;
        renderColor.g = amtOfBump;
        renderColor.b = amtOfBump;
        RenderSettings.ambientLight = renderColor;

        // Clearing the id before starting the coroutine means that returning to this scene later
        // takes the normal StartShowUI path.
        if (CommonData.Instance.RecommendedCarUID != -1)
        {
            CommonData.Instance.RecommendedCarUID = -1;
            // Coroutines are started by name, which lets them be stopped by the same string.
            StartCoroutine("PlayCameraRecommend");
        }
        else
        {
            StartCoroutine("StartShowUI");
        }
    }

    /// <summary>
    /// Load current car
    /// </summary>
    void LoadCar()
    {
        if (mCarModelRoot != null)
        {
            // Clears the previous model first so that only one car sits under the root.
            MwUtil.DestroyAllChildren(mCarModelRoot.transform, false);
        }

		CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        
        // An id with no car data leaves the root empty and the buy button in its previous state.
        if (carInfo != null)
        {
            GameObject car = Instantiate(Resources.Load("carShop/" + carInfo.shopPrefabName) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            
            // Rigidbody per fermare l'auto
            Rigidbody carRigidbody = car.GetComponent<Rigidbody>();
            // With gravity off, the shop model stays at the origin instead of falling.
            if (carRigidbody != null)
            	carRigidbody.useGravity = false;
            
            car.transform.parent = mCarModelRoot.transform;
            CarDiffuseColorSetter setter = car.GetComponentsInChildren<CarDiffuseColorSetter>(true)[0];
            if (setter != null)
            {
                // Applies night mode, the saved paint for this car id, and the cubemap from the
                // inspector field defaultCubemap, in that order. InitCubemap comes after the
                // cubemap is assigned.
                setter.SetNightMode(true, true);
                setter.SetColor(SaveData.Instance.GetCarPaintInfo(mCurCarUID));
                setter.cubemap = defaultCubemap;
                setter.InitCubemap();
            }

            SCar ownCarInfo = SaveData.Instance.GetCarByUID(mCurCarUID);
            // Owned cars hide the buy button. Unowned cars show it with the price formatted with
            // thousands separators, for example 125000 becomes "125,000".
            if (ownCarInfo != null)
            {
                NGUITools.SetActive(moBtnBuyCar, false, false);
            }
            else
            {
                NGUITools.SetActive(moBtnBuyCar, true, false);
                mLbBuyCar.text = carInfo.price.ToString("N0");
            }
        }
    }

    /// <summary>
    /// Each step reads mCurCarUID itself, so this must run after any change to the selected car.
    /// </summary>
    void RefreshAllUI()
    {
        RefreshClassButton();
        RefreshCash();
        RefreshCarNameLabel();
        RefreshOwnStateLabel();
        RefreshDashboard();
    }

    void onPurchased(Unibill.PurchaseEvent e)
    {
        // Cash and ownership may have changed through the store, so all labels are redrawn first.
        RefreshAllUI();

        // Buy Car
        if (e.PurchasedItem.Id.Contains("com.melteto.MetalRacer.class"))
        {
            if (SaveData.Instance.GetCarByUID(mCurCarUID) != null && moBtnBuyCar.activeSelf)
            {
                NGUITools.SetActive(moBtnBuyCar, false, false);
            }
        }
    }

    /// <summary>
    /// Writes the display text for the car's class into the popup. A class outside A to E leaves
    /// the popup value unchanged.
    /// </summary>
    void RefreshClassButton()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            switch (carInfo.carClass)
            {
                case CarChasisInfo.CAR_CLASS.A:
                    mPopupListClass.value = "CLASS A";
                    break;
                case CarChasisInfo.CAR_CLASS.B:
                    mPopupListClass.value = "CLASS B";
                    break;
                case CarChasisInfo.CAR_CLASS.C:
                    mPopupListClass.value = "CLASS C";
                    break;
                case CarChasisInfo.CAR_CLASS.D:
                    mPopupListClass.value = "CLASS D";
                    break;
                case CarChasisInfo.CAR_CLASS.E:
                    mPopupListClass.value = "CLASS E";
                    break;
            }
        }
    }

    void RefreshCash()
    {
        mLbCash.text = SaveData.Instance.Cash.ToString("N0");
    }

    void RefreshCarNameLabel()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo == null)
        {
            return;
        }

        mLbCarName.text = carInfo.partName;
        // The recommend screen shows the same name, so both labels are kept in step.
        mLbRecommendCarName.text = carInfo.partName;
    }

    /// <summary>
    /// Counts how many cars of the current car's class the save data owns. Example: owning 2 of 5
    /// class B cars gives "2 / 5".
    /// </summary>
    void RefreshOwnStateLabel()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo == null)
        {
            return;
        }

        List<KeyValuePair<int, CarChasisInfo>> carList = ItemManager.Instance.GetCarList(carInfo.carClass);
        int carTotalCount = carList.Count;
        int ownedCarCount = 0;
        foreach (var kv in carList)
        {
            if(SaveData.Instance.GetCarByUID(kv.Key) != null)
            {
                ownedCarCount++;
            }
        }

        mLbOwnState.text = ownedCarCount.ToString() + " / " + carTotalCount.ToString();
    }

    /// <summary>
    /// Fills the stat labels with the base values (upgrade entry 0) and animates a gauge for each
    /// stat. The gauge has a base bar whose length comes from the stat value and an upgrade bar
    /// whose length comes from the maximum upgrade level.
    /// </summary>
    void RefreshDashboard()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo == null)
        {
            return;
        }

        float levelApProg = 0.0f;
        
        // Weight
        float supportWeight = carInfo.supportWeight;

        for (int i = (int)CAR_UP_INFO.MIN; i < (int)CAR_UP_INFO.MAX; ++i)
        {
            // Text is the stat value followed by its unit string, both chosen by index i.
            mArrCarUpInfoLabel[i].text =
                carInfo.updradeList[0].GetValue(i).ToString() + " " +
                UpgradeInfo.GetUnitString(i);
        }

		// The index works out to 0, which is the only CAR_INFO slot.
		mArrCarInfoLabel[(int)CAR_INFO.LOAD - (int)CAR_INFO.MIN].text = supportWeight.ToString();

        for (int i = 0; i < (int)CAR_UP_INFO.MAX; i++)
        {
            // Sets the upgrade bar's target width below: 12 units per level, so a maxLevel of 5
            // gives 60.
            int maxLevel = carInfo.GetMaxUpgradeLevel(i);

            // Gague
            UISprite sprProgBase = mArrSprCarUpProgBase[i].transform.GetComponent<UISprite>();

            // The loop index covers 0 to 3, so each pass hits one of the four cases below and the
            // default of 100 is always overwritten. Each stat passes its own constants to
            // RemapVal; for AP and ACCEL the first pair runs downward (500 to 100, 10 to 4).
            float minGague = 100;
            float curValue = carInfo.updradeList[0].GetValue(i);
            switch (i)
            {
                case (int)CAR_UP_INFO.AP:
                    minGague = MwUtil.RemapVal(curValue, 500, 100, 50, 90);
                    break;
                case (int)CAR_UP_INFO.ACCEL:
                    minGague = MwUtil.RemapVal(curValue, 10, 4, 40, 60);
                    break;
                case (int)CAR_UP_INFO.SPEED:
                    minGague = MwUtil.RemapVal(curValue, 170, 300, 30, 70);
                    break;
                case (int)CAR_UP_INFO.GRIP:
                    minGague = MwUtil.RemapVal(curValue, 1.1f, 1.5f, 40, 60);
                    break;
                default:
                    break;
            }

            UIWidget wgtProgUp = mArrCarUpInfoProg[i].transform.GetComponent<UIWidget>();
            // Stopping any running tweens on this object first keeps quick car changes from
            // stacking tweens. Both ValueTo calls below are attached to the same object.
            iTween.Stop(sprProgBase.gameObject);
            // Moves the base bar's right edge to a point minGague units past its left edge. The
            // lambda also pins the upgrade bar's left edge to that right edge, so the two bars
            // stay joined while animating.
            iTween.ValueTo(sprProgBase.gameObject, iTween.Hash("from", (float)sprProgBase.rightAnchor.absolute,
                                                               "to", (float)sprProgBase.leftAnchor.absolute + minGague,
                                                               "time", 0.4f,
                                                               "onupdate", (Action<float>)((float x) =>
                                                               {
                                                                   sprProgBase.rightAnchor.absolute = (int)x;

                                                                   wgtProgUp.leftAnchor.absolute =
                                                                       sprProgBase.rightAnchor.absolute;
                                                               }),
                                                               "easetype", iTween.EaseType.easeOutExpo));

            // Grows or shrinks the upgrade bar from its current width to the level-based width.
            // Its right edge is measured from the left edge that the tween above keeps moving.
            iTween.ValueTo(sprProgBase.gameObject, iTween.Hash("from", (float)(wgtProgUp.width),
                                                               "to", (float)(12 * maxLevel),
                                                               "time", 0.4f,
                                                               "onupdate", (Action<float>)((float x) =>
                                                               {
                                                                   wgtProgUp.rightAnchor.absolute =
                                                                       wgtProgUp.leftAnchor.absolute + (int)x;
                                                               }),
                                                               "easetype", iTween.EaseType.easeOutExpo));

            // The slider fill is reset to empty, so only the widths set by the tweens are visible.
            mArrCarUpInfoProg[i].value = 0.0f;
        }
    }

    /// <summary>
    /// Intro sequence when no recommendation is pending. It puts the panels at their off-screen
    /// start, fades in from black, sweeps the outer frame, then slides and fades the three panels
    /// in together, blocking input for the whole run.
    /// </summary>
    IEnumerator StartShowUI()
    {
        mSprStatusOuterBarFrame.alpha = 1.0f;
        // A right anchor of 0 hides the frame; ShowStatusOuterBarFrame animates it up to 1.
        mSprStatusOuterBarFrame.rightAnchor.relative = 0.0f;

        Vector3 carInfoPos = mTRRootCarInfoScreen.localPosition;
        // The car info panel starts 1/12 of the screen height above rest and the main panel the
        // same distance below. With a height of 720 that is +60 and -60; the Show methods move
        // both to 0.
        carInfoPos.y = UITools.ScreenHeight / 12f;
        mTRRootCarInfoScreen.localPosition = carInfoPos;
        mTRRootCarInfoScreen.GetComponent<UIWidget>().alpha = 0.0f;
        Vector3 mainScrPos = mTRRootMainScreen.localPosition;
        mainScrPos.y = UITools.ScreenHeight / -12f;
        mTRRootMainScreen.localPosition = mainScrPos;
        mTRRootMainScreen.GetComponent<UIWidget>().alpha = 0.0f;

        BlockInput.Enable();

        float fadeTime = 0.3f;
        FadeScreen.FadeTo(1, 0, fadeTime);
        // Waits for the fade to finish before any panel moves.
        yield return new WaitForSeconds(fadeTime);

        ShowStatusOuterBarFrame(0.5f);
        // The 0.3 s wait is shorter than the 0.5 s frame tween, so the panels start while the
        // frame is still opening.
        yield return new WaitForSeconds(0.3f);

        float timeToShow = 0.5f;
        ShowStatusBar(timeToShow);
        ShowCarInfoScreen(timeToShow);
        ShowMainScreen(timeToShow);
        yield return new WaitForSeconds(timeToShow);

        BlockInput.Disable();

        // Runs only after the panels are in place, which leaves rotation off until the background
        // is pressed.
        InitOrbitCam();
    }

    void InitOrbitCam()
    {
        if (itsKGFOrbitCam != null)
        {
            // Sets the orbit target's follow speeds and leaves rotation disabled;
            // OnPressBackground turns it on while the background is held.
            itsKGFOrbitCam.itsTarget.itsPositionSpeed = 4.0f;
            itsKGFOrbitCam.itsTarget.itsRotationSpeed = 4.0f;

            itsKGFOrbitCam.SetRotationEnable(false);
        }
    }

    /// <summary>
    /// Exit sequence: it plays the hide animations, fades to black, then calls the method named by
    /// functionName on this object. OnBtnBackClicked passes "LoadMainScene", so the string must
    /// match a method of this class.
    /// </summary>
    IEnumerator StartHideUI(string functionName)
    {
        BlockInput.Enable();

        HideStatusBar();

        float timeToHide = 0.5f;
        HideStatusOuterBarFrame(timeToHide);
        HideCarInfoScreen(timeToHide);
        HideMainScreen(timeToHide);

        // Waiting 0.2 s lets the panel tweens start before the fade begins; the fade overlaps the
        // rest of them.
        yield return new WaitForSeconds(0.2f);

        float fadeTime = 0.3f;
        FadeScreen.FadeTo(0, 1, fadeTime);
        // The extra 0.2 s keeps the screen fully black before the scene switch.
        yield return new WaitForSeconds(fadeTime + 0.2f);

        Invoke(functionName, 0.0f);
        
        BlockInput.Disable();
    }

    /// <summary>
    /// Slides the status bar from wherever it is to local zero and fades its widget alpha linearly
    /// from 0 to 1 over the same time.
    /// </summary>
    void ShowStatusBar(float timeToMove)
    {
        iTween.Stop(mTRRootStatusBar.gameObject);
        iTween.MoveTo(mTRRootStatusBar.gameObject, iTween.Hash("position", new Vector3(0, 0, 0),
                                                               "islocal", true,
                                                               "time", timeToMove,
                                                               "easetype", iTween.EaseType.easeOutQuint));

        iTween.ValueTo(mTRRootStatusBar.gameObject, iTween.Hash("from", 0.0f,
                                                                "to", 1.0f,
                                                                "time", timeToMove,
                                                                "onupdate", (Action<float>)((float x) =>
                                                                {
                                                                    mTRRootStatusBar.
                                                                    GetComponent<UIWidget>().alpha = x;
                                                                }),
                                                                "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Reveals the outer frame by moving its right anchor from 0 to 1. Callers reset the anchors
    /// before this so the sweep starts from an empty frame.
    /// </summary>
    void ShowStatusOuterBarFrame(float timeToShow)
    {
        mSprStatusOuterBarFrame.alpha = 1.0f;

        iTween.Stop(mTRRootStatusOuterBarFrame.gameObject);
        iTween.ValueTo(mTRRootStatusOuterBarFrame.gameObject, iTween.Hash("from", 0.0f,
                                                                          "to", 1.0f,
                                                                          "time", timeToShow,
                                                                          "onupdate", (Action<float>)((float x) =>
                                                                          {
                                                                                mSprStatusOuterBarFrame.
                                                                                rightAnchor.relative = x;
                                                                          }),
                                                                          "easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Moves the car info panel to local zero and fades it in. Callers must first place it at its
    /// start offset, as StartShowUI and ShowUIForPlayCamera do.
    /// </summary>
    void ShowCarInfoScreen(float timeToShow)
    {
        iTween.Stop(mTRRootCarInfoScreen.gameObject);
        iTween.MoveTo(mTRRootCarInfoScreen.gameObject, iTween.Hash("position", new Vector3(0, 0, 0),
                                                                   "islocal", true,
                                                                   "time", timeToShow,
                                                                   "easetype", iTween.EaseType.easeOutQuint));

        iTween.ValueTo(mTRRootCarInfoScreen.gameObject, iTween.Hash("from", 0.0f,
                                                                    "to", 1.0f,
                                                                    "time", timeToShow,
                                                                    "onupdate", (Action<float>)((float x) =>
                                                                    {
                                                                            mTRRootCarInfoScreen.
                                                                                GetComponent<UIWidget>().alpha = x;
                                                                    }),
                                                                    "easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Same as ShowCarInfoScreen but for the main screen, which enters from below.
    /// </summary>
    void ShowMainScreen(float timeToShow)
    {
        iTween.Stop(mTRRootMainScreen.gameObject);
        iTween.MoveTo(mTRRootMainScreen.gameObject, iTween.Hash("position", new Vector3(0, 0, 0),
                                                                "islocal", true,
                                                                "time", timeToShow,
                                                                "easetype", iTween.EaseType.easeOutQuint));

        iTween.ValueTo(mTRRootMainScreen.gameObject, iTween.Hash("from", 0.0f,
                                                                 "to", 1.0f,
                                                                 "time", timeToShow,
                                                                 "onupdate", (Action<float>)((float x) =>
                                                                 {
                                                                        mTRRootMainScreen.
                                                                            GetComponent<UIWidget>().alpha = x;
                                                                 }),
                                                                 "easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Reverses ShowStatusBar: it moves the bar back to y = 80 and fades it out. It uses a fixed
    /// 0.5 s duration, unlike the other Hide methods.
    /// </summary>
    void HideStatusBar()
    {
        iTween.Stop(mTRRootStatusBar.gameObject);

        Vector3 endPos = mTRRootStatusBar.localPosition;
        endPos.y = 80;

        float time = 0.5f;
        iTween.MoveTo(mTRRootStatusBar.gameObject, iTween.Hash("position", endPos,
                                                               "islocal", true,
                                                               "time", time,
                                                               "easetype", iTween.EaseType.easeOutQuint));

        iTween.ValueTo(mTRRootStatusBar.gameObject, iTween.Hash("from", 1.0f,
                                                                "to", 0.0f,
                                                                "time", time,
                                                                "onupdate", (Action<float>)((float x) =>
                                                                {
                                                                        mTRRootStatusBar.
                                                                            GetComponent<UIWidget>().alpha = x;
                                                                }),
                                                                "easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Hides the frame by moving its left anchor from 0 to 1 while the right anchor stays at 1, so
    /// the frame closes toward the right. ShowUIForPlayCamera resets both anchors before showing it
    /// again.
    /// </summary>
    void HideStatusOuterBarFrame(float timeToHide)
    {
        mSprStatusOuterBarFrame.alpha = 1.0f;

        iTween.Stop(mTRRootStatusOuterBarFrame.gameObject);
        iTween.ValueTo(mTRRootStatusOuterBarFrame.gameObject, iTween.Hash("from", 0.0f,
                                                                          "to", 1.0f,
                                                                          "time", timeToHide,
                                                                          "onupdate", (Action<float>)((float x) =>
                                                                          {
                                                                                mSprStatusOuterBarFrame.
                                                                                leftAnchor.relative = x;
                                                                          }),
                                                                          "easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Sends the car info panel down by 1/12 of the screen height and fades it out. This is the
    /// opposite side from where it enters.
    /// </summary>
    void HideCarInfoScreen(float timeToHide)
    {
        Vector3 endCarStatePos = mTRRootCarInfoScreen.localPosition;
        endCarStatePos.y = UITools.ScreenHeight / -12f;

        iTween.Stop(mTRRootCarInfoScreen.gameObject);
        iTween.MoveTo(mTRRootCarInfoScreen.gameObject, iTween.Hash("position", endCarStatePos,
                                                                   "islocal", true,
                                                                   "time", timeToHide,
                                                                   "easetype", iTween.EaseType.easeOutQuint));

        iTween.ValueTo(mTRRootCarInfoScreen.gameObject, iTween.Hash("from", 1.0f,
                                                                    "to", 0.0f,
                                                                    "time", timeToHide,
                                                                    "onupdate", (Action<float>)((float x) =>
                                                                    {
                                                                            mTRRootCarInfoScreen.
                                                                                GetComponent<UIWidget>().alpha = x;
                                                                    }),
                                                                    "easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Sends the main screen up by 1/12 of the screen height and fades it out. This is the opposite
    /// side from where it enters.
    /// </summary>
    void HideMainScreen(float timeToHide)
    {
        Vector3 endMenuScreenPos = mTRRootMainScreen.localPosition;
        endMenuScreenPos.y = UITools.ScreenHeight / 12f;

        iTween.Stop(mTRRootMainScreen.gameObject);
        iTween.MoveTo(mTRRootMainScreen.gameObject, iTween.Hash("position", endMenuScreenPos,
                                                                "islocal", true,
                                                                "time", timeToHide,
                                                                "easetype", iTween.EaseType.easeOutQuint));

        iTween.ValueTo(mTRRootMainScreen.gameObject, iTween.Hash("from", 1.0f,
                                                                 "to", 0.0f,
                                                                 "time", timeToHide,
                                                                 "onupdate", (Action<float>)((float x) =>
                                                                 {
                                                                    mTRRootMainScreen.
                                                                            GetComponent<UIWidget>().alpha = x;
                                                                 }),
                                                                 "easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Class button handlers. Choosing the class already shown does nothing. Otherwise the first
    /// car of that class in the full list is selected, and RefreshAllUI runs even when no car of
    /// that class exists and the id is left unchanged.
    /// </summary>
    public void OnBtnClassAClicked()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            if (carInfo.carClass == CarChasisInfo.CAR_CLASS.A)
            {
                return;
            }

            // LoadCar is called inside ChangeSelectedCarFromClass only when a matching car is
            // found.
            ChangeSelectedCarFromClass(CarChasisInfo.CAR_CLASS.A);
            // The car changed, so the whole UI is refreshed.
            RefreshAllUI();
        }
    }

    public void OnBtnClassBClicked()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            if (carInfo.carClass == CarChasisInfo.CAR_CLASS.B)
            {
                return;
            }

            ChangeSelectedCarFromClass(CarChasisInfo.CAR_CLASS.B);
            RefreshAllUI();
        }
    }

    public void OnBtnClassCClicked()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            if (carInfo.carClass == CarChasisInfo.CAR_CLASS.C)
            {
                return;
            }

            ChangeSelectedCarFromClass(CarChasisInfo.CAR_CLASS.C);
            RefreshAllUI();
        }
    }

    public void OnBtnClassDClicked()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            if (carInfo.carClass == CarChasisInfo.CAR_CLASS.D)
            {
                return;
            }

            ChangeSelectedCarFromClass(CarChasisInfo.CAR_CLASS.D);
            RefreshAllUI();
        }
    }

    public void OnBtnClassEClicked()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            if (carInfo.carClass == CarChasisInfo.CAR_CLASS.E)
            {
                return;
            }

            ChangeSelectedCarFromClass(CarChasisInfo.CAR_CLASS.E);
            RefreshAllUI();
        }
    }

    /// <summary>
    /// Selects the previous car in the CAR_CLASS.NONE list, wrapping from the first to the last.
    /// With three cars, index 0 goes to index 2.
    /// </summary>
    public void OnBtnLeftClicked()
    {
        CarChasisInfo currentCarInfo = ItemManager.Instance.GetCarData(mCurCarUID);

        if (currentCarInfo == null)
        {
            return;
        }

        List<KeyValuePair<int, CarChasisInfo>> carList = ItemManager.Instance.GetCarList(CarChasisInfo.CAR_CLASS.NONE);
        // If the current id is not in the list, the loop ends without changing the selection or
        // reloading.
        for (int i = 0; i < carList.Count; i++)
        {
            if (mCurCarUID == carList[i].Key)
            {
                if (i > 0)
                {
                    mCurCarUID = carList[i - 1].Key;
                }
                else
                {
                    mCurCarUID = carList[carList.Count - 1].Key;
                }
                LoadCar();
                RefreshAllUI();
                break;
            }
        }
    }

    /// <summary>
    /// Selects the next car in the same list, wrapping from the last to the first. With three cars,
    /// index 2 goes to index 0.
    /// </summary>
    public void OnBtnRightClicked()
    {
        CarChasisInfo currentCarInfo = ItemManager.Instance.GetCarData(mCurCarUID);

        if (currentCarInfo == null)
        {
            return;
        }

        List<KeyValuePair<int, CarChasisInfo>> carList = ItemManager.Instance.GetCarList(CarChasisInfo.CAR_CLASS.NONE);
        for (int i = 0; i < carList.Count; i++)
        {
            if (mCurCarUID == carList[i].Key)
            {
                if (i < carList.Count - 1)
                {
                    mCurCarUID = carList[i + 1].Key;
                }
                else
                {
                    mCurCarUID = carList[0].Key;
                }
                LoadCar();
                RefreshAllUI();
                break;
            }
        }
    }

    public void OnBtnBackClicked()
    {
        MasterAudio.PlaySoundAndForget("ui_btn_back");
        // Runs the hide animation and then LoadMainScene through its name string.
        StartCoroutine("StartHideUI", "LoadMainScene");
    }

    /// <summary>
    /// When there is enough cash, a confirm box appears and the purchase happens only on Yes.
    /// Otherwise a second box offers the in-app store. The cash check happens before the box is
    /// shown, and the deduction happens inside the callback.
    /// </summary>
    public void OnBtnBuyCarClicked()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            if(SaveData.Instance.Cash >= carInfo.price)
            {
                UIMessageBox.Show(Localization.Get("MSG_BUY_A_CAR_TITLE"),
                                  string.Format(Localization.Get("MSG_BUY_A_CAR_BODY"),carInfo.partName) + "\n" + (carInfo.price).ToString(),
                                  Localization.Get("MSG_YES"), Localization.Get("MSG_NO"),
                                  delegate(bool response)
                { 
                    if (response)
                    {
                        MasterAudio.PlaySoundAndForget("ui_buy");
                        // The car is added and the cash taken before Save, so both changes are
                        // written in a single save.
                        SaveData.Instance.AddNewCar(mCurCarUID);
                        SaveData.Instance.Cash -= carInfo.price;
                        SaveData.Instance.Save();
                        
                        RefreshAllUI();
                        NGUITools.SetActive(moBtnBuyCar, false);
                        
                        // Passing true makes PlayCamera hide the UI first; ShowUIForPlayCamera
                        // restores it and releases input at the end.
                        StartCoroutine("PlayCamera", true);
                    }
                    else
                    {
                        // Do nothing.
                    }
                });
            }
            else
            {
                UIMessageBox.Show(Localization.Get("MSG_BUY_A_CAR_TITLE"),
                                  Localization.Get("MSG_BUY_A_CAR_NOT_ENOUGH_MC") + "\n" + Localization.Get("MSG_NOT_ENOUGH_MC_BODY"),
                                  Localization.Get("MSG_YES"), Localization.Get("MSG_NO"),
                                  delegate(bool response)
                {
                    if (response)
                    {
                        UIInAppStore.Instance.Show(gameObject);
                    }
                    else
                    {
                        // Do nothing.
                    }
                });
            }
        }
    }

    /// <summary>
    /// Skips buying from the recommend screen and goes to map select with the current selection.
    /// </summary>
    public void OnBtnRecommendNextClicked()
    {
        StartCoroutine("LoadMapSelectScene");
    }

    /// <summary>
    /// Recommend-screen version of the buy flow. It also hides the recommend screen and plays the
    /// flight without hiding the UI first. When cash is short nothing happens.
    /// </summary>
    public void OnBtnRecommendBuyCarClicked()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            if (SaveData.Instance.Cash >= carInfo.price)
            {
                UIMessageBox.Show(Localization.Get("MSG_BUY_A_CAR_TITLE"),
                                  string.Format(Localization.Get("MSG_BUY_A_CAR_BODY"), carInfo.partName) + "\n" + (carInfo.price).ToString(),
                                  Localization.Get("MSG_YES"), Localization.Get("MSG_NO"),
                                  delegate(bool response)
                {
                    if (response)
                    {
                        SaveData.Instance.AddNewCar(mCurCarUID);
                        SaveData.Instance.Cash -= carInfo.price;
                        SaveData.Instance.Save();
                        
                        RefreshAllUI();
                        NGUITools.SetActive(mTrRootRecommendCarBuyScreen.gameObject, false);
                        NGUITools.SetActive(moBtnBuyCar, false);

                        StartCoroutine("PlayCamera", false);
                        // Reapplies orbit speeds and turns rotation off, the same as after the
                        // intro.
                        InitOrbitCam();
                    }
                    else
                    {
                        // Do nothing.
                    }
                });
            }
        }
    }

    public void OnBtnStoreClicked()
    {
        UIInAppStore.Instance.Show(gameObject);
    }

    public void OnBtnTestClicked()
    {
        StartCoroutine("PlayCamera", true);
    }

    /// <summary>
    /// Flies the camera along three paths in sequence with the orbit camera off, then fades to
    /// black, re-enables the orbit camera, fades back and shows the UI. Each wait is the path's
    /// pathTime, so each Play must finish before the next Seek.
    /// </summary>
    IEnumerator PlayCamera(bool startHideUI)
    {
        if (startHideUI)
        {
            HideUIForPlayCamera();
        }

        itsKGFOrbitCam.enabled = false;

        // Play start camera path1
        startCameraPath1.Seek(0.0f);
        startCameraPath1.Play();
        yield return new WaitForSeconds(startCameraPath1.pathTime);

        // Play start camera path2
        startCameraPath2.Seek(0.0f);
        startCameraPath2.Play();
        yield return new WaitForSeconds(startCameraPath2.pathTime);

        // Play start camera path3
        float fadeTime = 0.3f;
        startCameraPath3.Seek(0.0f);
        startCameraPath3.Play();
        // Stops waiting fadeTime early so the fade to black covers the end of the last path. With
        // a pathTime of 2.0 this waits 1.7 s, then fades for 0.3 s.
        yield return new WaitForSeconds(startCameraPath3.pathTime - fadeTime);

        FadeScreen.FadeTo(0, 1, fadeTime);
        yield return new WaitForSeconds(fadeTime);

        // The orbit camera is switched back on while the screen is black, which hides the camera
        // jump.
        itsKGFOrbitCam.enabled = true;
        FadeScreen.FadeTo(1, 0, fadeTime);
        yield return new WaitForSeconds(fadeTime);

        StartCoroutine("ShowUIForPlayCamera");
    }

    /// <summary>
    /// Re-entry animation after the camera flight. It resets both frame anchors and the panel
    /// offsets, then runs the same timing as StartShowUI without the fade-in. It ends by releasing
    /// input, which pairs with the BlockInput.Enable in HideUIForPlayCamera.
    /// </summary>
    IEnumerator ShowUIForPlayCamera()
    {
        mSprStatusOuterBarFrame.alpha = 1.0f;
        mSprStatusOuterBarFrame.leftAnchor.relative = 0.0f;
        mSprStatusOuterBarFrame.rightAnchor.relative = 0.0f;
        Vector3 carInfoPos = mTRRootCarInfoScreen.localPosition;
        carInfoPos.y = UITools.ScreenHeight / 12f;
        mTRRootCarInfoScreen.localPosition = carInfoPos;
        mTRRootCarInfoScreen.GetComponent<UIWidget>().alpha = 0.0f;
        Vector3 mainScrPos = mTRRootMainScreen.localPosition;
        mainScrPos.y = UITools.ScreenHeight / -12f;
        mTRRootMainScreen.localPosition = mainScrPos;
        mTRRootMainScreen.GetComponent<UIWidget>().alpha = 0.0f;

        ShowStatusOuterBarFrame(0.5f);
        yield return new WaitForSeconds(0.3f);

        float timeToShow = 0.5f;
        ShowStatusBar(timeToShow);
        ShowCarInfoScreen(timeToShow);
        ShowMainScreen(timeToShow);
        yield return new WaitForSeconds(timeToShow);

        BlockInput.Disable();
    }

    /// <summary>
    /// Blocks input and starts every hide tween without waiting; PlayCamera starts its flight right
    /// away while the tweens run.
    /// </summary>
    void HideUIForPlayCamera()
    {
        BlockInput.Enable();

        HideStatusBar();

        float timeToHide = 0.5f;
        HideStatusOuterBarFrame(timeToHide);
        HideCarInfoScreen(timeToHide);
        HideMainScreen(timeToHide);
    }

    /// <summary>
    /// Recommended-car intro: it hides the panels and frame, fades in from black, and plays the
    /// same three-path flight as PlayCamera. It then opens the recommend buy screen instead of the
    /// normal panels and releases input.
    /// </summary>
    IEnumerator PlayCameraRecommend()
    {
        // reset ui.
        mTRRootMainScreen.GetComponent<UIWidget>().alpha = 0.0f;
        mTRRootCarInfoScreen.GetComponent<UIWidget>().alpha = 0.0f;

        mSprStatusOuterBarFrame.alpha = 0.0f;

        BlockInput.Enable();
        FadeScreen.FadeTo(1, 0, 0.3f);
        // Waits only one frame, so the flight starts while the 0.3 s fade-in is still running.
        yield return null;

        itsKGFOrbitCam.enabled = false;

        // Play start camera path1
        startCameraPath1.Seek(0.0f);
        startCameraPath1.Play();
        yield return new WaitForSeconds(startCameraPath1.pathTime);

        // Play start camera path2
        startCameraPath2.Seek(0.0f);
        startCameraPath2.Play();
        yield return new WaitForSeconds(startCameraPath2.pathTime);

        // Play start camera path3
        float fadeTime = 0.3f;
        startCameraPath3.Seek(0.0f);
        startCameraPath3.Play();
        yield return new WaitForSeconds(startCameraPath3.pathTime - fadeTime);

        FadeScreen.FadeTo(0, 1, fadeTime);
        yield return new WaitForSeconds(fadeTime);

        itsKGFOrbitCam.enabled = true;
        FadeScreen.FadeTo(1, 0, fadeTime);
        yield return new WaitForSeconds(fadeTime);

        NGUITools.SetActive(mTrRootRecommendCarBuyScreen.gameObject, true);
        BlockInput.Disable();
    }

    /// <summary>
    /// While a scene load runs, it shows the loading screen and forwards progress until the load is
    /// done. Otherwise Escape closes the top layer in priority order: message box, then store, then
    /// the back action.
    /// </summary>
    void Update()
    {
        if (mIsLoading)
        {
            // The 0.01 floor affects only the logged percentage; the loading screen gets the raw
            // progress.
            float mapLoadProgress = Mathf.Max(mAsync.progress, 0.01f);

            if (UILoadingScreen.Instance != null)
            {
                if (!UILoadingScreen.Instance.IsShow)
                {
                    UILoadingScreen.Instance.Show();
                }

                // Reporting 1.0 and clearing the flag here stops updates once the load finishes.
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

            Debug.Log("LOADING..." + ((int)(mapLoadProgress * 100)));
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UIMessageBox.IsShow)
            {
                // Block boxes cannot be dismissed with Escape; the key press is used up and
                // nothing else happens.
                if (!UIMessageBox.IsBlockBox)
                {
                    UIMessageBox.Hide();
                }
            }
            else if (UIInAppStore.Instance.IsShow)
            {
                UIInAppStore.Instance.OnButtonClose();
            }
            else
            {
                OnBtnBackClicked();
            }
        }
    }

    /// <summary>
    /// Selects the first car in the CAR_CLASS.NONE list whose class matches and reloads its model.
    /// Without a match, mCurCarUID and the model stay as they were.
    /// </summary>
    void ChangeSelectedCarFromClass(CarChasisInfo.CAR_CLASS carClass)
    {
        List<KeyValuePair<int, CarChasisInfo>> carList = ItemManager.Instance.GetCarList(CarChasisInfo.CAR_CLASS.NONE);
        foreach (var kv in carList)
        {
            if (kv.Value.carClass == carClass)
            {
                mCurCarUID = kv.Key;
                LoadCar();
                break;
            }
        }
    }

    //  For NGUI Event

    public void OnPopupListClassChanged()
    {
        // Maps the popup text back to a class. Any text other than the five "CLASS" strings leaves
        // NONE, so the search looks for a car whose class is NONE.
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            CarChasisInfo.CAR_CLASS selectedCarClass = CarChasisInfo.CAR_CLASS.NONE;
            if (mPopupListClass.value == "CLASS A") 
            {	
				selectedCarClass = CarChasisInfo.CAR_CLASS.A;
			}
            else if (mPopupListClass.value == "CLASS B") 
            {	
				selectedCarClass = CarChasisInfo.CAR_CLASS.B;
			}
            else if (mPopupListClass.value == "CLASS C") 
            {	
				selectedCarClass = CarChasisInfo.CAR_CLASS.C;
			}
            else if (mPopupListClass.value == "CLASS D") 
            {	
				selectedCarClass = CarChasisInfo.CAR_CLASS.D;
			}
            else if (mPopupListClass.value == "CLASS E") 
            {	
				selectedCarClass = CarChasisInfo.CAR_CLASS.E;
			}

            // If RefreshClassButton's write to the popup value raises this handler, this check
            // returns before any car changes.
            if (carInfo.carClass == selectedCarClass)
            {	
				return;
			}

            ChangeSelectedCarFromClass(selectedCarClass);
            RefreshAllUI();
        }
    }

    void OnPressBackground(GameObject go, bool press)
    {
        if (itsKGFOrbitCam != null)
        {
            // Rotation is on only while the background collider is held down and goes off again on
            // release.
            itsKGFOrbitCam.SetRotationEnable(press);
        }
    }

	/// <summary>
	/// Fades to black, waits 0.5 s, then starts the async "mapselect" load that Update reports on.
	/// Input is released as soon as the load starts, not when it finishes.
	/// </summary>
	IEnumerator LoadMapSelectScene()
	{
      	BlockInput.Enable();
		float fadeTime = 0.3f;
		FadeScreen.FadeTo(0, 1, fadeTime);
		yield return new WaitForSeconds(fadeTime + 0.2f);

       	mIsLoading = true;
       	mAsync = Application.LoadLevelAsync("mapselect");

       	BlockInput.Disable();
       	System.GC.Collect();
	}

    /// <summary>
    /// Reached through Invoke from StartHideUI. The browsed car is saved as the current car only
    /// when it is owned, so an unowned car never becomes the selection used outside this screen.
    /// </summary>
    void LoadMainScene()
    {
        SCar ownCarInfo = SaveData.Instance.GetCarByUID(mCurCarUID);
        if (ownCarInfo != null)
        {
            SaveData.Instance.CurCarUID = mCurCarUID;
            SaveData.Instance.Save();
        }

        mIsLoading = true;
        mAsync = Application.LoadLevelAsync("main");

        System.GC.Collect();
    }

    /// <summary>
    /// Assigned outside this script and passed to each spawned car's color setter in LoadCar.
    /// </summary>
    public Cubemap defaultCubemap;
}
