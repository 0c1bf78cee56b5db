using UnityEngine;

/// <summary>
/// The one modal message box. A box with buttons closes on a button and answers the callback:
/// true for Yes or OK, false for No. A box with only a body is a waiting box: it has no buttons,
/// the back key does not close it, and only Hide removes it.
/// </summary>
public static class UIMessageBox
{
	private static UIMessageBoxContainer sContainer = null;

	public static bool IsShow
	{
		get { return sContainer != null && sContainer.gameObject.activeSelf; }
	}

	public static bool IsBlockBox
	{
		get { return IsShow && sContainer.IsBlock; }
	}

	public static void Show(string body, UIMessageBoxContainer.Callback callback)
	{
		Container.Open(string.Empty, body, null, null, callback);
	}

	public static void Show(string title, string body, string ok, UIMessageBoxContainer.Callback callback)
	{
		Container.Open(title, body, ok, null, callback);
	}

	public static void Show(string title, string body, string yes, string no, UIMessageBoxContainer.Callback callback)
	{
		Container.Open(title, body, yes, no, callback);
	}

	/// <summary>
	/// The prompt to rate the game: a Yes and Not now box.
	/// </summary>
	public static void ShowRate(string title, string body, string yes, string no, UIMessageBoxContainer.Callback callback)
	{
		Container.Open(title, body, yes, no, callback);
	}

	/// <summary>
	/// Closes the box without calling its callback.
	/// </summary>
	public static void Hide()
	{
		if (IsShow)
		{
			sContainer.Close();
		}
	}

	/// <summary>
	/// The box belongs to the scene; after a level load it is built again under the new UI root.
	/// </summary>
	private static UIMessageBoxContainer Container
	{
		get
		{
			if (sContainer == null)
			{
				sContainer = UIMessageBoxContainer.Create();
			}
			return sContainer;
		}
	}
}
