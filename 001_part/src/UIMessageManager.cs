using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queue of short in-game messages. Up to MAX_SHOW_COUNT show at once, one label each, oldest on
/// top; each fades in over SLIDE_TIME_TO_ADD and leaves when its time runs out, and waiting
/// messages move up in order.
/// </summary>
public class UIMessageManager : MonoBehaviour
{
	public const float SLIDE_TIME_TO_ADD = 0.3f;
	public const int MAX_SHOW_COUNT = 3;
	private const float LINE_HEIGHT = 40.0f;

	private static UIMessageManager instance = null;

	public static UIMessageManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(UIMessageManager)) as UIMessageManager;
				if (instance == null)
				{
					instance = UITools.AddChild(UITools.GetUIRoot2D(), "UIMessageManager").AddComponent<UIMessageManager>();
				}
			}
			return instance;
		}
	}

	private List<MessageDesc> mMessages = new List<MessageDesc>();
	private List<UILabel> mLabels = new List<UILabel>();
	private int mNextIndex = 0;

	/// <summary>
	/// Each call hands out a new index, so no two messages share one.
	/// </summary>
	public int GetLastFreeIndex()
	{
		return mNextIndex++;
	}

	public void AddItem(string message, float timeToShow)
	{
		mMessages.Add(new MessageDesc(message, timeToShow));
	}

	/// <summary>
	/// While the message with this index is still queued or shown, its text and time are replaced
	/// in place; otherwise a new message is added. Returns the index to pass next time.
	/// </summary>
	public int AddItemByIndex(int index, string message, float timeToShow)
	{
		foreach (MessageDesc desc in mMessages)
		{
			if (desc.Index == index)
			{
				desc.ChangeContent(message, timeToShow);
				return index;
			}
		}
		MessageDesc newDesc = new MessageDesc(message, timeToShow);
		mMessages.Add(newDesc);
		return newDesc.Index;
	}

	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}

	/// <summary>
	/// Makes the labels ahead of the first message.
	/// </summary>
	public void WarmUp()
	{
		while (mLabels.Count < MAX_SHOW_COUNT)
		{
			UILabel label = UITools.AddLabel(transform, "Message" + mLabels.Count);
			label.gameObject.AddComponent<MessageIndex>();
			label.transform.localPosition = new Vector3(0.0f, -LINE_HEIGHT * mLabels.Count, 0.0f);
			label.gameObject.SetActive(false);
			mLabels.Add(label);
		}
	}

	public void Clear()
	{
		mMessages.Clear();
		RefreshLabels();
	}

	void Update()
	{
		for (int i = 0; i < mMessages.Count && i < MAX_SHOW_COUNT; ++i)
		{
			if (mMessages[i].State == MessageDesc.STATE.WAIT)
			{
				mMessages[i].Begin();
			}
			mMessages[i].DecreaseRemainTime(Time.deltaTime);
		}
		mMessages.RemoveAll(desc => desc.State == MessageDesc.STATE.WAIT_ERASE);
		RefreshLabels();
	}

	/// <summary>
	/// Label i shows message i; MessageIndex records which message it shows, -1 for none.
	/// </summary>
	private void RefreshLabels()
	{
		for (int i = 0; i < mLabels.Count; ++i)
		{
			UILabel label = mLabels[i];
			bool used = i < mMessages.Count;
			label.gameObject.SetActive(used);
			label.GetComponent<MessageIndex>().index = used ? mMessages[i].Index : -1;
			if (used)
			{
				MessageDesc desc = mMessages[i];
				label.text = desc.Message;
				label.alpha = Mathf.Clamp01((desc.TimeToShow - desc.RemainTimeToShow) / SLIDE_TIME_TO_ADD);
			}
		}
	}
}
