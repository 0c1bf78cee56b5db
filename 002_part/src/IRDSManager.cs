/*
 * Scene-level holder of race tuning values and references to other race components, with no
 * behaviour of its own. IRDSNavigateTWaypoints finds it with FindObjectOfType and reads its
 * areaWaypointsChange.
 */
using UnityEngine;
using System;

public class IRDSManager : MonoBehaviour
{
	public int maxDanger = 100;
	public int maxPainToleranceLevel = 100;
	public int pain2Speed = 100;
	public bool AdvancedPhysics = true;
	public bool raceActive = true;
	public float areaWaypointsChange;
	public IRDSWPManager wayPointsScript;
	public UnityEngine.Object[] allGos;
	public GUIText gtext;
	public bool sceneView;
	public IRDSPlaceMarkers markersScript;
	public GameObject sceneCamera;
	public BoxCollider[] gridBoxes;
	public IRDSStatistics irds_stats;
	public IRDSInitialCounter initialCounter;
}
