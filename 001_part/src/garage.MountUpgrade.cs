/*
 * Handles the garage screens that mount parts on the current car, unmount them, sell them, buy car
 * and weapon upgrades with cash, and open the paint list. List rows carry their inventory index in
 * UIEventListener.parameter. Select and click events are routed by GarageState, and an assembly
 * click ends in MountItem or UnmountItem, which change SaveData first and then refresh the slots,
 * list labels and dashboard. The current car is always identified by mCurCarUID. Every successful
 * change is written with SaveData.Instance.Save, and purchases and sales take effect only inside
 * the Yes callback of a UIMessageBox.
 */
using UnityEngine;
using System.Collections.Generic;


// =============================================================================================

public partial class garage : MonoBehaviour
{
    // =========================================================================================
    
    void MountItem( GameObject goPartItem, int inventoryIndex )
    {
        // Mounts the inventory item onto the car mCurCarUID. The chassis data, the saved car, the
        // inventory entry and the part definition are looked up in turn, and if any lookup fails
        // or returns null the method returns without a message. SaveData.Instance.MountItem then
        // returns an error code that picks one of three outcomes: refresh on success, a replace
        // prompt for the duplicate utility code, or a failure box.
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData( mCurCarUID );
        
        if( carInfo != null )
        {
            SCar scCar = SaveData.Instance.GetCarByUID( mCurCarUID );
            
            if( scCar != null )
            {
                SItemData itemData;
                
                if( SaveData.Instance.GetItemDataByInventoryIndex( inventoryIndex, out itemData ) )
                {
                    // scItem is only tested for null, which makes sure the inventory entry names a
                    // known part before SaveData is asked to mount it.
                    BasePartInfo scItem = ItemManager.Instance.GetItemByIndex( itemData.type, itemData.index );
                    
                    if( scItem != null )
                    {
                        {
                            // Runs before the slot search below, which looks for inventoryIndex in
                            // scCar.arrWeaponIndices to find where the part was placed.
                            SaveData.ITEM_ERROR_CODE errCode = SaveData.Instance.MountItem( inventoryIndex, scCar.carUID );
                            
                            if( errCode == SaveData.ITEM_ERROR_CODE.SUCCESS )
                            {
                                // PART_TYPE.WEAPON covers both forward weapons and mines, and the 3D
                                // model is attached only when the item lands in a forward slot. A
                                // mine matches none of the first forwardWeaponCount slots, so no
                                // model is attached for it.
                                if( itemData.type == SItemData.PART_TYPE.WEAPON )
                                {
                                    // Finds which forward slot now holds this inventory index.
                                    // That slot number i and the part's item index are passed to
                                    // WeaponAttacher.AttachWeapon, and the loop stops at the first
                                    // match.
                                    for( int i=0; i<carInfo.forwardWeaponCount; ++i )
                                    {
                                        if( scCar.arrWeaponIndices[i] == inventoryIndex )
                                        {
                                            WeaponAttacher.AttachWeapon(
                                                mCarModelRoot.transform, null, itemData.index, i );
                                                
                                            break;
                                        }
                                    }
                                    
                                    WeaponPartInfo wpi = (WeaponPartInfo)scItem;
                                    
                                    // The weapon slot display is refreshed after any model is
                                    // attached, for forward weapons and mines alike.
                                    RefreshWeaponSlot();
                                }
                                else if( itemData.type == SItemData.PART_TYPE.UTIL )
                                {
                                    // Utility parts have no model step here, so only the utility
                                    // slot display changes. Other part types skip both slot
                                    // refreshes but still run the steps below.
                                    RefreshUtilSlot();
                                }
                                
                                // Persists the new mount before the list label, sound, focus,
                                // dashboard and item panel are updated.
                                SaveData.Instance.Save( string.Empty );
                                
                                // Clears the owner label of each list row whose index is no longer
                                // in use, then writes the current car's name on this row. This
                                // also covers a part that was taken from another car.
                                SetListInvenItemInUse( goPartItem );
                                
                                MasterAudio.PlaySoundAndForget( "ui_equip" );
                                
                                // With a gamepad, the clicked row is selected again so controller
                                // navigation keeps its place in the list.
                                if( UICamera.currentScheme == UICamera.ControlScheme.Controller )
                                {
                                    UICamera.selectedObject = goPartItem;
                                }
                                
                                RefreshDashboard();
                                
                                ShowItemInfoPanel( true );
                            }
                            else if( errCode == SaveData.ITEM_ERROR_CODE.ALREADY_MOUNTED_SAME_TYPE_UTIL_PART )
                            {
                                // For this error code the player is asked before anything more is
                                // done. The rest runs in the callback after the answer, and No
                                // leads to no further call.
                                UIMessageBox.Show( Localization.Get( "MSG_SAME_TYPE_UTIL_TITLE" ),
                                    Localization.Get( "MSG_SAME_TYPE_UTIL_BODY" ),
                                    Localization.Get( "MSG_YES" ), Localization.Get( "MSG_NO" ),
                                    delegate( bool response )
                                {
                                    if( response )
                                    {
                                        // Retries the same mount with an extra true argument. The
                                        // lambda reuses inventoryIndex, scCar and goPartItem as
                                        // they were captured when the box opened. A result other
                                        // than SUCCESS here ends without a message.
                                        SaveData.ITEM_ERROR_CODE errCode2 = SaveData.Instance.MountItem(
                                            inventoryIndex, scCar.carUID, true );
                                        
                                        if( errCode2 == SaveData.ITEM_ERROR_CODE.SUCCESS )
                                        {
                                            // The confirmed replacement refreshes the utility
                                            // slots and the item panel, as the direct success path.
                                            RefreshUtilSlot();
                                            SaveData.Instance.Save( string.Empty );
                                            
                                            SetListInvenItemInUse( goPartItem );
                                            
                                            MasterAudio.PlaySoundAndForget( "ui_equip" );
                                            
                                            if( UICamera.currentScheme == UICamera.ControlScheme.Controller )
                                            {
                                                UICamera.selectedObject = goPartItem;
                                            }
                                            
                                            RefreshDashboard();
                                            
                                            ShowItemInfoPanel( true );
                                        }
                                    }
                                } );
                            }
                            else
                            {
                                // Maps every other error code to a text for Localization.Get. The
                                // first three cases pass plain upper-case strings, and the rest
                                // pass MSG_ keys. FAIL and any code not listed fall to MSG_ERROR,
                                // so an unlisted code still produces a box.
                                string strMsg = string.Empty;
                                switch( errCode )
                                {
                                    case SaveData.ITEM_ERROR_CODE.WRONG_INVENTORY_INDEX:
                                        strMsg = "WRONG INVENTORY INDEX";
                                        break;
                                    
                                    case SaveData.ITEM_ERROR_CODE.WRONG_ITEM_INDEX:
                                        strMsg = "WRONG ITEM INDEX";
                                        break;
                                    
                                    case SaveData.ITEM_ERROR_CODE.WRONG_ITEM_TYPE:
                                        strMsg = "WRONG ITEM TYPE";
                                        break;
                                    
                                    case SaveData.ITEM_ERROR_CODE.TOO_MANY_WEAPONS:
                                        strMsg = "MSG_TOO_MANY_WEAPONS";
                                        break;
                                    
                                    case SaveData.ITEM_ERROR_CODE.TOO_MANY_MINES:
                                        strMsg = "MSG_TOO_MANY_MINES";
                                        break;
                                    
                                    case SaveData.ITEM_ERROR_CODE.TOO_MANY_UTIL_PARTS:
                                        strMsg = "MSG_TOO_MANY_UTILITIES";
                                        break;
                                    
                                    case SaveData.ITEM_ERROR_CODE.OVERWEIGHT_PARTS:
                                        strMsg = "MSG_OVERWEIGHT";
                                        break;
                                    
                                    case SaveData.ITEM_ERROR_CODE.FAIL:
                                    default:
                                        strMsg = "MSG_ERROR";
                                        break;
                                }
                                
                                // The box has only an OK button, and its callback does nothing but
                                // restore controller focus to the row.
                                UIMessageBox.Show( Localization.Get( "MSG_FAILED_TO_MOUNT_TITLE" ),
                                    Localization.Get( strMsg ), Localization.Get( "MSG_OK" ),
                                    delegate( bool response )
                                    {
                                        if( UICamera.currentScheme == UICamera.ControlScheme.Controller )
                                        {
                                            UICamera.selectedObject = goPartItem;
                                        }
                                    } );
                            }
                        }
                    }
                }
            }
        }
    }
    
    // =========================================================================================
    
    // remove this part item from the vehicle.
    bool UnmountItem( int inventoryIndex, bool bShowItemInfoPanel = true )
    {
        // SaveData.Instance.UnmountItem returns the slot index the part held, or a negative value
        // when nothing was unmounted. On a negative result this method changes no UI and returns
        // false. OnAssemblyItemClick and SellPartItem use that false to show the suspension
        // message or to stop a sale.
        int mountSlot = SaveData.Instance.UnmountItem( inventoryIndex );
        
        if( mountSlot >= 0 )
        {
            SItemData itemData;
            // The inventory entry still exists after unmounting, so its type can be read to choose
            // which slot display to refresh. If the lookup fails, only the common steps below run.
            if( SaveData.Instance.GetItemDataByInventoryIndex( inventoryIndex, out itemData ) )
            {
                switch( itemData.type )
                {
                    case SItemData.PART_TYPE.WEAPON:
                        // A forward weapon's model is removed for the slot that was just freed (a mine's
                        // slot is not a forward slot), before the slot UI is refreshed.
                        if( ( ItemManager.Instance.GetItemByIndex( itemData.type, itemData.index ) as WeaponPartInfo ).directionType
                            == WeaponPartInfo.DirectionType.Foward )
                        {
                            DestroyCurMachineWeaponModelBySlotIndex( mountSlot );
                        }
                        RefreshWeaponSlot();
                        break;
                    
                    case SItemData.PART_TYPE.UTIL:
                        RefreshUtilSlot();
                        break;
                    
                    default:
                        break;
                }
            }
            
            // These steps run for every successful unmount, whatever the part type.
            RefreshDashboard();
            
            // Called without a row, so it only clears owner labels of rows reported as not in use,
            // and no row gets a car name written.
            SetListInvenItemInUse();
            
            SaveData.Instance.Save( string.Empty );
            
            // The default true shows the item info panel, and false leaves the panel as it is.
            if( bShowItemInfoPanel )
            {
                ShowItemInfoPanel( true );
            }
            
            return true;
        }
        
        return false;
    }
    
    // =========================================================================================
    
    void SellPartItem( GameObject selectedInvenItem )
    {
        SItemData itemData;
        UIEventListener uiListener = UIEventListener.Get( selectedInvenItem );
        // The row's listener parameter holds its inventory index, set when the row was built. The
        // cast unboxes it as an int.
        int inventoryIndex = (int)uiListener.parameter;
        
        if( SaveData.Instance.GetItemDataByInventoryIndex( inventoryIndex, out itemData ) )
        {
            BasePartInfo part
                = ItemManager.Instance.GetItemByIndex( itemData.type, itemData.index );
            
            if( part != null )
            {
                // The refund is a tenth of the part's price with integer division, computed once
                // and used for both the prompt and the payout. A price of 1234 gives 123, and any
                // price under 10 gives 0.
                int sellPrice = part.price / 10;
                
                // Everything that changes data happens in the callback, so answering No leaves the
                // part and the cash untouched. itemData and part are read before the box opens and
                // captured by the callback, which keeps them usable after the inventory entry is
                // erased.
                UIMessageBox.Show( Localization.Get( "MSG_SELL_PART_TITLE" ),
                        string.Format( Localization.Get( "MSG_SELL_PART_BODY" ), sellPrice.ToString() ),
                        Localization.Get( "MSG_YES" ), Localization.Get( "MSG_NO" ),
                    delegate( bool response )
                    {
                        if( response )
                        {
                            // Records which of the current car's first five weapon slots holds
                            // this item, before UnmountItem changes the car, so the model for that
                            // slot can be destroyed after the sale. If the part sits on another
                            // car or in no weapon slot, slotIndex stays -1. The loop reads five
                            // entries, so arrWeaponIndices must have at least five.
                            int slotIndex = -1;
                            SCar scCar = SaveData.Instance.GetCarByUID( mCurCarUID );
                            
                            if( scCar != null )
                            {
                                for( int i=0; i<5; ++i )
                                {
                                    if( scCar.arrWeaponIndices[i] == inventoryIndex )
                                    {
                                        slotIndex = i;
                                        break;
                                    }
                                }
                            }
                            
                            // The item is erased from the inventory only after it has been
                            // unmounted, so a sale never leaves a car pointing at a deleted
                            // inventory index. A part that is not mounted anywhere needs no
                            // unmount.
                            if( ! SaveData.Instance.IsInUse( inventoryIndex ) || UnmountItem( inventoryIndex ) )
                            {
                                // Cash is paid and saved only when the inventory entry was
                                // actually erased.
                                if( SaveData.Instance.EraseItemFromInventory(
                                    inventoryIndex ) )
                                {
                                    MasterAudio.PlaySoundAndForget( "ui_sell" );
                                    
                                    SaveData.Instance.Cash += sellPrice;
                                    SaveData.Instance.Save( string.Empty );
                                    
                                    // Runs only when the part was found in one of the current
                                    // car's first five weapon slots.
                                    if( slotIndex != -1 )
                                    {
                                        DestroyCurMachineWeaponModelBySlotIndex( slotIndex );
                                    }
                                    
                                    // A sale that started from the shop list ends with the same
                                    // step as the Back button. Otherwise the assembly list for the
                                    // sold part's category is rebuilt: forward weapons or mines,
                                    // chosen by direction, or utilities.
                                    if( PrevGarageState == GARAGE_STATE.SHOP_LIST )
                                    {
                                        OnBtnBackClicked();
                                    }
                                    else
                                    {
                                        switch( itemData.type )
                                        {
                                            case SItemData.PART_TYPE.WEAPON:
                                                WeaponPartInfo wpnPart
                                                    = part as WeaponPartInfo;
                                                
                                                if( wpnPart.directionType
                                                    == WeaponPartInfo.DirectionType.Foward )
                                                {
                                                    ShowAssemblyWeaponList();
                                                }
                                                else
                                                {
                                                    ShowAssemblyMineList();
                                                }
                                                
                                                break;
                                                
                                            case SItemData.PART_TYPE.UTIL:
                                                ShowAssemblyUtilityList();
                                                break;
                                                
                                            default:
                                                break;
                                        }
                                        
                                    }
                                    
                                    // The cash label and the dashboard are refreshed after every
                                    // successful sale, whichever list is shown.
                                    RefreshCash();
                                    
                                    RefreshDashboard();
                                }
                            }
                            else
                            {
                                // Reached only when the part is in use and UnmountItem returned
                                // false. Only a suspension utility gets an explanation box, and
                                // any other refusal ends without a message.
                                if( itemData.type == SItemData.PART_TYPE.UTIL )
                                {
                                    UtilInfo ui = ItemManager.Instance.GetItemByIndex(
                                        itemData.type, itemData.index ) as UtilInfo;
                                    
                                    if( ui != null && ui.type == UtilInfo.Type.SUSPENSION )
                                    {
                                        UIMessageBox.Show( Localization.Get( "MSG_CANT_UNMOUNT_TITLE" ),
                                            Localization.Get( "MSG_CANT_UNMOUNT_BODY" ),
                                            Localization.Get( "MSG_OK" ),
                                            delegate( bool response2 )
                                            {
                                            } );
                                    }
                                }
                            }
                        }
                    } );
            }
        }
    }
    
    // =========================================================================================
    
    void SetListInvenItemInUse( GameObject go = null )
    {
        {
            // Each row of the assembly table carries its inventory index in its UIEventListener
            // parameter. Rows whose index SaveData reports as not in use get an empty owner name.
            // Rows still in use keep whatever label they already had.
            foreach( Transform tr in mTRAssemblyListTable )
            {
                UIEventListener uiListener = tr.GetComponent<UIEventListener>();
                int invenIndex = (int)uiListener.parameter;
                
                UIInvenItem invenItem = tr.GetComponent<UIInvenItem>();
                
                if( invenItem != null && ! SaveData.Instance.IsInUse( invenIndex ) )
                {
                    invenItem.SetOwnerName( string.Empty );
                }
            }
            
            // When a row is given, its LabelInUse child is set to the current car's name. The
            // child is searched for by name anywhere under the row, and both the saved car and its
            // chassis data must be found.
            if( go != null )
            {
                SCar scCar = SaveData.Instance.GetCarByUID( mCurCarUID );
                
                if( scCar != null )
                {
                    CarChasisInfo carInfo = ItemManager.Instance.GetCarData( mCurCarUID );
                    
                    if( carInfo != null )
                    {
                        UILabel uiLbInUse
                            = MwUtil.FindChildRecursive( go.transform, "LabelInUse" ).GetComponent<UILabel>();
                        
                        uiLbInUse.text = carInfo.partName;
                    }
                }
            }
        }
    }
    
    // =========================================================================================
    
    void OnPartItemSelect( GameObject go )
    {
        // Routes a row selection to the handler of the list now shown, and OnPartItemDeselect
        // below calls the same handlers with false. In any other state the event is ignored.
        if( GarageState == GARAGE_STATE.SHOP_LIST )
        {
            OnShopItemSelect( go, true );
        }
        else if( GarageState == GARAGE_STATE.ASSEMBLY_LIST )
        {
            OnAssemblyItemSelect( go, true );
        }
        else if( GarageState == GARAGE_STATE.PAINT_LIST )
        {
            OnPaintItemSelect( go, true );
        }
    }
    
    // =========================================================================================
    
    void OnPartItemDeselect( GameObject go )
    {
        if( GarageState == GARAGE_STATE.SHOP_LIST )
        {
            OnShopItemSelect( go, false );
        }
        else if( GarageState == GARAGE_STATE.ASSEMBLY_LIST )
        {
            OnAssemblyItemSelect( go, false );
        }
        else if( GarageState == GARAGE_STATE.PAINT_LIST )
        {
            OnPaintItemSelect( go, false );
        }
    }
    
    // =========================================================================================
    
    void OnPartItemClick( GameObject go )
    {
        // Clicks follow the same routing by GarageState as selection, and other states ignore the
        // click.
        if( GarageState == GARAGE_STATE.SHOP_LIST )
        {
            OnShopItemClick( go );
        }
        else if( GarageState == GARAGE_STATE.ASSEMBLY_LIST )
        {
            OnAssemblyItemClick( go );
        }
        else if( GarageState == GARAGE_STATE.PAINT_LIST )
        {
            OnPaintItemClick( go );
        }
    }

    // =========================================================================================
    
    void OnWeaponUpItemSelect( GameObject go )
    {
        // Selecting a weapon upgrade row and clicking it both call OnWeaponUpgradeItemSelect with
        // true. Deselection does nothing.
        OnWeaponUpgradeItemSelect( go, true );
    }
    
    // =========================================================================================
    
    void OnWeaponUpItemDeselect( GameObject go )
    {
    }
    
    // =========================================================================================
    
    void OnWeaponUpItemClick( GameObject go )
    {
        OnWeaponUpgradeItemSelect( go, true );
    }
    
    // =========================================================================================
    
    void OnAssemblyItemClick( GameObject goPartItem )
    {
        // Toggles a part for the current car based on where it is mounted. On another car it is
        // mounted here after a confirmation, on this car it is unmounted, and when unused it is
        // mounted. After a mount, or after a successful unmount, a visit that started from the
        // shop list returns through OnBtnBackClicked.
        UIEventListener uiListener = UIEventListener.Get( goPartItem );
        int inventoryIndex = (int)uiListener.parameter;
        
        // Returns the car that holds this inventory index, or null when no car holds it.
        SCar scToBeRemoved = SaveData.Instance.GetCarDataByInventoryIndexInUse( inventoryIndex );
        if( scToBeRemoved != null )
        {
            if( scToBeRemoved.carUID != mCurCarUID )
            {
                UIMessageBox.Show( Localization.Get( "MSG_PART_IS_IN_USE_TITLE" ),
                    Localization.Get( "MSG_PART_IS_IN_USE_BODY" ),
                    Localization.Get( "MSG_YES" ), Localization.Get( "MSG_NO" ),
                    delegate( bool response )
                    {
                        if( response )
                        {
                            // OnBtnBackClicked runs after MountItem returns, whatever the mount
                            // result, including when MountItem has only opened a message box.
                            MountItem( goPartItem, inventoryIndex );
                            
                            if( PrevGarageState == GARAGE_STATE.SHOP_LIST )
                            {
                                OnBtnBackClicked();
                            }
                        }
                    } );
            }
            else
            {
                // UnmountItem refreshes the UI and saves when it succeeds. When it fails, only a
                // suspension utility gets an explanation box, as in SellPartItem, and other
                // failures end without a message.
                if( ! UnmountItem( inventoryIndex ) )
                {
                    SItemData invenItemData;
                    if( SaveData.Instance.GetItemDataByInventoryIndex( inventoryIndex, out invenItemData ) )
                    {
                        UtilInfo utilInfo = ItemManager.Instance.GetItemByIndex( invenItemData.type, invenItemData.index ) as UtilInfo;
                        if( utilInfo != null && utilInfo.type == UtilInfo.Type.SUSPENSION )
                        {
                            UIMessageBox.Show( Localization.Get( "MSG_CANT_UNMOUNT_TITLE" ),
                                Localization.Get( "MSG_CANT_UNMOUNT_BODY" ),
                                Localization.Get( "MSG_OK" ), delegate( bool response ) { } );
                        }
                    }
                }
                else
                {
                    if( PrevGarageState == GARAGE_STATE.SHOP_LIST )
                    {
                        OnBtnBackClicked();
                    }
                }
            }
        }
        else
        {
            MountItem( goPartItem, inventoryIndex );
            
            if( PrevGarageState == GARAGE_STATE.SHOP_LIST )
            {
                OnBtnBackClicked();
            }
        }
    }
    
    // =========================================================================================
    
    void ShowUpgradeMenuCars()
    {
        // Opens the car upgrade screen. The state changes first, then the Back button's down
        // neighbour is pointed at the first upgrade button, and with a gamepad that button is
        // selected. The car name, the screens and each of the UPGRADE_TYPE_COUNT rows are then
        // refreshed from save data.
        GarageState = GARAGE_STATE.UPGRADE_MENU_CARS;
        
        mKeyNavBack.onDown = mArrKeyNavUpgrade[0].gameObject;
        if( UICamera.currentScheme == UICamera.ControlScheme.Controller )
        {
            UICamera.selectedObject = mArrKeyNavUpgrade[0].gameObject;
        }
        
        CarChasisInfo carInfo = ItemManager.Instance.GetCarData( mCurCarUID );
        
        if( carInfo != null )
        {
            mLbUpgradeCarName.text = carInfo.partName;
        }
        
        NGUITools.SetActive( mTRRootUpgradeMenu.gameObject, true );
        
        ShowUpgradeScreen( true );
        ShowCarInfoScreen( false );
        
        for( int i=0; i<UPGRADE_TYPE_COUNT; ++i )
        {
            RefreshUpgradeState( i );
        }
    }
    
    // =========================================================================================
    
    void HideUpgradeMenuCars()
    {
        // Reverses the visibility changes of ShowUpgradeMenuCars and leaves GarageState and
        // mKeyNavBack unchanged.
        NGUITools.SetActive( mTRRootUpgradeMenu.gameObject, false );
        
        ShowUpgradeScreen( false );
        ShowCarInfoScreen( true );
    }
    
    // =========================================================================================
    
    void ShowUpgradeMenuWeapons()
    {
        // The weapon upgrade list is rebuilt from the inventory each time this screen opens.
        GarageState = GARAGE_STATE.UPGRADE_MENU_WEAPONS;
        NGUITools.SetActive( mTRRootUpgradeMenuWeapons.gameObject, true );
        
        ShowCarInfoScreen( false );
        
        AddUpgradeWeapons();
    }
    
    // =========================================================================================
    
    void HideUpgradeMenuWeapons()
    {
        // Only the root and the car info screen are toggled. The list rows stay until the next
        // AddUpgradeWeapons call destroys them.
        NGUITools.SetActive( mTRRootUpgradeMenuWeapons.gameObject, false );
        
        ShowCarInfoScreen( true );
    }
    
    // =========================================================================================
    
    void ShowUpgradeMenuCategory()
    {
        // Hides the main and slot screens. HideUpgradeMenuCategory below only deactivates the
        // category root and does not show them again.
        GarageState = GARAGE_STATE.UPGRADE_MENU_CATEGORY;
        NGUITools.SetActive( mTRRootUpgradeMenuCategory.gameObject, true );
        ShowMainScreen( false );
        ShowSlotsScreen( false );
    }
    
    // =========================================================================================
    
    void HideUpgradeMenuCategory()
    {
        NGUITools.SetActive( mTRRootUpgradeMenuCategory.gameObject, false );
    }
    
    // =========================================================================================
    
    void AddUpgradeWeapons()
    {
        // Rebuilds the weapon upgrade list from scratch. The old rows are destroyed, then one row
        // is added for each inventory entry whose part is a forward weapon. Mines and non-weapon
        // entries are skipped.
        MwUtil.DestroyAllChildren( mTrWeaponUpgradeListTable, false );
        
        bool noWeapon = true;
        
        Dictionary<int, CInvenData> inventory
            = SaveData.Instance.GetInventory<WeaponPartInfo>();
        
        foreach( KeyValuePair<int, CInvenData> invenKv in inventory )
        {
            SItemData itemData = invenKv.Value.itemData;
            
            BasePartInfo item = ItemManager.Instance.GetItemByIndex(
                itemData.type, itemData.index );
            
            // The type check comes before the cast, so the cast to WeaponPartInfo runs only for
            // WEAPON entries.
            if( itemData.type == SItemData.PART_TYPE.WEAPON )
            {
                WeaponPartInfo pi = (WeaponPartInfo)item;
                if( pi.directionType != WeaponPartInfo.DirectionType.Foward )
                {
                    continue;
                }
            }
            else
            {
                continue;
            }
            
            // Set only when a row is actually added. The empty-list notice therefore shows
            // whenever no entry passes the filter, including an empty inventory.
            noWeapon = false;
            
            GameObject go = NGUITools.AddChild( mTrWeaponUpgradeListTable.gameObject, mPrefabWeaponUpgradeItem );
            
            // The first UIDragScrollView under the row, inactive ones included, is tied to the
            // list's scroll view so that dragging on a row scrolls the list.
            go.GetComponentsInChildren<UIDragScrollView>( true )[0].scrollView = mWeaponUpgradeListScrollView;
            
            UIWeaponUpItem invenItem = go.GetComponent<UIWeaponUpItem>();
            if( invenItem != null )
            {
                invenItem.SetInvenData( invenKv.Value );
                invenItem.SetName( item.partName );
                
                // The owner label shows the chassis name of the car using this entry. It stays
                // empty when the entry is unused or the car's chassis data is not found.
                string ownerName = string.Empty;
                SCar scOwner = SaveData.Instance.GetCarDataByInventoryIndexInUse( invenKv.Key );
                if( scOwner != null )
                {
                    CarChasisInfo carInfo = ItemManager.Instance.GetCarData( scOwner.carUID );
                    
                    if( carInfo != null )
                    {
                        ownerName = carInfo.partName;
                    }
                    
                    // The row's GameObject name gains _inuse when the entry is on a car, then an
                    // underscore and the item index. Item index 3 on a car ends in _inuse_3, and
                    // an unused one ends in _3.
                    go.name += "_inuse";
                }
                
                go.name = go.name + "_" + itemData.index;
                
                go.GetComponent<UIWidget>().depth = 1;
                
                invenItem.SetOwnerName( ownerName );
                invenItem.SetImage( "GUI/ItemImages/" + item.imageName );
                invenItem.RefreshUpgradeInfo();
                
                // hostScriptContainer points back to this garage object. The listener parameter
                // stores the inventory key, which ProcessWeaponUpgrade reads back through
                // mSelectedWeaponUpItem.
                invenItem.hostScriptContainer = gameObject;
                
                UIEventListener uiListener = UIEventListener.Get( go );
                uiListener.parameter = invenKv.Key;
            }
        }
        
        NGUITools.SetActive( mTRNoWeaponUpgradeItems.gameObject, noWeapon );
        
        RepositionWeaponUpgradeList();
    }

    // =========================================================================================
    
    void RepositionWeaponUpgradeList()
    {
        StartCoroutine( WaitAndRepositionWeaponUpgradeList() );
    }
    
    // =========================================================================================

    System.Collections.IEnumerator WaitAndRepositionWeaponUpgradeList()
    {
        // Waits one frame before laying out, so Reposition and ResetPosition run after the rows
        // added and destroyed in this frame. ResetPosition then returns the scroll view to its
        // start.
        yield return null;
        
        mWeaponUpgradeListGrid.Reposition();
        mWeaponUpgradeListScrollView.ResetPosition();
    }
    
    // =========================================================================================

    void RefreshUpgradeState( int upgradeTypeIndex, bool isUpgraded = false )
    {
        // Redraws one upgrade row for the current car from its saved level and the chassis upgrade
        // table. Stored levels are zero-based and shown plus one, so a stored 0 reads as level 1.
        // When a separate level label exists the number goes there; otherwise it is appended to
        // the type name on one label.
        SCar scCar = SaveData.Instance.GetCarByUID( mCurCarUID );
        if( scCar != null )
        {
            CarChasisInfo carInfo = ItemManager.Instance.GetCarData( scCar.carUID );
            
            if( carInfo != null )
            {
                if( mArrLbBtnUpgradeLevelNew[upgradeTypeIndex] != null )
                {
                    mArrLbBtnUpgradeLevel[upgradeTypeIndex].text = UpgradeInfo.GetTypeString( upgradeTypeIndex );
                    mArrLbBtnUpgradeLevelNew[upgradeTypeIndex].text = ( scCar.arrUpgradeLevels[upgradeTypeIndex] + 1 ).ToString();
                }
                else
                {
                    mArrLbBtnUpgradeLevel[upgradeTypeIndex].text = UpgradeInfo.GetTypeString( upgradeTypeIndex )
                        + " " + ( scCar.arrUpgradeLevels[upgradeTypeIndex] + 1 ).ToString();
                }
                
                // updradeList is indexed by level, so entry 0 holds the base value and entry
                // level+1 holds the next step. Levels stop at GetMaxUpgradeLevel for this type.
                int maxUpgradeLevel = carInfo.GetMaxUpgradeLevel( upgradeTypeIndex );
                
                mArrLbUpgradeCurrent[upgradeTypeIndex].text = carInfo.updradeList[scCar.arrUpgradeLevels[upgradeTypeIndex]].GetValue( upgradeTypeIndex ).ToString()
                    + " " + UpgradeInfo.GetUnitString( upgradeTypeIndex );
                
                // Below the max, the next value is shown in bold NGUI markup and the next level's
                // cost is formatted with N0, so 12500 shows with digit grouping such as 12,500,
                // depending on culture. At the max, the next value, the arrow and the cash icon
                // are hidden and the cost label reads MAX.
                if( scCar.arrUpgradeLevels[upgradeTypeIndex] < maxUpgradeLevel )
                {
                    NGUITools.SetActive( mArrLbUpgradeNext[upgradeTypeIndex].gameObject, true );
                    
                    mArrLbUpgradeNext[upgradeTypeIndex].text = "[b]" + carInfo.updradeList[scCar.arrUpgradeLevels[upgradeTypeIndex] + 1].GetValue( upgradeTypeIndex ).ToString() + "[/b] "
                        + UpgradeInfo.GetUnitString( upgradeTypeIndex );
                    mArrLbBtnUpgradeCost[upgradeTypeIndex].text
                        = carInfo.updradeList[scCar.arrUpgradeLevels[upgradeTypeIndex] + 1].GetCost( upgradeTypeIndex ).ToString( "N0" );
                    
                    NGUITools.SetActive( mArrTrUpgradeArrow[upgradeTypeIndex].gameObject, true );
                    NGUITools.SetActive( mArrTrUpgradeSprCash[upgradeTypeIndex].gameObject, true );
                }
                else
                {
                    NGUITools.SetActive( mArrLbUpgradeNext[upgradeTypeIndex].gameObject, false );
                    
                    NGUITools.SetActive( mArrTrUpgradeArrow[upgradeTypeIndex].gameObject, false );
                    NGUITools.SetActive( mArrTrUpgradeSprCash[upgradeTypeIndex].gameObject, false );
                    
                    mArrLbBtnUpgradeCost[upgradeTypeIndex].text = "MAX";
                }
                
                // Only ProcessUpgrade passes true, after a purchase, to play the button glass
                // effect. ShowUpgradeMenuCars refreshes without it.
                if( isUpgraded )
                {
                    mArrBtnGlassEffect[upgradeTypeIndex].DoIt( false );
                }
                
                UISprite progBarBase = mArrSprUpgradeProgBase[upgradeTypeIndex].transform.GetComponent<UISprite>();
                
                // The base segment width starts at 100. For types 0 to 3 it is remapped by
                // MwUtil.RemapVal from the chassis level-0 value, with a fixed range for each
                // type. Other indices keep 100.
                float leadWidth = 100.0f;
                float initialValue = carInfo.updradeList[0].GetValue( upgradeTypeIndex );
                
                switch( upgradeTypeIndex )
                {
                    case 0:
                        leadWidth = MwUtil.RemapVal( initialValue, 500.0f, 100.0f, 100.0f, 140.0f );
                        break;
                    
                    case 1:
                        leadWidth = MwUtil.RemapVal( initialValue, 10.0f, 4.0f, 90.0f, 110.0f );
                        break;
                    
                    case 2:
                        leadWidth = MwUtil.RemapVal( initialValue, 170.0f, 300.0f, 80.0f, 120.0f );
                        break;
                    
                    case 3:
                        leadWidth = MwUtil.RemapVal( initialValue, 1.1f, 1.5f, 90.0f, 110.0f );
                        break;
                    
                    default:
                        break;
                }
                
                // Anchors are integers, so the width is truncated. The upgrade bar starts where
                // the base ends and takes 12 units for each possible level, so a max level of 5
                // gives 60 units.
                progBarBase.rightAnchor.absolute = progBarBase.leftAnchor.absolute + (int)( leadWidth );
                
                UIWidget widget = mArrProgUpgrade[upgradeTypeIndex].transform.GetComponent<UIWidget>();
                widget.leftAnchor.absolute = progBarBase.rightAnchor.absolute;
                widget.rightAnchor.absolute = widget.leftAnchor.absolute + ( 12 * maxUpgradeLevel );
                
                // The fill is the saved level over the max level. Level 2 of 5 gives 0.4, and
                // reaching the max gives 1.
                mArrProgUpgrade[upgradeTypeIndex].value
                    = (float)scCar.arrUpgradeLevels[upgradeTypeIndex] / (float)maxUpgradeLevel;
            }
        }
    }
    
    // =========================================================================================
    
    void ProcessUpgrade( int upgradeTypeIndex )
    {
        // Buys the next level of one car upgrade type. Nothing happens at the max level. Without
        // enough cash the player is offered the in-app store. Otherwise a confirmation shows the
        // current and next values with the cost, and the purchase happens only in its Yes
        // callback.
        SCar car = SaveData.Instance.GetCarByUID( mCurCarUID );
        if( car != null )
        {
            CarChasisInfo ci = ItemManager.Instance.GetCarData( car.carUID );
            if( ci != null )
            {
                int maxUpgradeLevel = ci.GetMaxUpgradeLevel( upgradeTypeIndex );
                
                if( car.arrUpgradeLevels[upgradeTypeIndex] < maxUpgradeLevel )
                {
                    // The cost of the step being bought is read from the next level's entry. The
                    // cash check happens when the box opens, and the callback later deducts this
                    // captured value.
                    int cost = ci.updradeList[car.arrUpgradeLevels[upgradeTypeIndex] + 1].GetCost( upgradeTypeIndex );
                    
                    if( SaveData.Instance.Cash >= cost )
                    {
                        // Built as the current value and unit, then >, then the next value in bold
                        // NGUI markup followed by the unit.
                        string upgradeMsg
                            = ci.updradeList[car.arrUpgradeLevels[upgradeTypeIndex]].GetValue( upgradeTypeIndex ).ToString() + " " + UpgradeInfo.GetUnitString( upgradeTypeIndex )
                            + " > [b]" + ci.updradeList[car.arrUpgradeLevels[upgradeTypeIndex] + 1].GetValue( upgradeTypeIndex ).ToString() + "[/b] "
                            + UpgradeInfo.GetUnitString( upgradeTypeIndex );
                        
                        UIMessageBox.Show( Localization.Get( "MSG_UPGRADE_TITLE" )
                                + " " + UpgradeInfo.GetTypeString( upgradeTypeIndex ),
                            Localization.Get( "MSG_UPGRADE_BODY" ) + "\n" + upgradeMsg + "\nMC " + cost.ToString(),
                            Localization.Get( "MSG_YES" ), Localization.Get( "MSG_NO" ),
                            delegate( bool response )
                            {
                                if( response )
                                {
                                    // Counting fully upgraded cars before and after the level
                                    // change lets the chain below fire a milestone only on the
                                    // purchase that crosses it.
                                    int numFullyUpgradedCarsBefore = SaveData.Instance.GetFullyUpgradedCarCount();
                                    
                                    // The order matters here. Cash and level change before Save,
                                    // and the two counts bracket both changes.
                                    SaveData.Instance.Cash -= cost;
                                    car.arrUpgradeLevels[upgradeTypeIndex]++;
                                    SaveData.Instance.Save( string.Empty );
                                    
                                    int numFullyUpgradedCarsAfter = SaveData.Instance.GetFullyUpgradedCarCount();
                                    // These milestones are chained with else-if, so only one is
                                    // reported per purchase. If CarCount equals one of the fixed
                                    // thresholds (1, 5, 10 or 15), MR_FULLY_UP_ALL is never
                                    // reached by this chain.
                                    if( numFullyUpgradedCarsBefore == 0 && numFullyUpgradedCarsAfter == 1 )
                                    {
                                        if( SocialManager.Instance.ReportProgress(
                                            "MR_FULLY_UP_1", 100.0 ) )
                                        {
                                        }
                                    }
                                    else if( numFullyUpgradedCarsBefore == 4 && numFullyUpgradedCarsAfter == 5 )
                                    {
                                        if( SocialManager.Instance.ReportProgress(
                                            "MR_FULLY_UP_5", 100.0 ) )
                                        {
                                        }
                                    }
                                    else if( numFullyUpgradedCarsBefore == 9 && numFullyUpgradedCarsAfter == 10 )
                                    {
                                        if( SocialManager.Instance.ReportProgress(
                                            "MR_FULLY_UP_10", 100.0 ) )
                                        {
                                        }
                                    }
                                    else if( numFullyUpgradedCarsBefore == 14 && numFullyUpgradedCarsAfter == 15 )
                                    {
                                        if( SocialManager.Instance.ReportProgress(
                                            "MR_FULLY_UP_15", 100.0 ) )
                                        {
                                        }
                                    }
                                    else if( numFullyUpgradedCarsBefore == ItemManager.Instance.CarCount - 1 &&
                                        numFullyUpgradedCarsAfter == ItemManager.Instance.CarCount )
                                    {
                                        if( SocialManager.Instance.ReportProgress(
                                            "MR_FULLY_UP_ALL", 100.0 ) )
                                        {
                                        }
                                    }
                                    
                                    // Redraws only the bought row, with the glass effect, and then
                                    // the cash label and the dashboard.
                                    RefreshUpgradeState( upgradeTypeIndex, true );
                                    
                                    RefreshCash();
                                    
                                    RefreshDashboard();
                                    
                                    MasterAudio.PlaySoundAndForget( "ui_upgrade" );
                                }
                            } );
                     }
                     else
                     {
                        UIMessageBox.Show( Localization.Get( "MSG_NOT_ENOUGH_MC_TITLE" ),
                            Localization.Get( "MSG_NOT_ENOUGH_MC_BODY" ),
                            Localization.Get( "MSG_YES" ), Localization.Get( "MSG_NO" ),
                            delegate( bool response )
                            {
                                if( response )
                                {
                                    // Yes opens the in-app store with this garage object, and No
                                    // does nothing.
                                    UIInAppStore.Instance.Show( gameObject, false );
                                }
                            } );
                    }
                }
            }
        }
    }
    
    // =========================================================================================
    
    public void OnBtnUpgrade1Clicked()
    {
        // Upgrade buttons 1 to 4 map to upgrade type indices 0 to 3.
        ProcessUpgrade( 0 );
    }
    
    // =========================================================================================

    public void OnBtnUpgrade2Clicked()
    {
        ProcessUpgrade( 1 );
    }
    
    // =========================================================================================

    public void OnBtnUpgrade3Clicked()
    {
        ProcessUpgrade( 2 );
    }
    
    // =========================================================================================

    public void OnBtnUpgrade4Clicked()
    {
        ProcessUpgrade( 3 );
    }
    
    // =========================================================================================
    
    void ShowUpgradeScreen( bool bShow )
    {
        // Toggles only the upgrade screen root. Callers pair it with ShowCarInfoScreen.
        NGUITools.SetActive( mTRRootUpgradeScreen.gameObject, bShow );
    }
    
    // =========================================================================================
    
    void ProcessWeaponUpgrade( int upgradeTypeIndex )
    {
        // Buys the next level of one upgrade type for the row held in mSelectedWeaponUpItem, whose
        // listener parameter is the inventory index stored by AddUpgradeWeapons. Levels live on
        // the inventory entry in invenData.arrUpgradeLevels, so each owned copy of a weapon keeps
        // its own levels.
        UIEventListener uiListener = UIEventListener.Get( mSelectedWeaponUpItem );
        int inventoryIndex = (int)uiListener.parameter;
        
        CInvenData invenData;
        
        if( SaveData.Instance.GetInventoryItemDataByIndex( inventoryIndex, out invenData ) )
        {
            if( invenData.itemData.type == SItemData.PART_TYPE.WEAPON )
            {
                BasePartInfo part
                    = ItemManager.Instance.GetItemByIndex( invenData.itemData.type, invenData.itemData.index );
                
                if( part != null )
                {
                    WeaponPartInfo wpi = part as WeaponPartInfo;
                    
                    int maxUpgradeLevel = wpi.GetMaxUpgradeLevel( upgradeTypeIndex );
                    
                    if( invenData.arrUpgradeLevels[upgradeTypeIndex] < maxUpgradeLevel )
                    {
                        int cost = wpi.updradeList[invenData.arrUpgradeLevels[upgradeTypeIndex] + 1].GetCost( upgradeTypeIndex );
                        
                        if( SaveData.Instance.Cash >= cost )
                        {
                            // Unlike the car upgrade message, this one carries no unit strings.
                            string upgradeMsg
                                = wpi.updradeList[invenData.arrUpgradeLevels[upgradeTypeIndex]]
                                    .GetValue( upgradeTypeIndex ).ToString()
                                + " > [b]" + wpi.updradeList[invenData.arrUpgradeLevels[upgradeTypeIndex] + 1]
                                    .GetValue( upgradeTypeIndex ).ToString() + "[/b]";
                            
                            UIMessageBox.Show( Localization.Get( "MSG_UPGRADE_TITLE" )
                                    + " " + UpgradeInfo.GetTypeString( upgradeTypeIndex ),
                                Localization.Get( "MSG_UPGRADE_BODY" ) + "\n" + upgradeMsg + "\nMC " + cost.ToString(),
                                Localization.Get( "MSG_YES" ), Localization.Get( "MSG_NO" ),
                                delegate( bool response )
                                {
                                    if( response )
                                    {
                                        // Deducts the cost captured when the box opened and raises
                                        // the level in the entry's array, then saves. It refreshes
                                        // the upgrade window, the list, the weapon slots and the
                                        // cash label. The dashboard is not refreshed on this path.
                                        SaveData.Instance.Cash -= cost;
                                        invenData.arrUpgradeLevels[upgradeTypeIndex]++;
                                        
                                        SaveData.Instance.Save( string.Empty );
                                        
                                        RefreshWeaponUpgradeWindow();
                                        RefreshWeaponUpgradeList();
                                        RefreshWeaponSlot();
                                        
                                        RefreshCash();
                                        
                                        MasterAudio.PlaySoundAndForget( "ui_upgrade" );
                                    }
                                } );
                         }
                         else
                         {
                            UIMessageBox.Show( Localization.Get( "MSG_NOT_ENOUGH_MC_TITLE" ),
                                Localization.Get( "MSG_NOT_ENOUGH_MC_BODY" ),
                                Localization.Get( "MSG_YES" ), Localization.Get( "MSG_NO" ),
                                delegate( bool response )
                                {
                                    if( response )
                                    {
                                        UIInAppStore.Instance.Show( gameObject, false );
                                    }
                                } );
                         }
                    }
                }
            }
        }
    }
    
    // =========================================================================================
    
    public void OnBtnWeaponUpgrade1Clicked()
    {
        // Weapon upgrade buttons 1 to 3 map to upgrade type indices 0 to 2.
        ProcessWeaponUpgrade( 0 );
    }
    
    // =========================================================================================

    public void OnBtnWeaponUpgrade2Clicked()
    {
        ProcessWeaponUpgrade( 1 );
    }
    
    // =========================================================================================

    public void OnBtnWeaponUpgrade3Clicked()
    {
        ProcessWeaponUpgrade( 2 );
    }
    
    // =========================================================================================
    
    void PaintCarModelByCurrentColor()
    {
        // Applies the saved paint index of the current car to the first CarDiffuseColorSetter
        // found under the car model, inactive objects included.
        CarDiffuseColorSetter modelColorSetter =
            mCarModelRoot.GetComponentsInChildren<CarDiffuseColorSetter>( true )[0];
        
        if( modelColorSetter != null )
        {
            int colorIndex = SaveData.Instance.GetCarPaintInfo( mCurCarUID );
            
            modelColorSetter.SetColor( colorIndex );
        }
    }
    
    // =========================================================================================

    void ShowPaintList()
    {
        // Opens the paint list. The state is set first, then the paint root is shown, and the
        // main, car info and slot screens and the item panel are hidden before the list is filled.
        GarageState
            = GARAGE_STATE.PAINT_LIST;
        
        NGUITools.SetActive( mTRRootPaintList.gameObject, true );
        
        ShowMainScreen( false );
        ShowCarInfoScreen( false );
        ShowSlotsScreen( false );
        
        ShowItemInfoPanel( false );
        
        AddPaintList();
    }
    
    // =========================================================================================

    void HidePaintList()
    {
        // Brings back the three screens that ShowPaintList hid. The item info panel and
        // GarageState are left as they are.
        NGUITools.SetActive( mTRRootPaintList.gameObject, false );
        
        ShowMainScreen( true );
        ShowCarInfoScreen( true );
        ShowSlotsScreen( true );
    }
    
    // =========================================================================================
}
