// Stand-in for iRDS's IRDSWPManager (racing AI waypoints): holds the track's waypoint lists; with no track scene it
// lays a plain ring of waypoints, each facing the way of the race.
using System.Collections.Generic;
using UnityEngine;

public class IRDSWPManager : MonoBehaviour
{
	public static List<Transform> wayPointsRace = new List<Transform>();
	public static List<Transform> wayPointsRacePrev = wayPointsRace;
	public static List<Transform> wayPointRight = wayPointsRace;
	public static List<Transform> wayPointsPits = new List<Transform>();
	public static List<int> nInitialPrev = new List<int>();
	public static List<int> nInitialNext = new List<int>();
	/// <summary>Distance along the track to each waypoint; the last is the lap's length.</summary>
	public static List<float> distanceToWayPoint = new List<float>();
	public static int nPits, nInitial, numberWaypointsPits;
	/// <summary>Half the track's width: how far aside a car may pass a waypoint and still reach it.</summary>
	public static float areaWaypointsChange = 20f;

	/// <summary>Lays a ring of the given size under parent, starting at its first waypoint.</summary>
	public static void MakeRing(Transform parent, int count, float radius)
	{
		wayPointsRace.Clear();
		nInitialPrev.Clear();
		nInitialNext.Clear();
		distanceToWayPoint.Clear();
		float step = 2f * Mathf.PI * radius / count;
		for (int i = 0; i < count; i++)
		{
			float angle = 360f * i / count;
			Transform wp = new GameObject("Waypoint" + i).transform;
			wp.parent = parent;
			wp.position = new Vector3(radius * Mathf.Sin(angle * Mathf.Deg2Rad), 0f, radius * Mathf.Cos(angle * Mathf.Deg2Rad));
			wp.rotation = Quaternion.Euler(0f, angle + 90f, 0f);
			wayPointsRace.Add(wp);
			nInitialPrev.Add(i);
			nInitialNext.Add(i);
			distanceToWayPoint.Add(step * (i + 1));
		}
	}
}
