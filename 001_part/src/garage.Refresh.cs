/*
 * Drives the garage screen each frame and redraws its UI from the data of the car currently
 * selected. While a scene loads asynchronously, Update fills the loading screen and passes it the
 * load progress. Otherwise Update handles Escape and polls the power-pack timer. The Refresh
 * methods look up the car by mCurCarUID in two places: ItemManager for its table data, and
 * SaveData for ownership, equipped items, upgrades and paint. They write the results into labels,
 * slots and animated bars. StartShowUI and StartHideUI are coroutines that run fades with input
 * blocked, and the hide sequence ends by invoking a method given by name. The button and purchase
 * handlers change screen state, spend cash, and react to ad or store results by refreshing the
 * affected UI.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Collections;
using System.Collections.Generic;
using Unibill;

public partial class garage : MonoBehaviour {
	/// <summary>
	/// Update has two modes selected by mIsLoading. While loading, it shows the loading screen
	/// once, while IsShow is still false, and then pushes progress every frame. When mAsync reports
	/// done it clears mIsLoading, so the next frame goes back to Escape and timer handling.
	/// </summary>
	void Update () {
		if( mIsLoading )
		{
			// The floor of 0.01 applies only to the log line below, so it never prints zero. For
			// example, a progress of 0 becomes 0.01 and logs "LOADING...1".
			float progress = Mathf.Max( mAsync.progress, 0.01f );
			if( UILoadingScreen.Instance != null )
			{
				if( UILoadingScreen.Instance.IsShow == false )
				{
					// A scene other than the game scene gets a blank loading screen. The game
					// scene gets a race info panel built from the track data of the current stage,
					// or a blank screen if that stage has no track data.
					if( mIsLoadingGameScene == false )
					{
						UILoadingScreen.Instance.Show( string.Empty, string.Empty );
					}
					else
					{
						TrackInfo trackInfo = CommonData.Instance.GetTrackData( CommonData.Instance.CurStage );
						if( trackInfo != null )
						{
							string constraintStr = string.Empty;
							switch( trackInfo.ConstraintType )
							{
								case TrackInfo.CONSTRAINT_TYPE.CAR_CLASS:
									// A CAR_CLASS constraint gets "CLASS" appended straight to its
									// string. SPECIFIC_CAR uses the string as is. Any other
									// constraint type leaves it empty.
									constraintStr = trackInfo.GetConstraintString() + "CLASS";
									break;
								case TrackInfo.CONSTRAINT_TYPE.SPECIFIC_CAR:
									constraintStr = trackInfo.GetConstraintString();
									break;
								default:
									break;
							}
							
							string modeName = string.Empty;
							switch( trackInfo.raceType )
							{
								case TrackInfo.RACE_TYPE.NORMAL:
									modeName = Localization.Get("LB_DESC_BATTLE");
									break;
								case TrackInfo.RACE_TYPE.SPEED:
									modeName = Localization.Get("LB_DESC_SPEED");
									break;
								case TrackInfo.RACE_TYPE.ELIMINATION:
									modeName = Localization.Get("LB_DESC_ELIMINATION");
									break;
								default:
									break;
							}
							
							// These are the defaults when the stage has no clear record: rank 0
							// and both achievements false.
							int rank = 0;
							bool first = false;
							bool second = false;
							TrackClearInfo info = SaveData.Instance.GetTrackClearInfo( CommonData.Instance.CurStage );
							if( info != null )
							{
								first = info.achievement1;
								second = info.achievement2;
								rank = info.rank;
							}
							int lapCount = trackInfo.lapCount;
							
							// Elimination races report zero laps to the loading screen in place of
							// the track's lapCount.
							if( trackInfo.raceType == TrackInfo.RACE_TYPE.ELIMINATION )
							{
								lapCount = 0;
							}
							// The racer count is botCount + 1, which counts the player. For
							// example, 5 bots shows 6 racers.
							UILoadingScreen.Instance.ShowRaceInfo(  	trackInfo.name,
							                                       		constraintStr,
							                                    		trackInfo.botCount + 1,
							                                     		lapCount,
							                                       		trackInfo.GetRaceTypeString(),
							                                      		rank,
							                                       		first,
							                                       		trackInfo.GetMission1String(),
							                                       		second,
							                                        	trackInfo.GetMission2String(),
							                                     		modeName,
							                                       		"loading_engine" );
						}
						else
						{
							UILoadingScreen.Instance.Show( string.Empty, string.Empty );
						}
					}
				}
				
				// When the load finishes, the bar is forced to 1.0 and the loading flag is
				// cleared. The loading screen is not hidden here.
				if( mAsync.isDone == true )
				{
					UILoadingScreen.Instance.Progress( 1.0f );
					mIsLoading = false;
				}
				else
				{
					UILoadingScreen.Instance.Progress( mAsync.progress );
				}
			}
			
			Debug.Log( "LOADING..." + ( (int)( progress * 100 ) ).ToString() );
		}
		else
		{
			// Escape handles only one thing per press, checked in priority order. First a message
			// box, unless it is a blocking box. Then the in-app store. Then the weapon upgrade
			// panel, only while no upgrade is being processed. Otherwise it acts as the back
			// button.
			if( Input.GetKeyDown( KeyCode.Escape ) )
			{
				if( UIMessageBox.IsShow == true )
				{
					if( UIMessageBox.IsBlockBox == false )
					{
						UIMessageBox.Hide();
					}
				}
				else if( UIInAppStore.Instance.IsShow == true )
				{
					UIInAppStore.Instance.OnButtonClose();
				}
				else if( mIsShowWeaponUpgrade == true )
				{
					if( mIsProcessingWeaponUpgrade == false )
					{
						HideWeaponUpgrade();
					}
				}
				else
				{
					OnBtnBackClicked();
				}
			}
			
			// 파워 팩이 끝나는 시각을 매 프레임 체크 하자
			if( mRegCheckPowerPack.Update( Time.deltaTime ) == true )
			{
				// When the check interval fires, the booster state is sampled. The dashboard is
				// redrawn only when that state differs from the last sample in mWasPowerPackage,
				// so expiry while on this screen updates the stats exactly once.
				bool isPowerPack = SaveData.Instance.IsPowerPackageBooster();
				if( mWasPowerPackage != isPowerPack )
				{
					RefreshDashboard();
				}
				
				mWasPowerPackage = isPowerPack;
			}
		}
	}
	
	/// <summary>
	/// Camera rotation is enabled while the background is held and disabled on release, unless
	/// camera movement is restricted.
	/// </summary>
	void OnPressBackground( GameObject go, bool press )
	{
		if( itsKGFOrbitCam != null && mIsRestrictCameraMove == false )
		{
			itsKGFOrbitCam.SetRotationEnable( press );
		}
	}
	
	/// <summary>
	/// Reruns every refresh for the current car, then shows the slot screen. The class purchase
	/// handler calls it after the ownership state changes.
	/// </summary>
	void RefreshAllUI()
	{
		RefreshClassButton();
		RefreshCash();
		RefreshStarScore();
		RefreshCarNameLabel();
		RefreshOwnStateLabel();
		RefreshDashboard();
		RefreshWeaponSlot();
		RefreshUtilSlot();
		
		ShowSlotsScreen( true );
	}
	
	/// <summary>
	/// Rebuilds the class popup for classes 0 to 4. A class is left out when bOnlyOwned is set and
	/// no car of it is owned, or when mCarList has no car of that class.
	/// </summary>
	void RefreshClassPopupList( bool bOnlyOwned )
	{
		mPopupListClass.items.Clear();
		
		for( int i = 0; i <= 4; ++i )
		{
			if( bOnlyOwned == true )
			{
				if( GetOwnedCarCountFromClass( (CarChasisInfo.CAR_CLASS)i ) == 0 )
				{
					continue;
				}
			}
			
			if( ItemManager.ContainsCarClassFromList( ref mCarList, (CarChasisInfo.CAR_CLASS)i ) )
			{
				CarChasisInfo.CAR_CLASS carClass = (CarChasisInfo.CAR_CLASS)i;
				
				// The item text is the owned count in bold, then "CLASS" and the enum name.
				// RefreshClassButton finds items by the substring "CLASS " plus the class, so both
				// formats must stay the same.
				mPopupListClass.items.Add( string.Format("[b]{0}[/b]  CLASS {1}", GetOwnedCarCountFromClass(carClass), carClass) );
			}
		}
	}
	
	void RefreshClassButton()
	{
		CarChasisInfo carInfo = ItemManager.Instance.GetCarData( mCurCarUID );
		if( carInfo != null )
		{
			string countStr = GetOwnedCarCountFromClass( carInfo.carClass ).ToString();
			string classStr = "CLASS " + carInfo.carClass;
			// The popup value is built in the same format as the list items. The loop below
			// replaces the first item containing the class string, so that item and value become
			// identical strings.
			mPopupListClass.value = "[b]" + countStr + "[/b]  " + classStr;
			
			// 첫 번째 아이템을 또 다시 조정해 줘야 한다.
			// 이렇게 해야 NGUI 내부의 첫 번째 값을 읽는 버그를 해결할 수 있다.
			for( int i = 0; i < mPopupListClass.items.Count; ++i )
			{
				if( mPopupListClass.items[i].Contains(classStr) )
				{
					mPopupListClass.items[i] = mPopupListClass.value;
					break;
				}
			}
		}
	}
	
	void RefreshCash()
	{
		// "N0" gives group separators and no decimals for the current culture. For example, 12345
		// becomes "12,345".
		mLbCash.text = SaveData.Instance.Cash.ToString( "N0" );
	}
	
	void RefreshStarScore()
	{
		// Outside select-car mode, the label shows total stars against 5 per track, so 20 tracks
		// gives "/ 100", and the season label is cleared. In select-car mode it shows the score
		// and goal for the current season, with "S" plus the season index.
		if( CommonData.Instance.GarageMode != CommonData.GARAGE_MODE.SELECT_CAR )
		{
			mLbStarScore.text = SaveData.Instance.StarScore.ToString() + " / " + ( CommonData.Instance.GetAllTrackList().Count * 5 ).ToString();
			mLbStarScoreSeason.text = string.Empty;
		}
		else
		{
			int scoreBySeason = SaveData.Instance.GetStarScoreBySeason(SaveData.Instance.CurSeasonIndex);
			int goalBySeasong = CommonData.Instance.GetGoalStarScoreBySeason(SaveData.Instance.CurSeasonIndex);
			mLbStarScore.text = scoreBySeason + " / " + goalBySeasong;
			mLbStarScoreSeason.text = "S" + SaveData.Instance.CurSeasonIndex;
		}
	}
	
	void RefreshCarNameLabel()
	{
		CarChasisInfo carInfo = ItemManager.Instance.GetCarData( mCurCarUID );
		if( carInfo == null )
		{
			return;
		}
		
		mLbCarName.text = carInfo.partName;
	}
	
	void RefreshOwnStateLabel()
	{
		CarChasisInfo carInfo = ItemManager.Instance.GetCarData( mCurCarUID );
		if( carInfo != null )
		{
			// Shows owned cars against all cars of the same class. For example, 3 owned out of 7
			// shows "3 / 7".
			mLbOwnState.text = GetOwnedCarCountFromClass( carInfo.carClass ) + " / " + ItemManager.Instance.GetCarList( carInfo.carClass ).Count;
		}
	}
	
	/// <summary>
	/// Counts the cars of the class in the item table whose key, used as a UID, has a saved SCar.
	/// The count is 0 when none are owned or the class list is empty.
	/// </summary>
	int GetOwnedCarCountFromClass( CarChasisInfo.CAR_CLASS carClass )
	{
		int nRetVal = 0;
		List<KeyValuePair<int, CarChasisInfo>> lsItemCars = ItemManager.Instance.GetCarList( carClass );
		foreach( KeyValuePair<int, CarChasisInfo> carInfo in lsItemCars )
		{
			SCar ownedCar = SaveData.Instance.GetCarByUID( carInfo.Key );
			if( ownedCar != null )
				nRetVal++;
		}
		
		return nRetVal;
	}
	
	/// <summary>
	/// Returns early when the car has no table data. Otherwise it sums equipped weight and support
	/// weight, writes the four stat labels, and animates the four stat bars.
	/// </summary>
	void RefreshDashboard()
	{
		CarChasisInfo carInfo = ItemManager.Instance.GetCarData( mCurCarUID );
		if( carInfo == null )
		{
			return;
		}
		
 		float additonalAccel = 0;
		float additionalMaxSpeed = 0;
		float totalWeight = 0;
		float totalSupportWeight = carInfo.supportWeight;
      	bool isPowerPackage = SaveData.Instance.IsPowerPackageBooster();
		// While the booster is active, stat labels read one entry further into updradeList. For
		// example, upgrade level 2 with the booster shows updradeList[3].
		int powerPackageValue = ( isPowerPackage == true ) ? 1 : 0;
		
		//총 무게 구해요~
		SCar savedCarInfo = SaveData.Instance.GetCarByUID( mCurCarUID );
		// Weight comes only from items equipped on an owned car. An unowned car shows 0 against
		// its base support weight.
		if( savedCarInfo != null )
		{
			// weapon weight
			for( int i = 0; i < SCar.WEAPON_SLOT_COUNT; ++i )
			{
				SItemData itemData;
				// Slot indices that don't resolve to inventory data are skipped, so empty slots
				// add no weight.
				if( SaveData.Instance.GetItemDataByInventoryIndex( savedCarInfo.arrWeaponIndices[i], out itemData ) == true )
				{
					BasePartInfo baseInfo	= ItemManager.Instance.GetItemByIndex( itemData.type, itemData.index );
					if( baseInfo != null )
					{
						totalWeight 		+= baseInfo.weight;
					}
				}
			}
			
			for( int i = 0; i < SCar.MINE_SLOT_COUNT; ++i )
			{
				SItemData itemData;
				if( SaveData.Instance.GetItemDataByInventoryIndex( savedCarInfo.arrMineIndices[i], out itemData ) == true )
				{
					BasePartInfo baseInfo	= ItemManager.Instance.GetItemByIndex( itemData.type, itemData.index );
					if( baseInfo != null )
					{
						totalWeight 		+= baseInfo.weight;
					}
				}
			}
			
			// util weight
			foreach( int index in savedCarInfo.listUtilIndices )
			{
				SItemData itemData;
				if( SaveData.Instance.GetItemDataByInventoryIndex( index, out itemData ) == true )
				{
					BasePartInfo itemInfo		= ItemManager.Instance.GetItemByIndex( itemData.type, itemData.index );
					if( itemInfo != null )
					{
						UtilInfo utilInfo		= itemInfo as UtilInfo;
						
						// AP_Up adds a percentage of the car's current stat 0 without the booster
						// offset, rounded up. A stat of 200 with value 15 gives ceil(30) = 30.
						// SUSPENSION multiplies the running support total, so two 10% utils
						// compound to 1.21 times the base.
						switch( utilInfo.type )
						{
						case UtilInfo.Type.AP_Up:
							additionalMaxSpeed		+= Mathf.Ceil( carInfo.updradeList[savedCarInfo.arrUpgradeLevels[0]].GetValue(0) * ( utilInfo.value / 100.0f ) );
							break;
							
						case UtilInfo.Type.SUSPENSION:
							totalSupportWeight 		+= totalSupportWeight * ( utilInfo.value / 100.0f );
							break;
							
						default:
							break;
						}
						
						// Every util's weight counts, whatever its type.
						totalWeight					+= itemInfo.weight;
					}
				}
			}
			
			mArrCarUpInfoLabel[0].text		= carInfo.updradeList[savedCarInfo.arrUpgradeLevels[0]+powerPackageValue].GetValue(0).ToString();
			if( additionalMaxSpeed > 0 )
			{
				// The bonus is appended in NGUI color markup, green and then reset, only when it
				// is positive. The unit string follows it.
				mArrCarUpInfoLabel[0].text 	+= "[00FF00]+" + additionalMaxSpeed + "[-]";
			}
			mArrCarUpInfoLabel[0].text		+= " " + UpgradeInfo.GetUnitString(0);
			mArrCarUpInfoLabel[1].text		= carInfo.updradeList[savedCarInfo.arrUpgradeLevels[1]+powerPackageValue].GetValue(1).ToString() + " " + UpgradeInfo.GetUnitString(1);
			mArrCarUpInfoLabel[2].text		= carInfo.updradeList[savedCarInfo.arrUpgradeLevels[2]+powerPackageValue].GetValue(2).ToString() + " " + UpgradeInfo.GetUnitString(2);
			mArrCarUpInfoLabel[3].text		= carInfo.updradeList[savedCarInfo.arrUpgradeLevels[3]+powerPackageValue].GetValue(3).ToString() + " " + UpgradeInfo.GetUnitString(3);
		}
		else
		{
			// An unowned car shows level 0 stats, or level 1 while the booster is active.
			mArrCarUpInfoLabel[0].text		= carInfo.updradeList[powerPackageValue].GetValue(0).ToString() + " " + UpgradeInfo.GetUnitString(0);
			mArrCarUpInfoLabel[1].text		= carInfo.updradeList[powerPackageValue].GetValue(1).ToString() + " " + UpgradeInfo.GetUnitString(1);
			mArrCarUpInfoLabel[2].text		= carInfo.updradeList[powerPackageValue].GetValue(2).ToString() + " " + UpgradeInfo.GetUnitString(2);
			mArrCarUpInfoLabel[3].text		= carInfo.updradeList[powerPackageValue].GetValue(3).ToString() + " " + UpgradeInfo.GetUnitString(3);
		}
		
		// Shows weight over support weight, for example "35/50".
		mArrCarInfoLabel[0].text			= totalWeight.ToString() + "/" + totalSupportWeight.ToString();
		
		// progress bar
		for( int i = 0; i < UPGRADE_TYPE_COUNT; ++i )
		{
			// Each bar has three parts. The base sprite's length comes from the car's level 0 stat
			// remapped into a pixel range. The upgrade bar, 12 px per possible upgrade level,
			// starts at the end of the base. The booster marker is 12 px wide and sits
			// upgradeLevel * 12 px past the base end.
			int nMaxUpgradeLevel		= carInfo.GetMaxUpgradeLevel( i );
			UISprite sprProgBase		= mArrSprCarUpProgBase[i].transform.GetComponent<UISprite>();
			float sliceOuter			= 100.0f;
			float currentValue			= carInfo.updradeList[0].GetValue( i );
			switch( i )
			{
			case 0:
				// The input bounds for stats 0 and 1 run from high to low (500 to 100, 10 to 4).
				// Those for stats 2 and 3 run from low to high.
				sliceOuter				= MwUtil.RemapVal( currentValue,  500.0f, 100.0f, 50.0f, 90.0f );
				break;
			case 1:
				sliceOuter				= MwUtil.RemapVal( currentValue, 10.0f, 4.0f, 40.0f, 60.0f );
				break;
			case 2:
				sliceOuter				= MwUtil.RemapVal( currentValue, 170.0f, 300.0f, 30.0f, 70.0f );
				break;
			case 3:
				sliceOuter				= MwUtil.RemapVal( currentValue, 1.1f, 1.5f, 40.0f, 60.0f );
				break;
			default:
				break;
			}
		
			int upgradeLevel			= 0;
			if(savedCarInfo != null )
			{
				upgradeLevel			= savedCarInfo.arrUpgradeLevels[i];
			}
			
			UIWidget wgtProgUp			= mArrCarUpInfoProg[i].transform.GetComponent<UIWidget>();
			UIWidget wgtProgPP			= mArrSprCarUpProgPP[i].transform.GetComponent<UIWidget>();
			// Stops tweens still running on the base sprite object, so repeated refreshes don't
			// leave older animations moving the same anchors.
			iTween.Stop( sprProgBase.gameObject );
			
			// Tweens the base's right anchor to left + sliceOuter over 0.4 s. Each step drags the
			// upgrade bar's left anchor along and either places the booster marker or hides it
			// with alpha 0.
			iTween.ValueTo( sprProgBase.gameObject, iTween.Hash( "from", (float)sprProgBase.rightAnchor.absolute, "to", ( sprProgBase.leftAnchor.absolute + sliceOuter ), "time", 0.4f, "onupdate", (Action<float>) ( (x) =>
            {
                sprProgBase.rightAnchor.absolute = (int)x;
				wgtProgUp.leftAnchor.absolute = (int)sprProgBase.rightAnchor.absolute;
				
				if( isPowerPackage == true )
				{
					wgtProgPP.alpha = 1.0f;
					wgtProgPP.leftAnchor.absolute = (int)sprProgBase.rightAnchor.absolute + (12 * upgradeLevel);
					wgtProgPP.rightAnchor.absolute= wgtProgPP.leftAnchor.absolute + 12;
				}
				else
				{
					wgtProgPP.alpha = 0.0f;
				}
            } ), "easetype", iTween.EaseType.easeOutExpo
            ) );
			// Runs alongside the tween above on the same object, animating the upgrade bar's width
			// to 12 px per max level. For example, a max of 5 gives 60 px.
			iTween.ValueTo( sprProgBase.gameObject, iTween.Hash( "from", (float)wgtProgUp.width, "to", (float)( 12 * nMaxUpgradeLevel ), "time", 0.4f, "onupdate", (Action<float>) ( (x) =>
            {
                wgtProgUp.rightAnchor.absolute = wgtProgUp.leftAnchor.absolute + (int)x;
            } ), "easetype", iTween.EaseType.easeOutExpo
            ) );
			
			if( savedCarInfo != null )
			{
				// The fill is level over max, for example 3/5 = 0.6. An unowned car shows 0.
				mArrCarUpInfoProg[i].value = (float)savedCarInfo.arrUpgradeLevels[i] / (float)nMaxUpgradeLevel;
			}
			else
			{
				mArrCarUpInfoProg[i].value = 0.0f;
			}
 		}
	}
	
	/// <summary>
	/// The weapon panel is hidden for an unowned car. Slots named Slot1 upward are shown only up to
	/// forwardWeaponCount, and the rest are deactivated.
	/// </summary>
	void RefreshWeaponSlot()
	{
		if( mTRWeaponSlot != null )
		{
			int nMaxWeaponCount = 0;
			CarChasisInfo carInfo = ItemManager.Instance.GetCarData( mCurCarUID );
			if( carInfo != null )
			{	
				nMaxWeaponCount = carInfo.forwardWeaponCount;
				
				SCar savedCarInfo = SaveData.Instance.GetCarByUID( mCurCarUID );
				if( savedCarInfo != null )
				{
					NGUITools.SetActive( mTRWeaponSlot.gameObject, true );
					
					for( int i = 0; i < SCar.WEAPON_SLOT_COUNT; ++i )
					{
						Transform slotTR 		= MwUtil.FindChildRecursive( mTRWeaponSlot, string.Format("Slot{0}", i + 1) );
						if( slotTR != null )
						{
							if( i < nMaxWeaponCount )
							{
								// Slot 활성화
								NGUITools.SetActive( slotTR.gameObject, true );
								
								UITexture imgSlot	= MwUtil.FindChildRecursive( slotTR, "Image" ).GetComponent<UITexture>();
								CInvenData invenItemData;
								// A filled slot loads its image from Resources under
								// "GUI/ItemImages/" plus imageName. For weapon parts it also sizes
								// and fills one slider per upgrade category.
								bool bWeaponInUse		= SaveData.Instance.GetInventoryItemDataByIndex( savedCarInfo.arrWeaponIndices[i], out invenItemData );
								if( bWeaponInUse == true )
								{
									BasePartInfo itemInfo= ItemManager.Instance.GetItemByIndex( invenItemData.itemData.type, invenItemData.itemData.index );
									
									// 이미지
									NGUITools.SetActive( imgSlot.gameObject, true );
									imgSlot.mainTexture = Resources.Load("GUI/ItemImages/" + itemInfo.imageName, typeof(Texture2D)) as Texture2D;
									
									// 프로그레스
									WeaponPartInfo weaponPart		= itemInfo as WeaponPartInfo;
									if( weaponPart != null )
									{
										Transform rootUpgrades		= MwUtil.FindChildRecursive( slotTR, "RootUpgrades" );
										NGUITools.SetActive( rootUpgrades.gameObject, true, false );
										
										for( int j = 0; j < (int)WeaponPartInfo.UpradeCategory.MAX; ++j )
										{
											Transform tr			= MwUtil.FindChildRecursive( rootUpgrades, "ProgUpgradeType" + (j+1).ToString() );
											UISlider prog				= tr.GetComponent<UISlider>();
											if( prog != null )
											{
												int upgradeMaxLevel		= weaponPart.GetMaxUpgradeLevel( j );
												UIWidget backWidget	= prog.transform.GetComponent<UIWidget>();
												// The slider back is 12 px per possible level, for
												// example 48 px for a max of 4. The fill is the
												// item's level over that max.
												backWidget.rightAnchor.absolute = backWidget.leftAnchor.absolute + ( 12 * upgradeMaxLevel );
												prog.value = (float)invenItemData.arrUpgradeLevels[j] / (float)upgradeMaxLevel;
											}
										}
									}
								}
								else
								{
									// 빈 슬롯일 경우
									Transform rootUpgrades		= MwUtil.FindChildRecursive( slotTR, "RootUpgrades" );
									NGUITools.SetActive( rootUpgrades.gameObject, false, false );
									NGUITools.SetActive( imgSlot.gameObject, false, false );
								}
							}
							else
							{
								NGUITools.SetActive( slotTR.gameObject, false, false );
							}
						}
					}
					
					// 마인
					Transform mine		= MwUtil.FindChildRecursive( mTRWeaponSlot, string.Format("Slot3") );
					if( mine != null )
					{
						// 슬롯 활성화
						NGUITools.SetActive( mine.gameObject, true );
						
						UITexture imgSlot = MwUtil.FindChildRecursive( mine, "Image" ).GetComponent<UITexture>();
						SItemData itemData;
						bool bWeaponInUse = SaveData.Instance.GetItemDataByInventoryIndex( savedCarInfo.arrMineIndices[0], out itemData );
						if( bWeaponInUse == true )
						{
							BasePartInfo itemInfo	= ItemManager.Instance.GetItemByIndex( itemData.type, itemData.index );
							
							// 이미지
							NGUITools.SetActive( imgSlot.gameObject, true );
							imgSlot.mainTexture		= Resources.Load("GUI/ItemImages/" + itemInfo.imageName, typeof(Texture2D)) as Texture2D;
						}
						else
						{
							NGUITools.SetActive( imgSlot.gameObject, false );
						}
					}
				}
				else
				{
					NGUITools.SetActive( mTRWeaponSlot.gameObject, false );
				}
			}
		}
	}
	
	/// <summary>
	/// Equipped utils fill Slot1, Slot2 and so on, in list order. The counter advances even when a
	/// slot object is missing. The remaining slots up to UTIL_SLOT_COUNT show with no image, as
	/// empty open slots, only while their index is below maxUtilCount.
	/// </summary>
	void RefreshUtilSlot()
	{
		if( mTRUtilSlot != null )
		{
			int nMaxUtilCount	= 0;
			CarChasisInfo carInfo = ItemManager.Instance.GetCarData( mCurCarUID );
			if( carInfo != null )
			{	
				nMaxUtilCount	= carInfo.maxUtilCount;
				
				SCar savedCarInfo = SaveData.Instance.GetCarByUID( mCurCarUID );
				if( savedCarInfo != null )
				{
					NGUITools.SetActive( mTRUtilSlot.gameObject, true );
					
					int nActivatedSlotCount = 0; 
					foreach( int index in savedCarInfo.listUtilIndices )
					{
						Transform slotTR 	= MwUtil.FindChildRecursive( mTRUtilSlot, string.Format("Slot{0}", nActivatedSlotCount + 1) );
						if( slotTR != null )
						{
							NGUITools.SetActive( slotTR.gameObject, true );
							
							UITexture imgSlot	= MwUtil.FindChildRecursive( slotTR, "Image" ).GetComponent<UITexture>();
							
							SItemData itemData;
							if( SaveData.Instance.GetItemDataByInventoryIndex( index, out itemData ) == true )
							{
								BasePartInfo util 	= ItemManager.Instance.GetItemByIndex( itemData.type, itemData.index );
								
								NGUITools.SetActive( imgSlot.gameObject, true );
								imgSlot.mainTexture = Resources.Load("GUI/ItemImages/" + util.imageName, typeof(Texture2D)) as Texture2D;
							}
							else
							{
								NGUITools.SetActive( imgSlot.gameObject, false );
							}
						}
						
						nActivatedSlotCount++;
					}
					
					for(int i = nActivatedSlotCount; i < SCar.UTIL_SLOT_COUNT; ++i )
					{
						Transform slotTR = MwUtil.FindChildRecursive( mTRUtilSlot, string.Format("Slot{0}", i + 1) );
						
						if( slotTR != null )
						{
							// For example, with 2 utils equipped, maxUtilCount 3 and 4 slots,
							// Slot3 shows empty and Slot4 is hidden.
							NGUITools.SetActive( slotTR.gameObject, (i < nMaxUtilCount) );
							GameObject imgSlot	= MwUtil.FindChildRecursive( slotTR, "Image" ).gameObject;
							NGUITools.SetActive( imgSlot, false );
						}
					}
					
					// 도색 슬롯 활성화
					Transform slotPaintTR 	= MwUtil.FindChildRecursive( mTRUtilSlot, "SlotPaint" );
					if( slotPaintTR != null )
					{
						Transform frame		= MwUtil.FindChildRecursive( slotPaintTR, "Frame" );
						if( frame != null )
						{
							UISprite spr = frame.GetComponentsInChildren<UISprite>(true)[0];

	                        // The paint slot mirrors the car's saved paint. An entry starting with
	                        // '#' is read as hex RRGGBB and shown as a tinted white sliced sprite.
	                        // Any other entry is used as a sprite name with no tint. An index past
	                        // the end of the list leaves the sprite unchanged.
	                        int paintIndex = SaveData.Instance.GetCarPaintInfo(savedCarInfo.carUID);

	                        if (paintIndex < carInfo.paintList.Count)
	                        {
		                        Color c = Color.white;
		                        string colorStr = carInfo.paintList[paintIndex];
		                        if (colorStr[0] == '#')
		                        {
			                        string removedHashColorStr = colorStr.Substring(1);
			                        string rStr = removedHashColorStr.Substring(0, 2);
			                        string gStr = removedHashColorStr.Substring(2, 2);
			                        string bStr = removedHashColorStr.Substring(4, 2);

									// Each pair is parsed as base 16 and divided by 255. For
									// example, "#FF8000" gives 255, 128, 0, which becomes the
									// color (1.0, 0.502, 0.0).
									int r = Convert.ToInt32(rStr, 16);
									int g = Convert.ToInt32(gStr, 16);
									int b = Convert.ToInt32(bStr, 16);
									
	                                spr.spriteName = "white4x4";
	                                spr.color = new Color( r / 255.0f, g / 255.0f, b / 255.0f );
	                                spr.type = UIBasicSprite.Type.Sliced;
		                        }
		                        else
		                        {
	                                spr.spriteName = colorStr;
	                                spr.color = Color.white;
	                                spr.type = UIBasicSprite.Type.Simple;
		                        }
	                        }
						}
					}
				}
				else
				{
					NGUITools.SetActive( mTRUtilSlot.gameObject, false );
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the previous model under mCarModelRoot and spawns the shop prefab from "carShop/"
	/// plus shopPrefabName, with gravity off so it stays in place. It then paints it and sets up
	/// its cubemap. For an owned car it attaches equipped weapons and enables the assembly, upgrade
	/// and select-mode next buttons. For an unowned car it shows the buy button with the price.
	/// </summary>
	void LoadCar()
	{
		if( mCarModelRoot != null )
		{
			MwUtil.DestroyAllChildren( mCarModelRoot.transform );
		}

		CarChasisInfo carInfo = ItemManager.Instance.GetCarData( mCurCarUID );
		if( carInfo != null )
		{
			GameObject modelObj = Instantiate( Resources.Load( "carShop/" + carInfo.shopPrefabName ) as GameObject,
						     	 	 	    	Vector3.zero,
									    	Quaternion.identity ) as GameObject;
			
			Rigidbody rigid = modelObj.GetComponent<Rigidbody>();
			if( rigid != null )
			{
				rigid.useGravity = false;
			}
			
			// Setting the parent keeps the model's world position, so it stays at world origin
			// where it was created.
			modelObj.transform.parent = mCarModelRoot.transform;
		
			CarDiffuseColorSetter setter = modelObj.GetComponentsInChildren<CarDiffuseColorSetter>(true)[0];
			if( setter != null )
			{
				setter.SetNightMode(false);
				setter.SetColor(SaveData.Instance.GetCarPaintInfo(mCurCarUID));
				setter.cubemap = defaultCubemap;
				setter.InitCubemap();
			}
			
			
			SCar savedCarInfo = SaveData.Instance.GetCarByUID( mCurCarUID );
			if( savedCarInfo != null )
			{
				// 차가 있을 경우 움직이는 무기를 달아준다.
				for( int i = 0; i < SCar.WEAPON_SLOT_COUNT; ++i )
				{
					SItemData itemData;
					bool bWeaponInUse = SaveData.Instance.GetItemDataByInventoryIndex( savedCarInfo.arrWeaponIndices[i], out itemData );
					if( bWeaponInUse == true )
					{
						// Each equipped weapon is attached by its item index together with its
						// slot number i.
						WeaponAttacher.AttachWeapon( modelObj.transform, null, itemData.index, i );
					}
				}
				
				NGUITools.SetActive( moBtnBuyCar, false, false );
				mBtnAssembly.isEnabled = true;
				mBtnUpgrade.isEnabled = true;
				if( CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.SELECT_CAR )
				{
					mBtnNext.isEnabled = true;
				}
			}
			else
			{
				// 이 순간 버튼 활성화
				NGUITools.SetActive( moBtnBuyCar, true, false );
				mLbBuyCar.text = carInfo.price.ToString( "N0" );
				mBtnAssembly.isEnabled = false;
				mBtnUpgrade.isEnabled = false;
				if( CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.SELECT_CAR )
				{
					mBtnNext.isEnabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Input stays blocked for the whole sequence of about 0.9 s. The screen fades in over 0.3 s,
	/// then the outer frame, command bar and status bar appear with waits between them.
	/// PrevGarageState is reset to NONE. Finally the camera follow speeds are set to 4 and rotation
	/// stays off until the background is pressed.
	/// </summary>
	IEnumerator StartShowUI()
	{
		BlockInput.Enable();
		
		// Resets the outer frame's right anchor before ShowStatusOuterBarFrame animates it.
		mSprStatusOuterBarFrame.rightAnchor.relative = 0.0f;
		
		float fadeTime = 0.3f;
		FadeScreen.FadeTo( 1.0f, 0.0f, fadeTime );
		yield return new WaitForSeconds( fadeTime );
		
		ShowStatusOuterBarFrame( 0.5f );
		yield return new WaitForSeconds( 0.3f );
		
		float timeToShow = 0.3f;
		
		ShowCommandBar();
		PrevGarageState = GARAGE_STATE.NONE;
		
		ShowStatusBar( 0.5f );
		yield return new WaitForSeconds(timeToShow);
		
		BlockInput.Disable();
		
		if( itsKGFOrbitCam != null )
		{
			itsKGFOrbitCam.itsTarget.itsPositionSpeed = 4;
			itsKGFOrbitCam.itsTarget.itsRotationSpeed = 4;
			
			itsKGFOrbitCam.SetRotationEnable( false );
		}
	}
	
	/// <summary>
	/// The reverse of StartShowUI: it hides the bars, then fades out over 0.3 s plus another 0.2 s.
	/// The method named by functionName is invoked with no delay, and then input is unblocked.
	/// Because OnBtnBackClicked starts this by name, the target method is also passed as a string.
	/// </summary>
	IEnumerator StartHideUI( string functionName )
	{
		BlockInput.Enable();
		
		HideCommandBar();
		HideStatusBar( 0.5f );
		yield return new WaitForSeconds(0.2f);
		
		HideStatusOuterBarFrame( 0.5f );
		
		float fadeTime = 0.3f;
		FadeScreen.FadeTo( 0.0f, 1.0f, fadeTime );
		yield return new WaitForSeconds(fadeTime + 0.2f);
		
		Invoke( functionName, 0.0f );
		BlockInput.Disable();
	}
	
	public void OnBtnStoreClicked()
	{
		UIInAppStore.Instance.Show( gameObject, false );
	}
	
 	/// <summary>
 	/// Steps back exactly one level for the current GarageState, and Escape also routes here.
 	/// ASSEMBLY_LIST returns to the main screen or to the assembly menu, depending on
 	/// PrevGarageState. MAIN, or any unlisted state, leaves the scene through StartHideUI, with the
 	/// target scene chosen by GarageMode. Any other mode does nothing.
 	/// </summary>
 	public void OnBtnBackClicked()
	{
		MasterAudio.PlaySoundAndForget( "ui_btn_back" );
		
		switch( GarageState )
		{
		case GARAGE_STATE.SHOP_MENU:
			HideShopMenu();
			ShowCommandBar();
			ShowMainScreen( true );
			ShowSlotsScreen( true );
			break;
			
		case GARAGE_STATE.SHOP_LIST:
			HideShopList();
			ShowItemInfoPanel( false );
			ShowShopMenu();
			break;
			
		case GARAGE_STATE.ASSEMBLY_MENU:
			HideAssemblyMenu();
			ShowCommandBar();
			ShowMainScreen( true );
			
			MoveDownSlotScreen( false );
			
			if( UITools.IsSmallWidth == true )
			{
				ShowAllSlot();
			}
			break;
			
		case GARAGE_STATE.ASSEMBLY_LIST:
			HideAssemblyList();
			
			if( PrevGarageState == GARAGE_STATE.MAIN )
			{
				ShowCommandBar();
				ShowMainScreen( true );
				
				MoveDownSlotScreen( false );
				if( UITools.IsSmallWidth == true )
				{	
					ShowAllSlot();
				}
			}
			else
			{
				ShowAssemblyMenu();
			}
			
			ShowItemInfoPanel( false );
			break;
			
		case GARAGE_STATE.UPGRADE_MENU_CATEGORY:
			HideUpgradeMenuCategory();
			ShowMainScreen( true );
			ShowSlotsScreen( true );
			ShowCommandBar();
			break;
			
		case GARAGE_STATE.UPGRADE_MENU_CARS:
			HideUpgradeMenuCars();
			ShowUpgradeMenuCategory();
			RefreshDashboard();
			break;
			
		case GARAGE_STATE.UPGRADE_MENU_WEAPONS:
			HideUpgradeMenuWeapons();
			ShowUpgradeMenuCategory();
			break;
			
		case GARAGE_STATE.PAINT_LIST:
			// Repaints the model with the current color before the list closes.
			PaintCarModelByCurrentColor();
			
			HidePaintList();
			ShowCommandBar();
			
			if( UITools.IsSmallWidth == true )
			{	
				ShowAllSlot();
			}
			break;
		
		case GARAGE_STATE.MAIN:
		default:
			if( CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.GARAGE )
			{
				StartCoroutine("StartHideUI", "LoadMainScene");
			}
			else if( CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.SELECT_CAR )
			{
				StartCoroutine("StartHideUI", "LoadMapSelectScene");
			}
			break;
		}
	}
	
	/// <summary>
	/// Does anything only when an ad is ready, and pause is set on the ad's show options. Only a
	/// Finished result disables the button, starts the one-time double reward, and plays the effect
	/// and sound. Skipped or failed results change nothing.
	/// </summary>
	public void OnBtnDoubleReward()
	{
    	if (Advertisement.isReady(null))
    	{
	        var options = new ShowOptions();
	        options.pause = true;
	        options.resultCallback = result =>
	        {
	            if (result == ShowResult.Finished)
	            {
	                mBtnDoubleReward.isEnabled = false;
					
					SaveData.Instance.StartDoubleRewardFor1Time();
					mGefDoubleReward.DoIt();
					
					MasterAudio.PlaySoundAndForget( "ui_upgrade" );
	            }
	        };
	        Advertisement.Show(null, options);
    	}
	}
	
	/// <summary>
	/// The double-reward product closes the message box and plays the effect. Product ids
	/// containing the class prefix refresh the whole UI. If the current car is now owned while the
	/// buy button still shows, the buttons switch to the owned state, the same as in LoadCar.
	/// </summary>
	void onPurchased(PurchaseEvent e)
	{
		if( e.PurchasedItem.Id == "com.melteto.MetalRacer.doublereward" )
		{
			UIMessageBox.Hide();
			mGefDoubleReward.DoIt();
			MasterAudio.PlaySoundAndForget( "ui_upgrade" );
		}
		else if( e.PurchasedItem.Id.Contains( "com.melteto.MetalRacer.class" ) == true )
		{
            RefreshAllUI();

            if (SaveData.Instance.GetCarByUID(mCurCarUID) != null)
            {
                if (moBtnBuyCar.activeSelf == true)
                {
                    NGUITools.SetActive(moBtnBuyCar, false, false);
                    mBtnAssembly.isEnabled = true;
                    mBtnUpgrade.isEnabled = true;
                    if (CommonData.Instance.GarageMode == CommonData.GARAGE_MODE.SELECT_CAR)
                    {
                        mBtnNext.isEnabled = true;
                    }
                }
            }
		}
	}
	
 	/// <summary>
 	/// If there is enough cash, it deducts the price, starts the booster and saves. It then
 	/// refreshes cash and the dashboard, whose stats now show one level higher. With too little
 	/// cash it shows a message box, where Yes opens the store and No does nothing.
 	/// </summary>
 	public void OnBtnPowerPackage()
	{
		int cash = SaveData.Instance.Cash;
		if( cash >= SaveData.POWER_PACKAGE_BOOSTER_PRICE )
		{
			MasterAudio.PlaySoundAndForget( "ui_upgrade" );
			
			// Saving right after the deduction and booster start keeps both together in the saved
			// state.
			SaveData.Instance.Cash -= SaveData.POWER_PACKAGE_BOOSTER_PRICE;
			SaveData.Instance.StartPowerPackageBooster();
			SaveData.Instance.Save();
			RefreshCash();
			RefreshDashboard();
			mGefPowerPackage.DoIt();
		}
		else
		{
			UIMessageBox.Show( Localization.Get( "MSG_NOT_ENOUGH_MC_TITLE" ),
				           	Localization.Get( "MSG_NOT_ENOUGH_MC_BODY" ),
						   	Localization.Get( "MSG_YES" ),
				           	Localization.Get( "MSG_NO" ),
				           	delegate( bool response )
							{
								if( response == true )
								{
									UIInAppStore.Instance.Show( gameObject, false );
								}
							} );
		}
	}
}
