/*
 * Holds the garage screen's state: NGUI widget references, camera proxy objects, the current
 * selection and flags for scene loading and weapon upgrades. GarageState records the state it
 * replaces in PrevGarageState each time it is set. InvokeNextFrame defers a delegate by one frame
 * through a coroutine. On destruction the component saves to the cloud and unsubscribes its
 * purchase handler. It also drops its prefab references when a game scene load was under way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class garage : MonoBehaviour
{
    /// <summary>
    /// Sizes the per-upgrade-type arrays below to four entries (indexes 0 to 3); the weapon upgrade
    /// arrays use a literal 3 instead, so their valid indexes stop at 2.
    /// </summary>
    private const int UPGRADE_TYPE_COUNT = 4;

    /// <summary>
    /// Backing field for GarageState; in this part it is written only through that property's
    /// setter, which keeps PrevGarageState in step with it.
    /// </summary>
    private garage.GARAGE_STATE _GarageState;
    public KGFOrbitCam itsKGFOrbitCam;
    public Transform cameraTransformProxy;
    // CUSTOMIZATION FOR iRDS - BEGIN

    private bool mIsRestrictCameraMove;

    private Transform mTRUIRoot = null;

    private Transform mTRShopListTable = null;
    private UIScrollView mShopListScrollView = null;
    private UIGrid mShopListGrid = null;

    private Transform mTRAssemblyListTable = null;
    private UIScrollView mAssemblyListScrollView = null;
    private UIGrid mAssemblyListGrid = null;

    private Transform mTRPaintListTable = null;
    private UIScrollView mPaintListScrollView = null;
    private UIGrid mPaintListGrid = null;

    private Transform mTrWeaponUpgradeListTable = null;
    private UIScrollView mWeaponUpgradeListScrollView = null;
    private UIGrid mWeaponUpgradeListGrid = null;

    private Transform mTrRootBoosts = null;

    private Transform mTrBoosterMainWindow = null;
    private Transform mTrBoosterFrame = null;

    private Transform mTrRootDoubleReward = null;
    private Transform mTrRootPowerPackage = null;

    private UIGlassEffect mGefDoubleReward = null;

    private UIGlassEffect mGefPowerPackage = null;

    private float mBoosterFrameAlpha = -1.0f;

    private UISprite mSprBoosterTitleHeader = null;

    private UISprite mSprBoosterBottom = null;

    private UIButton mBtnDoubleReward = null;

    private Transform mTrRootWeaponUpgrade = null;

    private Transform mTrWeaponUpgradeMainWindow = null;
    private Transform mTrWeaponUpgradeFrame = null;

    /// <summary>
    /// Three weapon upgrade sliders, one fewer than the four-entry arrays sized by
    /// UPGRADE_TYPE_COUNT, so loops over both kinds of array cannot share a bound.
    /// </summary>
    private UISlider[] mArrWeaponUpgradeProg = new UISlider[3];
    private UILabel[] mArrLbWeaponUpgradeInfoType = new UILabel[UPGRADE_TYPE_COUNT];
    private UILabel[] mArrLbWeaponUpgradeInfoValue = new UILabel[UPGRADE_TYPE_COUNT];

    private UILabel mLbWeaponUpgradeWeaponName;
    private UITexture mTxWeaponUpgradeImage;

    private UISprite mSprWeaponUpgradeTitleHeader = null;

    private float mWeaponUpgradeFrameAlpha = -1.0f;
    private UIKeyNavigation[] mArrKeyNavUpgrade = new UIKeyNavigation[UPGRADE_TYPE_COUNT];

    private UIGlassEffect[] mArrBtnGlassEffect = new UIGlassEffect[UPGRADE_TYPE_COUNT];

    private UILabel[] mArrLbBtnUpgradeLevel = new UILabel[UPGRADE_TYPE_COUNT];
    private UILabel[] mArrLbBtnUpgradeLevelNew = new UILabel[UPGRADE_TYPE_COUNT];
    private UILabel[] mArrLbBtnUpgradeCost = new UILabel[UPGRADE_TYPE_COUNT];

    private UILabel[] mArrLbUpgradeCurrent = new UILabel[UPGRADE_TYPE_COUNT];
    private UILabel[] mArrLbUpgradeNext = new UILabel[UPGRADE_TYPE_COUNT];
    private Transform[] mArrTrUpgradeSprCash = new Transform[UPGRADE_TYPE_COUNT];
    private Transform[] mArrTrUpgradeArrow = new Transform[UPGRADE_TYPE_COUNT];

    private UISprite[] mArrSprUpgradeProgBase = new UISprite[UPGRADE_TYPE_COUNT];
    private UISlider[] mArrProgUpgrade = new UISlider[UPGRADE_TYPE_COUNT];

    private UIKeyNavigation mKeyNavBack;
    private UIKeyNavigation mKeyNavShop;
    private UIKeyNavigation mKeyNavShopWeapons;
    private UIKeyNavigation mKeyNavAssembly;
    private UIKeyNavigation mKeyNavAssemblyWeapons = null;

    // CUSTOMIZATION FOR iRDS - END
    private UIButton mBtnAssembly = null;

    /// <summary>
    /// A single-element array, so only index 0 is valid.
    /// </summary>
    private UILabel[] mArrCarInfoLabel = new UILabel[1];
    private UILabel[] mArrCarUpInfoLabel = new UILabel[UPGRADE_TYPE_COUNT];
    private UISprite[] mArrSprCarUpProgBase = new UISprite[UPGRADE_TYPE_COUNT];
    private UISlider[] mArrCarUpInfoProg = new UISlider[UPGRADE_TYPE_COUNT];

    private UISprite[] mArrSprCarUpProgPP = new UISprite[UPGRADE_TYPE_COUNT];
    /// <summary>
    /// Built once with the argument 1.0f when the component is created, and shared across every
    /// later use in the class.
    /// </summary>
    private CRegulator mRegCheckPowerPack = new CRegulator(1.0f);

    private UIButton mBtnUpgrade = null;
    private UIButton mBtnNext = null;

    private UIButton mBtnItemInfo = null;

    private UILabel[] mArrLbItemInfoType = new UILabel[UPGRADE_TYPE_COUNT];
    private UILabel[] mArrLbItemInfoValue = new UILabel[UPGRADE_TYPE_COUNT];

    /// <summary>
    /// These weapon upgrade arrays are fixed at three entries, matching mArrWeaponUpgradeProg
    /// rather than UPGRADE_TYPE_COUNT.
    /// </summary>
    private UISlider[] mArrItemInfoWeaponUpProg = new UISlider[3];
    private UILabel[] mArrLbWeaponUpgradeCurrent = new UILabel[3];
    private UILabel[] mArrLbWeaponUpgradeNext = new UILabel[3];
    private Transform[] mArrTrWeaponUpgradeSprCash = new Transform[3];

    private UILabel[] mArrLbBtnWeaponUpgradeCost = new UILabel[3];

    private Transform[] mArrTrWeaponUpgradeArrow = new Transform[3];

    private UIButton mBtnItemInfoLeft = null;
    private UIButton mBtnItemInfoRight = null;

    private GameObject mCamUIPosProxy;
    private GameObject mCamPosProxy;
    private GameObject mCamRotProxy;

    private Vector3 mMainCameraLocalPos;

    Vector3 itemCameaProxyPos = new Vector3(1.8f, 0.0f, -0.3f);

    private Transform mTRRootMainScreen = null;
    private Transform mTRRootCarInfoScreen = null;
    private Transform mTRRootSlotsScreen = null;
    private Transform mTRRootUpgradeScreen = null;

    private Transform mTRRootCommandBar = null;

    private Transform mTRRootStatusBar = null;

    private Transform mTRRootStatusOuterBarFrame = null;
    private UISprite mSprStatusOuterBarFrame = null;

    private Transform mTRRootShopMenu = null;
    private Transform mTRRootShopList = null;

    private Transform mTRRootAssemblyMenu = null;
    private Transform mTRRootAssemblyList = null;

    private Transform mTRRootUpgradeMenu = null;
    private Transform mTRRootUpgradeMenuCategory = null;
    private Transform mTRRootUpgradeMenuWeapons = null;

    private Transform mTRRootPaintList = null;

    private Transform mTRNoAssemblyItems = null;
    private Transform mTRNoWeaponUpgradeItems = null;

    private Transform mTrRootWeaponSlotScreen = null;
    private Transform mTrRootUtilSlotScreen = null;

    private Transform mTRWeaponSlot = null;
    private Transform mTRUtilSlot = null;

    private float mWeaponSlotXPos = 0.0f;
    private float mUtilSlotXPos = 0.0f;

    // CUSTOMIZATION END.

    private GameObject moBtnBuyCar = null;
    private UILabel mLbBuyCar = null;
    private UILabel mLbCash = null;
    private UILabel mLbStarScore = null;
    private UILabel mLbStarScoreSeason = null;
    private UILabel mLbOwnState = null;
    private UILabel mLbUpgradeCarName = null;

    private CameraPathBezierAnimator startCameraPath1;
    private CameraPathBezierAnimator startCameraPath2;
    private CameraPathBezierAnimator startCameraPath3;

    private Transform mTRRootCarInfo = null;
    private UILabel mLbCarName = null;

    private bool mWasPowerPackage = false;

    private Transform mTRRootItemInfoScreen = null;
    private Transform mTRRootItemInfo = null;

    private Transform mTrRootItemInfoUpgrades = null;
    private Transform mTrRootLRBtns = null;

    private UITexture mTxItemImage;
    private UILabel mLbItemName;
    private UILabel mLbItemDesc;

    private UIToggle mToggleAllCar = null;

    private UIPopupList mPopupListClass = null;
    private UIToggle mToggleRandomColor = null;

    // CUSTOMIZATION FOR iRDS - BEGIN
    private int mCurCarUID;
    // CUSTOMIZATION FOR iRDS - END

    private GameObject mCarModelRoot = null;

    GameObject mPrefabShopItem = null;
    GameObject mPrefabInvenItem = null;
    GameObject mPrefabPaintItem = null;
    GameObject mPrefabWeaponUpgradeItem = null;

    /// <summary>
    /// A list of pairs rather than a dictionary, so it keeps insertion order and allows two entries
    /// with the same int key.
    /// </summary>
    List<KeyValuePair<int, CarChasisInfo>> mCarList;
    GameObject mSelectedShopItem = null;
    GameObject mSelectedAssemblyItem = null;
    GameObject mSelectedWeaponUpItem = null;

    AsyncOperation mAsync = null;
    bool mIsLoading = false;
    /// <summary>
    /// Read in OnDestroy: only when it is true are the prefab references cleared.
    /// </summary>
    bool mIsLoadingGameScene = false;

    private bool mIsShowWeaponUpgrade = false;
    private bool mIsProcessingWeaponUpgrade = false;

    public Cubemap defaultCubemap;

    /// <summary>
    /// Starts as NONE, so it reads NONE until the first assignment to GarageState; after that it
    /// holds the value that was current before the latest set.
    /// </summary>
    garage.GARAGE_STATE PrevGarageState = garage.GARAGE_STATE.NONE;

    garage.GARAGE_STATE GarageState
    {
        get
        {

            return _GarageState;
        }
        // The old value is saved before it is overwritten, so setting A and then B leaves
        // PrevGarageState at A; setting B twice in a row makes both fields equal B.
        set { PrevGarageState = _GarageState; _GarageState = value; }
    }

    /// <summary>
    /// Runs the delegate one frame later instead of immediately.
    /// </summary>
    public void InvokeNextFrame(FunctionToInvoke function)
    {
        // Only StartCoroutine runs inside this try, so the catch sees only exceptions raised while
        // starting the coroutine; an exception thrown by the function itself happens a frame later
        // inside the coroutine and is not caught here.
        try
        {
            StartCoroutine(_InvokeNextFrame(function));
        }
        catch
        {
            // The delegate is turned into text by string concatenation, so the log shows its
            // ToString result.
            Debug.Log("Trying to invoke " + function + " but it doesn't seem to exist.");
        }
    }
    IEnumerator _InvokeNextFrame(FunctionToInvoke function)
    {
        // In a Unity coroutine, yielding null suspends until the next frame, which is what delays
        // the call below by exactly one frame.
        yield return null;
        function();
    }
    /// <summary>
    /// Called by Unity when the component or its GameObject is destroyed, which includes unloading
    /// its scene.
    /// </summary>
    void OnDestroy()
    {
        // Saving happens on every destruction, whatever the garage state or loading flags are.
        SaveData.Instance.SaveToCloud(null);

        // Removes this component's onPurchased handler from the static event. Purchases that
        // complete after destruction then do not call into a destroyed object. Removing a handler
        // that was never added leaves a C# event unchanged.
        Unibiller.onPurchaseCompleteEvent -= onPurchased;

        // Prefab references are released only when a game scene load was under way; otherwise they
        // are left as they were.
        if (mIsLoadingGameScene)
        {
            mPrefabShopItem = null;
            mPrefabInvenItem = null;
            mPrefabPaintItem = null;
            mPrefabWeaponUpgradeItem = null;
        }
    }
}
