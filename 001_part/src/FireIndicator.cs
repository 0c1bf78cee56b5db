/*
 * Builds six crosshairs and an ammo panel under the HUD's ui_move node in Awake. Each late update
 * then projects the weapon controller's aim point to the screen and moves the crosshair whose list
 * index equals the current weapon's AimingType. On the first pass, flagged by oldAimNum -1, it
 * aims at the screen centre and snaps the crosshair; later passes ease it toward the target.
 * Setting isChangedWeapon hands the position from the old crosshair to the new one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// インジケータを実装するためのクラス。
/// </summary>
public class FireIndicator : MonoBehaviour {
	Camera						mainCamera;
	playerWeaponController		weaponController	= null;
	GameObject					hudPanel			= null;

	//indicator link
	UISprite					indicatorSprite;
	GameObject					weaponInfo			= null;
	UILabel						ammCountLabel		= null;
	//indicator link

	Color32						selectedColor;
	Color32						normalColor;
	int							curAimNum			= 0;
	
	//copy from backCamera
	List<Crosshair> crosshairList = new List<Crosshair>();
	Vector3 outerPos = new Vector3(-10000, -10000, 0.0f);
	int oldAimNum = -1;

	[HideInInspector]
	public bool isChangedWeapon = false;

	Vector3 aimOffset;

	void Awake() {
		curAimNum = 0;
		normalColor	= new Color32(198, 255, 255, 255);
		selectedColor	= new Color32(198, 100, 100, 255);
		
		Transform uiRoot = null;

		var list = UIRoot.list;
		// When several UI roots have an orthographic camera, the last one in the list is used.
		foreach (var root in list)
		{
			var cam = root.gameObject.GetComponentInChildren<Camera> ();
			if(cam.orthographic != true)
			{
				continue;
			}

			uiRoot = root.transform;
		}
		var hud = MwUtil.FindChildRecursive(uiRoot, "ui_move");

		if (hud != null)
		{
			hudPanel = hud.gameObject;
		}

		var prefList = new List<string>();
		prefList.Add("GUI/Templates/FireIndicator");
		prefList.Add("GUI/Templates/FireIndicator2");
		prefList.Add("GUI/Templates/FireIndicator3");
		prefList.Add("GUI/Templates/FireIndicator4");
		prefList.Add("GUI/Templates/FireIndicator5");
		prefList.Add("GUI/Templates/FireIndicator6");

		// AimingType cast to int indexes this list, so the order here sets which prefab each
		// aiming type shows.
		for (var i = 0; i < prefList.Count; ++i) {
			var crosshairPrefab = Resources.Load(prefList[i]) as GameObject;
			
			//crosshairListを見て表示を切り替える。
			var crosshair = NGUITools.AddChild(hudPanel, crosshairPrefab);
			crosshairList.Add(crosshair.GetComponent<Crosshair>());
			crosshairList[i].SetActive(false);
		}

		var weaponInfoPrefab = Resources.Load("GUI/Templates/WeaponInfo") as GameObject;
		
		weaponInfo      =  NGUITools.AddChild(hudPanel, weaponInfoPrefab);
		
		ammCountLabel = weaponInfo.transform.Find(
							"ammoCount").GetComponent<UILabel>();

		weaponInfo.SetActive(false);
	}

	// Use this for initialization
	void Start () {
		mainCamera		= Camera.main;
		
		weaponController = gameObject.GetComponent<playerWeaponController>();
	}
	
	void OnFirstWeaponActivate() {
		weaponInfo.SetActive(true);
	}

	public void ChangeChaseIndicatorSize(float size) {
	
		// A size of 0 is treated as 1, and only the crosshair at index 1 is resized.
		if (size == 0.0f) {
			size = 1.0f;
		}


		crosshairList[1].ChangeSize(size);
	}

	void LateUpdate() {
		ProcessIndicatorPos();
	}

	/// <summary>
	/// デリゲートで呼ばれる
	/// </summary>
	public void LateUpdateForDelegate() {
		ProcessIndicatorPos();
	}

	/// <summary>
	/// indicatorのposを処理する。
	/// </summary>
	private void ProcessIndicatorPos() {
		// Nothing moves while firing is disabled, and oldAimNum keeps its value.
		if (weaponController.enableFire == false) {
			return;
		}
		
		// when and at which position indicator need be re-positioned
		Vector3 forward = transform.forward;
		forward.Normalize();
		
		var aimPos			= weaponController.aimPos;

		if (this.oldAimNum == -1) {
			aimPos = UnityEngine.Camera.main.ScreenToWorldPoint(
							new Vector3(Camera.main.pixelWidth / 2,
										Camera.main.pixelHeight / 2,
										Camera.main.nearClipPlane));
		}
		
		Vector3 aimToScreenPos	= mainCamera.WorldToScreenPoint( aimPos );
		
		BaseWeapon		curWeapon = weaponController.GetCurWeapon();

		if (curWeapon) {
			curAimNum = (int)curWeapon.AimingType;
		}
		else {
			curAimNum = 0;
		}

		// Skipped on the first pass, since oldAimNum -1 has no crosshair to copy a position from.
		if (this.isChangedWeapon == true && this.oldAimNum != -1) {
			crosshairList[oldAimNum].SetActive(false);
			crosshairList[curAimNum].SetActive(true);
			crosshairList[curAimNum].transform.localPosition =
				crosshairList[oldAimNum].transform.localPosition;
			this.isChangedWeapon = false;
		}

		// A non-positive z means the aim point is at or behind the camera, so the else branch
		// parks the crosshair at outerPos, far off screen.
		if (0.0f < aimToScreenPos.z) {
			// the indicator has just to show simply at aimPos, transform.rotation 
			// will take over the rotation according to forward
			// compensate aimToScreenPos's origin
			// set center as zero, 0.0f will be screen total pixel / 2
			aimToScreenPos.x -= mainCamera.pixelWidth / 2;
			// Example: on a 1280x720 camera, screen point (640, 360) becomes (0, 0); the halves
			// use integer division.
			aimToScreenPos.y -= mainCamera.pixelHeight / 2;
			aimToScreenPos.z = 0;

			//NGUIの場合はピクセルベースでWorldToScreenしているらしいので以下変換する

			aimToScreenPos.x = MwUtil.RemapVal(aimToScreenPos.x, 0, mainCamera.pixelWidth, 0, UITools.ScreenWidth);
			aimToScreenPos.y = MwUtil.RemapVal(aimToScreenPos.y, 0, mainCamera.pixelHeight, 0, UITools.ScreenHeight);

			aimOffset = aimToScreenPos;

			if (this.oldAimNum == -1) {
				crosshairList[curAimNum].SetActive(true);
				crosshairList[curAimNum].transform.localPosition =
						aimToScreenPos;
			}
			else {
				// Moves Time.deltaTime*2 of the remaining gap: at 60 fps about 3.3% per frame.
				crosshairList[curAimNum].transform.localPosition =
						Vector3.Lerp(
								crosshairList[curAimNum].transform.localPosition,
								aimToScreenPos, Time.deltaTime * 2);
			}

			// The weapon panel follows the crosshair's eased position, not the raw target.
			weaponInfo.transform.localPosition =
					crosshairList[curAimNum].transform.localPosition;

			if (curWeapon != null && ammCountLabel != null) {
				ammCountLabel.text = curWeapon.curAmmoCount == 0
					? "EMPTY" : curWeapon.curAmmoCount.ToString();
			}
		}
		else {
			crosshairList[curAimNum].transform.localPosition =
					outerPos;
		}

		// Recorded on every pass that gets this far, so the next one can detect a weapon swap and
		// skip the first-pass snap.
		this.oldAimNum = curAimNum;
	}
}
