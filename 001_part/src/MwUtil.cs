using UnityEngine;

/// <summary>
/// Shared helpers for transforms, renderers and number mapping.
/// </summary>
public static class MwUtil
{
	// Strings of small numbers are kept so per-frame labels do not build new strings.
	private static string[] sNumberStrings = new string[1000];

	/// <summary>
	/// Depth-first search of every descendant, inactive ones included; the transform itself is
	/// skipped. When nothing matches, Transform.Find gives the engine's own answer.
	/// </summary>
	public static Transform FindChildRecursive(this Transform parent, string name)
	{
		foreach (Transform child in parent.GetComponentsInChildren<Transform>(true))
		{
			if (child != parent && child.name == name)
			{
				return child;
			}
		}
		return parent.Find(name);
	}

	/// <summary>
	/// immediate false detaches each child first and destroys it at the end of the frame, so a
	/// grid refilled in the same frame no longer counts the old rows.
	/// </summary>
	public static void DestroyAllChildren(Transform parent, bool immediate = true)
	{
		Transform[] children = new Transform[parent.childCount];
		for (int i = 0; i < children.Length; ++i)
		{
			children[i] = parent.GetChild(i);
		}
		foreach (Transform child in children)
		{
			if (immediate)
			{
				Object.DestroyImmediate(child.gameObject);
			}
			else
			{
				child.parent = null;
				Object.Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Linear map of val from [from1, to1] onto [from2, to2], not clamped; reversed ranges work.
	/// </summary>
	public static float RemapVal(float val, float from1, float to1, float from2, float to2)
	{
		return from2 + (val - from1) * (to2 - from2) / (to1 - from1);
	}

	/// <summary>
	/// Moves value toward target by at most speed.
	/// </summary>
	public static float Approach(float target, float value, float speed)
	{
		return Mathf.MoveTowards(value, target, speed);
	}

	/// <summary>
	/// Parents child under parent and restores the child's local position, rotation and scale, so
	/// its old world values become offsets from the parent.
	/// </summary>
	public static void AttachKeepLocal(Transform parent, Transform child)
	{
		Vector3 localPosition = child.localPosition;
		Quaternion localRotation = child.localRotation;
		Vector3 localScale = child.localScale;
		child.parent = parent;
		child.localPosition = localPosition;
		child.localRotation = localRotation;
		child.localScale = localScale;
	}

	public static void AllRendererEnableSet(Transform root, bool enable)
	{
		foreach (Renderer rend in root.GetComponentsInChildren<Renderer>(true))
		{
			rend.enabled = enable;
		}
	}

	/// <summary>
	/// Distance from point to the segment lineStart-lineEnd.
	/// </summary>
	public static float DistancePointLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
	{
		Vector3 line = lineEnd - lineStart;
		float t = Mathf.Clamp01(Vector3.Dot(point - lineStart, line) / line.sqrMagnitude);
		return Vector3.Distance(point, lineStart + line * t);
	}

	/// <summary>
	/// First material under root whose name contains word, or null. Reads renderer.materials, so
	/// the material returned belongs to that renderer alone.
	/// </summary>
	public static Material FindMaterialByContainWord(Transform root, string word)
	{
		foreach (Renderer rend in root.GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material mat in rend.materials)
			{
				if (mat.name.Contains(word))
				{
					return mat;
				}
			}
		}
		return null;
	}

	public static string ToStringLookup(this int value)
	{
		if (value < 0 || value >= sNumberStrings.Length)
		{
			return value.ToString();
		}
		if (sNumberStrings[value] == null)
		{
			sNumberStrings[value] = value.ToString();
		}
		return sNumberStrings[value];
	}
}
