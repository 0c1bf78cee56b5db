/*
 * Drives one inventory entry in a list. Awake caches its labels, image and upgrade bars by child
 * name, and the setters fill them. RefreshUpgradeInfo sizes and fills one bar per upgrade type for
 * forward weapons and hides the bars otherwise; it reads data stored by SetInvenData, so that call
 * must come first. Clicks and controller presses go through a shared counter that selects the
 * entry, deselects its siblings and, on a confirming click, notifies hostScriptContainer by
 * SendMessage.
 */
using UnityEngine;

public class UIInvenItem : MonoBehaviour
{
	public GameObject hostScriptContainer;
	
	public bool doubleClickAction = true;
	
	private UISlider[] mArrUpgradeProg = new UISlider[CInvenData.UPGRADE_TYPE_COUNT];
	
	private bool mIsSelected = false;
	/// <summary>
	/// Counts clicks since selection. In double-click mode it stays at 1 while the entry is
	/// selected, and it returns to 0 on deselection.
	/// </summary>
	private int mClickCount;
	
	private CInvenData mInvenData;
	
	private UILabel mLbName;
	private UILabel mLbOwnerName;
	private Transform mTrRootUpgrades;
	private UITexture mTxImage;
	
	
	void Awake()
	{
		mLbName = MwUtil.FindChildRecursive(transform, "LabelName").GetComponent<UILabel>();
		mLbOwnerName = MwUtil.FindChildRecursive(transform, "LabelInUse").GetComponent<UILabel>();
		mTxImage = MwUtil.FindChildRecursive(transform, "Image").GetComponent<UITexture>();
		mTrRootUpgrades = MwUtil.FindChildRecursive(transform, "RootUpgrades");
		
		for (int i = 0; i < CInvenData.UPGRADE_TYPE_COUNT; i++)
		{
			Transform trUpgradeProg = MwUtil.FindChildRecursive(mTrRootUpgrades, "ProgUpgradeType" + (i + 1));
			mArrUpgradeProg[i] = trUpgradeProg.GetComponent<UISlider>();
		}
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	
	///_______________________________________________________
	/// Method for set Inven Item Data
	///_______________________________________________________	
	
	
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
		mTxImage.mainTexture = Resources.Load(imageName, typeof(Texture2D)) as Texture2D;
	}	
	
	/// <summary>
	/// This method only hides the upgrade root and never reactivates it, so it relies on the root
	/// being active to begin with.
	/// </summary>
	public void RefreshUpgradeInfo()
	{
		if (mInvenData.itemData.type == SItemData.PART_TYPE.WEAPON)
		{
            BasePartInfo baseItem = ItemManager.Instance.GetItemByIndex(mInvenData.itemData.type, mInvenData.itemData.index);

			if (baseItem != null)
			{
				WeaponPartInfo info = baseItem as WeaponPartInfo;

				if(info.directionType == WeaponPartInfo.DirectionType.Foward)
				{
					for (int i = 0; i < CInvenData.UPGRADE_TYPE_COUNT; i++)
					{
						int maxLevelToShow = info.GetMaxUpgradeLevel(i); // Lv1-[15], Lv2-[30], Lv3-[45] 型式으로 표시함
						
						// Bar width is 12 units per level past the left anchor; a maximum of 15
						// puts the right anchor 180 units right of the left one.
						mArrUpgradeProg[i].transform.GetComponent<UIWidget>().rightAnchor.absolute = mArrUpgradeProg[i].transform.GetComponent<UIWidget>().leftAnchor.absolute + (12 * maxLevelToShow);
						
						// Fill is the current level over the maximum, so level 5 of 15 gives about
						// 0.33.
						mArrUpgradeProg[i].value = (float)mInvenData.arrUpgradeLevels[i] / (float)maxLevelToShow;
					}
				}
				else
				{
					// Back Weapon일 경우는 업그레이드 항목이 없으므로 해당 영역을 숨긴다.
					NGUITools.SetActive(mTrRootUpgrades.gameObject, false);
				}
			}
		}
		else
		{
			// Weapon이 아니면 업그레이드 항목이 없으므로 해당 영역을 숨긴다.
			NGUITools.SetActive(mTrRootUpgrades.gameObject, false);
		}
	}
	
	public void SetSelection(bool isSelected)
	{
		mIsSelected = isSelected;

		// Deselects every sibling under the same parent, so each sibling must carry UIInvenItem.
		// Each sibling sends OnPartItemDeselect to its host before this item sends
		// OnPartItemSelect.
		if(isSelected)
		{
			// deselect other parts
			foreach (Transform child in transform.parent)
			{
				if (child != transform)
				{
					child.GetComponent<UIInvenItem>().SetSelection(false);
				}
			}
		}
		else
		{
			mClickCount = 0;
		}
		
		// this action is performed when doubleClickAction is true or pad controller is used 
		if(doubleClickAction || UICamera.currentScheme == UICamera.ControlScheme.Controller)
		{
			Transform trBorder = MwUtil.FindChildRecursive(transform, "BorderSelected");
			
			if(trBorder != null)
			{
				NGUITools.SetActive(trBorder.gameObject, isSelected);
			}
		}
		
		if (hostScriptContainer)
		{
			string messageName = string.Empty;
			
			if (isSelected)
			{
				messageName = "OnPartItemSelect";
			}
			else
			{
				messageName = "OnPartItemDeselect";
			}
			
			hostScriptContainer.SendMessage(messageName, gameObject, SendMessageOptions.DontRequireReceiver);
		}	
	}
	
	private void SendPartItemClickMessage()
	{
		if (hostScriptContainer)
		{
			hostScriptContainer.SendMessage("OnPartItemClick", gameObject, SendMessageOptions.DontRequireReceiver);
		}	
	}
	
	public void SetClicked(bool isClicked)
	{
		Transform trClickImg = MwUtil.FindChildRecursive(transform, "RootClicked");
		
		if(trClickImg != null)
		{
			NGUITools.SetActive(trClickImg.gameObject, isClicked);
		}
	}
	
	private void ProcessClick()
	{
		// With doubleClickAction, the first click moves the count from 0 to 1 and only selects.
		// Each later click moves it to 2, sends OnPartItemClick and steps back to 1. Without it,
		// one click goes 0, 1, 2, selects and sends, and ends at 0.
		if(++mClickCount == 1)
		{
			SetSelection(true);
		}

		if(!doubleClickAction)
		{
			mClickCount++;
		}
		
		if(mClickCount == 2)
		{
			mClickCount--;
			SendPartItemClickMessage();
			
			if(!doubleClickAction)
			{
				mClickCount--;
			}
		}
	}
	
	protected virtual void OnClick()
	{		
		// Pointer clicks are ignored under the controller scheme, where OnPress handles
		// activation.
		if (enabled && UICamera.currentScheme != UICamera.ControlScheme.Controller)
		{
			ProcessClick();
		}
		
		Debug.Log("OnClick");
	}	
	
	protected virtual void OnPress(bool isDown)
	{		
		// With a controller, only releasing the button on an already selected entry counts as a
		// click, so the entry must first be selected through SetSelection.
		if (enabled && UICamera.currentScheme == UICamera.ControlScheme.Controller && mIsSelected && !isDown)
		{
			ProcessClick();
		}
		
		Debug.Log("OnPress = " + (isDown?"down":"up"));
	}		

	protected virtual void OnKey(KeyCode key)
	{	
		if (enabled && key == KeyCode.JoystickButton0)
		{	
		}
		
		Debug.Log("OnKey");
	}	
}
