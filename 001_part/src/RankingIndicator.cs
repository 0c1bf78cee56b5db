/*
 * Drives the overhead HUD for one car. Start registers the car with RankingCalulator. For cars the
 * player does not control, Start also builds a tag indicator, a name and health panel, and two
 * lock-on markers under the ui_move panel. Each LateUpdate pushes ai.GetPosition() into the
 * ranking, stores the camera distance on EntityInfo, and projects the visible widgets over the
 * car. LockOn/LockOff and SetPrevPlayer/OffPrevPlayer set the wasTarget and prevPlayer flags that
 * decide what shows; HideTargetLabel fades the panel, and each flag clears 0.3 s after its off
 * call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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

	private UILabel nameLabel;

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
		this._tr = transform;
		this.ai = GetComponent<IRDSCarControllerAI>();
		this.driverName = this.ai.GetDriverName();
		this.unityCarAiController = GetComponent<IRDSUnityCarAIController>();
		this.health = GetComponent<MwHealth>();
		this.tagNode = new GameObject("TAG_NODE");
		this.tagNode.transform.position = new Vector3(0f, 2f, 0f);
		this.tagNodeTransform = this.tagNode.transform;
		this.nameNode = new GameObject("NAME_NODE");
		this.nameNodeTransform = this.nameNode.transform;
		this.nameNode.transform.position = new Vector3(0f, -0.5f, 0f);
		// The nodes get their positions before AttachKeepLocal is called with the car transform;
		// ProcessIndicatorPos projects them as the anchors for the tag and the name panel.
		MwUtil.AttachKeepLocal(this._tr, this.tagNode.transform);
		MwUtil.AttachKeepLocal(this._tr, this.nameNode.transform);
		Transform colliderTransform = this._tr.Find("Collider");
		if (colliderTransform && colliderTransform.collider)
		{
			// This is the offset from the car's pivot up to the collider's bounds centre. Collider
			// local y 0.3, world y 10.3 and bounds centre 11.0 give 0.7 + 0.3 = 1.0. Without a
			// Collider child the offset stays 0 and the marker aims at the pivot.
			this.targetPosOffset = colliderTransform.collider.bounds.center.y - colliderTransform.position.y + colliderTransform.localPosition.y;
		}
	}

	public void LockOn(int targetIndicatorIndex, float aimRatio = 0f)
	{
		// Index 0 is the TargetInfoNone marker and 1 is the TargetInfo3 marker, in the order Start
		// adds them, so Start must have filled the list first. Switching hides the old marker;
		// ProcessIndicatorPos shows the new one.
		if (this.curTargetIndicatorIndex != targetIndicatorIndex)
		{
			NGUITools.SetActive(this.targetIndicatorList[this.curTargetIndicatorIndex], false);
		}
		this.curTargetIndicatorIndex = targetIndicatorIndex;
		// Only the second marker takes an aim ratio.
		if (targetIndicatorIndex == 1)
		{
			this.targetIndicatorList[this.curTargetIndicatorIndex].GetComponent<CircleTargetAnimator>().SetRatio(aimRatio);
		}
		wasTarget = true;
		// A TargetOff still pending from a LockOff would clear the lock just set.
		CancelInvoke("TargetOff");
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
		// The name panel stays up while either flag is set, so it fades out only if this car is
		// not also locked on. The flag clears 0.3 s later, once the fade has finished, and
		// ProcessIndicatorPos then hides the panel.
		if (!wasTarget)
		{
			StartCoroutine(HideTargetLabel(0f, 0.3f, Time.time));
		}
		Invoke("PrevOff", 0.3f);
	}

	public void LockOff()
	{
		if (!prevPlayer)
		{
			StartCoroutine(HideTargetLabel(0f, 0.3f, Time.time));
		}
		// Same pattern for the lock, checked against the previous-player flag.
		Invoke("TargetOff", 0.3f);
	}

	private IEnumerator HideTargetLabel(float targetAlpha, float duration, float timeStamp)
	{
		Color originColor = nameLabel.color;
		Color targetColor = originColor;
		targetColor.a = targetAlpha;
		// Fades from the current label colour to the same colour with targetAlpha, applied to the
		// label and both slider sprites. t runs from 0 at timeStamp to 1 at timeStamp + duration.
		while (Time.time < timeStamp + duration)
		{
			float t = MwUtil.RemapVal(Time.time, timeStamp, timeStamp + duration, 0f, 1f);
			Color color = Color.Lerp(originColor, targetColor, t);
			nameLabel.color = color;
			sliderForeground.color = color;
			sliderBackground.color = color;
			yield return null;
		}
		// Sets the exact target alpha once the time has run out.
		nameLabel.color = targetColor;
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
		// Widgets are built only for cars the player does not control; the controlled car is still
		// registered for ranking above.
		if (!entityInfo.isControlPlayer)
		{
			Transform uiRoot = null;
			foreach (UIRoot root in UIRoot.list)
			{
				Camera uiCamera = root.gameObject.GetComponentInChildren<Camera>();
				// The HUD root is the last UIRoot whose child camera is orthographic.
				if (uiCamera.orthographic)
				{
					uiRoot = root.transform;
				}
			}
			Transform uiMove = MwUtil.FindChildRecursive(uiRoot.transform, "ui_move");
			if (uiMove != null)
			{
				hudPanel = uiMove.gameObject;
			}
			GameObject indicatorPrefab = Resources.Load("GUI/Templates/RankingIndicator") as GameObject;
			indicator = NGUITools.AddChild(hudPanel, indicatorPrefab);
			label = indicator.transform.FindChild("label").GetComponent<UILabel>();
			distanceSprite = indicator.transform.FindChild("Sprite").GetComponent<UISprite>();
			indicatorTransform = indicator.transform;
			GameObject nameInfoPrefab = Resources.Load("GUI/Templates/NameInfo2") as GameObject;
			nameInfo = NGUITools.AddChild(hudPanel, nameInfoPrefab);
			nameLabel = nameInfo.transform.FindChild("label").GetComponent<UILabel>();
			slider = nameInfo.GetComponentsInChildren<UISlider>(true)[0];
			sliderForeground = slider.transform.GetChild(0).GetComponent<UISprite>();
			sliderBackground = slider.transform.GetChild(1).GetComponent<UISprite>();
			GameObject none = Resources.Load("GUI/Templates/TargetInfoNone") as GameObject;			
			// Both markers start inactive; ProcessIndicatorPos activates the one at
			// curTargetIndicatorIndex while wasTarget is set.
			targetIndicatorList.Add(NGUITools.AddChild(hudPanel, none));
			GameObject selected = Resources.Load("GUI/Templates/TargetInfo3") as GameObject;
			targetIndicatorList.Add(NGUITools.AddChild(hudPanel, selected));
			foreach (GameObject current in targetIndicatorList)
			{
				NGUITools.SetActive(current, false);
			}
			if (entityInfo.isMissionTarget)
			{
				// Mission targets get the localized LB_TARGET text wrapped in an NGUI colour tag;
				// other cars get an empty label.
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
		// Removes the entry so rankings stop counting a destroyed car.
		if (rankingCalulator)
		{
			rankingCalulator.DeletePlayer(this);
		}
	}

	private void OnEnable()
	{
		// Only the tag indicator is shown again here; the name panel and marker return through
		// ProcessIndicatorPos when their flags are set.
		if (indicator)
		{
			NGUITools.SetActive(indicator, true);
		}
	}

	private void OnDisable()
	{
		if (indicator)
		{
			NGUITools.SetActive(indicator, false);
		}
		if (nameInfo)
		{
			NGUITools.SetActive(nameInfo, false);
		}
		if (targetIndicatorList != null)
		{
			for (int i = 0; i < this.targetIndicatorList.Count; i++)
			{
				GameObject targetIndicator = this.targetIndicatorList[i];
				if (targetIndicator)
				{
					targetIndicator.SetActive(false);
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
		// The ranking value and camera distance are updated before any early return, so both stay
		// current for off-screen and controlled cars.
		rankingCalulator.UpdateDistance(this, ai.GetPosition());
		float distance = Vector3.Distance(this.mainCamera.transform.position, this._tr.position);
		entityInfo.distanceToCamera = distance;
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
		float minScale = 0.5f;
		// Outside 7 to 200 units every widget is hidden. Inside that range, the tag, name panel
		// and marker scale from 1 at 7 units down to 0.5 at 200.
		if (distance > maxDist || distance < minDist)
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
		// Positive z means the anchor is in front of the camera; behind it the tag is parked at
		// outerPos.
		if (position.z > 0f)
		{
			Vector3 uiPos = position;
			uiPos.x -= mainCamera.pixelWidth / 2f;
			uiPos.y -= mainCamera.pixelHeight / 2f;
			uiPos.z = 0f;
			uiPos.x = MwUtil.RemapVal(uiPos.x, 0f, mainCamera.pixelWidth, 0f, UITools.ScreenWidth);
			uiPos.y = MwUtil.RemapVal(uiPos.y, 0f, mainCamera.pixelHeight, 0f, UITools.ScreenHeight);
			indicatorTransform.localPosition = uiPos;
			float scale = MwUtil.RemapVal(distance, minDist, maxDist, 1f, 0.5f);
			indicatorPos.Set(scale, scale, 1f);
			indicatorTransform.localScale = indicatorPos;
			// For mission targets the distance sprite keeps its current state; other cars show it
			// only from 100 units out.
			if (this.entityInfo.isMissionTarget)
			{
			}
			else if (distance < 100f)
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
		// The name panel shows for a locked or previous-ranked car, and its slider follows
		// health.GetApRatio() every frame.
		if (wasTarget || prevPlayer)
		{
			if (!nameInfo.activeSelf)
			{
				NGUITools.SetActive(nameInfo, true);
			}
			position = mainCamera.WorldToScreenPoint(this.nameNodeTransform.position);
			if (position.z > 0f)
			{
				Vector3 uiPos = position;
				uiPos.x -= mainCamera.pixelWidth / 2f;
				uiPos.y -= mainCamera.pixelHeight / 2f;
				uiPos.z = 0f;
				uiPos.x = MwUtil.RemapVal(uiPos.x, 0f, mainCamera.pixelWidth, 0f, UITools.ScreenWidth);
				uiPos.y = MwUtil.RemapVal(uiPos.y, 0f, mainCamera.pixelHeight, 0f, UITools.ScreenHeight);
				nameInfo.transform.localPosition = uiPos;
				float scale = MwUtil.RemapVal(distance, minDist, maxDist, 1f, minScale);
				indicatorPos.Set(scale, scale, 1f);
				nameInfo.transform.localScale = indicatorPos;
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
		// Only the current marker is placed, at the pivot raised by targetPosOffset; with no lock,
		// every marker is hidden.
		if (wasTarget)
		{
			if (!targetIndicatorList[curTargetIndicatorIndex].activeSelf)
			{
				NGUITools.SetActive(targetIndicatorList[curTargetIndicatorIndex], true);
			}
			Vector3 targetPos = _tr.position;
			targetPos.y += targetPosOffset;
			position = mainCamera.WorldToScreenPoint(targetPos);
			if (position.z > 0f)
			{
				Vector3 uiPos = position;
				uiPos.x -= mainCamera.pixelWidth / 2f;
				uiPos.y -= mainCamera.pixelHeight / 2f;
				uiPos.z = 0f;
				uiPos.x = MwUtil.RemapVal(uiPos.x, 0f, mainCamera.pixelWidth, 0f, UITools.ScreenWidth);
				uiPos.y = MwUtil.RemapVal(uiPos.y, 0f, mainCamera.pixelHeight, 0f, UITools.ScreenHeight);
				targetIndicatorList[curTargetIndicatorIndex].transform.localPosition = uiPos;
				float scale = MwUtil.RemapVal(distance, minDist, maxDist, 1f, minScale);
				indicatorPos.Set(scale, scale, 1f);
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
				GameObject targetIndicator = targetIndicatorList[i];
				if (targetIndicator.activeSelf)
				{
					NGUITools.SetActive(targetIndicator, false);
				}
			}
		}
		if (ai && label)
		{
			// The name is rewritten every frame from the driver name read in Awake.
			nameLabel.text = driverName;
		}
	}
}
