/*
 * Keeps a 2D NGUI widget, made from the indicator2D prefab under the shared ui_move panel, over
 * this object's position on screen. Each LateUpdate hides the widget when the visibility hooks
 * report the object invisible, or when the camera is outside the minDistance to maxDistance band.
 * Otherwise it projects the object's position plus offset and scales the widget by squared
 * distance. OnDisable and every hide path park the widget at -10000 so it never appears at an old
 * position.
 */
using UnityEngine;

public class PrintIndicator : PropergateListener
{
	public float maxDistance = 150f;

	private GameObject indicator;

	public GameObject indicator2D;

	public Vector3 offset;

	public float maxScale = 1f;

	public float minScale = 0.5f;

	public float minDistance;

	private float maxDistSqr;

	private float minDistSqr;

	private Transform tr;

	private Transform indicatorTransform;

	private bool isVisible = true;

	private bool usePool;

	private static GameObject hudPanel;

	private static Transform uiroot2d = null;

	private void Start()
	{
		// uiroot2d and hudPanel are static, so only the first instance to start searches for them
		// and later instances reuse them; with several UIRoots, the last one in the list is used.
		if (uiroot2d == null)
		{
			foreach (UIRoot root in UIRoot.list)
			{
				uiroot2d = root.transform;
			}

			Transform uiMove = MwUtil.FindChildRecursive(uiroot2d.transform, "ui_move");
			if (uiMove != null)
			{
				hudPanel = uiMove.gameObject;
			}
		}
		if (indicator2D == null)
		{
			Debug.LogError(name + "  indicator2D is Null. ");
		}
		tr = transform;
		indicator = NGUITools.AddChild(hudPanel, indicator2D);
		indicatorTransform = indicator.transform;
		// Squared limits let the per-frame check use SqrMagnitude without taking a square root.
		maxDistSqr = maxDistance * maxDistance;
		minDistSqr = minDistance * minDistance;
	}

	private void OnEnable()
	{
		// The isVisible check keeps the widget hidden on re-enable while the hooks still report
		// the object as invisible.
		if (indicator && isVisible)
		{
			NGUITools.SetActive(indicator, true);
		}
	}

	private void OnDisable()
	{
		if (indicator)
		{
			NGUITools.SetActive(indicator, false);
			indicatorTransform.localPosition = new Vector3(-10000f, -10000f, 0f);
		}
	}

	private void Update()
	{
	}

	public override void BecameVisible()
	{
		isVisible = true;
	}

	public override void BecameInvisible()
	{
		isVisible = false;
	}

	private void LateUpdate()
	{
		ProcessIndicatorPos();
	}

	private void ProcessIndicatorPos()
	{
		if (!isVisible)
		{
			if (indicator.activeSelf)
			{
				NGUITools.SetActive(indicator, false);
				indicatorTransform.localPosition = new Vector3(-10000f, -10000f, 0f);
			}
			return;
		}

		Camera main = Camera.main;
		float distSqr = Vector3.SqrMagnitude(main.transform.position - tr.position);
		if (distSqr > maxDistSqr || distSqr < minDistSqr)
		{
			if (indicator.activeSelf)
			{
				NGUITools.SetActive(indicator, false);
				indicatorTransform.localPosition = new Vector3(-10000f, -10000f, 0f);
			}
			return;
		}
		if (!indicator.activeSelf)
		{
			NGUITools.SetActive(indicator, true);
		}
		Vector3 position = main.WorldToScreenPoint(tr.position + offset);
		// Positive z means the point is in front of the camera; behind it the widget stays active
		// but is parked off-screen.
		if (position.z > 0f)
		{
			Vector3 uiPos = position;
			// Subtracting half the camera size puts 0,0 at the centre of the view, which matches
			// the panel's local origin; the remap then rescales camera pixels to UI units.
			uiPos.x -= main.pixelWidth / 2f;
			uiPos.y -= main.pixelHeight / 2f;
			uiPos.z = 0f;
			uiPos.x = MwUtil.RemapVal(uiPos.x, 0f, main.pixelWidth, 0f, UITools.ScreenWidth);
			uiPos.y = MwUtil.RemapVal(uiPos.y, 0f, main.pixelHeight, 0f, UITools.ScreenHeight);
			indicatorTransform.localPosition = uiPos;
			// The remap runs on squared distance: with minDistance 0 and maxDistance 150, a target
			// at 75 is only a quarter of the way through the range (5625 of 22500), so the scale
			// changes slowly up close and faster far away.
			float scale = MwUtil.RemapVal(distSqr, minDistSqr, maxDistSqr, maxScale, minScale);
			indicatorTransform.localScale = new Vector3(scale, scale, 0f);
		}
		else
		{
			indicatorTransform.localPosition = new Vector3(-10000f, -10000f, 0f);
		}
	}
}
