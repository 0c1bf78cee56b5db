using UnityEngine;

/// <summary>
/// Widgets of the message box: "LabelTitle", "LabelBody" and the buttons "BtnYes" and "BtnNo",
/// each with a "Label" child. A one-button box shows only BtnYes, with the OK text.
/// </summary>
[AddComponentMenu("UI Scripts/Message Box")]
public class UIMessageBoxContainer : MonoBehaviour
{
	public delegate void Callback(bool response);

	private UILabel mLbTitle;
	private UILabel mLbBody;
	private GameObject mGOBtnYes;
	private GameObject mGOBtnNo;
	private UILabel mLbYes;
	private UILabel mLbNo;
	private Callback mCallback;

	public bool IsBlock { get; private set; }

	public static UIMessageBoxContainer Create()
	{
		GameObject go = UITools.AddChild(UITools.GetUIRoot2D(), "UIMessageBox");
		UIMessageBoxContainer box = go.AddComponent<UIMessageBoxContainer>();
		box.mLbTitle = UITools.AddLabel(go.transform, "LabelTitle");
		box.mLbBody = UITools.AddLabel(go.transform, "LabelBody");
		box.mGOBtnYes = box.AddButton("BtnYes", true);
		box.mLbYes = UITools.AddLabel(box.mGOBtnYes.transform, "Label");
		box.mGOBtnNo = box.AddButton("BtnNo", false);
		box.mLbNo = UITools.AddLabel(box.mGOBtnNo.transform, "Label");
		return box;
	}

	private GameObject AddButton(string name, bool response)
	{
		GameObject go = UITools.AddChild(transform, name);
		UIEventListener.Get(go).onClick = (GameObject target) => Answer(response);
		return go;
	}

	/// <summary>
	/// yes null makes a waiting box; no null makes a one-button box.
	/// </summary>
	public void Open(string title, string body, string yes, string no, Callback callback)
	{
		mLbTitle.text = title;
		mLbBody.text = body;
		mLbYes.text = yes;
		mLbNo.text = no;
		mCallback = callback;
		IsBlock = (yes == null);

		NGUITools.SetActive(gameObject, true);
		NGUITools.SetActive(mGOBtnYes, yes != null);
		NGUITools.SetActive(mGOBtnNo, no != null);
	}

	public void Close()
	{
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>
	/// The box is closed before the callback runs, so the callback may open the next box.
	/// </summary>
	private void Answer(bool response)
	{
		Close();
		mCallback(response);
	}
}
