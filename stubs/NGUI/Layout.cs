// Stand-in for NGUI's roots, panels and layout (Tasharen NGUI: UIRoot, UIPanel, UIStretch, UIGrid, scroll views, SpringPanel): keeps values; only UIGrid and SpringPanel move anything.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
}

public class UIPanel : MonoBehaviour
{
	public int depth;
	public float alpha = 1f;
}

public class UIStretch : MonoBehaviour
{
	public enum Style { None, Horizontal, Vertical, Both }

	public Style style;
	public Camera uiCamera;
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic }

	public Arrangement arrangement;
	public Sorting sorting;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool hideInactive = true;

	// Active children (all when hideInactive is off), by name when sorting is Alphabetic, go cell by cell
	// along a line of maxPerLine (0: one line) and the lines step down (Horizontal) or right (Vertical).
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform t in transform) if (!hideInactive || t.gameObject.activeSelf) children.Add(t);
		if (sorting == Sorting.Alphabetic) children.Sort((a, b) => string.Compare(a.name, b.name));
		for (int i = 0; i < children.Count; ++i)
		{
			int cell = maxPerLine > 0 ? i % maxPerLine : i, line = maxPerLine > 0 ? i / maxPerLine : 0;
			float z = children[i].localPosition.z;
			children[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * cell, -cellHeight * line, z)
				: new Vector3(cellWidth * line, -cellHeight * cell, z);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public OnDragNotification onStoppedMoving;

	public void ResetPosition() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UISwipeScrollView : MonoBehaviour
{
	public UIScrollView scrollView, swipeView;
}

public class UICenterOnChildExt : MonoBehaviour
{
	public delegate void OnStartCenter();

	public GameObject centeredObject;
	public OnStartCenter onStartCenter;
}

public class SpringPanel : MonoBehaviour
{
	// The panel lands on its target at once.
	public static void Begin(GameObject go, Vector3 pos, float strength) { go.transform.localPosition = pos; }
}
