/*
 * Prepares the garage scene before a race. Awake caches the shared car model root, the current car
 * id and references to the NGUI widgets found by name under the orthographic UI root, then hides
 * most sub-screens. It builds the car list from the garage mode and, when selecting a car for a
 * track, from that track's constraint. It then restores the saved toggles, looks up optional start
 * camera paths, refreshes the class popup and loads the car. Unity calls Start after Awake, so
 * Start can refresh the UI from the cached references, set a fixed ambient light and start the
 * StartShowUI coroutine. Most lookups dereference their result or index [0] directly, so a renamed
 * or missing widget throws during Awake.
 */
using UnityEngine;
using System.Collections.Generic;

using Unibill;
using UnityEngine.SocialPlatforms.GameCenter;

using ProBuilder2.Common;

//! 레이스 시작 전의 차고 동작
public partial class garage : MonoBehaviour
{
	void Awake()
	{
		// Keeps the device screen from dimming or sleeping while the garage is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Purchases completed through Unibill while this object is alive are routed to
		// onPurchased.
		Unibiller.onPurchaseCompleteEvent += onPurchased;

		// The four table-row prefabs are loaded once here. The `as GameObject` cast yields null
		// rather than throwing if a resource path does not resolve to a GameObject.
		mPrefabShopItem = Resources.Load("GUI/TableItems/ShopItem") as GameObject;
		mPrefabInvenItem = Resources.Load("GUI/TableItems/InvenItem") as GameObject;
		mPrefabPaintItem = Resources.Load("GUI/TableItems/PaintItem") as GameObject;
		mPrefabWeaponUpgradeItem = Resources.Load("GUI/TableItems/WeaponUpItem") as GameObject;

		// The car model root is instantiated once and marked DontDestroyOnLoad. Later loads of
		// this scene find it in CommonData and reuse it instead of creating a second one.
		if (CommonData.Instance.CarModelRoot == null)
		{
			CommonData.Instance.CarModelRoot = Instantiate(Resources.Load("RootCarModel") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			DontDestroyOnLoad(CommonData.Instance.CarModelRoot);
		}

		mCarModelRoot = CommonData.Instance.CarModelRoot;

		// Starts from the saved car. In SELECT_CAR mode the track constraint below may replace
		// this id.
		mCurCarUID = SaveData.Instance.CurCarUID;

		// Takes the first UIRoot whose child camera is orthographic as the 2D UI root and stops
		// looking. Every widget lookup below searches under this transform.
		foreach (UIRoot uiRoot in UIRoot.list) 
		{
			Camera cam = uiRoot.gameObject.GetComponentInChildren<Camera>();

			if(cam.orthographic == true)
			{
				mTRUIRoot = uiRoot.gameObject.transform;
				break;
			}
		}

		mTRRootMainScreen	= MwUtil.FindChildRecursive(mTRUIRoot, "RootMainScreen");
		mTRRootCarInfoScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootCarInfoScreen");
		mTRRootSlotsScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootSlotsScreen");

		Transform trBtnBuyCar = MwUtil.FindChildRecursive(mTRRootMainScreen, "BtnBuyCar");
		moBtnBuyCar = trBtnBuyCar.gameObject;
		Transform trLabelCost = MwUtil.FindChildRecursive(trBtnBuyCar, "LabelCost");
		// GetComponentsInChildren(true) includes inactive objects, so the label is found even when
		// its object is disabled; [0] takes the first match.
		mLbBuyCar = trLabelCost.GetComponentsInChildren<UILabel>(true)[0];
		// The buy-car button starts hidden. Its object and cost label are kept so later code can
		// show it.
		NGUITools.SetActive(moBtnBuyCar, false, false);

		Transform trCheckboxAllCar = MwUtil.FindChildRecursive(mTRRootMainScreen, "CheckboxAllCar");
		mToggleAllCar = trCheckboxAllCar.GetComponent<UIToggle>();

		Transform trPopupListClass = MwUtil.FindChildRecursive(mTRRootMainScreen, "PopupListClass");
		mPopupListClass = trPopupListClass.GetComponent<UIPopupList>();

		mTrRootLRBtns = MwUtil.FindChildRecursive(mTRRootMainScreen, "RootLRBtns");

		mTRRootUpgradeScreen	= MwUtil.FindChildRecursive(mTRUIRoot, "RootUpgradeScreen");

		Transform trLabelCarName = MwUtil.FindChildRecursive(mTRRootUpgradeScreen, "LabelCarName");
		// The car name label on the upgrade screen is optional. If the child is missing,
		// mLbUpgradeCarName is not assigned here.
		if(trLabelCarName != null) mLbUpgradeCarName = trLabelCarName.GetComponent<UILabel>();
		// Looks up one row per car upgrade type using 1-based child names. Index 0 reads
		// "LabelUpgrade1Current", "LabelUpgrade1Next", "LabelUpgrade1Arrow", "ProgStateBase1" and
		// "ProgStateUp1". The arrays must hold at least MAX_TYPE entries.
		for(int i=0; i<(int)CommonData.CAR_UPGRADE_TYPE.MAX_TYPE; i++)
		{
			Transform trLabelCurrent = MwUtil.FindChildRecursive(mTRRootUpgradeScreen, "LabelUpgrade"+(i+1)+"Current");
			mArrLbUpgradeCurrent[i] = trLabelCurrent.GetComponentsInChildren<UILabel>(true)[0];
			Transform trLabelNext = MwUtil.FindChildRecursive(mTRRootUpgradeScreen, "LabelUpgrade"+(i+1)+"Next");
			mArrLbUpgradeNext[i] = trLabelNext.GetComponentsInChildren<UILabel>(true)[0];
			mArrTrUpgradeArrow[i] = MwUtil.FindChildRecursive(mTRRootUpgradeScreen, "LabelUpgrade"+(i+1)+"Arrow");
			mArrSprUpgradeProgBase[i] = MwUtil.FindChildRecursive(mTRRootUpgradeScreen, "ProgStateBase"+(i+1)).GetComponentsInChildren<UISprite>(true)[0];
			mArrProgUpgrade[i] = MwUtil.FindChildRecursive(mTRRootUpgradeScreen, "ProgStateUp"+(i+1)).GetComponentsInChildren<UISlider>(true)[0];
		}
		// The screen is hidden only after its widgets are cached, so the references stay usable
		// while it is off.
		NGUITools.SetActive(mTRRootUpgradeScreen.gameObject, false);

		mTRShopListTable = MwUtil.FindChildRecursive(mTRUIRoot, "ShopListGrid");
		mShopListScrollView = mTRShopListTable.parent.GetComponent<UIScrollView>();
		mShopListGrid = mTRShopListTable.GetComponent<UIGrid>();
		// Alphabetic sorting orders grid children by object name, so shop and assembly rows appear
		// in name order. The paint and weapon grids keep the sorting set in the scene.
		mShopListGrid.sorting = UIGrid.Sorting.Alphabetic;

		mTRAssemblyListTable = MwUtil.FindChildRecursive(mTRUIRoot, "AssemblyListGrid");
		mAssemblyListScrollView = mTRAssemblyListTable.parent.GetComponent<UIScrollView>();
		mAssemblyListGrid = mTRAssemblyListTable.GetComponent<UIGrid>();
		mAssemblyListGrid.sorting = UIGrid.Sorting.Alphabetic;

		mTRPaintListTable = MwUtil.FindChildRecursive(mTRUIRoot, "PaintListGrid");
		mPaintListScrollView = mTRPaintListTable.parent.GetComponent<UIScrollView>();
		mPaintListGrid = mTRPaintListTable.GetComponent<UIGrid>();

		mTrWeaponUpgradeListTable = MwUtil.FindChildRecursive(mTRUIRoot, "WeaponListGrid");
		mWeaponUpgradeListScrollView = mTrWeaponUpgradeListTable.parent.GetComponent<UIScrollView>();
		mWeaponUpgradeListGrid = mTrWeaponUpgradeListTable.GetComponent<UIGrid>();

		Transform trBtnBack = MwUtil.FindChildRecursive(mTRUIRoot, "BtnBack");
		mKeyNavBack = trBtnBack.GetComponent<UIKeyNavigation>();

		mTRRootCommandBar = MwUtil.FindChildRecursive(mTRUIRoot, "RootCommandBar");
		// Forces the command bar's starting local y to -80; x and z keep their scene values. The
		// status bar gets y = 80 further down.
		Vector3 vPosCmd = mTRRootCommandBar.localPosition;
		vPosCmd.y = -80f;
		mTRRootCommandBar.localPosition = vPosCmd;
		Transform trRootGarage = MwUtil.FindChildRecursive(mTRRootCommandBar, "RootGarage");
		Transform trRootSelectCar = MwUtil.FindChildRecursive(mTRRootCommandBar, "RootSelectCar");
		Transform trRoot = null;
		// Only one command-bar button set stays active. SELECT_CAR mode uses RootSelectCar, and
		// any other mode uses RootGarage. The shop, assembly and upgrade button references are
		// read from whichever set was kept.
		if(CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.SELECT_CAR)
		{
			trRoot = trRootSelectCar;
			NGUITools.SetActive(trRootGarage.gameObject, false);
		}
		else
		{
			trRoot = trRootGarage;
			NGUITools.SetActive(trRootSelectCar.gameObject, false);
		}
		Transform trBtnShop = MwUtil.FindChildRecursive(trRoot, "BtnShop");
		mKeyNavShop = trBtnShop.GetComponent<UIKeyNavigation>();
		Transform trBtnAssembly = MwUtil.FindChildRecursive(trRoot, "BtnAssembly");
		mBtnAssembly = trBtnAssembly.GetComponent<UIButton>();
		mKeyNavAssembly = trBtnAssembly.GetComponent<UIKeyNavigation>();
		Transform trBtnUpgrade = MwUtil.FindChildRecursive(trRoot, "BtnUpgrade");
		mBtnUpgrade = trBtnUpgrade.GetComponent<UIButton>();
		// BtnNext is looked up only in SELECT_CAR mode, so mBtnNext is not assigned here in other
		// modes.
		if(CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.SELECT_CAR)
		{
			Transform trBtnNext = MwUtil.FindChildRecursive(trRoot, "BtnNext");
			mBtnNext = trBtnNext.GetComponent<UIButton>();
		}

		mTRRootStatusBar = MwUtil.FindChildRecursive(mTRUIRoot, "RootStatusBar");
		Vector3 vPosSt = mTRRootStatusBar.localPosition;
		vPosSt.y = 80f;
		mTRRootStatusBar.localPosition = vPosSt;

		mTRRootStatusOuterBarFrame = MwUtil.FindChildRecursive(mTRUIRoot, "RootStatusOuterBarFrame");
		mSprStatusOuterBarFrame = mTRRootStatusOuterBarFrame.GetComponentsInChildren<UISprite>(true)[0];

		Transform trBtnCash = MwUtil.FindChildRecursive(mTRRootStatusBar, "BtnCash");
		mLbCash = trBtnCash.GetComponentsInChildren<UILabel>(true)[0];

		Transform trRootStarScore = MwUtil.FindChildRecursive(mTRRootStatusBar, "RootStarScore");
		Transform trScoreLabel = MwUtil.FindChildRecursive(trRootStarScore, "LabelScore");
		mLbStarScore = trScoreLabel.GetComponentsInChildren<UILabel>(true)[0];

		Transform trSeasonLabel = MwUtil.FindChildRecursive(trRootStarScore, "LabelSeason");
		mLbStarScoreSeason = trSeasonLabel.GetComponentsInChildren<UILabel>(true)[0];

		mTRRootShopMenu = MwUtil.FindChildRecursive(mTRUIRoot, "RootShopMenu");

		Transform trBtnShopWeapons = MwUtil.FindChildRecursive(mTRRootShopMenu, "BtnWeapons");
		mKeyNavShopWeapons = trBtnShopWeapons.GetComponent<UIKeyNavigation>();

		NGUITools.SetActive(mTRRootShopMenu.gameObject, false);

		mTRRootShopList = MwUtil.FindChildRecursive(mTRUIRoot, "RootShopList");
		NGUITools.SetActive(mTRRootShopList.gameObject, false);

		mTRRootAssemblyMenu = MwUtil.FindChildRecursive(mTRUIRoot, "RootAssemblyMenu");

		Transform trBtnAssemblyWeapons = MwUtil.FindChildRecursive(mTRRootAssemblyMenu, "BtnWeapons");
		mKeyNavAssemblyWeapons = trBtnAssemblyWeapons.GetComponent<UIKeyNavigation>();
		NGUITools.SetActive(mTRRootAssemblyMenu.gameObject, false);

		mTRRootAssemblyList = MwUtil.FindChildRecursive(mTRUIRoot, "RootAssemblyList");
		mTRNoAssemblyItems = MwUtil.FindChildRecursive(mTRRootAssemblyList, "NoItems");
		NGUITools.SetActive(mTRRootAssemblyList.gameObject, false);

		mTRRootUpgradeMenu	= MwUtil.FindChildRecursive(mTRUIRoot, "RootUpgradeMenu");
		// Each upgrade-menu button is optional. When "BtnUpgradeN" is missing, that index's glass
		// effect, navigation, labels and cash sprite are left unassigned.
		for(int i=0; i<(int)CommonData.CAR_UPGRADE_TYPE.MAX_TYPE; i++)
		{
			Transform trBtnUpgradeMenu = MwUtil.FindChildRecursive(mTRRootUpgradeMenu, "BtnUpgrade"+(i+1));
			if(trBtnUpgradeMenu != null)
			{
				mArrBtnGlassEffect[i] = trBtnUpgradeMenu.GetComponentsInChildren<UIGlassEffect>(true)[0];
				mArrKeyNavUpgrade[i] = trBtnUpgradeMenu.GetComponentsInChildren<UIKeyNavigation>(true)[0];

				Transform trBtnUpgradeLevel = MwUtil.FindChildRecursive(trBtnUpgradeMenu, "LabelLevel");
				mArrLbBtnUpgradeLevel[i] = trBtnUpgradeLevel.GetComponentsInChildren<UILabel>(true)[0];

				Transform trBtnUpgradeCost = MwUtil.FindChildRecursive(trBtnUpgradeMenu, "LabelCost");
				mArrLbBtnUpgradeCost[i] = trBtnUpgradeCost.GetComponentsInChildren<UILabel>(true)[0];

				mArrTrUpgradeSprCash[i] = MwUtil.FindChildRecursive(trBtnUpgradeMenu, "SprCash");

				// Cleared first so the entry is null whenever the button has no RootLevel child.
				// It is set only when that child exists.
				mArrLbBtnUpgradeLevelNew[i] = null;
				Transform trRootLevel = MwUtil.FindChildRecursive(trBtnUpgradeMenu, "RootLevel");
				if(trRootLevel != null)
				{
					Transform trBtnUpgradeLevelNew = MwUtil.FindChildRecursive(trRootLevel, "LabelLevel");
					mArrLbBtnUpgradeLevelNew[i] = trBtnUpgradeLevelNew.GetComponentsInChildren<UILabel>(true)[0];
				}
			}
		}
		NGUITools.SetActive(mTRRootUpgradeMenu.gameObject, false);


		mTRRootUpgradeMenuCategory	= MwUtil.FindChildRecursive(mTRUIRoot, "RootUpgradeMenuCategory");
		NGUITools.SetActive(mTRRootUpgradeMenuCategory.gameObject, false);


		mTRRootUpgradeMenuWeapons	= MwUtil.FindChildRecursive(mTRUIRoot, "RootUpgradeMenuWeapons");
		mTRNoWeaponUpgradeItems = MwUtil.FindChildRecursive(mTRRootUpgradeMenuWeapons, "NoItems");
		NGUITools.SetActive(mTRRootUpgradeMenuWeapons.gameObject, false);

		mTRRootPaintList = MwUtil.FindChildRecursive(mTRUIRoot, "RootPaintList");
		Transform trToggleRandomColor = MwUtil.FindChildRecursive(mTRRootPaintList, "CheckboxRandomColor");
		mToggleRandomColor = trToggleRandomColor.GetComponent<UIToggle>();
		NGUITools.SetActive(mTRRootPaintList.gameObject, false);


		Transform trLabelOwnState = MwUtil.FindChildRecursive(mTRUIRoot, "LabelOwnState");
		mLbOwnState = trLabelOwnState.GetComponent<UILabel>();

		mTrRootWeaponSlotScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootWeaponSlotScreen");
		mTRWeaponSlot = MwUtil.FindChildRecursive(mTrRootWeaponSlotScreen, "RootWeaponSlot");
		// Reads the slot panels' left-anchor offsets from the scene before anything moves them, so
		// these fields hold the layout's starting positions.
		mWeaponSlotXPos = mTRWeaponSlot.GetComponent<UIWidget>().leftAnchor.absolute;

		mTrRootUtilSlotScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootUtilSlotScreen");
		mTRUtilSlot = MwUtil.FindChildRecursive(mTrRootUtilSlotScreen, "RootUtilSlot");
		mUtilSlotXPos = mTRUtilSlot.GetComponent<UIWidget>().leftAnchor.absolute;

		mTRRootCarInfo = MwUtil.FindChildRecursive(mTRRootCarInfoScreen, "RootCarInfo");

		Transform trLabelcarName = MwUtil.FindChildRecursive(mTRRootCarInfo, "LabelCarName");
		mLbCarName = trLabelcarName.GetComponent<UILabel>();
		// Runs exactly once, so only "LabelCarState1" is cached, into mArrCarInfoLabel[0].
		for(int i=0; i<1; i++)
		{
			mArrCarInfoLabel[i] = MwUtil.FindChildRecursive(mTRRootCarInfo, "LabelCarState"+(i+1)).GetComponentsInChildren<UILabel>(true)[0];
		}
		// The car info panel has four widgets per upgrade type: label, base sprite, slider and
		// "PP" sprite, again named with a 1-based index.
		for(int i=0; i<(int)CommonData.CAR_UPGRADE_TYPE.MAX_TYPE; i++)
		{
			mArrCarUpInfoLabel[i] = MwUtil.FindChildRecursive(mTRRootCarInfo, "LabelCarStateUp"+(i+1)).GetComponentsInChildren<UILabel>(true)[0];
			mArrSprCarUpProgBase[i] = MwUtil.FindChildRecursive(mTRRootCarInfo, "ProgStateBase"+(i+1)).GetComponentsInChildren<UISprite>(true)[0];
			mArrCarUpInfoProg[i] = MwUtil.FindChildRecursive(mTRRootCarInfo, "ProgStateUp"+(i+1)).GetComponentsInChildren<UISlider>(true)[0];
			mArrSprCarUpProgPP[i] = MwUtil.FindChildRecursive(mTRRootCarInfo, "ProgStatePP"+(i+1)).GetComponentsInChildren<UISprite>(true)[0];
		}

		mTrRootBoosts = MwUtil.FindChildRecursive(mTRUIRoot, "RootBoosts");
		mTrBoosterMainWindow = MwUtil.FindChildRecursive(mTrRootBoosts, "RootMainWindow");
		mTrBoosterFrame = MwUtil.FindChildRecursive(mTrRootBoosts, "MainFrame");

		mTrRootDoubleReward = MwUtil.FindChildRecursive(mTrRootBoosts, "RootDoubleReward");
		mGefDoubleReward = mTrRootDoubleReward.GetComponentsInChildren<UIGlassEffect>(true)[0];
		Transform trBtnDoubleRewardBtn = MwUtil.FindChildRecursive(mTrRootDoubleReward, "BtnDoubleReward");
		mBtnDoubleReward = trBtnDoubleRewardBtn.GetComponentsInChildren<UIButton>(true)[0];
		
		mTrRootPowerPackage = MwUtil.FindChildRecursive(mTrRootBoosts, "RootPowerPackage");
		mGefPowerPackage = mTrRootPowerPackage.GetComponentsInChildren<UIGlassEffect>(true)[0];
		Transform trBtnPowerPackageBtn = MwUtil.FindChildRecursive(mTrRootPowerPackage, "BtnPowerPackage");
		Transform trPowerPackageLabel = MwUtil.FindChildRecursive(trBtnPowerPackageBtn, "Label");
		UILabel labelPowerPackage = trPowerPackageLabel.GetComponentsInChildren<UILabel>(true)[0];
		// "N0" formats the price with group separators and no decimals in the current culture. For
		// example, 1500 becomes "1,500" under en-US.
		labelPowerPackage.text = SaveData.POWER_PACKAGE_BOOSTER_PRICE.ToString("N0");

		mSprBoosterTitleHeader = MwUtil.FindChildRecursive(mTrRootBoosts, "BoosterHeader").GetComponentsInChildren<UISprite>(true)[0];
		mSprBoosterBottom = MwUtil.FindChildRecursive(mTrRootBoosts, "FrameBottom").GetComponentsInChildren<UISprite>(true)[0];


		// The boost window is hidden after its widgets are cached.
		NGUITools.SetActive(mTrRootBoosts.gameObject, false, false);
		// -------------------------------------------------------------------------- 무기 업그레이드

		mTrRootWeaponUpgrade		= MwUtil.FindChildRecursive(mTRUIRoot, "RootWeaponUpgrade");
		mTrWeaponUpgradeMainWindow	= MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "RootMainWindow");
		mTrWeaponUpgradeFrame		= MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "MainFrame");
		mSprWeaponUpgradeTitleHeader = MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "WeaponUpgradeHeader").GetComponentsInChildren<UISprite>(true)[0];

		Transform TrItemImage = MwUtil.FindChildRecursive(mTrWeaponUpgradeMainWindow, "ItemImage");
		mTxWeaponUpgradeImage = TrItemImage.GetComponent<UITexture>();
		Transform TrLabelItemName = MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "LabelItemName");
		mLbWeaponUpgradeWeaponName = TrLabelItemName.GetComponentsInChildren<UILabel>(true)[0];

		// Caches the weapon upgrade panel's widgets. There are A_INFO_TYPE rows of type/value
		// labels, plus B_INFO_TYPE rows of current/next labels, arrow, slider, cash sprite and
		// cost label.
		for(int i=0; i<(int)ItemInfo.A_INFO_TYPE.MAX_TYPE; i++)
		{
			Transform TrLabelItemInfoType = MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "LabelItemType"+(i+1));
			mArrLbWeaponUpgradeInfoType[i] = TrLabelItemInfoType.GetComponent<UILabel>();
			Transform TrLabelItemInfoValue = MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "LabelItemValue"+(i+1));
			mArrLbWeaponUpgradeInfoValue[i] = TrLabelItemInfoValue.GetComponent<UILabel>();
		}
		for(int i=0; i<(int)ItemInfo.B_INFO_TYPE.MAX_TYPE; i++)
		{
			Transform trLabelCurrent = MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "LabelUpgrade"+(i+1)+"Current");
			mArrLbWeaponUpgradeCurrent[i] = trLabelCurrent.GetComponentsInChildren<UILabel>(true)[0];
			Transform trLabelNext = MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "LabelUpgrade"+(i+1)+"Next");
			mArrLbWeaponUpgradeNext[i] = trLabelNext.GetComponentsInChildren<UILabel>(true)[0];
			mArrTrWeaponUpgradeArrow[i] = MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "LabelUpgrade"+(i+1)+"Arrow");
			Transform trProgUpgrade = MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "ProgUpgradeType"+(i+1));
			mArrWeaponUpgradeProg[i] = trProgUpgrade.GetComponent<UISlider>();
			mArrTrWeaponUpgradeSprCash[i] = MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "SprCash"+(i+1));
			Transform trWeaponUpgradeCost = MwUtil.FindChildRecursive(mTrRootWeaponUpgrade, "LabelCost"+(i+1));
			mArrLbBtnWeaponUpgradeCost[i] = trWeaponUpgradeCost.GetComponentsInChildren<UILabel>(true)[0];
		}

		NGUITools.SetActive(mTrRootWeaponUpgrade.gameObject, false, false);
		// -------------------------------------------------------------------------- 카드 정보

		mTRRootItemInfoScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootItemInfoScreen");
		mTRRootItemInfo = MwUtil.FindChildRecursive(mTRRootItemInfoScreen, "RootItemInfo");

		Transform TrItemInfoImage = MwUtil.FindChildRecursive(mTRRootItemInfo, "ItemImage");
		mTxItemImage = TrItemInfoImage.GetComponent<UITexture>();

		Transform trLabelItemName = MwUtil.FindChildRecursive(mTRRootItemInfo, "LabelItemName");
		mLbItemName = trLabelItemName.GetComponent<UILabel>();
		Transform trLabelItemDesc = MwUtil.FindChildRecursive(mTRRootItemInfo, "LabelItemDesc");
		mLbItemDesc = trLabelItemDesc.GetComponent<UILabel>();

		// Uses the same child names as the weapon upgrade panel, but searches under
		// mTRRootItemInfo. The labels cached here are therefore this panel's, not the ones stored
		// in the weapon upgrade arrays.
		for(int i=0; i<(int)ItemInfo.A_INFO_TYPE.MAX_TYPE; i++)
		{
			Transform TrLabelItemInfoType = MwUtil.FindChildRecursive(mTRRootItemInfo, "LabelItemType"+(i+1));
			mArrLbItemInfoType[i] = TrLabelItemInfoType.GetComponent<UILabel>();
			Transform TrLabelItemInfoValue = MwUtil.FindChildRecursive(mTRRootItemInfo, "LabelItemValue"+(i+1));
			mArrLbItemInfoValue[i] = TrLabelItemInfoValue.GetComponent<UILabel>();
		}

		mTrRootItemInfoUpgrades = MwUtil.FindChildRecursive(mTRRootItemInfo, "RootUpgrades");
		for(int i=0; i<(int)ItemInfo.B_INFO_TYPE.MAX_TYPE; i++)
		{
			Transform TrItemInfoWeaponUpProg = MwUtil.FindChildRecursive(mTrRootItemInfoUpgrades, "ProgUpgradeType"+(i+1));
			mArrItemInfoWeaponUpProg[i] = TrItemInfoWeaponUpProg.GetComponent<UISlider>();
		}

		mBtnItemInfo = MwUtil.FindChildRecursive(mTRRootItemInfoScreen, "BtnItemInfo").GetComponent<UIButton>();
		mBtnItemInfoLeft = MwUtil.FindChildRecursive(mTRRootItemInfoScreen, "BtnItemInfoLeft").GetComponent<UIButton>();
		mBtnItemInfoRight = MwUtil.FindChildRecursive(mTRRootItemInfoScreen, "BtnItemInfoRight").GetComponent<UIButton>();

		// The item info buttons and the whole item info screen start hidden.
		NGUITools.SetActive(mBtnItemInfo.gameObject, false);
		NGUITools.SetActive(mBtnItemInfoLeft.gameObject, false);
		NGUITools.SetActive(mBtnItemInfoRight.gameObject, false);
		NGUITools.SetActive(mTRRootItemInfoScreen.gameObject, false);
		// -------------------------------------------------------------------------- 배경


		GameObject goBgCollider = MwUtil.FindChildRecursive(mTRUIRoot, "BackgroundCollider").gameObject;
		// A press on the full-screen background collider is forwarded to OnPressBackground.
		UIEventListener backgroundListener = UIEventListener.Get(goBgCollider);
		backgroundListener.onPress = OnPressBackground;


		// Chooses the car list by mode. GARAGE lists every class. SELECT_CAR applies the current
		// stage's track constraint. If the track data or the current car is null, mCarList is not
		// assigned here.
		if(CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.GARAGE)
		{
			mCarList = ItemManager.Instance.GetCarList(CarChasisInfo.CAR_CLASS.NONE);
		}
		else if(CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.SELECT_CAR)
		{
			TrackInfo trackInfo =  CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
			if(trackInfo != null)
			{
				CarChasisInfo curCar = ItemManager.Instance.GetCarData(mCurCarUID);
				if(curCar != null)
				{
					if(trackInfo.ConstraintType == global::TrackInfo.CONSTRAINT_TYPE.CAR_CLASS)
					{
						CarChasisInfo.CAR_CLASS carClass = CarChasisInfo.CAR_CLASS.NONE;
						// Maps the class constraints E to S onto car classes. Any other constraint
						// value falls back to NONE.
						switch(trackInfo.constraint)
						{
						case TrackInfo.CONSTRAINT.CLASS_E:
							carClass = CarChasisInfo.CAR_CLASS.E;
							break;
						case TrackInfo.CONSTRAINT.CLASS_D:
							carClass = CarChasisInfo.CAR_CLASS.D;
							break;
						case TrackInfo.CONSTRAINT.CLASS_C:
							carClass = CarChasisInfo.CAR_CLASS.C;
							break;
						case TrackInfo.CONSTRAINT.CLASS_B:
							carClass = CarChasisInfo.CAR_CLASS.B;
							break;
						case TrackInfo.CONSTRAINT.CLASS_A:
							carClass = CarChasisInfo.CAR_CLASS.A;
							break;
						case TrackInfo.CONSTRAINT.CLASS_S:
							carClass = CarChasisInfo.CAR_CLASS.S;
							break;
						default:
							carClass = CarChasisInfo.CAR_CLASS.NONE;
							break;
						}
						mCarList = ItemManager.Instance.GetCarList(carClass);
						// If the saved car is not of the required class, the first car of the
						// filtered list is selected instead. The class list must then contain at
						// least one car, or indexing [0] throws.
						if(curCar.carClass != carClass)
						{
							mCurCarUID = mCarList[0].Key;
						}
					
						// The all-cars toggle component is disabled while a class constraint
						// applies.
						mToggleAllCar.enabled = false;
					}
					else if(trackInfo.ConstraintType == global::TrackInfo.CONSTRAINT_TYPE.SPECIFIC_CAR)
					{
						// For SPECIFIC_CAR, the constraint value is itself the car UID. The list
						// holds just that car, so the left/right buttons are hidden because there
						// is nothing to cycle through.
						mCurCarUID = (int)trackInfo.constraint;
						mCarList = new List<KeyValuePair<int, CarChasisInfo>>();
						mCarList.Add(new KeyValuePair<int, CarChasisInfo>(mCurCarUID, ItemManager.Instance.GetCarData(mCurCarUID)));

						mToggleAllCar.enabled = false;
						NGUITools.SetActive(mTrRootLRBtns.gameObject, false, false);
					}
					else
					{
						// Any other constraint type lists cars of every class.
						mCarList = ItemManager.Instance.GetCarList(CarChasisInfo.CAR_CLASS.NONE);
					}
				}
			}
		}

		// Restores the saved toggles. ShowAllCar runs only after mCarList has been built above, so
		// it works on the final list.
		mToggleRandomColor.value = SaveData.Instance.IsRandomColor;

		mToggleAllCar.value = SaveData.Instance.IsShowAllCar;
		ShowAllCar(SaveData.Instance.IsShowAllCar);

		// Each start camera path is optional. A field stays unassigned when its object is not in
		// the scene.
		GameObject startCamera1 = GameObject.Find("StartCameraPath1");
		if(startCamera1) {
			startCameraPath1 = startCamera1.GetComponent<CameraPathBezierAnimator>();
		}

		GameObject startCamera2 = GameObject.Find("StartCameraPath2");
		if(startCamera2) {
			startCameraPath2 = startCamera2.GetComponent<CameraPathBezierAnimator>();
		}

		GameObject startCamera3 = GameObject.Find("StartCameraPath3");
		if(startCamera3) {
			startCameraPath3 = startCamera3.GetComponent<CameraPathBezierAnimator>();
		}

		// A LOD bias above 1 makes Unity keep higher-detail LOD levels at greater distances.
		QualitySettings.lodBias = 2.0f;

		// LoadCar runs last, after mCurCarUID and the car list have reached their final values for
		// this mode.
		RefreshClassPopupList(false);

		LoadCar();
	}


	void Start()
	{
		// Uses the widget references and car state set up in Awake.
		RefreshAllUI();

		// Sets ambient red, green and blue to 0.55 for a neutral grey and keeps the existing
		// alpha.
		float bright = 0.55f;
		Color skylineAmbientColor = RenderSettings.ambientLight ;

		skylineAmbientColor.r = bright ;
		skylineAmbientColor.g = bright ;
		skylineAmbientColor.b = bright ;

		RenderSettings.ambientLight = skylineAmbientColor;

		// Started by name, so it can be stopped with StopCoroutine("StartShowUI").
		StartCoroutine ("StartShowUI");
	}
}
