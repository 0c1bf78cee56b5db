using UnityEngine;

/// <summary>
/// Size of the virtual UI screen and helpers for the in-game 2D UI.
/// </summary>
public static class UITools
{
	// The UI roots are laid out for a fixed height of 720; the width follows the screen's aspect.
	private const float UI_HEIGHT = 720.0f;

	public static float ScreenHeight
	{
		get { return UI_HEIGHT; }
	}

	public static float ScreenWidth
	{
		get { return UI_HEIGHT * Screen.width / Screen.height; }
	}

	/// <summary>
	/// Screens narrower than 16:10, such as 4:3 and 3:2, where some garage panels overlap.
	/// </summary>
	public static bool IsSmallWidth
	{
		get { return ScreenWidth < UI_HEIGHT * 1.6f; }
	}

	/// <summary>
	/// Fades the widget from one alpha to another after delay seconds; the start alpha is set at
	/// once, so a widget waiting for its turn stays hidden.
	/// </summary>
	public static void TweenAlpha(UIWidget widget, float from, float to, float time, iTween.EaseType easeType, float delay = 0.0f)
	{
		widget.alpha = from;
		TweenValue(widget.gameObject, from, to, time, easeType, delay, (float x) => widget.alpha = x);
	}

	/// <summary>
	/// Scales the widget evenly from one size to another; the start size is set at once.
	/// </summary>
	public static void TweenScale(UIWidget widget, float from, float to, float time, iTween.EaseType easeType, float delay = 0.0f)
	{
		widget.transform.localScale = Vector3.one * from;
		TweenValue(widget.gameObject, from, to, time, easeType, delay, (float x) => widget.transform.localScale = Vector3.one * x);
	}

	/// <summary>
	/// Grows the sprite from its right edge leftward: its left anchor moves from the right side of
	/// its target to the left side.
	/// </summary>
	public static void TweenExtendRightToLeft(UISprite sprite, float time, iTween.EaseType easeType, float delay = 0.0f)
	{
		TweenValue(sprite.gameObject, 1.0f, 0.0f, time, easeType, delay, (float x) => sprite.leftAnchor.relative = x);
	}

	/// <summary>
	/// Shrinks the sprite toward its left edge: its right anchor moves from the right side of its
	/// target to the left side.
	/// </summary>
	public static void TweenReduceRightToLeft(UISprite sprite, float time, iTween.EaseType easeType, float delay = 0.0f)
	{
		TweenValue(sprite.gameObject, 1.0f, 0.0f, time, easeType, delay, (float x) => sprite.rightAnchor.relative = x);
	}

	private static void TweenValue(GameObject target, float from, float to, float time, iTween.EaseType easeType, float delay, System.Action<float> onUpdate)
	{
		iTween.ValueTo(target, iTween.Hash("from", from, "to", to, "time", time, "delay", delay, "easetype", easeType, "onupdate", onUpdate));
	}

	/// <summary>
	/// Shows or hides the race HUD, the "ui_move" panel of the 2D UI root. Other panels, such as
	/// the game menu, are left as they are.
	/// </summary>
	public static void EnableMainUI2D(bool enable)
	{
		NGUITools.SetActive(MwUtil.FindChildRecursive(GetUIRoot2D(), "ui_move").gameObject, enable);
	}

	/// <summary>
	/// Makes an empty child on the parent's layer; with no parent it stays at the top of the scene.
	/// </summary>
	public static GameObject AddChild(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		return go;
	}

	public static UILabel AddLabel(Transform parent, string name)
	{
		return AddChild(parent, name).AddComponent<UILabel>();
	}

	/// <summary>
	/// The first UI root drawn by an orthographic camera, or null in a scene without one.
	/// </summary>
	public static Transform GetUIRoot2D()
	{
		foreach (UIRoot uiRoot in UIRoot.list)
		{
			if (uiRoot.gameObject.GetComponentInChildren<Camera>().orthographic)
			{
				return uiRoot.transform;
			}
		}
		return null;
	}
}
