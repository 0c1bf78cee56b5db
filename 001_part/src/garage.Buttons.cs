/*
 * Handles the garage scene's button, toggle, popup-list and equipment-slot clicks, and runs the
 * iTween slide and fade animations for its UI panels. Most handlers play a select sound, hide the
 * panel that is showing and show the next one. mCurCarUID is the selected car shared by all of
 * them, and any handler that changes it then calls LoadCar and RefreshAllUI. Leaving the scene
 * goes through the StartHideUI coroutine, which is given the name of the loading step. Slot clicks
 * are routed by GarageState and PrevGarageState; ShowCommandBar is what resets GarageState to
 * MAIN.
 */
using UnityEngine;
using System.Collections.Generic;

// NOTE : 가라지의 UI 씬 컨트롤.
public partial class garage : MonoBehaviour
{
    /// <summary>
    /// Copies the double-reward and power-package flags from SaveData into CommonData before the
    /// scene hides, so they are already set when the game scene is loaded.
    /// </summary>
    public void OnBtnStartRace()
    {
        CommonData.Instance.IsDoubleReward = SaveData.Instance.IsDoubleReward();
        CommonData.Instance.IsPowerPackage = SaveData.Instance.IsPowerPackageBooster();

        MasterAudio.PlaySoundAndForget("ui_select");

        // The string overload of StartCoroutine looks the coroutine up by name on this
        // MonoBehaviour and passes the scene step name as its single argument, so both strings
        // must match exactly.
        StartCoroutine("StartHideUI", "LoadGameScene");
    }

    /// <summary>
    /// The shop fully hides the main screen and the slot screen, unlike Assembly, which keeps the
    /// slot screen visible.
    /// </summary>
    public void OnBtnShopClicked()
    {
        MasterAudio.PlaySoundAndForget("ui_select");

        HideCommandBar();
        ShowMainScreen(false);
        ShowSlotsScreen(false);

        ShowShopMenu();
    }

    /// <summary>
    /// The three shop category buttons differ only in which list replaces the shop menu.
    /// </summary>
    public void OnBtnShopWeaponsClicked()
    {
        MasterAudio.PlaySoundAndForget("ui_select");
        
        HideShopMenu();
        ShowShopWeaponList();
    }

    public void OnBtnShopMinesClicked()
    {
        MasterAudio.PlaySoundAndForget("ui_select");
        
        HideShopMenu();
        ShowShopMineList();
    }

    public void OnBtnShopUtilitiesClicked()
    {
        MasterAudio.PlaySoundAndForget("ui_select");
        
        HideShopMenu();
        ShowShopUtilityList();
    }

    /// <summary>
    /// Assembly keeps the equipment slots in view and slides them up to local y 120 with an
    /// animation that blocks input for its 0.5 s.
    /// </summary>
    public void OnBtnAssemblyClicked()
    {
        MasterAudio.PlaySoundAndForget("ui_select");

        HideCommandBar();
        ShowMainScreen(false);
        MoveUpSlotScreen();

        ShowAssemblyMenu();
    }

    public void OnBtnAssemblyWeaponsClicked()
    {
        MasterAudio.PlaySoundAndForget("ui_select");

        HideAssemblyMenu();
        ShowAssemblyWeaponList();
    }

    public void OnBtnAssemblyMinesClicked()
    {
        MasterAudio.PlaySoundAndForget("ui_select");

        HideAssemblyMenu();
        ShowAssemblyMineList();
    }

    public void OnBtnAssemblyUtilitiesClicked()
    {
        MasterAudio.PlaySoundAndForget("ui_select");

        HideAssemblyMenu();
        ShowAssemblyUtilityList();
    }

    /// <summary>
    /// The upgrade and paint buttons play no select sound, unlike the shop and assembly buttons.
    /// </summary>
    public void OnBtnUpgradeClicked()
    {
        HideCommandBar();
        ShowUpgradeMenuCategory();
    }
    
    public void OnBtnUpgradeCarsClicked()
    {
        // Car upgrades are only offered for an owned car; if SaveData has no car with mCurCarUID,
        // the category menu stays open and nothing changes.
        SCar car = SaveData.Instance.GetCarByUID(mCurCarUID);
        if (car == null)
            return;

        HideUpgradeMenuCategory();
        ShowUpgradeMenuCars();
    }
    
    public void OnBtnUpgradeWeaponsClicked()
    {
        HideUpgradeMenuCategory();
        ShowUpgradeMenuWeapons();
    }
    
    public void OnBtnPaintClicked()
    {
        HideCommandBar();
        ShowPaintList();
    }

    public void OnBtnPlayClicked()
    {
        // Must be set before the coroutine starts, so the map selection scene sees that it was
        // entered from the garage.
        CommonData.Instance.TrackSelectMode = CommonData.TRACK_SELECT_MODE.FROM_GARAGE;

        StartCoroutine("StartHideUI", "LoadMapSelectScene");
    }

    public void OnBtnCloseBoosts()
    {
        HideBoosts();
    }

    /// <summary>
    /// Acts only in SELECT_CAR mode and only when track data exists for CurStage; in any other
    /// garage mode the button does nothing.
    /// </summary>
    public void OnBtnNextClicked()
    {
        TrackInfo trackData = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
        if (trackData == null)
            return;

        if (CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.SELECT_CAR)
        {
            // NOTE : 무기고장이 레이스에서 이벤트가 있는 레이스는 무기장착상태를 확인할 필요가 없다.
            if (trackData.raceType == TrackInfo.RACE_TYPE.NORMAL ||
                trackData.raceType == TrackInfo.RACE_TYPE.LAST_MAN_STANDING ||
                trackData.raceType == TrackInfo.RACE_TYPE.ELIMINATION)
            {
                // Only normal, last-man-standing and elimination races require a battle-ready car;
                // every other race type goes straight to the boosts panel.
                SaveData.ITEM_ERROR_CODE check = SaveData.ITEM_ERROR_CODE.SUCCESS;
                string reason = string.Empty;
                SCar selectedCar = SaveData.Instance.GetCarByUID(mCurCarUID);
                // If the selected car is not owned, neither the boosts panel nor a message
                // appears.
                if (selectedCar != null)
                {
                    check = SaveData.Instance.CheckReadyToBattleRace(selectedCar);
                    switch (check)
                    {
                        case SaveData.ITEM_ERROR_CODE.SUCCESS:
                            ShowBoosts();
                            break;

                        default:
                            if (check == SaveData.ITEM_ERROR_CODE.DONT_EXIST_WEAPON_PART)
                                reason = "MSG_ERROR_NOT_READY_WEAPON";
                            // Every result other than SUCCESS shows the same no-weapons message,
                            // and its callback does nothing, so the player stays on the current
                            // garage screen.
                            UIMessageBox.Show( Localization.Get( "MSG_NO_WEAPONS_TITLE" ), Localization.Get( "MSG_NO_WEAPONS_BODY" ), Localization.Get( "MSG_OK" ), ( bool response ) =>
                            {
                                if ( response )
                                {
                                }
                            } );
                            break;
                    } //switch ( check )
                }
            }
            else
            {
                ShowBoosts();
            }
        }
    }

    // NOTE : 팝업리스트에서 클래스 값이 변했을때 선택된 차량 변경
    private void ChangeSelectedCarFromClass(CarChasisInfo.CAR_CLASS carClass)
    {
        // Takes the first entry in mCarList order with the requested class, whether or not it is
        // owned; if no entry matches, the selected car does not change.
        foreach (KeyValuePair<int, CarChasisInfo> data in mCarList)
        {
            if (data.Value.carClass == carClass)
            {
                mCurCarUID = data.Key;
                LoadCar();
                break;
            }
        }
    }

    // NOTE : 문자열에서 클래스 찾기, [CLASS A ], [CLASS B ] 이렇게 내려오기때문에 간단하게
    private CarChasisInfo.CAR_CLASS GetCarClassFromPopupValue(string str)
    {
        // Matches by substring in A-to-E order, so a value such as "[CLASS C ]" gives C; a string
        // containing none of the five tags gives NONE.
        CarChasisInfo.CAR_CLASS carClass = CarChasisInfo.CAR_CLASS.NONE;

        if (str.Contains("CLASS A"))
            carClass = CarChasisInfo.CAR_CLASS.A;
        else if (str.Contains("CLASS B"))
            carClass = CarChasisInfo.CAR_CLASS.B;
        else if (str.Contains("CLASS C"))
            carClass = CarChasisInfo.CAR_CLASS.C;
        else if (str.Contains("CLASS D"))
            carClass = CarChasisInfo.CAR_CLASS.D;
        else if (str.Contains("CLASS E"))
            carClass = CarChasisInfo.CAR_CLASS.E;

        return carClass;
    }

    public void OnPopupListClassChanged()
    {
        // Reacts only when the current car's data exists and the popup's class differs from it, so
        // choosing the class already shown does not reload the car.
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            CarChasisInfo.CAR_CLASS carClass = GetCarClassFromPopupValue(mPopupListClass.value);
            if (carInfo.carClass != carClass)
            {
                ChangeSelectedCarFromClass(carClass);
                RefreshAllUI();
            }
        }
    }
    
    public void OnCheckAllCarToggled()
    {
        // UIToggle.current is the toggle that fired this event; the view is updated first, and the
        // setting is saved only when it actually changed.
        ShowAllCar(UIToggle.current.value);
        
        if (SaveData.Instance.IsShowAllCar != UIToggle.current.value)
        {
            SaveData.Instance.IsShowAllCar = UIToggle.current.value;
            SaveData.Instance.Save();
        }
    }

    private void ShowAllCar(bool bShowAll)
    {
        // Showing every car hides the left/right buttons only when a SELECT_CAR track requires one
        // specific car.
        if (bShowAll == true)
        {
            RefreshClassPopupList(false);

            bool isShowLRBtns = true;
            if (CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.SELECT_CAR )
            {
                TrackInfo trackData = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
                if ( trackData != null && trackData.ConstraintType == TrackInfo.CONSTRAINT_TYPE.SPECIFIC_CAR )
                {
                    isShowLRBtns = false;
                }
            }

            NGUITools.SetActive( mTrRootLRBtns.gameObject, isShowLRBtns );
        }
        else
        {
            // Owned-only view: make sure an owned car is selected, then show the left/right
            // buttons only if there is something to browse.
            CarChasisInfo.CAR_CLASS carClass = GetCarClassFromPopupValue(mPopupListClass.value);
            int ownedCarCountFromClass = GetOwnedCarCountFromClass(carClass);
            CarChasisInfo.CAR_CLASS hasCarClass = CarChasisInfo.CAR_CLASS.NONE;

            // 현재 클래스에 차가 하나도 없을 경우: 아래 클래스에서 보유한 차를 찾는다.
            if (ownedCarCountFromClass == 0)
            {
                // The popup's class has no owned cars, so walk toward lower enum values down to 0
                // and take the first class that has any owned car; if none is found, hasCarClass
                // stays NONE and the selection is kept.
                for (int i = (int)carClass; i >= 0; --i)
                {
                    CarChasisInfo.CAR_CLASS bottomBetween = (CarChasisInfo.CAR_CLASS)i;
                    if (GetOwnedCarCountFromClass(bottomBetween) != 0)
                    {
                        hasCarClass = bottomBetween;
                        break;
                    }
                }
            }
            else if (SaveData.Instance.GetCarByUID(mCurCarUID) == null)
            {
                hasCarClass = carClass;
            }

            if (hasCarClass != CarChasisInfo.CAR_CLASS.NONE)
            {
                List<KeyValuePair<int, CarChasisInfo>> carList = ItemManager.Instance.GetCarList(hasCarClass);
                // Picks the first car in ItemManager's list for that class that SaveData owns,
                // then reloads and refreshes.
                foreach (KeyValuePair<int, CarChasisInfo> data in carList)
                {
                    if (SaveData.Instance.GetCarByUID(data.Key) != null)
                    {
                        mCurCarUID = data.Key;
                        LoadCar();
                        RefreshAllUI();
                        break;
                    }
                }
            }

            RefreshClassPopupList(true);

            // 보유한 차 개수 카운팅
            int ownedClassCount = 0;
            // Adds up owned cars over the first five enum values that occur in mCarList; the
            // buttons appear only when the total is above 1, since browsing needs at least two
            // cars.
            for (int i = 0, icount = 5; i < icount; ++i)    // 5:: 차 클래스 개수
            {
                if (ItemManager.ContainsCarClassFromList(ref mCarList, (CarChasisInfo.CAR_CLASS)i))
                {
                    CarChasisInfo.CAR_CLASS mceCarClass = (CarChasisInfo.CAR_CLASS)i;
                    ownedClassCount += GetOwnedCarCountFromClass(mceCarClass);
                }
            }

            NGUITools.SetActive( mTrRootLRBtns.gameObject, ownedClassCount > 1);
        }
    }
    
    public void OnBtnClassAClicked()
    {
        // Each class button jumps to the first car of its class in mCarList unless the current car
        // is already in that class; nothing happens when the current car has no data.
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            if (carInfo.carClass == CarChasisInfo.CAR_CLASS.A)
                return;

            ChangeSelectedCarFromClass(CarChasisInfo.CAR_CLASS.A);
            RefreshAllUI();
        }
    }
    
    public void OnBtnClassBClicked()
    {
        // Same pattern as the class A button, for class B.
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            if (carInfo.carClass == CarChasisInfo.CAR_CLASS.B)
                return;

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
                return;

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
                return;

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
                return;

            ChangeSelectedCarFromClass(CarChasisInfo.CAR_CLASS.E);
            RefreshAllUI();
        }
    }

    public void OnCheckRandomColorToggled()
    {
        // Writes and saves the random-colour setting only when the toggle value differs from what
        // is stored.
        if (SaveData.Instance.IsRandomColor != UIToggle.current.value)
        {
            SaveData.Instance.IsRandomColor = UIToggle.current.value;
            SaveData.Instance.Save();
        }
    }

    public void OnBtnLeftClicked()
    {
        // Does nothing if the current car has no data; when mCurCarUID is not in mCarList, both
        // modes also leave the selection as it is.
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo == null)
            return;

        if (mToggleAllCar.value == true)
        {
            // All-cars mode steps back one entry and wraps around, e.g. with 4 cars at index 0 it
            // moves to index 3.
            List<KeyValuePair<int, CarChasisInfo>> refCarList = mCarList;

            for (int i = 0, icount = refCarList.Count; i < icount; ++i)
            {
                if (mCurCarUID == refCarList[i].Key)
                {
                    if (i > 0)
                    {
                        mCurCarUID = refCarList[i - 1].Key;
                    }
                    else
                    {
                        mCurCarUID = refCarList[refCarList.Count - 1].Key;
                    }

                    LoadCar();
                    RefreshAllUI();
                    break;
                }
            }
        }
        else
        {
            // Owned-only mode scans backward from the previous index, then wraps to scan from the
            // last index down. Example: 5 cars, current index 1, owned at 1 and 3: index 0 is not
            // owned, then 4 is skipped and 3 is chosen.
            List<KeyValuePair<int, CarChasisInfo>> refCarList = mCarList;

		    // NOTE : refCarList 에서 현재 차 UID 위치를 알아낸다.
		    int curCarIndex = -1;
		    for ( int i = 0 ; i < refCarList.Count ; ++ i )
		    {
			    if (mCurCarUID == refCarList[i].Key)
			    {
				    curCarIndex = i;
				    break;
			    }
		    }
		
		    if (curCarIndex >= 0 && curCarIndex < refCarList.Count)
		    {
			    // NOTE : 왼쪽으로 돌아간다.
			    int nextCarIndex = curCarIndex - 1;
			    // When the current car is first, the first scan starts at the last index and
			    // covers the whole list, so the second pass below is skipped.
			    if (nextCarIndex < 0)
				    nextCarIndex = refCarList.Count - 1;
			
			    for ( int i = nextCarIndex ; i >= 0 ; -- i )
			    {
				    SCar ownedCar = SaveData.Instance.GetCarByUID( refCarList[i].Key );
				    if (ownedCar != null)
				    {
					    mCurCarUID = refCarList[i].Key;
					    LoadCar();
					    RefreshAllUI();
					    return;
				    }
			    }
			
                // The wrap-around pass stops just after nextCarIndex, so it reaches the current
                // car last; if that car is the only owned one, it is selected and loaded again.
                if (nextCarIndex != refCarList.Count - 1)
                {
				    // NOTE : 앞까지 갔다면 뒤에서부터 다시 찾는다.
				    for ( int i = refCarList.Count - 1 ; i > nextCarIndex ; -- i )
				    {
					    SCar ownedCar = SaveData.Instance.GetCarByUID( refCarList[i].Key );
					    if (ownedCar != null)
					    {
						    mCurCarUID = refCarList[i].Key;
						    LoadCar();
						    RefreshAllUI();
						    return;
					    }
				    }
			    }
		    }
        }
    }
    
    public void OnBtnRightClicked()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo == null)
            return;

        if (mToggleAllCar.value == true)
        {
            // All-cars mode steps forward one entry and wraps around, e.g. with 4 cars at index 3
            // it moves to index 0.
            List<KeyValuePair<int, CarChasisInfo>> refCarList = mCarList;

            for (int i = 0, icount = refCarList.Count; i < icount; ++i)
            {
                if (mCurCarUID == refCarList[i].Key)
                {
                    if (i < refCarList.Count - 1)
                    {
                        mCurCarUID = refCarList[i + 1].Key;
                    }
                    else
                    {
                        mCurCarUID = refCarList[0].Key;
                    }

                    LoadCar();
                    RefreshAllUI();
                    break;
                }
            }
        }
        else
        {
            List<KeyValuePair<int, CarChasisInfo>> refCarList = mCarList;

		    // NOTE : refCarList 에서 현재 차 UID 위치를 알아낸다.
		    int curCarIndex = -1;
		    for ( int i = 0 ; i < refCarList.Count ; ++ i )
		    {
			    if (mCurCarUID == refCarList[i].Key)
			    {
				    curCarIndex = i;
				    break;
			    }
		    }
		
		    if (curCarIndex >= 0 && curCarIndex < refCarList.Count)
		    {
			    // NOTE : 오른쪽으로 돌아간다.
			    int nextCarIndex = curCarIndex + 1;
			    if (nextCarIndex == refCarList.Count)
				    nextCarIndex = 0;
			
                for (int i = nextCarIndex; i < refCarList.Count; ++i)
			    {
				    SCar ownedCar = SaveData.Instance.GetCarByUID( refCarList[i].Key );
				    if (ownedCar != null)
				    {
					    mCurCarUID = refCarList[i].Key;
					    LoadCar();
					    RefreshAllUI();
					    return;
				    }
			    }
			
                // When nextCarIndex wrapped to 0, the first scan already covered every entry, so
                // no second pass is needed.
                if (nextCarIndex != 0)
                {
				    // NOTE : 뒤까지 갔다면 앞으로 돌아간다.
				    for ( int i = 0 ; i < nextCarIndex ; ++ i )
				    {
					    SCar ownedCar = SaveData.Instance.GetCarByUID( refCarList[i].Key );
					    if (ownedCar != null)
					    {
						    mCurCarUID = refCarList[i].Key;
						    LoadCar();
						    RefreshAllUI();
						    return;
					    }
				    }
			    }
		    }
        }
    }

    public void OnBtnBuyCarClicked()
    {
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData(mCurCarUID);
        if (carInfo != null)
        {
            // Affordability is checked once, before the confirmation is shown; the price is
            // deducted only when the player confirms.
            if (SaveData.Instance.Cash >= carInfo.price)
            {
				// The body is the localized text formatted with the car's part name, followed by
				// the price on a new line.
				UIMessageBox.Show( Localization.Get( "MSG_BUY_A_CAR_TITLE" ), string.Format( Localization.Get( "MSG_BUY_A_CAR_BODY" ), carInfo.partName ) + "\n" + carInfo.price.ToString(), Localization.Get( "MSG_YES" ), Localization.Get( "MSG_NO" ), ( bool response ) =>
				{
    				if ( response )
					{
               			MasterAudio.PlaySoundAndForget( "ui_buy" );

						// The car is added before the UI refresh, so RefreshAllUI sees it as
						// owned; the buy button is then hidden and the buttons that need an owned
						// car are re-enabled, Next only in SELECT_CAR mode.
						SaveData.Instance.AddNewCar(mCurCarUID);
						SaveData.Instance.Cash -= carInfo.price;
						SaveData.Instance.Save();
						RefreshAllUI();
						NGUITools.SetActive(moBtnBuyCar, false);
						mBtnAssembly.isEnabled = true;
						mBtnUpgrade.isEnabled = true;
						if (CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.SELECT_CAR)
							mBtnNext.isEnabled = true;

						StartCoroutine("PlayCamera");
					}
					else
					{
					}
				} );
            }
            else
            {
                // With too little cash, answering yes opens the in-app store, passing this
                // garage's GameObject.
                UIMessageBox.Show(Localization.Get("MSG_BUY_A_CAR_TITLE"), Localization.Get("MSG_BUY_A_CAR_NOT_ENOUGH_MC") + "\n" + Localization.Get("MSG_NOT_ENOUGH_MC_BODY"), Localization.Get("MSG_YES"), Localization.Get("MSG_NO"), (bool response) =>
                {
                    if (response)
                    {
						UIInAppStore.Instance.Show(this.gameObject);
					}
                    else
                    {
                    }
                });
            }
        }
    }

	void DestroyCurMachineWeaponModelBySlotIndex( int weaponSlot )
	{
		// Detaches only when a car model is loaded under mCarModelRoot, passing false and the slot
		// index to WeaponAttacher.
		if ( mCarModelRoot != null && mCarModelRoot.transform.childCount != 0 )
		{
			WeaponAttacher.DetachWeapon( mCarModelRoot.transform, false, weaponSlot );
		}
	}

	void WeaponSlotIsClicked( int i )
	{
		// Does nothing when the current car is not owned.
		SCar car = SaveData.Instance.GetCarByUID( mCurCarUID );
		if ( car == null )
			return;
		
		// A non-negative entry is the inventory index of a mounted weapon, so clicking a filled
		// slot unmounts it; a negative entry means the slot is empty.
		if ( car.arrWeaponIndices[ i ] >= 0 )
		{
			UnmountItem( car.arrWeaponIndices[ i ] );
			// After unmounting, a list that was opened from MAIN is closed through the back
			// handler.
			if ( PrevGarageState == GARAGE_STATE.MAIN )
				OnBtnBackClicked();
		}
		else
		{
			// Empty slot: from MAIN it opens assembly straight to the weapon list; from the
			// assembly menu it acts like the Weapons button; from an assembly list it goes back if
			// that list was opened from MAIN, otherwise it switches to the weapon list. Any other
			// state does nothing.
			switch (GarageState)
			{
			case GARAGE_STATE.MAIN:
			{
				HideCommandBar();
				ShowMainScreen(false);
				MoveUpSlotScreen(false);
				
				ShowAssemblyWeaponList();
			}
				break;
				
			case GARAGE_STATE.ASSEMBLY_MENU:
				OnBtnAssemblyWeaponsClicked();
				break;
				
			case GARAGE_STATE.ASSEMBLY_LIST:
				if ( PrevGarageState == GARAGE_STATE.MAIN )
					OnBtnBackClicked();
				else
					ShowAssemblyWeaponList();
				break;
			}
		}
	}

	/// <summary>
	/// The two public slot handlers map UI slots 1 and 2 to array indices 0 and 1.
	/// </summary>
	public void OnClickWeaponSlot1()
	{
		WeaponSlotIsClicked( 0 );
	}

	public void OnClickWeaponSlot2()
	{
		WeaponSlotIsClicked( 1 );
	}

	void MineSlotIsClicked()
	{
		SCar car = SaveData.Instance.GetCarByUID( mCurCarUID );
		if ( car == null )
			return;
		
		// Only one mine slot exists, at index 0; the routing matches the weapon slots.
		if ( car.arrMineIndices[ 0 ] >= 0 )
		{
			UnmountItem( car.arrMineIndices[ 0 ] );
			if ( PrevGarageState == GARAGE_STATE.MAIN )
				OnBtnBackClicked();
		}
		else
		{
			switch (GarageState)
			{
			case GARAGE_STATE.MAIN:
			{
				HideCommandBar();
				ShowMainScreen(false);
				MoveUpSlotScreen(false);
				
				ShowAssemblyMineList();
			}
				break;
				
			case GARAGE_STATE.ASSEMBLY_MENU:
				OnBtnAssemblyMinesClicked();
				break;
				
			case GARAGE_STATE.ASSEMBLY_LIST:
				if ( PrevGarageState == GARAGE_STATE.MAIN )
					OnBtnBackClicked();
				else
					ShowAssemblyMineList();
				break;
			}
		}
	}

	public void OnClickMineSlot1()
	{
		MineSlotIsClicked();
	}

	void UtilSlotIsClicked( int i )
	{
		SCar car = SaveData.Instance.GetCarByUID( mCurCarUID );
		if ( car == null )
			return;
		
		// Utility slots are a list, so slot i is empty when the list has no element i. Example:
		// with one utility mounted, slot 2 (i = 1) gives Count 1 <= 1, so the utility list opens.
		if ( car.listUtilIndices.Count <= i )
		{
			switch (GarageState)
			{
			case GARAGE_STATE.MAIN:
			{
				HideCommandBar();
				ShowMainScreen(false);
				MoveUpSlotScreen(false);
				
				ShowAssemblyUtilityList();
			}
				break;
				
			case GARAGE_STATE.ASSEMBLY_MENU:
				OnBtnAssemblyUtilitiesClicked();
				break;
				
			case GARAGE_STATE.ASSEMBLY_LIST:
				if ( PrevGarageState == GARAGE_STATE.MAIN )
					OnBtnBackClicked();
				else
					ShowAssemblyUtilityList();
				break;
			}
		}
		else
		{
			var utilIndexInInventory = car.listUtilIndices[i];
			
			SItemData item;
			// If the inventory index does not resolve to an item, nothing is unmounted, but the
			// back-out below still applies.
			if ( SaveData.Instance.GetItemDataByInventoryIndex( utilIndexInInventory, out item ) )
			{
				// When UnmountItem returns false, only a suspension utility gets the
				// cannot-unmount message; other failures are silent.
				if ( !UnmountItem( utilIndexInInventory ) )
				{
					UtilInfo utilInfo = ItemManager.Instance.GetItemByIndex( item.type, item.index ) as UtilInfo;
					if ( utilInfo != null && utilInfo.type == UtilInfo.Type.SUSPENSION )
					{
						UIMessageBox.Show( Localization.Get( "MSG_CANT_UNMOUNT_TITLE" ), Localization.Get( "MSG_CANT_UNMOUNT_BODY" ), Localization.Get( "MSG_OK" ), ( bool response ) =>
						{
							if ( response )
							{
							}
						} );
					}
				}
			}
			
			// Runs whether or not the unmount succeeded.
			if ( PrevGarageState == GARAGE_STATE.MAIN )
				OnBtnBackClicked();
		}
	}

	public void OnClickUtilSlot1()
	{
		UtilSlotIsClicked( 0 );
	}

	public void OnClickUtilSlot2()
	{
		UtilSlotIsClicked( 1 );
	}

	public void OnClickPaintSlot()
	{
		// Closes whatever the current state is showing; coming from assembly, the slot screen is
		// put straight back at local zero, with no animation, before the paint list opens.
		switch (GarageState)
		{
		case GARAGE_STATE.MAIN:
			HideCommandBar();
			break;
			
		case GARAGE_STATE.ASSEMBLY_MENU:
			HideAssemblyMenu();
			MoveDownSlotScreen( true );
			break;
			
		case GARAGE_STATE.ASSEMBLY_LIST:
			HideAssemblyList();
			MoveDownSlotScreen( true );
			break;
		}
		
		ShowPaintList();
	}

	void MoveUpSlotScreen(bool bImmediate = false)
	{
		// Raised position for the slot screen; MoveDownSlotScreen returns it to local zero.
		Vector3 pos = new Vector3(0, 120f, 0);
		
		if (!bImmediate)
		{
			// Input stays blocked until the completion callback below runs, which is 0.5 s later
			// unless the tween is cut short.
			BlockInput.Enable();
			// iTween.Stop on the GameObject cancels every tween on the slot screen, including a
			// fade started by SlideShowSlotScreen.
			iTween.Stop(mTRRootSlotsScreen.gameObject);
			
			float timeToHide = 0.5f;
			iTween.MoveTo(mTRRootSlotsScreen.gameObject, iTween.Hash("position", pos, "islocal", true, "time", timeToHide, "oncomplete", (System.Action<float>)((x) =>
			{
				BlockInput.Disable();
			}), "easetype", iTween.EaseType.easeOutQuint));
		}
		else
		{
			// The immediate path sets the position directly and never blocks input.
			mTRRootSlotsScreen.localPosition = pos;
		}
	}

	void MoveDownSlotScreen(bool bImmediate = false)
	{
		// Mirror of MoveUpSlotScreen, targeting local zero with the same 0.5 s input block.
		if (!bImmediate)
		{
			BlockInput.Enable();
			iTween.Stop(mTRRootSlotsScreen.gameObject);
			
			float timeToHide = 0.5f;
			iTween.MoveTo(mTRRootSlotsScreen.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", timeToHide, "oncomplete", (System.Action<float>)((x) =>
			{
				BlockInput.Disable();
			}), "easetype", iTween.EaseType.easeOutQuint));
		}
		else
		{
			mTRRootSlotsScreen.localPosition = Vector3.zero;
		}
	}

	void ShowCommandBar()
	{
		// Showing the bar marks the garage state as MAIN, which the slot click handlers use to
		// route their clicks. For controller input, focus goes to the shop button.
		GarageState = GARAGE_STATE.MAIN;
		// Sets the navigation target below the back control to the shop button.
		mKeyNavBack.onDown = mKeyNavShop.gameObject;
		if ( UICamera.currentScheme == UICamera.ControlScheme.Controller )
			UICamera.selectedObject = mKeyNavShop.gameObject;

		// The command bar slides in without blocking input, unlike the slot screen.
		iTween.Stop(mTRRootCommandBar.gameObject);
		
		float timeToShow = 0.5f;
		iTween.MoveTo(mTRRootCommandBar.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", timeToShow, "easetype", iTween.EaseType.easeOutQuint));
	}

	/// <summary>
	/// Hiding does not change GarageState; only ShowCommandBar sets it.
	/// </summary>
	void HideCommandBar()
	{
		iTween.Stop(mTRRootCommandBar.gameObject);
		
		var pos = mTRRootCommandBar.localPosition;
		// Keeps x and z and moves only y to -80.
		pos.y = -80f;
		
		float timeToHide = 0.5f;
		iTween.MoveTo(mTRRootCommandBar.gameObject, iTween.Hash("position", pos, "islocal", true, "time", timeToHide, "easetype", iTween.EaseType.easeOutQuint));
	}

	/// <summary>
	/// Fades alpha linearly from 0 each time, whatever the current alpha is, while sliding to local
	/// zero over the same duration.
	/// </summary>
	void ShowStatusBar(float timeToShow)
	{
		iTween.Stop(mTRRootStatusBar.gameObject);
		
		iTween.MoveTo(mTRRootStatusBar.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", timeToShow, "easetype", iTween.EaseType.easeOutQuint));
		iTween.ValueTo(mTRRootStatusBar.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", timeToShow, "onupdate", (System.Action<float>)((x) =>
		{
			mTRRootStatusBar.GetComponent<UIWidget>().alpha = x;
		}), "easetype", iTween.EaseType.linear));
	}

	void HideStatusBar(float timeToHide)
	{
		iTween.Stop(mTRRootStatusBar.gameObject);
		
		var pos = mTRRootStatusBar.localPosition;
		// Slides up to y 80 while fading from 1 to 0 with easing.
		pos.y = 80;
		iTween.MoveTo(mTRRootStatusBar.gameObject, iTween.Hash("position", pos, "islocal", true, "time", timeToHide, "easetype", iTween.EaseType.easeOutQuint));
		iTween.ValueTo(mTRRootStatusBar.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", timeToHide, "onupdate", (System.Action<float>)((x) =>
		{
			mTRRootStatusBar.GetComponent<UIWidget>().alpha = x;
		}), "easetype", iTween.EaseType.easeOutQuint));
	}

	/// <summary>
	/// Shows by tweening the frame's right anchor relative value from 0 to 1.
	/// </summary>
	void ShowStatusOuterBarFrame(float timeToShow)
	{
		iTween.Stop(mTRRootStatusOuterBarFrame.gameObject);
		iTween.ValueTo(mTRRootStatusOuterBarFrame.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", timeToShow, "onupdate", (System.Action<float>)((x) =>
		{
			mSprStatusOuterBarFrame.rightAnchor.relative = x;
		}), "easetype", iTween.EaseType.easeOutQuint));
	}

	/// <summary>
	/// Hides by tweening the left anchor relative value from 0 to 1; neither method resets the
	/// other anchor, so after a hide leftAnchor.relative stays at 1.
	/// </summary>
	void HideStatusOuterBarFrame(float timeToHide)
	{
		iTween.Stop(mTRRootStatusOuterBarFrame.gameObject);
		iTween.ValueTo(mTRRootStatusOuterBarFrame.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", timeToHide, "onupdate", (System.Action<float>)((x) =>
		{
			mSprStatusOuterBarFrame.leftAnchor.relative = x;
		}), "easetype", iTween.EaseType.easeOutQuint));
	}

	void ShowCarInfoScreen(float timeToShow)
	{
		iTween.Stop(mTRRootCarInfoScreen.gameObject);
		
		iTween.MoveTo(mTRRootCarInfoScreen.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", timeToShow, "easetype", iTween.EaseType.easeOutQuint));
		iTween.ValueTo(mTRRootCarInfoScreen.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", timeToShow, "onupdate", (System.Action<float>)((x) =>
		{
			mTRRootCarInfoScreen.GetComponent<UIWidget>().alpha = x;
		}), "easetype", iTween.EaseType.easeOutQuint));
	}

	void HideCarInfoScreen(float timeToHide)
	{
        Vector3 pos = mTRRootCarInfoScreen.localPosition;
		// The offset scales with screen height, e.g. 720 gives y = -60, below the rest position.
		pos.y = UITools.ScreenHeight / -12f;

		iTween.Stop(mTRRootCarInfoScreen.gameObject);
		
		iTween.MoveTo(mTRRootCarInfoScreen.gameObject, iTween.Hash("position", pos, "islocal", true, "time", timeToHide, "easetype", iTween.EaseType.easeOutQuint));
		iTween.ValueTo(mTRRootCarInfoScreen.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", timeToHide, "onupdate", (System.Action<float>)((x) =>
		{
			mTRRootCarInfoScreen.GetComponent<UIWidget>().alpha = x;
		}), "easetype", iTween.EaseType.easeOutQuint));
	}

	void SlideShowMainScreen(float timeToShow)
	{
		iTween.Stop(mTRRootMainScreen.gameObject);
		
		iTween.MoveTo(mTRRootMainScreen.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", timeToShow, "easetype", iTween.EaseType.easeOutQuint));
		iTween.ValueTo(mTRRootMainScreen.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", timeToShow, "onupdate", (System.Action<float>)((x) =>
		{
			mTRRootMainScreen.GetComponent<UIWidget>().alpha = x;
		}), "easetype", iTween.EaseType.easeOutQuint));
	}

	void SlideHideMainScreen(float timeToHide)
	{
        Vector3 pos = mTRRootMainScreen.localPosition;
        // Moves upward by one twelfth of the screen height, e.g. 720 gives y = 60, while fading
        // out.
        pos.y = UITools.ScreenHeight / 12f;

		iTween.Stop(mTRRootMainScreen.gameObject);
		
		iTween.MoveTo(mTRRootMainScreen.gameObject, iTween.Hash("position", pos, "islocal", true, "time", timeToHide, "easetype", iTween.EaseType.easeOutQuint));
		iTween.ValueTo(mTRRootMainScreen.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", timeToHide, "onupdate", (System.Action<float>)((x) =>
		{
			mTRRootMainScreen.GetComponent<UIWidget>().alpha = x;
		}), "easetype", iTween.EaseType.easeOutQuint));
	}

	/// <summary>
	/// Shares the slot-screen GameObject with MoveUpSlotScreen and MoveDownSlotScreen, so starting
	/// either one cancels the others' tweens.
	/// </summary>
	void SlideShowSlotScreen(float timeToShow)
	{
		iTween.Stop(mTRRootSlotsScreen.gameObject);
		
		iTween.MoveTo(mTRRootSlotsScreen.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", timeToShow, "easetype", iTween.EaseType.easeOutQuint));
		iTween.ValueTo(mTRRootSlotsScreen.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", timeToShow, "onupdate", (System.Action<float>)((x) =>
		{
			mTRRootSlotsScreen.GetComponent<UIWidget>().alpha = x;
		}), "easetype", iTween.EaseType.easeOutQuint));
	}
}
