// Stand-in for NGUI's helpers (Tasharen NGUI: NGUITools, Localization, UICamera, TweenColor, UILabelFPSCounter): no table, no input, no drawing.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state, bool compatibilityMode = true) { if (go != null) go.SetActive(state); }

	public static void SetActiveChildren(GameObject go, bool state) { foreach (Transform t in go.transform) t.gameObject.SetActive(state); }

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>
	/// A missing BoxCollider is added at its default size and an existing one is left as it is,
	/// whereas NGUI's AddWidgetCollider also fits the collider to the widget's bounds.
	/// </summary>
	public static void AddWidgetCollider(GameObject go) { if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>(); }
}

public static class Localization
{
	public static string language;

	// No table is loaded, so every key reads as itself.
	public static string Get(string key) { return key; }
}

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }

	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static GameObject selectedObject;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
}

public class TweenColor : MonoBehaviour
{
	// The widget takes the end colour at once.
	public static void Begin(GameObject go, float duration, Color color)
	{
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) w.color = color;
	}
}

public class UILabelFPSCounter : MonoBehaviour
{
	float mMin = float.MaxValue, mMax;

	void Update()
	{
		if (Time.deltaTime <= 0f) return;
		float fps = 1f / Time.deltaTime;
		mMin = Mathf.Min(mMin, fps);
		mMax = Mathf.Max(mMax, fps);
	}

	public void InitMinFPS() { mMin = float.MaxValue; }
	public void InitMaxFPS() { mMax = 0f; }
	public float GetMinFPS() { return mMin; }
	public float GetMaxFPS() { return mMax; }
}
