/*
 * Shows one off-screen marker for the nearest car behind the camera. Each non-player instance
 * writes its camera distance into a static dictionary shared by all instances on every LateUpdate,
 * or 10000 when the distance is outside the 1–200 range. The instance on the controlled player's
 * car scans that dictionary and hides every other indicator. It then places and labels the nearest
 * one along the bottom screen edge. BeKilled removes an entry so a dead car drops out of the scan.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @brief 팔로워들을 향한 인디케이터
 */
[AddComponentMenu("")]
public class FollowerIndicator : MonoBehaviour
{
	private GameObject moHudPanel = null;
	public Transform moIndicator = null;
	private GameObject moNameInfo = null;
	private UILabel mLbInfo = null;
	private Camera mainCamera;
	private EntityInfo entityInfo;

	private Vector3 outerPos = new Vector3(-10000.0f, -10000.0f, 0.0f);

	/// <summary>
	/// Unit suffix for the label, shared by all instances and set only through SetSpeedUnitString,
	/// so it stays "m" until that is called.
	/// </summary>
	private static string sSpeedUnitStr = "m";

	// 최소, 최대 인디케이터 표시거리
	private float mMinDist = 1.0f;
	private float mMaxDist = 200.0f;

	string mDriverName = string.Empty;
	// 카메라에서 최단거리 인지 판단하는 용도의 딕셔너리
	static Dictionary<FollowerIndicator, float> sDicDistances = new Dictionary<FollowerIndicator, float>();
	
	//=========================================================================
	public static void ClearFollowerDic()
	{
		sDicDistances.Clear();
	}

	public static void SetSpeedUnitString( GameSettings.SPEED_UNIT speedUnit )
	{
		// km/h gets metres; any other unit gets feet.
		if ( speedUnit == GameSettings.SPEED_UNIT.KMPH )
		{
			sSpeedUnitStr = "m";
		}
		else
		{
			sSpeedUnitStr = "ft";
		}
	}

	//=========================================================================
    void Awake()
    {
		mainCamera = Camera.main;

		Transform camTransform = null;

		// 활성화 되어있는 인게임의 카메라를 얻어온다.
		List<UIRoot> uiList = UIRoot.list;
		
		// There is no break, so when several UI roots have an orthographic camera, the last one
		// found supplies the HUD parent.
		foreach ( UIRoot uiRoot in uiList )
		{
			Camera cam = uiRoot.gameObject.GetComponentInChildren<Camera>();
			if(cam.orthographic)
			{
				camTransform = uiRoot.transform;
			}
		}
		
		Transform hud = MwUtil.FindChildRecursive(camTransform, "ui_move" );
		if(hud != null)
		{
			moHudPanel = hud.gameObject;
		}

		GameObject indicatorObj = Resources.Load("GUI/Templates/FollowerIndicator") as GameObject;
		// 인디케이터를 추가한다.	
		moIndicator = NGUITools.AddChild( moHudPanel, indicatorObj ).transform;
		// 레이블 가져오기
		mLbInfo = moIndicator.FindChild("Label").GetComponentsInChildren<UILabel>(true)[0];
		// 드라이버의 이름 가져오기
		mDriverName = GetComponent<IRDSCarControllerAI>().GetDriverName();
	}

	void Start()
	{
		// 딕셔너리 초기화
		sDicDistances.Add(this, 10000.0f);
		// 엔티티 정보 가져오기
		entityInfo = GetComponent<EntityInfo>();
	}

	void BeKilled(GameObject go)
	{
		FollowerIndicator fi = go.GetComponent<FollowerIndicator>();
		fi.MoveOuterPos();
		sDicDistances.Remove(fi);
	}


	public void MoveOuterPos()
	{
		NGUITools.SetActive(moIndicator.gameObject, false);
	}

	void LateUpdate()
	{
		if ( entityInfo.isControlPlayer == true )
		{
			FollowerIndicator fi = null;
			// 10000 is the out-of-range marker, so an entry at 10000 never wins. If every entry is
			// out of range, fi stays null, every indicator is hidden below, and the range check
			// keeps fi from being used. While this instance stays the controlled player, its own
			// entry keeps the 10000 from Start.
			float shortLen = 10000.0f;

			// 딕셔너리 루프값을 얻어와서 디스턴스 값으로 비교한다.
			foreach( KeyValuePair<FollowerIndicator, float> kPair in sDicDistances )
			{
				if(kPair.Value < shortLen)
				{
					fi = kPair.Key;
					shortLen = kPair.Value;
				}
			}

            foreach (KeyValuePair<FollowerIndicator, float> kPair in sDicDistances)
            {
                if(kPair.Key != fi)
                {
                    kPair.Key.MoveOuterPos();
                }
            }

			// 표시 거리 범위 안에 있는지 판단하는 if
			if( shortLen <= mMaxDist && shortLen >= mMinDist )
			{
				Vector3 screenPos = mainCamera.WorldToScreenPoint( fi.transform.position );

				// 카메라 뒤쪽에 있을 때만 표시
				if ( screenPos.z < 0.0f )
				{
					// Points behind the camera project mirrored, so x is made relative to the
					// screen centre and negated: with width 1000, x 300 becomes -200, then 200,
					// before going to MwUtil.RemapVal with the pixel and UI widths.
					screenPos.x -= ( mainCamera.pixelWidth * 0.5f );
					screenPos.x *= -1.0f;
					// UI는 2D이므로, Z 좌표를 무시하도록 한다.
					screenPos.z = 0.0f;
					screenPos.x = MwUtil.RemapVal( screenPos.x, 0.0f, mainCamera.pixelWidth, 0.0f, UITools.ScreenWidth );
					// Pins the marker half the UI height below the origin, at the bottom edge.
					screenPos.y = ( UITools.ScreenHeight * -0.5f );
					
					// 인디케이터 포지션값과 글자의 내용을 갱신한다.
					fi.moIndicator.localPosition = screenPos;

					float shownDistance = shortLen;
					if( GameSettings.Instance.SpeedUnit == GameSettings.SPEED_UNIT.MPH )
					{
						// Converts metres to feet: 100 m shows as 328 after N0 rounding.
						shownDistance = shortLen * 3.28080f;
					}


					fi.mLbInfo.text = fi.mDriverName + "  " + shownDistance.ToString("N0") + sSpeedUnitStr;
					
					NGUITools.SetActive( fi.moIndicator.gameObject, true );
				}
			}
		}
		else
		{
			float drivingDistance = entityInfo.distanceToCamera;

			if( drivingDistance <= mMaxDist && drivingDistance >= mMinDist )
			{
			} 
			else
			{
				drivingDistance = 10000.0f;
			}

			sDicDistances[this] = drivingDistance;
		}
	}
}
