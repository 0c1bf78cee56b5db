/*
 * Drives the garage's shop and assembly screens by switching GarageState, showing and hiding menu
 * and list roots, and filling scrollable lists of part items. Shop lists come from ItemManager's
 * shop catalog, and assembly lists come from the saved inventory. Each spawned item stores its
 * data in its UIEventListener parameter, which the selection and click callbacks cast back. A shop
 * item stores a boxed SItemData and an assembly item stores an int inventory key. Selecting an
 * item fills the info panel and moves the camera proxy, and the panel's buttons then act on the
 * remembered selection. Grid layout waits one frame, through coroutines.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class garage : MonoBehaviour {
	#region PRIVATE_FUNC
	
	/// <summary>
	/// Buy/unlock button of the info panel. It acts on the last selected shop item, so
	/// mSelectedShopItem must be set; ShowItemInfoPanel(false) clears it to null.
	/// </summary>
	public void OnBtnItemInfoClicked()
	{ OnShopItemClick(mSelectedShopItem); }
	
	/// <summary>
	/// Left panel button, which ShowItemInfoPanel labels mount or unmount. It passes the remembered
	/// assembly item to OnPartItemClick.
	/// </summary>
	public void OnBtnItemInfoLeftClicked()
	{ OnPartItemClick(mSelectedAssemblyItem); }
	/// <summary>
	/// Right panel button, labelled sell, which passes the same remembered assembly item to
	/// SellPartItem.
	/// </summary>
	public void OnBtnItemInfoRightClicked() 
	{ SellPartItem(mSelectedAssemblyItem); }
	#region INTERNAL

	/// <summary>
	/// Moves the slot root to a local y of one twelfth of the screen height (720 gives 60) while
	/// fading its alpha from 1 to 0 over timeToHide seconds. Earlier tweens on the root are stopped
	/// first so they do not fight this one. The fade always starts at 1, whatever the current alpha
	/// is.
	/// </summary>
	private void SlideHideSlotScreen(float timeToHide)
	{
		Vector3 toPos = mTRRootSlotsScreen.localPosition;
		toPos.y = UITools.ScreenHeight / 12f;
		
		iTween.Stop(mTRRootSlotsScreen.gameObject);
		iTween.MoveTo(mTRRootSlotsScreen.gameObject, iTween.Hash("position", toPos, "islocal", true, "time", timeToHide, "easetype", iTween.EaseType.easeOutQuint));
		iTween.ValueTo(mTRRootSlotsScreen.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", timeToHide, "onupdate", (Action<float>)((x) => { mTRRootSlotsScreen.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.easeOutQuint));
	}
	
	#region SHOP
	private void ShowShopMenu()
	{
		GarageState = GARAGE_STATE.SHOP_MENU;
		// Points the back button's down navigation at the first menu entry, so a controller moving
		// down from back lands in this menu.
		mKeyNavBack.onDown = mKeyNavShopWeapons.gameObject;
		if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
		{ UICamera.selectedObject = mKeyNavShopWeapons.gameObject; }
		NGUITools.SetActive(mTRRootShopMenu.gameObject, true);
	}
	
	private void HideShopMenu()
	{
		NGUITools.SetActive(mTRRootShopMenu.gameObject, false);
	}
	
	private void ShowAssemblyMenu()
	{
		GarageState = GARAGE_STATE.ASSEMBLY_MENU;
		mKeyNavBack.onDown = mKeyNavAssemblyWeapons.gameObject;
		if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
		{ UICamera.selectedObject = mKeyNavAssemblyWeapons.gameObject; }
		NGUITools.SetActive(mTRRootAssemblyMenu.gameObject, true);
		
		// List views on narrow screens may have faded or shifted a slot screen, so returning to
		// the assembly menu restores both.
		if (UITools.IsSmallWidth)
		{ ShowAllSlot(); }
	}
	private void HideAssemblyMenu()
	{  NGUITools.SetActive(mTRRootAssemblyMenu.gameObject, false);  }

	/// <summary>
	/// The three shop list views share one root and GarageState value. They differ only in the
	/// filter: Foward direction for weapons, Backward for mines.
	/// </summary>
	private void ShowShopWeaponList()
	{
		GarageState = GARAGE_STATE.SHOP_LIST;
		NGUITools.SetActive(mTRRootShopList.gameObject, true);
		AddShopWeaponList(WeaponPartInfo.DirectionType.Foward);
	}
	
	private void ShowShopMineList()
	{
		GarageState = GARAGE_STATE.SHOP_LIST;
		NGUITools.SetActive(mTRRootShopList.gameObject, true);
		AddShopWeaponList(WeaponPartInfo.DirectionType.Backward);
	}
	
	private void ShowShopUtilityList()
	{ 
		GarageState = GARAGE_STATE.SHOP_LIST;
		NGUITools.SetActive(mTRRootShopList.gameObject, true);
		AddShopUtilityList();
	}
	private void HideShopList()
	{ NGUITools.SetActive(mTRRootShopList.gameObject, false); }
	
	private void AddShopWeaponList(WeaponPartInfo.DirectionType wpnType)
	{
		// Clearing first means every open rebuilds the list rather than appending to it.
		ClearShopList();
		AddShopItems<WeaponPartInfo>(wpnType);
	}
	
	private void AddShopUtilityList()
	{
		ClearShopList();
		AddShopItems<UtilInfo>();
	}

	private void ClearShopList()
	{
		MwUtil.DestroyAllChildren(mTRShopListTable);
	}
	
	/// <summary>
	/// Creates one shop-item prefab per catalog entry of type T. For weapons, only entries whose
	/// directionType equals wpnType are added; the default applies to utilities, where the filter
	/// is never checked. Each item gets its data, labels, image, lock overlay and drag hookup. The
	/// items are then chained for controller navigation and the grid is repositioned a frame later.
	/// </summary>
	private void AddShopItems<T>(WeaponPartInfo.DirectionType wpnType =
		WeaponPartInfo.DirectionType.Foward) where T : BasePartInfo
	{
		// With no current car, lock overlays stay hidden and the item name carries only the
		// catalog key.
		SCar curCarInfo = SaveData.Instance.CurrentCar;

		List<GameObject> arrChildren = new List<GameObject>();
		List<KeyValuePair<int, BasePartInfo>> shopList =
			ItemManager.Instance.GetShopList<T>();
		
		foreach (KeyValuePair<int, BasePartInfo> kv in shopList)
		{
			// Only catalog keys from 100 to 999 become shop items; all other keys are skipped.
			if (kv.Key < 100 || kv.Key >= 1000)
			{ continue; }
			
			BasePartInfo curInfo = kv.Value;
			// SItemData is a value type, so only type and index are filled here. The value is
			// boxed into the listener parameter, which gives each item its own copy.
			SItemData curItemData;

			if (SItemData.GetPartEnum<T>() == SItemData.PART_TYPE.WEAPON)
			{
				WeaponPartInfo wpnInfo = curInfo as WeaponPartInfo;
				if (wpnInfo.directionType != wpnType)
				{ continue; }
			}
			curItemData.type = SItemData.GetPartEnum<T>();
			curItemData.index = kv.Key;

			GameObject goItem = NGUITools.AddChild(mTRShopListTable.gameObject, mPrefabShopItem);
			// Links the item's first UIDragScrollView, inactive ones included, to the list's
			// scroll view so that dragging on an item scrolls the list.
			goItem.GetComponentsInChildren<UIDragScrollView>(true)[0].scrollView
				= mShopListScrollView;

			MwUtil.FindChildRecursive(goItem.transform, "LabelName").GetComponent<UILabel>().text = curInfo.partName;
			// N0 adds group separators and no decimals, e.g. 12500 becomes "12,500" in an English
			// culture.
			MwUtil.FindChildRecursive(goItem.transform, "LabelCash").GetComponent<UILabel>().text = curInfo.price.ToString("N0");
			UITexture tex = MwUtil.FindChildRecursive(goItem.transform, "Image").GetComponent<UITexture>();
			// The image is loaded from Resources by the catalog's imageName. If nothing loads as a
			// Texture2D, the cast yields null.
			tex.mainTexture = Resources.Load("GUI/ItemImages/" + curInfo.imageName, typeof(Texture2D)) as Texture2D;

			Transform trLock = MwUtil.FindChildRecursive(goItem.transform, "RootLocked");
			if (curCarInfo == null)
			{ NGUITools.SetActive(trLock.gameObject, false); }
			else
			{
				// The name encodes lock state, padded price and key. For price 1500 and key 120,
				// an unlocked item gets "_001500_120" appended and a locked one gets
				// "_islocked001500_120".
				goItem.name += "_";
				bool isLocked = SaveData.Instance.IsLockedItem(curItemData);
				NGUITools.SetActive(trLock.gameObject, isLocked);
				if (isLocked)
				{
					goItem.name += "islocked";
					Transform trUnlock = MwUtil.FindChildRecursive(trLock, "LabelUnlockCost");
					UILabel lbUnlock = trUnlock.GetComponentsInChildren<UILabel>(true)[0];
					lbUnlock.text = curInfo.unlockPrice.ToString("N0");
				}
				// D6 pads the price with zeros to six digits, e.g. 1500 becomes "001500".
				goItem.name += curInfo.price.ToString("D6");
			}

			goItem.name = goItem.name + "_" + kv.Key.ToString();
			goItem.GetComponent<UIWidget>().depth = 1;

			UIEventListener listener = UIEventListener.Get(goItem);
			// OnShopItemSelect, ShowItemInfoPanel and OnShopItemClick cast this parameter back to
			// SItemData.
			listener.parameter = curItemData;
			UIPartItem itemCell = goItem.GetComponent<UIPartItem>();
			if (itemCell != null)
			{ itemCell.hostScriptContainer = this.gameObject; }
		}
		
		// Walks the table's children in transform order, so the chain follows sibling order.
		foreach (Transform tr in mTRShopListTable)
		{ arrChildren.Add(tr.gameObject); }
		
		// Builds a left/right chain for controller navigation. With items A, B and C: A.onRight is
		// B, B.onLeft is A, B.onRight is C, and C.onLeft is B. A has no left link and C has no
		// right link. Every linked item's onUp returns to the back button. The first item becomes
		// the back button's down target and, under a controller, the current selection.
		for (int i = 0; i < arrChildren.Count; ++i)
		{
			GameObject goItem = arrChildren[i];
			UIKeyNavigation keyNav = goItem.GetComponent<UIKeyNavigation>();
			if (keyNav != null)
			{
				if (i == 0)
				{
					UIKeyNavigation keyNavItem = goItem.GetComponent<UIKeyNavigation>();
					if (keyNavItem != null)
					{ mKeyNavBack.onDown = goItem; }
					
					if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
					{ UICamera.selectedObject = goItem; }
				}
				else
				{
					GameObject goPrev = arrChildren[i - 1];
					UIKeyNavigation keyNavPrev = goPrev.GetComponent<UIKeyNavigation>();
					if (keyNavPrev != null)
					{ keyNav.onLeft = goPrev; }
				}
				
				if (i != arrChildren.Count - 1)
				{
					GameObject goNext = arrChildren[i + 1];
					UIKeyNavigation keyNavNext = goNext.GetComponent<UIKeyNavigation>();
					if (keyNavNext != null)
					{ keyNav.onRight = goNext; }
				}
				keyNav.onUp = mKeyNavBack.gameObject;
			}
		}
		
		RepositionShopList();
	}

	private void RepositionShopList()
	{
		StartCoroutine(WaitAndRepositionShopList());
	}
	
	/// <summary>
	/// Waits one frame so the grid lays out the table after this frame's changes to its children.
	/// The scroll view then resets its position to the start of the list.
	/// </summary>
	private IEnumerator WaitAndRepositionShopList()
	{
		yield return null;
		mShopListGrid.Reposition();
		mShopListScrollView.ResetPosition();
	}
	#endregion
	
	#region ASSEMBLY
	/// <summary>
	/// On narrow screens, opening the weapon or mine list fades out the utility slots so only the
	/// weapon slots stay visible.
	/// </summary>
	private void ShowAssemblyWeaponList()
	{
		GarageState = GARAGE_STATE.ASSEMBLY_LIST;
		NGUITools.SetActive(mTRRootAssemblyList.gameObject, true);
		AddAssemblyWeaponList(WeaponPartInfo.DirectionType.Foward);
		if (UITools.IsSmallWidth)
		{ ShowWeaponSlotOnly(); }
	}
	
	private void ShowAssemblyMineList()
	{
		GarageState = GARAGE_STATE.ASSEMBLY_LIST;
		NGUITools.SetActive(mTRRootAssemblyList.gameObject, true);
		AddAssemblyWeaponList(WeaponPartInfo.DirectionType.Backward);
		if (UITools.IsSmallWidth)
		{ ShowWeaponSlotOnly(); }
	}

	/// <summary>
	/// On narrow screens, the utility list fades out the weapon slots and slides the utility slots
	/// into their place.
	/// </summary>
	private void ShowAssemblyUtilityList()
	{ 
		GarageState = GARAGE_STATE.ASSEMBLY_LIST;
		NGUITools.SetActive(mTRRootAssemblyList.gameObject, true); 
		AddAssemblyUtilityList();
		if (UITools.IsSmallWidth)
		{ ShowUtilSlotOnly(); }
	}

	private void HideAssemblyList()
	{ NGUITools.SetActive(mTRRootAssemblyList.gameObject, false); }

	/// <summary>
	/// Restores both slot screens over 0.2 seconds. A fade-in starts only when alpha is not already
	/// 1, and it starts from the current alpha so an interrupted fade goes on from where it
	/// stopped. The utility slots move back to local zero, which undoes the shift made by
	/// ShowUtilSlotOnly.
	/// </summary>
	private void ShowAllSlot()
	{
		float animTime = 0.2f;
		
		iTween.Stop(mTrRootWeaponSlotScreen.gameObject);
		float curWeaponSlotAlpha = mTrRootWeaponSlotScreen.GetComponent<UIWidget>().alpha;
		if (curWeaponSlotAlpha != 1f)
		{ iTween.ValueTo(mTrRootWeaponSlotScreen.gameObject, iTween.Hash("from", curWeaponSlotAlpha, "to", 1f,
			"time", animTime, "onupdate", (Action<float>)((x) => { mTrRootWeaponSlotScreen.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.linear)); }

		iTween.Stop(mTrRootUtilSlotScreen.gameObject);
		float curUtilSlotAlpha = mTrRootUtilSlotScreen.GetComponent<UIWidget>().alpha;
		if (curUtilSlotAlpha != 1f)
		{ iTween.ValueTo(mTrRootUtilSlotScreen.gameObject, iTween.Hash("from", curUtilSlotAlpha, "to", 1f,
			"time", animTime, "onupdate", (Action<float>)((x) => { mTrRootUtilSlotScreen.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.linear)); }

		if (mTrRootUtilSlotScreen.localPosition != Vector3.zero)
		{ iTween.MoveTo(mTrRootUtilSlotScreen.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true,
			"time", animTime, "easetype", iTween.EaseType.easeOutQuint)); }

	}

	/// <summary>
	/// Fades the utility slots from their current alpha to 0 over 0.2 seconds. The weapon slots are
	/// left untouched.
	/// </summary>
	private void ShowWeaponSlotOnly()
	{
		float animTime = 0.2f;

		float curUtilSlotAlpha = mTrRootUtilSlotScreen.GetComponent<UIWidget>().alpha;
		iTween.Stop(mTrRootUtilSlotScreen.gameObject);
		iTween.ValueTo(mTrRootUtilSlotScreen.gameObject, iTween.Hash("from", curUtilSlotAlpha, "to", 0f,
			"time", animTime, "onupdate", (Action<float>)((x) => { mTrRootUtilSlotScreen.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.linear));

	}
	
	private void ShowUtilSlotOnly()
	{
		float animTime = 0.2f;
		
		float curWeaponSlotAlpha = mTrRootWeaponSlotScreen.GetComponent<UIWidget>().alpha;
		iTween.Stop(mTrRootWeaponSlotScreen.gameObject);
		iTween.ValueTo(mTrRootWeaponSlotScreen.gameObject, iTween.Hash("from", curWeaponSlotAlpha, "to", 0f,
			"time", animTime, "onupdate", (Action<float>)((x) => { mTrRootWeaponSlotScreen.GetComponent<UIWidget>().alpha = x; }), "easetype", iTween.EaseType.linear));


		// Shifts the utility root along x by the difference of the two stored positions, e.g. 150
		// and 450 give -300. This places it at the weapon slots' x offset.
		Vector3 toPos = Vector3.zero;
		toPos.x = mWeaponSlotXPos - mUtilSlotXPos;
		iTween.Stop(mTrRootUtilSlotScreen.gameObject);
		iTween.MoveTo(mTrRootUtilSlotScreen.gameObject, iTween.Hash("position", toPos, "islocal", true,
			"time", animTime, "easetype", iTween.EaseType.easeOutQuint));

	}
		
	private void AddAssemblyWeaponList(WeaponPartInfo.DirectionType wpnType)
	{
		ClearAssemblyList();
		AddAssemblyItems<WeaponPartInfo>(wpnType);
	}
	
	private void AddAssemblyUtilityList()
	{
		ClearAssemblyList();
		AddAssemblyItems<UtilInfo>();
	}
	
	private void ClearAssemblyList()
	{   MwUtil.DestroyAllChildren(mTRAssemblyListTable);   }
	
	/// <summary>
	/// Creates one inventory-item prefab per saved inventory entry of type T, using the same weapon
	/// direction filter as the shop. flagShowNoParts stays true when no entry passes, which shows
	/// the placeholder instead of an empty list.
	/// </summary>
	private void AddAssemblyItems<T>(WeaponPartInfo.DirectionType wpnType =
		WeaponPartInfo.DirectionType.Foward) where T: BasePartInfo
	{
		bool flagShowNoParts = true;
		List<GameObject> arrChildren = new List<GameObject>();
		Dictionary<int, CInvenData> arrInven = SaveData.Instance.GetInventory<T>();
		
		foreach (KeyValuePair<int, CInvenData> kv in arrInven)
		{
			SItemData itemData = kv.Value.itemData;
			// The catalog entry is looked up again from the stored type and index to get its name
			// and image.
			BasePartInfo curInfo = ItemManager.Instance.GetItemByIndex(
				itemData.type, itemData.index);

			if (itemData.type == SItemData.PART_TYPE.WEAPON)
			{
				WeaponPartInfo wpnInfo = curInfo as WeaponPartInfo;
				if (wpnInfo.directionType != wpnType)
				{ continue; }
			}
			flagShowNoParts = false;
			GameObject goItem = NGUITools.AddChild(mTRAssemblyListTable.gameObject,
					mPrefabInvenItem);
			goItem.GetComponentsInChildren<UIDragScrollView>(true)[0].scrollView = mAssemblyListScrollView;
			// Data, labels, name suffix and listener parameter are set only when the prefab has a
			// UIInvenItem.
			UIInvenItem itemCell = goItem.GetComponent<UIInvenItem>();
			if (itemCell != null)
			{
				itemCell.SetInvenData(kv.Value);
				itemCell.SetName(curInfo.partName);

				string strOwnerName = string.Empty;
				
				// If this inventory key is mounted on any car, that car's chassis name is shown as
				// the owner and "_inuse" is added to the name. Otherwise the owner label is an
				// empty string.
				SCar curUseCarData = SaveData.Instance.GetCarDataByInventoryIndexInUse(kv.Key);
				if (curUseCarData != null)
				{
					CarChasisInfo carInfo = ItemManager.Instance.GetCarData(curUseCarData.carUID);
					if (carInfo != null)
					{
						strOwnerName = carInfo.partName;
					}
					goItem.name += "_inuse";
				}
				goItem.name = goItem.name + "_" + itemData.index.ToString();
				goItem.GetComponent<UIWidget>().depth = 1;

				itemCell.SetOwnerName(strOwnerName);
				itemCell.SetImage("GUI/ItemImages/" + curInfo.imageName);
				itemCell.RefreshUpgradeInfo();
				itemCell.hostScriptContainer = this.gameObject;
				UIEventListener listener = UIEventListener.Get(goItem);
				// The parameter is the inventory key, not an SItemData, and OnAssemblyItemSelect
				// and ShowItemInfoPanel cast it to int.
				listener.parameter = kv.Key;
			}
		}
		
		//no parts display check
		NGUITools.SetActive(mTRNoAssemblyItems.gameObject, flagShowNoParts);
		RepositionAssemblyList();
	}
	
	private void RepositionAssemblyList()
	{  StartCoroutine(WaitAndRepositionAssemblyList());  }
	
	private IEnumerator WaitAndRepositionAssemblyList()
	{
		yield return null;
		mAssemblyListGrid.Reposition();
		mAssemblyListScrollView.ResetPosition();
	}
	#endregion

	#region ITEM INFO
	/// <summary>
	/// With bShow, all three buttons are hidden, then the ones that fit GarageState are enabled
	/// again. SHOP_LIST gets one buy or unlock button, and ASSEMBLY_LIST gets mount or unmount plus
	/// sell; any other state shows none. The camera proxy moves to the item view only if the panel
	/// was inactive, so choosing another item while it is open does not restart the tween. Hiding
	/// clears both selections and sends the proxy back to local zero. The panel is activated last,
	/// so the activeSelf check sees the earlier state.
	/// </summary>
	private void ShowItemInfoPanel(bool bShow)
	{
		if (bShow)
		{
			NGUITools.SetActive(mBtnItemInfo.gameObject, false);
			NGUITools.SetActive(mBtnItemInfoLeft.gameObject, false);
			NGUITools.SetActive(mBtnItemInfoRight.gameObject, false);
			if (GarageState == GARAGE_STATE.SHOP_LIST)
			{
				if (mSelectedShopItem != null)
				{
					UIEventListener l = UIEventListener.Get(mSelectedShopItem);
					SItemData itemData = (SItemData)l.parameter;

					NGUITools.SetActive(mBtnItemInfo.gameObject, true);
					string btnLabel = Localization.Get("LB_BUY");
					if (SaveData.Instance.IsLockedItem(itemData))
					{ btnLabel = Localization.Get("LB_UNLOCK"); }
					mBtnItemInfo.GetComponentsInChildren<UILabel>(true)[0].text = btnLabel;
				}
			} 
			else if (GarageState == GARAGE_STATE.ASSEMBLY_LIST)
			{
				if (mSelectedAssemblyItem != null)
				{
					UIEventListener l = UIEventListener.Get(mSelectedAssemblyItem);
					int invenIdx = (int)l.parameter;

					string btnMountLabel = Localization.Get("LB_MOUNT");
					
					SCar curCarData = SaveData.Instance.GetCarByUID(mCurCarUID);
					// The unmount label depends only on whether the car shown, mCurCarUID, uses
					// this inventory entry, not on other cars.
					if (curCarData != null && curCarData.IsInUse(invenIdx))
					{ btnMountLabel = Localization.Get("LB_UNMOUNT"); }
					
					NGUITools.SetActive(mBtnItemInfoLeft.gameObject, true);
					NGUITools.SetActive(mBtnItemInfoRight.gameObject, true);
					mBtnItemInfoLeft.GetComponentsInChildren<UILabel>(true)[0].text
						= btnMountLabel;
					mBtnItemInfoRight.GetComponentsInChildren<UILabel>(true)[0].text
						= Localization.Get("LB_SELL");
				}
			}
			if (!mTRRootItemInfoScreen.gameObject.activeSelf)
			{
				iTween.Stop(cameraTransformProxy.gameObject);
				iTween.MoveTo(cameraTransformProxy.gameObject, iTween.Hash("position", this.itemCameaProxyPos, "islocal", true, 
					"time", 0.666f, "easetype", iTween.EaseType.easeOutQuint));	
			}
		}
		else
		{
			mSelectedShopItem = null;
			mSelectedAssemblyItem = null;

			iTween.Stop(cameraTransformProxy.gameObject);
			iTween.MoveTo(cameraTransformProxy.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, 
				"time", 0.666f, "easetype", iTween.EaseType.easeOutQuint));
		}
		NGUITools.SetActive(mTRRootItemInfoScreen.gameObject, bShow);
	}
	
	/// <summary>
	/// Hides every stat row first, so only rows that the item type fills stay visible. upgrades
	/// holds per-stat levels from the inventory, and null means the base level. The larger 2x image
	/// is loaded here, not the list thumbnail.
	/// </summary>
	private void RefreshItemInfo(SItemData itemData, int[] upgrades = null)
	{
		for (int i = 0; i < (int)ItemInfo.A_INFO_TYPE.MAX_TYPE; ++i)
		{
			NGUITools.SetActive(mArrLbItemInfoType[i].gameObject, false);
			NGUITools.SetActive(mArrLbItemInfoValue[i].gameObject, false);
		}
		BasePartInfo info =
			ItemManager.Instance.GetItemByIndex(itemData.type, itemData.index);
		
		if (info != null)
		{
			mTxItemImage.mainTexture =
				Resources.Load("GUI/ItemImages2x/" + info.imageName, typeof(Texture2D)) as Texture2D;
			mLbItemName.text = info.partName;
			mLbItemDesc.text = Localization.Get(info.Description);

			if (itemData.type == SItemData.PART_TYPE.WEAPON)
			{
				WeaponPartInfo wpnInfo = info as WeaponPartInfo;
				// Stats come from the BaseWeapon component on the weapon's prefab, loaded from
				// Resources by prefabName.
				GameObject goPlayerModelPrefab = Resources.Load("parts/weapon/" + wpnInfo.prefabName) as GameObject;
				BaseWeapon wpnScript = goPlayerModelPrefab.GetComponent<BaseWeapon>();
				if (wpnScript != null)
				{
					if (wpnInfo.directionType == WeaponPartInfo.DirectionType.Foward)
					{
						NGUITools.SetActive(mTrRootItemInfoUpgrades.gameObject, true);
						for (int i = 0; i < (int)ItemInfo.A_INFO_TYPE.MAX_TYPE; ++i)
						{
							NGUITools.SetActive(mArrLbItemInfoType[i].gameObject, true);
							NGUITools.SetActive(mArrLbItemInfoValue[i].gameObject, true);
						}

						mArrLbItemInfoType[0].text = Localization.Get("LB_DPS");
						mArrLbItemInfoType[1].text = Localization.Get("LB_RELOAD");
						mArrLbItemInfoType[2].text = Localization.Get("LB_AMMO");
						mArrLbItemInfoType[3].text = Localization.Get("LB_WEIGHT");
						
						mArrLbItemInfoValue[0].text = wpnScript.damagePerSecond.ToString();
						// Shows shots per minute: a fireDelay of 0.5 gives 60 / 0.5 = 120, and f0
						// rounds to a whole number.
						mArrLbItemInfoValue[1].text = (60f / wpnScript.fireDelay).ToString("f0");

						if (upgrades != null)
						{
							// upgrades[1] picks the upgrade level for capacity and upgrades[2]
							// picks it for weight. Without upgrades, level 0 is used for both.
							mArrLbItemInfoValue[2].text =
								wpnInfo.updradeList[upgrades[1]].capacity.ToString();
							mArrLbItemInfoValue[3].text =
								wpnInfo.updradeList[upgrades[2]].weight.ToString();
						}
						else
						{
							mArrLbItemInfoValue[2].text =
								wpnInfo.updradeList[0].capacity.ToString();
							mArrLbItemInfoValue[3].text =
								wpnInfo.updradeList[0].weight.ToString();
						}
						
						for (int i = 0; i < (int)ItemInfo.B_INFO_TYPE.MAX_TYPE; ++i)
						{
							int maxUpgradeLevel = wpnInfo.GetMaxUpgradeLevel(i);
							UIWidget widget =
								mArrItemInfoWeaponUpProg[i].transform.GetComponent<UIWidget>();
							// Sets each progress bar's width to 48 units per possible level, and
							// its fill to level divided by maximum. With a maximum of 5, the bar
							// is 240 wide and level 2 fills 0.4.
							widget.rightAnchor.absolute = widget.leftAnchor.absolute + 48 * maxUpgradeLevel;
							if (upgrades != null)
							{
								mArrItemInfoWeaponUpProg[i].value = (float)upgrades[i] / (float)maxUpgradeLevel;
							}
							else
							{
								mArrItemInfoWeaponUpProg[i].value = 0f;
							}
						}
					}
					else if (wpnInfo.directionType == WeaponPartInfo.DirectionType.Backward)
					{
						// Mines hide the upgrade bars and reuse the four labels. Their values go
						// in a different order: ammo count, shots per minute, damage per second,
						// then the catalog weight.
						NGUITools.SetActive(mTrRootItemInfoUpgrades.gameObject, false);
						for (int i = 0; i < (int)ItemInfo.A_INFO_TYPE.MAX_TYPE; ++i)
						{
							NGUITools.SetActive(mArrLbItemInfoType[i].gameObject, true);
							NGUITools.SetActive(mArrLbItemInfoValue[i].gameObject, true);
						}
						mArrLbItemInfoType[0].text = Localization.Get("LB_DPS");
						mArrLbItemInfoType[1].text = Localization.Get("LB_RELOAD");
						mArrLbItemInfoType[2].text = Localization.Get("LB_AMMO");
						mArrLbItemInfoType[3].text = Localization.Get("LB_WEIGHT");

						mArrLbItemInfoValue[0].text = wpnScript.ammoCount.ToString();
						mArrLbItemInfoValue[1].text = (60f / wpnScript.fireDelay).ToString("f0");
						
						mArrLbItemInfoValue[2].text = wpnScript.damagePerSecond.ToString();
						mArrLbItemInfoValue[3].text = wpnInfo.weight.ToString();
					}
				}
			}
			else if (itemData.type == SItemData.PART_TYPE.UTIL)
			{
				// Utilities hide the upgrade bars and show a single row, their weight.
				NGUITools.SetActive(mTrRootItemInfoUpgrades.gameObject, false);
				UtilInfo utilInfo = info as UtilInfo;
				for (int i = 0; i < 1; ++i)
				{
					NGUITools.SetActive(mArrLbItemInfoType[i].gameObject, true);
					NGUITools.SetActive(mArrLbItemInfoValue[i].gameObject, true);
				}

				mArrLbItemInfoType[0].text = Localization.Get("LB_WEIGHT");
				mArrLbItemInfoValue[0].text = utilInfo.weight.ToString();
			}
		}
	}
	#endregion

	#endregion

	#region callback
	
	/// <summary>
	/// Acts only on selection and ignores deselection. It remembers go for the panel buttons and
	/// fills the content before ShowItemInfoPanel sets the buttons.
	/// </summary>
	private void OnShopItemSelect(GameObject go, bool isSelected)
	{
		if (isSelected)
		{
			mSelectedShopItem = go;
			UIEventListener l = UIEventListener.Get(go);
			SItemData itemData = (SItemData)l.parameter;
			RefreshItemInfo(itemData);
			ShowItemInfoPanel(true);
		}
	}
	
	private void OnAssemblyItemSelect(GameObject go, bool isSelected)
	{
		if (isSelected)
		{
			mSelectedAssemblyItem = go;
			UIEventListener l = UIEventListener.Get(go);
			int invenIdx = (int)l.parameter;
			CInvenData invenData;
			// If the inventory lookup fails, the selection is still remembered but the panel is
			// neither filled nor shown.
			if (SaveData.Instance.GetInventoryItemDataByIndex(invenIdx, out invenData))
			{
				RefreshItemInfo(invenData.itemData, invenData.arrUpgradeLevels);
				ShowItemInfoPanel(true);	
			}
		}
	}
	private void OnPaintItemSelect(GameObject go, bool isSelected)
	{
		if (isSelected)
		{
			// Paints with the first CarDiffuseColorSetter under the car model, inactive ones
			// included. The color index comes from the selected paint item.
			CarDiffuseColorSetter diffuseColorSetter =
				mCarModelRoot.GetComponentsInChildren<CarDiffuseColorSetter>(true)[0];
			if (diffuseColorSetter != null)
			{
				int paintIdx = this.GetPaintItemIndexByGameObject(go);
				diffuseColorSetter.SetColor(paintIdx);
			}
		}
	}
	
	private void OnWeaponUpgradeItemSelect(GameObject go, bool isSelected)
	{
		if (isSelected)
		{
			// Remembers the chosen upgrade item before ShowWeaponUpgrade runs.
			mSelectedWeaponUpItem = go;
			ShowWeaponUpgrade();
		}
	}

	/// <summary>
	/// Takes one of four paths. An unlocked, affordable item gets a buy prompt, and an unlocked
	/// item that costs too much offers the in-app store. A locked item with an affordable
	/// unlockPrice gets an unlock prompt, and a locked item that costs too much to unlock offers
	/// the store. Cash is checked when the dialog opens but deducted only in the yes callback.
	/// Example: with cash 1000 and price 800, confirming leaves 200 and adds the part.
	/// </summary>
	private void OnShopItemClick(GameObject go)
	{ 
		UIEventListener l = UIEventListener.Get(go);
		SItemData curItemData = (SItemData)l.parameter;

		BasePartInfo part = ItemManager.Instance.GetItemByIndex(curItemData.type, curItemData.index);

		if (part != null)
		{
			if (!SaveData.Instance.IsLockedItem(curItemData))
			{
				if (SaveData.Instance.Cash >= part.price)
				{
					UIMessageBox.Show(Localization.Get("MSG_BUY_PART_TITLE"),
						string.Format(Localization.Get("MSG_BUY_PART_BODY"), part.price.ToString()),
						Localization.Get("MSG_YES"), Localization.Get("MSG_NO"), (UIMessageBoxContainer.Callback)((response) =>
						{
							if (response)
							{
								MasterAudio.PlaySoundAndForget("ui_buy");
								// Cash is deducted and the item added before Save, so the saved
								// data holds both changes; RefreshCash then updates the display.
								SaveData.Instance.Cash -= part.price;
								SaveData.Instance.AddItemToInventory(curItemData.type, curItemData.index);
								SaveData.Instance.Save();
								RefreshCash();
							}
						}));
				}
				else
				{
					UIMessageBox.Show(Localization.Get("MSG_NOT_ENOUGH_MC_TITLE"),
						Localization.Get("MSG_NOT_ENOUGH_MC_BODY"),
						Localization.Get("MSG_YES"), Localization.Get("MSG_NO"), (UIMessageBoxContainer.Callback)((response) =>	{
							if (response)
							{
								UIInAppStore.Instance.Show(this.gameObject);
							}
						}));	
				}
			}
			else
			{
				int unlockCost = part.unlockPrice;
				if (SaveData.Instance.Cash >= unlockCost)
				{
					UIMessageBox.Show(Localization.Get("MSG_UNLOCK_PART_TITLE"),
						string.Format(Localization.Get("MSG_UNLOCK_PART_BODY"), unlockCost.ToString()),
						Localization.Get("MSG_YES"), Localization.Get("MSG_NO"), (UIMessageBoxContainer.Callback)((response) =>
						{
							
							if (response)
							{
								// After a paid unlock, the item's lock overlay is hidden and the
								// panel is rebuilt, so its button label follows the new lock
								// state.
								SaveData.Instance.Cash -= unlockCost;
								SaveData.Instance.UnlockItem(curItemData);
								SaveData.Instance.Save();
								RefreshCash();
								Transform trRootLock = MwUtil.FindChildRecursive(go.transform, "RootLocked");
								NGUITools.SetActive(trRootLock.gameObject, false);
								ShowItemInfoPanel(true);
								MasterAudio.PlaySoundAndForget("ui_buy");
								// Under a controller, selection goes back to the shop item after
								// either answer.
								if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
								{ UICamera.selectedObject = go; }
							}
							else if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
							{ UICamera.selectedObject = go; }
						}));
				}
				else
				{
					UIMessageBox.Show(Localization.Get("MSG_NOT_ENOUGH_MC_TITLE"),
						Localization.Get("MSG_NOT_ENOUGH_MC_BODY"),
						Localization.Get("MSG_YES"), Localization.Get("MSG_NO"), (UIMessageBoxContainer.Callback)((response) =>
						{
							if (response)
							{ UIInAppStore.Instance.Show(this.gameObject); }
							else if (UICamera.currentScheme == UICamera.ControlScheme.Controller)
							{ UICamera.selectedObject = go; }
						}));
				}
			}
		}
	}
	#endregion
	#endregion
}
