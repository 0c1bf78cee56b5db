// Stand-in for NGUI's controls and events (Tasharen NGUI: EventDelegate, UIEventListener, UIButton, UIToggle, UISlider, UIPopupList, key navigation): keeps values, runs callbacks.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public void Execute()
	{
		if (mCallback != null) mCallback();
		else if (mTarget != null) mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(mTarget, null);
	}

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list) if (d.mCallback == callback) return;
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; ++i) list[i].Execute();
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public object parameter;
	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	/// <summary>
	/// Does nothing in this stub, where NGUI's SetState tweens the button's color to the one set
	/// for that state.
	/// </summary>
	public void SetState(State state, bool instant) { }
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (!isEnabled) return;
		UIButton prev = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = prev;
	}
}

public class UIButtonKeys : MonoBehaviour
{
}

public class UIKeyNavigation : MonoBehaviour
{
	public GameObject onUp, onDown, onLeft, onRight;
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	static List<UIToggle> sList = new List<UIToggle>();

	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			if (value && group != 0)
				foreach (UIToggle t in sList.ToArray()) if (t != this && t.group == group) t.value = false;
			mValue = value;
			UIToggle prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}

	void OnEnable() { sList.Add(this); }
	void OnDisable() { sList.Remove(this); }
	void OnClick() { if (enabled && (group == 0 || !mValue)) value = !mValue; }
}

public class UISlider : MonoBehaviour
{
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		// Any value is kept as given and numberOfSteps is ignored in this stub, unlike NGUI, which
		// clamps the value to 0..1 and snaps it to the steps before firing onChange.
		set { if (mValue != value) { mValue = value; EventDelegate.Execute(onChange); } }
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			UIPopupList prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}
}
