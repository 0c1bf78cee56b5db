/*
 * Drives several garage screens in one partial class. It builds the paint swatch list for the
 * current car, with keyboard and controller navigation, and applies a clicked paint to the car
 * model and the save data. It runs the intro camera flythrough, which hides the UI and blocks
 * input before sliding the UI back in. It animates the boosts and weapon upgrade windows in and
 * out with staggered iTween fades, moves and anchor sweeps. The weapon upgrade window is filled
 * from the inventory index stored on the selected item's event listener, and two flags mark that
 * window as shown and as mid-animation.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public partial class garage : MonoBehaviour
{
	private void AddPaintList()
	{
		// Clears the previous swatches first, so a car without data ends with an empty list.
		MwUtil.DestroyAllChildren(mTRPaintListTable, false);
		CarChasisInfo curCarData = ItemManager.Instance.GetCarData(mCurCarUID);

		if(null == curCarData) {
			return;
		}

		// 리스트 컨터롤을 통해 포함된 게임오브젝트의 depth 를 조절하려 했으나 작동하지 않아서 이 리스트는 depth가 1부터 시작하게 되었어요
		List<GameObject> itemList = new List<GameObject>();
		// One swatch per entry in the car's paint list; the entry at index 0 is never checked for
		// a lock, so the first paint always shows unlocked.
		for (int i = 0; i < curCarData.paintList.Count; i++) {
			bool isLocked = false;
			if (i > 0) {
				isLocked = SaveData.Instance.IsLockedPaint(mCurCarUID, i);
			}

			GameObject paintItemGo = NGUITools.AddChild(mTRPaintListTable.gameObject, mPrefabPaintItem);
			UIDragScrollView[] uiDraggableScrollViews = paintItemGo.GetComponentsInChildren<UIDragScrollView>(true);
			// Hooks the first drag component to the list's scroll view so dragging a swatch
			// scrolls the list.
			uiDraggableScrollViews[0].scrollView = mPaintListScrollView;
			// The index is encoded in the name and read back by GetPaintItemIndexByGameObject,
			// e.g. "PAINT:3" gives 3.
			paintItemGo.name = string.Format("PAINT:{0}", i);
			paintItemGo.GetComponent<UIWidget>().depth = 1;

			// 잠김 표시
			if (isLocked) {
				Transform trLock = MwUtil.FindChildRecursive(paintItemGo.transform, "RootLocked");
				if (null != trLock) {
					NGUITools.SetActive(trLock.gameObject, true);
				}
			}

			// 이미지 정보 세팅
			Transform trIcon = MwUtil.FindChildRecursive(paintItemGo.transform, "Image");
			if (null != trIcon) {
				UISprite uiSpr = trIcon.GetComponentsInChildren<UISprite>(true)[0];
				string paintName = curCarData.paintList[i];

				Color paintColor = Color.white;
				// An entry starting with '#' is a six-digit hex colour drawn by tinting a plain
				// white sprite; any other entry is used directly as a sprite name.
				if('#' == paintName[0]) {	// Hex 코드
					string hexString = paintName.Substring(1);
					string redString = hexString.Substring(0, 2);
					string greenString = hexString.Substring(2, 2);
					string blueString = hexString.Substring(4, 2);
					
					int redValue = System.Convert.ToInt32(redString, 16);
					int greenValue = System.Convert.ToInt32(greenString, 16);
					int blueValue = System.Convert.ToInt32(blueString, 16);

					uiSpr.spriteName = "white4x4";
					// Each byte is scaled to 0..1, e.g. "#FF8000" gives red 255 → 1.0, green 128 →
					// about 0.502, blue 0 → 0.
					uiSpr.color = new Color(((float)redValue / 255.0f), ((float)greenValue / 255.0f), ((float)blueValue / 255.0f));
					uiSpr.type = UIBasicSprite.Type.Sliced;
				} else {
					uiSpr.spriteName = paintName;
					uiSpr.type = UIBasicSprite.Type.Simple;
				}
			}
			
			UIEventListener partInvenitemEventListen = UIEventListener.Get(paintItemGo);
			UIPartItem uiPartItem = paintItemGo.GetComponent<UIPartItem>();
			if (null != uiPartItem) {
				uiPartItem.hostScriptContainer = this.gameObject;

				// The swatch matching the car's saved paint index starts out marked as clicked.
				int curCarPaintInfo = SaveData.Instance.GetCarPaintInfo(mCurCarUID);
				if (i == curCarPaintInfo) {
					uiPartItem.SetClicked(true);
				}
			}

			itemList.Add(paintItemGo);
		}

		// This second pass links the swatches once all of them exist: each points left and right
		// to its neighbours and up to the back button, and the back button points down to the
		// first swatch.
		for (int i = 0; i < itemList.Count; i++) {
			GameObject curItem = itemList[i];
			UIKeyNavigation uiKeyNav = curItem.GetComponent<UIKeyNavigation>();
			if (null != uiKeyNav) {
				if (i == 0) { // 첫번째 아이템 컴포넌트
					UIKeyNavigation uiKeyNavCurItem = curItem.GetComponent<UIKeyNavigation>();
					if (null != uiKeyNavCurItem) {
						mKeyNavBack.onDown = curItem;
					}                    
					
					// The first swatch takes focus only when a controller is the current input
					// scheme.
					if (UICamera.ControlScheme.Controller == UICamera.currentScheme) {
						UICamera.selectedObject = curItem;
					}
				} else {
					GameObject leftItem = itemList[i - 1];
					UIKeyNavigation uiKeyNavLeftItem = leftItem.GetComponent<UIKeyNavigation>();
					if (null != uiKeyNavLeftItem) {
						uiKeyNav.onLeft = leftItem;
					}
				}

				if (i != (itemList.Count - 1)) {
					GameObject rightItem = itemList[i + 1];
					UIKeyNavigation uiKeyNavRightItem = rightItem.GetComponent<UIKeyNavigation>();
					if (null != uiKeyNavRightItem) {
						uiKeyNav.onRight = rightItem;
					}
				}
	
				// 뒤로가기 버튼은 공통이다
				uiKeyNav.onUp = mKeyNavBack.gameObject;
			}
		}

		RepositionPaintList();
	}

	private void RepositionPaintList() {
		StartCoroutine(WaitAndRepositionPaintList());
	}

	private IEnumerator WaitAndRepositionPaintList() {
		// Waits one frame so the scroll view reset and grid layout run after the swatches built
		// this frame are in the hierarchy.
		yield return null;

		mPaintListScrollView.ResetPosition();
		mPaintListGrid.Reposition();
	}

	private void OnPaintItemClick(GameObject go) {
		bool isNeedToMoveToTopScreen = true;

		// Only the first colour setter found under the car model is used.
		CarDiffuseColorSetter[] setters = mCarModelRoot.GetComponentsInChildren<CarDiffuseColorSetter>(true);
		CarDiffuseColorSetter setter = setters[0];
		if (null != setter) {
			int paintItemIdx = GetPaintItemIndexByGameObject(go);

			// Check for unlock
			if (!SaveData.Instance.IsLockedPaint(mCurCarUID, paintItemIdx)) {
				setter.SetColor(paintItemIdx);

				SaveData.Instance.SetCarPaintInfo(mCurCarUID, paintItemIdx);
				SaveData.Instance.Save(string.Empty);

				RefreshUtilSlot();
			} else {
				// A locked paint shows a message and keeps the player on the paint list.
				isNeedToMoveToTopScreen = false;

				UIMessageBox.Show(
					Localization.Get("MSG_LOCKED_PAINT_TITLE"),
					Localization.Get("MSG_LOCKED_PAINT_BODY"),
					Localization.Get("MSG_OK"),
					delegate(bool response) { }
				);

			}
		}

		// Returns to the previous screen only when the list was opened from the main screen and a
		// paint was actually applied.
		if(GARAGE_STATE.MAIN == PrevGarageState && isNeedToMoveToTopScreen) {
			OnBtnBackClicked();
		}
	}

	private int GetPaintItemIndexByGameObject(GameObject go) {
		// Expects the "PAINT:i" name set by AddPaintList; the text after the colon is the index.
		string[] nameArray = go.name.Split(':');
		int index = int.Parse(nameArray[1]);

		return index;
	}

	private void ShowMainScreen(bool bShow)
	{
		NGUITools.SetActive(mTRRootMainScreen.gameObject, bShow);
	}


	private void ShowCarInfoScreen(bool bShow)
	{
		NGUITools.SetActive(mTRRootCarInfoScreen.gameObject, bShow);
	}


	private void ShowSlotsScreen(bool bShow)
	{
		// The slots screen is not opened for a car UID the save data does not own; hiding it
		// always goes ahead.
		if (bShow && null == SaveData.Instance.GetCarByUID(mCurCarUID))
			return;
		
		NGUITools.SetActive(mTRRootSlotsScreen.gameObject, bShow);
	}

	/// <summary>
	/// Hides the UI and blocks input, then plays three camera paths back to back with the orbit
	/// camera off, each wait matching its path's length.
	/// </summary>
	IEnumerator PlayCamera() {
		HideUIForPlayCamera();

		itsKGFOrbitCam.enabled = false;
		startCameraPath1.Seek(0.0f);
		startCameraPath1.Play();
		yield return new WaitForSeconds(startCameraPath1.pathTime);
		startCameraPath2.Seek(0.0f);
		startCameraPath2.Play();
		yield return new WaitForSeconds(startCameraPath2.pathTime);
		startCameraPath3.Seek(0.0f);
		startCameraPath3.Play();

		float fadeTime = 0.3f;
		// The third path is cut short by fadeTime so the fade overlaps its end; e.g. paths of 2, 3
		// and 4 seconds give 2 + 3 + 3.7 + 0.3 + 0.3 = 9.3 seconds before the UI returns.
		yield return new WaitForSeconds(startCameraPath3.pathTime - fadeTime);
		FadeScreen.FadeTo(0.0f, 1.0f, fadeTime, null);
		yield return new WaitForSeconds(fadeTime);
		// The orbit camera is switched back on between the two fades, while the fade value sits at
		// 1.
		itsKGFOrbitCam.enabled = true;
		FadeScreen.FadeTo(1.0f, 0.0f, fadeTime, null);
		yield return new WaitForSeconds(fadeTime);
		StartCoroutine("ShowUIForPlayCamera");
	}

	/// <summary>
	/// Places the car info screen ScreenHeight/12 above its spot and the main and slot screens
	/// ScreenHeight/12 below theirs, all at alpha 0, so the show calls animate them in from there;
	/// e.g. a height of 720 gives an offset of 60.
	/// </summary>
	IEnumerator ShowUIForPlayCamera() {
		// Collapses the status frame anchors to 0 before ShowStatusOuterBarFrame runs.
		mSprStatusOuterBarFrame.leftAnchor.relative = 0.0f;
		mSprStatusOuterBarFrame.rightAnchor.relative = 0.0f;

		Vector3 carInfoPos = mTRRootCarInfoScreen.localPosition;
		carInfoPos.y = UITools.ScreenHeight / 12.0f;
		mTRRootCarInfoScreen.localPosition = carInfoPos;

		mTRRootCarInfoScreen.GetComponent<UIWidget>().alpha = 0.0f;
		Vector3 mainScrPos = mTRRootMainScreen.localPosition;
		mainScrPos.y = UITools.ScreenHeight / -12.0f;
		mTRRootMainScreen.localPosition = mainScrPos;

		mTRRootMainScreen.GetComponent<UIWidget>().alpha = 0.0f;
		Vector3 slotScrPos = mTRRootSlotsScreen.localPosition;
		slotScrPos.y = UITools.ScreenHeight / -12.0f;
		mTRRootSlotsScreen.localPosition = slotScrPos;

		mTRRootSlotsScreen.GetComponent<UIWidget>().alpha = 0.0f;

		// stat bar 를 보여줍니다 ( tween 0.5 )
		ShowStatusOuterBarFrame(0.5f);

		yield return new WaitForSeconds(0.3f);

		float timeToShow = 0.5f;

		ShowCommandBar();
		ShowStatusBar(timeToShow);
		// These calls pass a float, so they use the timed overloads, not the bool
		// ShowCarInfoScreen defined in this file.
		ShowCarInfoScreen(timeToShow);
		SlideShowSlotScreen(timeToShow);
		SlideShowMainScreen(timeToShow);

		yield return new WaitForSeconds(timeToShow);

		// Ends the input block begun in HideUIForPlayCamera, only after every panel has had its
		// 0.5 seconds to show.
		BlockInput.Disable();
	}

	/// <summary>
	/// Blocks input until ShowUIForPlayCamera finishes, and hides each UI part over 0.5 seconds.
	/// </summary>
	void HideUIForPlayCamera() {
		BlockInput.Enable();

		float timeToHide = 0.5f;

		HideCommandBar();
		HideStatusBar(timeToHide);
		HideCarInfoScreen(timeToHide);
		SlideHideSlotScreen(timeToHide);
		SlideHideMainScreen(timeToHide);
		HideStatusOuterBarFrame(timeToHide);
	}

	void ShowBoosts() {
		// A hide still running would turn the reopened window off.
		StopCoroutine("HideBoostsWindow");
		StartCoroutine("ShowBoostsWindow");
	}

	IEnumerator ShowBoostsWindow() {
		MasterAudio.PlaySoundAndForget("ui_dialogueBox");
		NGUITools.SetActive(mTrRootBoosts.gameObject, true);

		// The double reward button is enabled only when an ad is ready and double reward is not
		// already active.
		if (Advertisement.isReady(null)) {
			mBtnDoubleReward.isEnabled = !SaveData.Instance.IsDoubleReward();
		} else {
			mBtnDoubleReward.isEnabled = false;
		}

		// A negative value marks the frame's authored alpha as not yet cached; it is read once
		// here, before the frame is set to 0, and every later fade-in returns to that cached
		// value.
		if (mBoosterFrameAlpha < 0.0f)
			mBoosterFrameAlpha = mTrBoosterFrame.GetComponent<UISprite>().alpha;

		mTrBoosterFrame.GetComponent<UISprite>().alpha = 0.0f;

		// The window starts ScreenWidth/24 right of its rest position at alpha 0, then slides to
		// local zero while fading in; e.g. a width of 1280 gives a start offset of about 53.3.
		Vector3 mainWindowPos = mTrBoosterMainWindow.localPosition;
		mainWindowPos.x = UITools.ScreenWidth / 24.0f;
		mTrBoosterMainWindow.localPosition = mainWindowPos;

		mTrBoosterMainWindow.GetComponent<UIWidget>().alpha = 0.0f;
		// Later in the sequence, the title header's right anchor sweeps from 0 to 1 and the bottom
		// strip's left anchor sweeps from 1 to 0.
		mSprBoosterTitleHeader.rightAnchor.relative = 0.0f;
		mSprBoosterBottom.leftAnchor.relative = 1.0f;

		// Each iTween.Stop cancels any tween still running on that object, so a show started
		// during a hide does not fight the earlier animation.
		iTween.Stop(mTrBoosterFrame.gameObject);
		iTween.ValueTo(mTrBoosterFrame.gameObject, iTween.Hash("from", 0.0f,
				"to", mBoosterFrameAlpha,
				"time", 0.3f, 
				"onupdate", (System.Action<float>)(x => {
					mTrBoosterFrame.GetComponent<UISprite>().alpha = x;
				}), 
				"easetype", iTween.EaseType.easeOutQuint));

		// The 0.1 second waits stagger the frame, window and header so each starts while the
		// previous one is still easing.
		yield return new WaitForSeconds(0.1f);

		iTween.Stop(mTrBoosterMainWindow.gameObject);
		iTween.MoveTo(mTrBoosterMainWindow.gameObject, iTween.Hash("position", Vector3.zero,
				"islocal", true, 
				"time", 0.3f, 
				"easetype", iTween.EaseType.easeOutQuint));

		iTween.ValueTo(mTrBoosterMainWindow.gameObject, iTween.Hash("from", 0.0f,
				"to", 1.0f,
			    "time", 0.3f, 
			    "onupdate", (System.Action<float>)(x => {
					mTrBoosterMainWindow.GetComponent<UIWidget>().alpha = x;
				}), 
				"easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(0.1f);

		iTween.Stop(mSprBoosterTitleHeader.gameObject);
		iTween.ValueTo(mSprBoosterTitleHeader.gameObject, iTween.Hash("from", 0.0f, 
				"to", 1.0f, 
				"time", 0.3f, 
				"onupdate", (System.Action<float>)(x => {
					mSprBoosterTitleHeader.rightAnchor.relative = x;
				}), 
				"easetype", iTween.EaseType.easeOutQuint));

		iTween.Stop(mSprBoosterBottom.gameObject);
		iTween.ValueTo(mSprBoosterBottom.gameObject, iTween.Hash("from", 1.0f, 
				"to", 0.0f, 
				"time", 0.3f, 
				"onupdate", (System.Action<float>)(x => {
					mSprBoosterBottom.leftAnchor.relative = x;
				}), 
				"easetype", iTween.EaseType.easeOutQuint));

		yield return new WaitForSeconds(0.2f);
	}

	void HideBoosts() {
		// Started by name so that the string StopCoroutine call in ShowBoosts can cancel it; Unity
		// stops by name only coroutines started by name.
		StartCoroutine("HideBoostsWindow");
	}

	IEnumerator HideBoostsWindow() {
		// Slides out to the left, ScreenWidth/24 from zero, the opposite side from where
		// ShowBoostsWindow brings it in.
		Vector3 mainWindowPos = mTrBoosterMainWindow.localPosition;
		mainWindowPos.x = UITools.ScreenWidth / -24.0f;
		
		iTween.Stop(mTrBoosterMainWindow.gameObject);
		iTween.MoveTo(mTrBoosterMainWindow.gameObject, iTween.Hash("position", mainWindowPos,
				"islocal", true, 
				"time", 0.3f, 
				"easetype", iTween.EaseType.easeOutQuint));
		
		iTween.ValueTo(mTrBoosterMainWindow.gameObject, iTween.Hash("from", 1.0f,
				"to", 0.0f,
				"time", 0.3f, 
				"onupdate", (System.Action<float>)(x => {
					mTrBoosterMainWindow.GetComponent<UIWidget>().alpha = x;
				}), 
				"easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.1f);
		
		// The frame fades from whatever alpha it has now, so a hide during a half-finished show
		// starts from there.
		float curAlpha = mTrBoosterFrame.GetComponent<UISprite>().alpha;
		
		iTween.Stop(mTrBoosterFrame.gameObject);
		iTween.ValueTo(mTrBoosterFrame.gameObject, iTween.Hash("from", curAlpha,
				"to", 0.0f,
				"time", 0.3f, 
				"onupdate", (System.Action<float>)(x => {
					mTrBoosterFrame.GetComponent<UISprite>().alpha = x;
				}), 
				"easetype", iTween.EaseType.easeOutQuint));
		
		// 0.35 seconds outlasts the 0.3 second frame fade, so the root is deactivated only after
		// the fade has finished.
		yield return new WaitForSeconds(0.35f);
		
		NGUITools.SetActive(mTrRootBoosts.gameObject, false);
	}

	/// <summary>
	/// Reads the inventory index stored as the selected item's listener parameter and fills the
	/// window from that item; nothing changes if the lookup fails or the item is not a weapon.
	/// </summary>
	private void RefreshWeaponUpgradeWindow() {
		UIEventListener listener = UIEventListener.Get(mSelectedWeaponUpItem);
		int index = (int)listener.parameter;
		CInvenData data;
		
		if (true == SaveData.Instance.GetInventoryItemDataByIndex(index, out data)) {
			if (SItemData.PART_TYPE.WEAPON != data.itemData.type) {
				return;
			}

			var basePartInfo = ItemManager.Instance.GetItemByIndex(data.itemData.type, data.itemData.index);
			if (null != basePartInfo) {
				// The image is loaded from Resources under GUI/ItemImages2x by the part's image
				// name.
				mTxWeaponUpgradeImage.mainTexture = Resources.Load("GUI/ItemImages2x/" + basePartInfo.imageName, typeof(Texture2D)) as Texture2D;
				mLbWeaponUpgradeWeaponName.text = basePartInfo.partName;

				WeaponPartInfo weaponInfo = basePartInfo as WeaponPartInfo;

				// This assumes the item is a WeaponPartInfo and that its prefab exists under
				// parts/weapon. Otherwise weaponInfo or weaponPrefab is null.
				GameObject weaponPrefab = Resources.Load("parts" + "/weapon" + "/" + weaponInfo.prefabName) as GameObject;

				BaseWeapon weapon = weaponPrefab.GetComponent<BaseWeapon>();
				if(null != weapon) {
					mArrLbWeaponUpgradeInfoValue[0].text = weapon.damagePerSecond.ToString();
					// The second value is 60 divided by fireDelay with no decimals, e.g. a delay
					// of 0.25 shows 240.
					mArrLbWeaponUpgradeInfoValue[1].text = (60.0f / weapon.fireDelay).ToString("f0");
				}

				mArrLbWeaponUpgradeInfoType[0].text = Localization.Get("LB_DPS");
				mArrLbWeaponUpgradeInfoType[1].text = Localization.Get("LB_RELOAD");
				mArrLbWeaponUpgradeInfoType[2].text = Localization.Get("LB_AMMO");
				mArrLbWeaponUpgradeInfoType[3].text = Localization.Get("LB_WEIGHT");
				
                // updradeList is indexed by upgrade level, so these show the capacity and weight
                // at the item's current levels in those two categories.
                mArrLbWeaponUpgradeInfoValue[2].text = weaponInfo.updradeList[data.arrUpgradeLevels[(int)WeaponPartInfo.UpradeCategory.CAPACITY]].capacity.ToString();
                mArrLbWeaponUpgradeInfoValue[3].text = weaponInfo.updradeList[data.arrUpgradeLevels[(int)WeaponPartInfo.UpradeCategory.WEIGHT]].weight.ToString();

				// For each upgrade category, the bar is sized at 48 units per possible level and
				// filled to current/max, e.g. level 2 of 5 gives a 240-unit bar filled to 0.4.
				for (int i = 0; i < (int)WeaponPartInfo.UpradeCategory.MAX; ++i) {
					int maxLevel = weaponInfo.GetMaxUpgradeLevel(i);
					UIWidget widget = mArrWeaponUpgradeProg[i].transform.GetComponent<UIWidget>();
					
					widget.rightAnchor.absolute = widget.leftAnchor.absolute + (48 * maxLevel);
					mArrWeaponUpgradeProg[i].value = (float)data.arrUpgradeLevels[i] / (float)maxLevel;

					mArrLbWeaponUpgradeCurrent[i].text = weaponInfo.updradeList[data.arrUpgradeLevels[i]].GetValue(i).ToString();
					// Below the max level, the next level's entry supplies the bold next value and
					// the cost, where N0 adds group separators (e.g. 12500 becomes "12,500" in an
					// English culture); at the max level the arrow, cash icon and next value are
					// hidden and the cost reads "MAX".
					if (data.arrUpgradeLevels[i] < maxLevel) {
						NGUITools.SetActive(mArrLbWeaponUpgradeNext[i].gameObject, true);
						mArrLbWeaponUpgradeNext[i].text = "[b]" + weaponInfo.updradeList[data.arrUpgradeLevels[i] + 1].GetValue(i).ToString() + "[/b]";
						mArrLbBtnWeaponUpgradeCost[i].text = weaponInfo.updradeList[data.arrUpgradeLevels[i] + 1].GetCost(i).ToString("N0");
						NGUITools.SetActive(mArrTrWeaponUpgradeArrow[i].gameObject, true);
						NGUITools.SetActive(mArrTrWeaponUpgradeSprCash[i].gameObject, true);
					} else {
						NGUITools.SetActive(mArrLbWeaponUpgradeNext[i].gameObject, false);
						NGUITools.SetActive(mArrTrWeaponUpgradeArrow[i].gameObject, false);
						NGUITools.SetActive(mArrTrWeaponUpgradeSprCash[i].gameObject, false);
						mArrLbBtnWeaponUpgradeCost[i].text = "MAX";
					}				
				}
			}
		}
	}

	private void RefreshWeaponUpgradeList() {
		// Iterates only the table's direct children and refreshes those that carry a
		// UIWeaponUpItem.
		foreach (Transform trItem in mTrWeaponUpgradeListTable) {
			UIWeaponUpItem uiItem = trItem.GetComponent<UIWeaponUpItem>();
			if (null != uiItem) {
				uiItem.RefreshUpgradeInfo();
			}
		}
	}

	/// <summary>
	/// Runs the same inventory and weapon checks as RefreshWeaponUpgradeWindow, then marks the
	/// window as shown and busy before filling and animating it.
	/// </summary>
	private void ShowWeaponUpgrade() {
		UIEventListener listener = UIEventListener.Get(mSelectedWeaponUpItem);
		int index = (int)listener.parameter;
		CInvenData data;
		
		if (true == SaveData.Instance.GetInventoryItemDataByIndex(index, out data)) {
			if (SItemData.PART_TYPE.WEAPON != data.itemData.type) {
				return;
			}

			BasePartInfo basePartInfo = ItemManager.Instance.GetItemByIndex(data.itemData.type, data.itemData.index);
			if (null == basePartInfo) {
				return;
			}

			mIsShowWeaponUpgrade = true;
			// Stays true until ShowWeaponUpgradeWindow finishes, and is set again from
			// HideWeaponUpgrade until the hide finishes, marking the window as mid-animation.
			mIsProcessingWeaponUpgrade = true;
			
			RefreshWeaponUpgradeWindow();
			StartCoroutine("ShowWeaponUpgradeWindow");
		}
	}

	IEnumerator ShowWeaponUpgradeWindow() {
		MasterAudio.PlaySoundAndForget("ui_dialogueBox");
		NGUITools.SetActive(mTrRootWeaponUpgrade.gameObject, true, false);
		// Caches the frame's authored alpha on first use, as ShowBoostsWindow does for its frame.
		if (mWeaponUpgradeFrameAlpha < 0.0f)
			mWeaponUpgradeFrameAlpha = mTrWeaponUpgradeFrame.GetComponent<UISprite>().alpha;
		
		mTrWeaponUpgradeFrame.GetComponent<UISprite>().alpha = 0.0f;
		
		Vector3 mainWindowPos = mTrWeaponUpgradeMainWindow.localPosition;
		mainWindowPos.x = UITools.ScreenWidth / 24.0f;
		mTrWeaponUpgradeMainWindow.localPosition = mainWindowPos;

		mTrWeaponUpgradeMainWindow.GetComponent<UIWidget>().alpha = 0.0f;
		mSprWeaponUpgradeTitleHeader.rightAnchor.relative = 0.0f;
		
		iTween.Stop(mTrWeaponUpgradeFrame.gameObject);
		iTween.ValueTo(mTrWeaponUpgradeFrame.gameObject, iTween.Hash("from", 0.0f,
																	"to", mWeaponUpgradeFrameAlpha,
																    "time", 0.3f, 
																	"onupdate", (System.Action<float>)(x => {
			mTrWeaponUpgradeFrame.GetComponent<UISprite>().alpha = x;
		}), 
																	"easetype", iTween.EaseType.easeOutQuint));
		
		yield return new WaitForSeconds(0.1f);		
		
		iTween.Stop(mTrWeaponUpgradeMainWindow.gameObject);
		iTween.MoveTo(mTrWeaponUpgradeMainWindow.gameObject, iTween.Hash("position", Vector3.zero,
																		 "islocal", true,
																 		 "time", 0.3f, 
																 		 "easetype", iTween.EaseType.easeOutQuint));
		
		iTween.ValueTo(mTrWeaponUpgradeMainWindow.gameObject, iTween.Hash("from", 0.0f,
																	 "to", 1.0f,
															         "time", 0.3f, 
															         "onupdate", (System.Action<float>)(x => {
			mTrWeaponUpgradeMainWindow.GetComponent<UIWidget>().alpha = x;
		}), 
																	 "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.1f);
		
		iTween.Stop(mSprWeaponUpgradeTitleHeader.gameObject);
		iTween.ValueTo(mSprWeaponUpgradeTitleHeader.gameObject, iTween.Hash("from", 0.0f, 
													 					"to", 1.0f, 
													 					"time", 0.3f, 
													 					"onupdate", (System.Action<float>)(x => {
			mSprWeaponUpgradeTitleHeader.rightAnchor.relative = x;
		}), 
													  					"easetype", iTween.EaseType.easeOutQuint));
		
		yield return new WaitForSeconds(0.2f);

		mIsProcessingWeaponUpgrade = false;
	}

	public void OnBtnCloseWeaponUpgrade() {
		HideWeaponUpgrade();
	}

	void HideWeaponUpgrade() {
		mIsProcessingWeaponUpgrade = true;

		StartCoroutine("HideWeaponUpgradeWindow");		
	}
	
	/// <summary>
	/// Mirrors HideBoostsWindow, then clears both flags once the root is deactivated.
	/// </summary>
	IEnumerator HideWeaponUpgradeWindow() {
		Vector3 mainWindowPos = mTrWeaponUpgradeMainWindow.localPosition;
		mainWindowPos.x = UITools.ScreenWidth / -24.0f;
		
		iTween.Stop(mTrWeaponUpgradeMainWindow.gameObject);
		iTween.MoveTo(mTrWeaponUpgradeMainWindow.gameObject, iTween.Hash("position", mainWindowPos,
																		 "islocal", true,
																		 "time", 0.3f, 
																		 "easetype", iTween.EaseType.easeOutQuint));
		
		iTween.ValueTo(mTrWeaponUpgradeMainWindow.gameObject, iTween.Hash("from", 1.0f,
																	 	  "to", 0.0f,
																	 	  "time", 0.3f, 
																	 	  "onupdate", (System.Action<float>)(x => {
			mTrWeaponUpgradeMainWindow.GetComponent<UIWidget>().alpha = x;
		}), 
																	 	  "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.1f);
		
		float curAlpha = mTrWeaponUpgradeFrame.GetComponent<UISprite>().alpha;
		
		iTween.Stop(mTrWeaponUpgradeFrame.gameObject);
		iTween.ValueTo(mTrWeaponUpgradeFrame.gameObject, iTween.Hash("from", curAlpha,
												                    "to", 0.0f,
												                    "time", 0.3f, 
												                    "onupdate", (System.Action<float>)(x => {
			mTrWeaponUpgradeFrame.GetComponent<UISprite>().alpha = x;
		}), 
													                "easetype", iTween.EaseType.easeOutQuint));		
		
		yield return new WaitForSeconds(0.35f);
		
		NGUITools.SetActive(mTrRootWeaponUpgrade.gameObject, false, false);
		mIsShowWeaponUpgrade = false;
		mIsProcessingWeaponUpgrade = false;
	}

	void LoadMainScene() {
		// The current car UID is saved only when the save data owns that car; the scene loads
		// either way.
		SCar curCar = SaveData.Instance.GetCarByUID(mCurCarUID);
		if (null != curCar) {
			SaveData.Instance.CurCarUID = mCurCarUID;
			SaveData.Instance.Save(string.Empty);
		}

		mIsLoading = true;
		// Kept in fields rather than locals, so the load's state stays reachable after this method
		// returns.
		mAsync = Application.LoadLevelAsync("main");

		System.GC.Collect();
	}

	void LoadMapSelectScene() {
		SCar curCar = SaveData.Instance.GetCarByUID(mCurCarUID);
		if (null != curCar) {
			SaveData.Instance.CurCarUID = mCurCarUID;
			SaveData.Instance.Save(string.Empty);
		}

		mIsLoading = true;
		mAsync = Application.LoadLevelAsync("mapselect");
	}

	void LoadGameScene() {
		SCar curCar = SaveData.Instance.GetCarByUID(mCurCarUID);
		if (null != curCar) {
			SaveData.Instance.CurCarUID = mCurCarUID;
			SaveData.Instance.Save(string.Empty);
		}

		// Destroys the shared car model root and clears its reference before leaving the garage.
		Destroy(CommonData.Instance.CarModelRoot);
		CommonData.Instance.CarModelRoot = null;

		mIsLoadingGameScene = true;
		mIsLoading = true;

		string levelName = string.Empty;
		// The scene name comes from the current stage's track data and stays empty if there is
		// none.
		TrackInfo trackData = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
		if (null != trackData) {
			levelName = trackData.sceneName;
		}
		
		MwQuality quality = MwQualityCheck.GetQuality();
		// With the low-spec flag on, a "_low" variant is used when it can be loaded, e.g.
		// "track01" becomes "track01_low"; otherwise the normal scene stays.
		if (true == QualityManager.useLowSpecStage)
		{
			string lowSpecSceneName = levelName + "_low";

			if (Application.CanStreamedLevelBeLoaded(lowSpecSceneName)) {
				levelName = lowSpecSceneName;
			}
		}

		Debug.Log("QualityManager.useLowSpecStage " + QualityManager.useLowSpecStage);
		
		// The chosen name is handed over through CommonData, and the loadscreen scene, loaded
		// synchronously, reads it in its Start.
		CommonData.Instance.LevelName = levelName;
		Application.LoadLevel("loadscreen");

		System.GC.Collect();
	}

	/// <summary>
	/// In these enums, MIN aliases the first value and MAX is one past the last, which gives loop
	/// bounds and counts.
	/// </summary>
	private enum BUTTON_KEYS : int {
		MIN = 0,
		BACK = 0,
		SHOP = 1,
		MAX = 2,
	}

	private enum CAR_INFO : int {
		MIN = 0,
		LOAD = 0,
		MAX = 1,
	}

	private enum CAR_UP_INFO : int {
		MIN = 0,
		AP = 0,
		ACCEL = 1,
		SPEED = 2,
		GRIP = 3,
		MAX = 4,
	}

	public delegate void FunctionToInvoke();

	/// <summary>
	/// NONE (-1) lies outside the MIN..MAX range; OnPaintItemClick compares PrevGarageState with
	/// MAIN.
	/// </summary>
	private enum GARAGE_STATE : int {
		NONE = -1,
		MIN = 0,
		MAIN = 0,
		SHOP_MENU = 1,
		SHOP_LIST = 2,
		ASSEMBLY_MENU = 3,
		ASSEMBLY_LIST = 4,
		UPGRADE_MENU_CATEGORY = 5,
		UPGRADE_MENU_CARS = 6,
		UPGRADE_MENU_WEAPONS = 7,
		PAINT_LIST = 8,
		MAX = 9,
	}
}
