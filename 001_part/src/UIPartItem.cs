/*
 * Handles selection and clicks for one part entry with the same counter scheme as UIInvenItem, but
 * shows no data. A click selects the entry and deselects the others, and a confirming click sends
 * OnPartItemClick to hostScriptContainer.
 */
using UnityEngine;

public class UIPartItem : MonoBehaviour
{
	public GameObject hostScriptContainer;
	
	public bool doubleClickAction = true;
	
	private bool mIsSelected = false;
	private int mClickCount;
	
	void Start()
	{}
	
	void Update()
	{}
	
	///_______________________________________________________
	/// Method for Selected Event
	///_______________________________________________________	
	
	public void SetSelection(bool isSelected)
	{
		mIsSelected = isSelected;

		if(isSelected)
		{
			// deselect other parts
			UIEventListener[] listeners = transform.parent.GetComponentsInChildren<UIEventListener>();
			foreach (UIEventListener listener in listeners)
			{
				if (listener.gameObject != gameObject)
				{
					listener.gameObject.GetComponent<UIPartItem>().SetSelection(false);
				}
			}
		}
		else
		{
			// Reset so that the next click after deselection selects again instead of sending a
			// click.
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
		// In double-click mode the first click only selects and later clicks send OnPartItemClick.
		// Otherwise each click both selects and sends, and the count ends back at 0.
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
		if (enabled && UICamera.currentScheme != UICamera.ControlScheme.Controller)
		{
			ProcessClick();
		}
		
		Debug.Log("OnClick");
	}	
	
	protected virtual void OnPress(bool isDown)
	{		
		// On a controller, releasing the button on a selected entry acts as a click.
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
