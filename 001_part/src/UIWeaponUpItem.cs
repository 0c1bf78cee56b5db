/*
 * Shows one weapon entry in an upgrade list. Awake caches its child labels, image and upgrade
 * sliders by name, and the setters fill them from outside. RefreshUpgradeInfo reads the CInvenData
 * passed to SetInvenData, so that call must come first. Clicks, or controller releases on an item
 * that is already selected, run ProcessClick. ProcessClick selects this item, deselects every
 * sibling and reports selection changes and click actions to hostScriptContainer through
 * SendMessage.
 */
using UnityEngine;

public class UIWeaponUpItem : MonoBehaviour
{
    // private common
    public GameObject       hostScriptContainer;
    
    public  bool            doubleClickAction = true;           // false일 경우 단일 Click 이벤트만으로 동작함.
    /// <summary>
    /// Set by SetSelection; OnPress only acts under a controller once the item is already selected.
    /// </summary>
    bool                    mIsSelected = false;
    int                     mClickCount = 0;    // 더블 클릭 액션을 위해 클릭 횟수를 기록함.

    // private data
    CInvenData              mInvenData;

    UILabel                 mLbName;
    UILabel                 mLbOwnerName;

    Transform               mTrRootUpgrades;
    UISlider[]              mArrUpgradeProg             = new UISlider[CInvenData.UPGRADE_TYPE_COUNT];

    UITexture               mTxImage;

    void Awake()
    {
        mLbName = MwUtil.FindChildRecursive(transform, "LabelName").GetComponent<UILabel>();
        mLbOwnerName = MwUtil.FindChildRecursive(transform, "LabelInUse").GetComponent<UILabel>();
        mTxImage        = MwUtil.FindChildRecursive(transform, "Image").GetComponent<UITexture>();

        mTrRootUpgrades = MwUtil.FindChildRecursive(transform, "RootUpgrades");
        for (int i = 0; i < CInvenData.UPGRADE_TYPE_COUNT; i++)
        {
            Transform trUpgradeProg = MwUtil.FindChildRecursive(mTrRootUpgrades, "ProgUpgradeType" + (i + 1).ToString());
            mArrUpgradeProg[i] = trUpgradeProg.GetComponent<UISlider>();
        }
    }

	// Use this for initialization
	void Start () {		
    }
	
	// Update is called once per frame
	void Update () {		
	}

    public void SetInvenData(CInvenData invenData)
    {
        mInvenData = invenData;
    }

    public void SetName(string name)
    {
        mLbName.text = name;
    }

    public void SetOwnerName(string ownerName)
    {
        mLbOwnerName.text = ownerName;
    }

    public void SetImage(string imageName)
    {
        // Loads by path from a Resources folder; if nothing is found or the asset is not a
        // Texture2D, the cast yields null and the texture is cleared.
        mTxImage.mainTexture = Resources.Load(imageName, typeof(Texture2D)) as Texture2D;
    }

    public void RefreshUpgradeInfo()
    {
        // Only forward-facing weapons get their bars updated; any other item leaves the sliders as
        // they were.
        if (mInvenData.itemData.type == SItemData.PART_TYPE.WEAPON)
        {
            BasePartInfo item =
                ItemManager.Instance.GetItemByIndex(mInvenData.itemData.type, mInvenData.itemData.index);
            if (item != null)
            {
                WeaponPartInfo partInfo = item as WeaponPartInfo;
                if (partInfo.directionType == WeaponPartInfo.DirectionType.Foward)      // 전방 무기 3가지 종류에 대해서만 업그레이드를 표시.
                {
                    for (int i = 0; i < CInvenData.UPGRADE_TYPE_COUNT; i++)
                    {
                        int maxLv               = partInfo.GetMaxUpgradeLevel(i);
                        UIWidget barAnchorWidget = mArrUpgradeProg[i].transform.GetComponent<UIWidget>();
                        // Each level adds 12 units of bar length past the left anchor, and the
                        // value is the held level over the max. With maxLv 5 the bar is 60 long,
                        // and level 2 fills 2/5 = 0.4 of it.
                        barAnchorWidget.rightAnchor.absolute    = barAnchorWidget.leftAnchor.absolute + 12 * maxLv;
                        mArrUpgradeProg[i].value = (float)mInvenData.arrUpgradeLevels[i] / (float)maxLv;
                    }
                }
            }
        }
    }

    public void SetSelection(bool isSelected)
    {
        mIsSelected = isSelected;

        if (isSelected == true)
        {
            // Selecting one item clears all its siblings, so every child of the parent must carry
            // a UIWeaponUpItem; the siblings' SetSelection(false) does not recurse.
            foreach (Transform parent_child in transform.parent)
            {
                if (parent_child != transform)
                {
                    parent_child.GetComponent<UIWeaponUpItem>().SetSelection(false);
                }
            }
        }
        else
        {
            // Resetting the count makes the next click on this item count as a first click again.
            mClickCount = 0;
        }

        // The selection border only changes in double-click mode or under a controller.
        if (doubleClickAction || UICamera.currentScheme == UICamera.ControlScheme.Controller)
        {
            Transform trRootSelection = MwUtil.FindChildRecursive(transform, "BorderSelected");
            if (trRootSelection != null)
            {
                NGUITools.SetActive(trRootSelection.gameObject, isSelected);
            }
        }

        if (hostScriptContainer)
        {
            string sendFunc = string.Empty;

            if (isSelected)
            {
                sendFunc = "OnWeaponUpItemSelect";
            }
            else
            {
                sendFunc = "OnWeaponUpItemDeselect";
            }

            hostScriptContainer.SendMessage(sendFunc, gameObject,
                                                        SendMessageOptions.DontRequireReceiver);
        }
    }

    void SendPartItemClickMessage()
    {
        if (hostScriptContainer)
        {
            hostScriptContainer.SendMessage("OnWeaponUpItemClick", gameObject,
                                                        SendMessageOptions.DontRequireReceiver);
        }
    }

    public void SetClicked(bool isClicked)
    {
        Transform trRootClicked = MwUtil.FindChildRecursive(transform, "RootClicked");
        if (trRootClicked != null)
        {
            NGUITools.SetActive(trRootClicked.gameObject, isClicked);
        }
    }


    void ProcessClick()
    {
        // With doubleClickAction true, the first click only selects (count 1). Each later click
        // reaches 2, drops back to 1 and sends the click message. With it false, the extra
        // increment makes the first click reach 2 as well, and the extra decrement returns the
        // count to 0, so every click both selects and sends.
        if (++mClickCount == 1)
        {
            SetSelection(true);
        }

        if (doubleClickAction == false)
            mClickCount++;

        if (mClickCount == 2)
        {
            --mClickCount;

            SendPartItemClickMessage();

            if (doubleClickAction == false)
                mClickCount--;
        }
    }

    // message by Event Trigger
    protected virtual void OnClick()
    {
        if (enabled == true)    // do not no anything when disabled.
        {
            // Mouse and touch clicks are handled here; under a controller the release in OnPress
            // is used instead, so only one of the two paths runs for a given scheme.
            if (UICamera.currentScheme != UICamera.ControlScheme.Controller) 
            {
                ProcessClick();
            }
        }

        Debug.Log("OnClick");
    }

    protected virtual void OnPress(bool isDown)
    {
        if (enabled == true)    // do not no anything when disabled.
        {
            if (UICamera.currentScheme == UICamera.ControlScheme.Controller && mIsSelected == true && isDown == false)
            {
                ProcessClick();
            }
        }

        Debug.Log("OnPress = " + (isDown == true ? "down" : "up"));
    }

    protected virtual void OnKey(KeyCode key)
    {
        if (enabled == true)    // do not no anything when disabled.
        {
            if (key == KeyCode.JoystickButton0)
            {
                
            }
        }

        Debug.Log("OnKey");
    }
}
