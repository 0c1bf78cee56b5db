/*
 * Each frame sets the first child widget's right anchor offset to the label's printed width plus
 * 4, so the strike line tracks the text length; nothing happens while labelObject is unset.
 */
using UnityEngine;

/**
 * @brief 취소선 헬퍼
 */
[AddComponentMenu("UI Scripts/Strikethrough Helper")]
public class StrikethroughHelper : MonoBehaviour
{
	public GameObject labelObject = null;

	private UILabel		mLabel = null;
	private UIWidget	mWidget = null;

	void Start()
	{
		if ( labelObject != null )
		{
			mLabel = labelObject.GetComponentsInChildren<UILabel>(true)[0];
		}
		mWidget = transform.GetComponentsInChildren<UIWidget>(true)[0];
	}

	void Update()
	{
		if ( mLabel != null && mWidget != null )
		{
			mWidget.rightAnchor.absolute = (int)mLabel.printedSize.x + 4;
		}
	}
}
