// Stand-in for iRDS's IRDSCarControllerAI (racing AI): drives nothing; keeps the car's race values (driver name,
// lap, position, lap times, end of race) that the waypoint follower and the game set and read.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IRDSCarControllerAI : MonoBehaviour
{
	private string driverName;
	private int lap = 1;
	private float position;
	private bool endRace;
	private float startTime, ellapsedTime, totalTime;
	private float corneringSpeedFactor = 1f;

	public int racePosition;
	public float fastestLapTime;
	public float lapProgress;
	public bool wrongWay, yellowFlag, driveThroughPits;
	public int firstWaypointSpdRest, lastWaypointSpdRest;
	public float spdLimit, lookahead = 5f, carDepth = 4f, maxSpeed = 50f;
	public float[] listSpeedContainer;
	public Transform frontPoint;

	void Awake()
	{
		frontPoint = transform;
		listSpeedContainer = new float[IRDSWPManager.wayPointsRace.Count];
		TimerStart();
	}

	public string GetDriverName() { return driverName; }
	public void SetDriverName(string name) { driverName = name; }

	public int GetLap() { return lap; }

	/// <summary>The race ends for this car once its lap passes the race's lap count.</summary>
	public void SetLap(int value)
	{
		lap = value;
		if (lap > IRDSStatistics.GetTotalLaps())
		{
			endRace = true;
		}
	}

	public bool GetEndRace() { return endRace; }
	public float GetPosition() { return position; }
	public void SetPosition(float value) { position = value; }

	public void TimerStart() { startTime = Time.time; }
	public void getEllapsedTime() { ellapsedTime = Time.time - startTime; }
	public float GetEllapsedTime() { return ellapsedTime; }
	public float GetStartTime() { return startTime; }
	public float GetTotalTime() { return totalTime; }
	public void SetTotalTime(float value) { totalTime = value; }
	public float GetCurrentLapTime() { return Time.time - startTime; }
	public float GetFastestLapTime() { return fastestLapTime; }
	public string GetCurrentLapTimeString() { return TimeString(GetCurrentLapTime()); }
	public string GetFastestLapTimeString() { return TimeString(fastestLapTime); }
	public string GetTotalTimeString() { return TimeString(totalTime); }

	/// <summary>The car's IRDSCarControllInput (a game class the stand-ins cannot name).</summary>
	public dynamic GetCarInputs() { return GetComponent("IRDSCarControllInput"); }

	public float GetCorneringSpeedFactor() { return corneringSpeedFactor; }
	public void SetCorneringSpeedFactor(float value) { corneringSpeedFactor = value; }
	public float GetLookahead() { return lookahead; }
	public float GetCarDepth() { return carDepth; }
	public Transform GetCenter() { return transform; }
	public int GetMyPit() { return 0; }
	public void ResetOvertakeOffsets() { }
	public float GetMaxSpeed(int waypoint, float area, List<Transform> waypoints) { return maxSpeed; }

	private static string TimeString(float seconds) { return TimeSpan.FromSeconds(seconds).ToString(@"mm\:ss\.fff"); }
}
