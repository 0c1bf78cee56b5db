using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-car HUD with a rank tag, a name and health panel, and lock-on reticles under the "ui_move"
/// panel. It also reports this car's race position to RankingCalulator every frame.
/// </summary>
public class RankingIndicator : PropergateListener
{
	private GameObject hudPanel;

	private GameObject indicator;

	private GameObject nameInfo;

	private UISlider slider;

	private UISprite sliderForeground;

	private UISprite sliderBackground;

	private Transform indicatorTransform;

	private UILabel label;

	private UILabel label2;

	private UISprite distanceSprite;

	private Vector3 outerPos = new Vector3(-10000f, -10000f, 0f);

	private Vector3 indicatorPos = Vector3.zero;

	private List<GameObject> targetIndicatorList = new List<GameObject>();

	private IRDSCarControllerAI ai;

	public IRDSUnityCarAIController unityCarAiController;

	private string driverName;

	private GameObject tagNode;

	private GameObject nameNode;

	private Transform tagNodeTransform;

	private Transform nameNodeTransform;

	private EntityInfo entityInfo;

	private bool wasTarget;

	private bool prevPlayer;

	private MwHealth health;

	private float minDist = 7f;

	private float maxDist = 200f;

	private bool isVisible = true;

	private RankingCalulator rankingCalulator;

	private Camera mainCamera;

	private int curTargetIndicatorIndex;

	private float targetPosOffset;

	private Transform _tr;

	private void Awake()
	{
		this.mainCamera = Camera.main;
		this._tr = base.transform;
		this.ai = base.GetComponent<IRDSCarControllerAI>();
		this.driverName = this.ai.GetDriverName();
		this.unityCarAiController = base.GetComponent<IRDSUnityCarAIController>();
		this.health = base.GetComponent<MwHealth>();
		this.tagNode = new GameObject("TAG_NODE");
		this.tagNode.transform.position = new Vector3(0f, 2f, 0f);
		this.tagNodeTransform = this.tagNode.transform;
		this.nameNode = new GameObject("NAME_NODE");
		this.nameNodeTransform = this.nameNode.transform;
		this.nameNode.transform.position = new Vector3(0f, -0.5f, 0f);
		MwUtil.AttachKeepLocal(this._tr, this.tagNode.transform);
		MwUtil.AttachKeepLocal(this._tr, this.nameNode.transform);
		Transform transform = this._tr.Find("Collider");
		if (transform && transform.collider)
		{
			// Vertical offset from the car pivot to the collider centre, so the reticle sits on
			// the body. Without a "Collider" child it stays 0.
			this.targetPosOffset = transform.collider.bounds.center.y - transform.position.y + transform.localPosition.y;
		}
	}

	/// <summary>
	/// Index 0 is the TargetInfoNone reticle and 1 the TargetInfo3 one, in the order Start adds
	/// them. Only index 1 is given an aim ratio.
	/// </summary>
	public void LockOn(int targetIndicatorIndex, float aimRatio = 0f)
	{
		if (this.curTargetIndicatorIndex != targetIndicatorIndex)
		{
			// The old reticle is hidden before switching, because LateUpdate only manages the
			// current index.
			NGUITools.SetActive(this.targetIndicatorList[this.curTargetIndicatorIndex], false);
		}
		this.curTargetIndicatorIndex = targetIndicatorIndex;
		if (targetIndicatorIndex == 1)
		{
			this.targetIndicatorList[this.curTargetIndicatorIndex].GetComponent<CircleTargetAnimator>().SetRatio(aimRatio);
		}
		wasTarget = true;
		// A TargetOff still pending from a LockOff would clear the lock just set.
		CancelInvoke("TargetOff");
		// Fades the name panel in to full alpha over 0.15 s.
		StartCoroutine(HideTargetLabel(1f, 0.15f, Time.time));
	}

	public void SetPrevPlayer()
	{
		prevPlayer = true;
		CancelInvoke("PrevOff");
		StartCoroutine(HideTargetLabel(1f, 0.15f, Time.time));
	}

	public void OffPrevPlayer()
	{
		// A car that is still locked on keeps its panel visible, so it is not faded out.
		if (!wasTarget)
		{
			StartCoroutine(HideTargetLabel(0f, 0.3f, Time.time));
		}
		// The flag clears after the 0.3 s fade, so LateUpdate keeps drawing the panel while it
		// fades.
		Invoke("PrevOff", 0.3f);
	}

	public void LockOff()
	{
		if (!prevPlayer)
		{
			StartCoroutine(HideTargetLabel(0f, 0.3f, Time.time));
		}
		Invoke("TargetOff", 0.3f);
	}

	/// <summary>
	/// Lerps the name label and slider colours from their current colour to targetAlpha.
	/// Overlapping coroutines can run together, and the last write in a frame wins.
	/// </summary>
	private IEnumerator HideTargetLabel(float targetAlpha, float duration, float timeStamp)
	{
		Color originColor = label2.color;
		Color targetColor = originColor;
		targetColor.a = targetAlpha;
		while (Time.time < timeStamp + duration)
		{
			float t = MwUtil.RemapVal(Time.time, timeStamp, timeStamp + duration, 0f, 1f);
			UISprite sp = sliderBackground;
			Color color = Color.Lerp(originColor, targetColor, t);
			label2.color = color;
			sliderForeground.color = color;
			sp.color = color;
			yield return null;
		}
		label2.color = targetColor;
		sliderForeground.color = targetColor;
		sliderBackground.color = targetColor;
	}

	private void TargetOff()
	{
		wasTarget = false;
	}

	private void PrevOff()
	{
		prevPlayer = false;
	}

	private void Start()
	{
		rankingCalulator = RankingCalulator.Instance;
		rankingCalulator.AddPlayer(this);
		entityInfo = GetComponent<EntityInfo>();
		// Widgets are built only for cars the local player does not control.
		if (!entityInfo.isControlPlayer)
		{
			Transform transform2 = null;
			foreach (UIRoot uIRoot in UIRoot.list)
			{
				Camera componentInChildren = uIRoot.gameObject.GetComponentInChildren<Camera>();
				// Only the root whose UI camera is orthographic is taken.
				if (componentInChildren.orthographic)
				{
					transform2 = uIRoot.transform;
				}
			}
			Transform transform3 = MwUtil.FindChildRecursive(transform2.transform, "ui_move");
			if (transform3 != null)
			{
				hudPanel = transform3.gameObject;
			}
			GameObject original = Resources.Load("GUI/Templates/RankingIndicator") as GameObject;
			indicator = NGUITools.AddChild(hudPanel, original);
			label = indicator.transform.FindChild("label").GetComponent<UILabel>();
			distanceSprite = indicator.transform.FindChild("Sprite").GetComponent<UISprite>();
			indicatorTransform = indicator.transform;
			GameObject original2 = Resources.Load("GUI/Templates/NameInfo2") as GameObject;
			nameInfo = NGUITools.AddChild(hudPanel, original2);
			label2 = nameInfo.transform.FindChild("label").GetComponent<UILabel>();
			slider = nameInfo.GetComponentsInChildren<UISlider>(true)[0];
			sliderForeground = slider.transform.GetChild(0).GetComponent<UISprite>();
			sliderBackground = slider.transform.GetChild(1).GetComponent<UISprite>();
			// Reticles are added in index order, and LockOn relies on that order.
			GameObject none = Resources.Load("GUI/Templates/TargetInfoNone") as GameObject;			
			targetIndicatorList.Add(NGUITools.AddChild(hudPanel, none));
			GameObject selected = Resources.Load("GUI/Templates/TargetInfo3") as GameObject;
			targetIndicatorList.Add(NGUITools.AddChild(hudPanel, selected));
			foreach (GameObject current in targetIndicatorList)
			{
				NGUITools.SetActive(current, false);
			}
			if (entityInfo.isMissionTarget)
			{
				// NGUI colour markup draws the text between [ffcc00] and [-] in that colour.
				label.text = "[ffcc00]" + Localization.Get("LB_TARGET") + "[-]";
			}
			else
			{
				label.text = string.Empty;
			}
		}
	}

	private void OnDestroy()
	{
		// Unity's bool test also covers a calculator that was already destroyed during teardown.
		if ((bool)rankingCalulator)
		{
			rankingCalulator.DeletePlayer(this);
		}
	}

	/// <summary>
	/// Only the rank tag is restored here; LateUpdate brings back the name panel and reticle when
	/// they are needed.
	/// </summary>
	private void OnEnable()
	{
		if ((bool)indicator)
		{
			NGUITools.SetActive(indicator, true);
		}
	}

	private void OnDisable()
	{
		if ((bool)indicator)
		{
			NGUITools.SetActive(indicator, false);
		}
		if ((bool)nameInfo)
		{
			NGUITools.SetActive(nameInfo, false);
		}
		if (targetIndicatorList != null)
		{
			for (int i = 0; i < this.targetIndicatorList.Count; i++)
			{
				GameObject gameObject = this.targetIndicatorList[i];
				if ((bool)gameObject)
				{
					gameObject.SetActive(false);
				}
			}
		}
	}

	private void LateUpdate()
	{
		ProcessIndicatorPos();
	}

	public override void BecameVisible()
	{
		isVisible = true;
	}

	public override void BecameInvisible()
	{
		isVisible = false;
	}

	private void ProcessIndicatorPos()
	{
		// Ranking is updated before the visibility checks, so positions stay current for
		// off-screen cars and the controlled car.
		rankingCalulator.UpdateDistance(this, ai.GetPosition());
		float num = Vector3.Distance(this.mainCamera.transform.position, this._tr.position);
		entityInfo.distanceToCamera = num;
		// The controlled car has no widgets; it returns below whatever its visibility.
		if (!isVisible && !entityInfo.isControlPlayer)
		{
			if (indicator.activeSelf)
			{
				NGUITools.SetActive(indicator, false);
			}
			if (nameInfo.activeSelf)
			{
				NGUITools.SetActive(nameInfo, false);
			}
			return;
		}
		if (entityInfo.isControlPlayer)
		{
			return;
		}
		// Smallest scale for the name panel and reticle at maxDist.
		float num2 = 0.5f;
		// Markers show only from 7 to 200 units from the camera.
		if (num > maxDist || num < minDist)
		{
			if (indicator.activeSelf)
			{
				NGUITools.SetActive(indicator, false);
			}
			if (nameInfo.activeSelf)
			{
				NGUITools.SetActive(nameInfo, false);
			}
			if (targetIndicatorList[curTargetIndicatorIndex].activeSelf)
			{
				NGUITools.SetActive(targetIndicatorList[curTargetIndicatorIndex], false);
			}
			return;
		}
		if (!indicator.activeSelf)
		{
			NGUITools.SetActive(indicator, true);
		}
		Vector3 position = mainCamera.WorldToScreenPoint(tagNodeTransform.position);
		// At z of zero or less the point is behind the camera, so the tag is parked at outerPos
		// instead of being mirrored.
		if (position.z > 0f)
		{
			Vector3 a = position;
			a.x -= (float)mainCamera.pixelWidth / 2f;
			a.y -= (float)mainCamera.pixelHeight / 2f;
			a.z = 0f;
			a.x = MwUtil.RemapVal(a.x, 0f, mainCamera.pixelWidth, 0f, UITools.ScreenWidth);
			a.y = MwUtil.RemapVal(a.y, 0f, mainCamera.pixelHeight, 0f, UITools.ScreenHeight);
			indicatorTransform.localPosition = a;
			// Scale runs from 1 at 7 units down to 0.5 at 200.
			float num3 = MwUtil.RemapVal(num, minDist, maxDist, 1f, 0.5f);
			indicatorPos.Set(num3, num3, 1f);
			indicatorTransform.localScale = indicatorPos;
			// Mission targets leave the distance sprite as it is, and other cars show it only from
			// 100 units on.
			if (this.entityInfo.isMissionTarget)
			{
			}
			else if (num < 100f)
			{
				NGUITools.SetActive(this.distanceSprite.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(this.distanceSprite.gameObject, true);
			}
		}
		else
		{
			indicatorTransform.localPosition = outerPos;
		}
		// The name panel shows for the locked-on car and for the car marked as the previous one in
		// ranking.
		if (wasTarget || prevPlayer)
		{
			if (!nameInfo.activeSelf)
			{
				NGUITools.SetActive(nameInfo, true);
			}
			position = mainCamera.WorldToScreenPoint(this.nameNodeTransform.position);
			if (position.z > 0f)
			{
				Vector3 a2 = position;
				a2.x -= (float)mainCamera.pixelWidth / 2f;
				a2.y -= (float)mainCamera.pixelHeight / 2f;
				a2.z = 0f;
				a2.x = MwUtil.RemapVal(a2.x, 0f, mainCamera.pixelWidth, 0f, UITools.ScreenWidth);
				a2.y = MwUtil.RemapVal(a2.y, 0f, mainCamera.pixelHeight, 0f, UITools.ScreenHeight);
				nameInfo.transform.localPosition = a2;
				float num4 = MwUtil.RemapVal(num, minDist, maxDist, 1f, num2);
				indicatorPos.Set(num4, num4, 1f);
				nameInfo.transform.localScale = indicatorPos;
				// The health bar is refreshed only while the panel is on screen.
				this.slider.value = this.health.GetApRatio();
			}
			else
			{
				nameInfo.transform.localPosition = outerPos;
			}
		}
		else if (nameInfo.activeSelf)
		{
			NGUITools.SetActive(nameInfo, false);
		}
		if (wasTarget)
		{
			if (!targetIndicatorList[curTargetIndicatorIndex].activeSelf)
			{
				NGUITools.SetActive(targetIndicatorList[curTargetIndicatorIndex], true);
			}
			Vector3 position2 = _tr.position;
			// Aims at the collider-centre height measured in Awake.
			position2.y += targetPosOffset;
			position = mainCamera.WorldToScreenPoint(position2);
			if (position.z > 0f)
			{
				Vector3 a3 = position;
				a3.x -= (float)mainCamera.pixelWidth / 2f;
				a3.y -= (float)mainCamera.pixelHeight / 2f;
				a3.z = 0f;
				a3.x = MwUtil.RemapVal(a3.x, 0f, mainCamera.pixelWidth, 0f, UITools.ScreenWidth);
				a3.y = MwUtil.RemapVal(a3.y, 0f, mainCamera.pixelHeight, 0f, UITools.ScreenHeight);
				targetIndicatorList[curTargetIndicatorIndex].transform.localPosition = a3;
				float num5 = MwUtil.RemapVal(num, minDist, maxDist, 1f, num2);
				indicatorPos.Set(num5, num5, 1f);
				targetIndicatorList[curTargetIndicatorIndex].transform.localScale = indicatorPos;
			}
			else
			{
				targetIndicatorList[curTargetIndicatorIndex].transform.localPosition = outerPos;
			}
		}
		else
		{
			for (int i = 0; i < targetIndicatorList.Count; i++)
			{
				GameObject gameObject = targetIndicatorList[i];
				if (gameObject.activeSelf)
				{
					NGUITools.SetActive(gameObject, false);
				}
			}
		}
		if (ai && label)
		{
			label2.text = driverName;
		}
	}
}
