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
