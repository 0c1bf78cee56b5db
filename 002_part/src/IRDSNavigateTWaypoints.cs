/*
 * Each physics step works out where the car is along the track. It expresses car points in the
 * local frames of waypoints kept in static IRDSWPManager lists and moves several indices as those
 * points are passed. In pit mode only the pit list is followed until the car rejoins the racing
 * list. Otherwise it refreshes a window of per-waypoint speed caps, flags wrong-way driving and
 * counts laps and lap times. It also writes lapProgress and position into the IRDSCarControllerAI
 * on the same object, which Awake must find along with the input component.
 */
using UnityEngine;

public class IRDSNavigateTWaypoints : MonoBehaviour
{
	/// <summary>
	/// Each target vector is a car point in one waypoint's local frame, from InverseTransformPoint.
	/// A z above 0 means the point is ahead of that waypoint along its forward axis, and x is the
	/// sideways offset.
	/// </summary>
	public Vector3 targetWaypoints;
	public Vector3 targetWaypointsPrev;
	public Vector3 targetOrientation;
	public Vector3 targetOrientationPrev;
	public Vector3 targetWayLeft;
	public Vector3 targetWayLeftPrev;
	public Vector3 targetWayRight;
	public Vector3 targetWayRightPrev;
	public Vector3 targetWaypointsLast;
	/// <summary>
	/// currentWaypoints indexes wayPointsRace, currentWayOrientation indexes wayPointsRacePrev,
	/// currentWayWRight indexes wayPointRight and currentWayPits indexes wayPointsPits.
	/// currentWaypointPrev is the trailing racing waypoint and currentWayWLeft the one behind it.
	/// </summary>
	public int currentWaypoints;
	public int currentWaypointPrev;
	public int currentWayOrientation;
	public int currentWayOrientationPrev;
	public int currentWayWLeft;
	public int currentWayWLeftPrev;
	public int currentWayWRight;
	public int currentWayWRightPrev;
	public int currentWayPits;
	public int currentWayPitsPrev;
	public int currentWaypointsPrev;
	public bool drawDebugRays;
	public float aheadInThisDistance;
	private IRDSCarControllerAI thisCar;
	private IRDSCarControllInput irds_cp;
	private Transform tr;
	private IRDSManager irds_man;
	public int currentWaypointsForSpeed;
	public int lastWaypointsForSpeed;

	public IRDSManager GetManager()
	{
		return irds_man;
	}

	void Awake()
	{
		// This is a scene-wide lookup. Its areaWaypointsChange is the sideways tolerance for the
		// racing-line pass checks below, so an IRDSManager has to exist by the time this runs.
		irds_man = FindObjectOfType( typeof( IRDSManager ) ) as IRDSManager;
		tr = transform;
		thisCar = GetComponent<IRDSCarControllerAI>();
		irds_cp = GetComponent<IRDSCarControllInput>();
	}

	void FixedUpdate()
	{
		NavigateToWaypoints();
	}



	void NavigateToWaypoints()
	{
		float lookAheadPits;
		// Pit mode applies only while the car has a drivetrain, has been sent to the pits and its
		// racing index sits exactly on the pit entry nPits. In that mode only pit waypoints are
		// followed and the method returns early.
		if ( irds_cp.GetDrivetrain() && irds_cp.GetGoPits() && currentWaypoints == IRDSWPManager.nPits )
		{
			targetWaypoints = IRDSWPManager.wayPointsPits[currentWayPits].InverseTransformPoint( tr.position );
			// The car counts as past a pit waypoint once it is less than one lookahead behind it
			// and within a fixed 10 units sideways. Near its own pit, when GetMyPit lies between
			// currentWayPits and currentWayPits + numberWaypointsPits, the margin shrinks to a
			// third (a lookahead of 9 gives -3) unless driveThroughPits is set.
			lookAheadPits = -thisCar.GetLookahead();
			if ( !thisCar.driveThroughPits && currentWayPits + IRDSWPManager.numberWaypointsPits >= thisCar.GetMyPit() && currentWayPits <= thisCar.GetMyPit() )
			{
				lookAheadPits = -thisCar.GetLookahead() / 3;
			}
			if ( targetWaypoints.z > lookAheadPits && Mathf.Abs( targetWaypoints.x ) < 10 )
			{
				currentWayPits++;
				// Past the last pit waypoint, both racing indices are set to the exit index
				// nInitial. goPits is cleared, so the next step runs the racing-line code.
				if ( currentWayPits >= IRDSWPManager.wayPointsPits.Count )
				{
					currentWayPits = 0;
					currentWaypoints = IRDSWPManager.nInitial;
					currentWaypointPrev = IRDSWPManager.nInitial;
					irds_cp.SetGoPits( false );
					if ( !thisCar.GetEndRace() )
					{
						// A lap is added only when the exit index nInitial is below the entry
						// index nPits, that is, when the pit lane wraps past index 0 of the racing
						// list.
						if ( IRDSWPManager.nInitial < IRDSWPManager.nPits )
							thisCar.SetLap( thisCar.GetLap() + 1 );
						// With 100 racing waypoints, nPits 90, nInitial 5 and position 50: 50 - 5
						// = 45 is not above 90, so position becomes 5 + |90 - 100| = 15.
						thisCar.SetPosition( ( thisCar.GetPosition() - IRDSWPManager.nInitial ) > IRDSWPManager.nPits ? ( IRDSWPManager.nInitial - IRDSWPManager.nPits ) : ( IRDSWPManager.nInitial + Mathf.Abs( IRDSWPManager.nPits - IRDSWPManager.wayPointsRace.Count ) ) );
					}
					thisCar.getEllapsedTime();
					thisCar.TimerStart();
					if ( !thisCar.GetEndRace() )
					{
						thisCar.SetTotalTime( thisCar.GetTotalTime() + thisCar.GetEllapsedTime() );
						// A fastestLapTime of 0 means none has been recorded yet, so the first
						// finished lap always sets it.
						if ( thisCar.GetEllapsedTime() < thisCar.fastestLapTime || thisCar.fastestLapTime == 0 )
						{
							thisCar.fastestLapTime = thisCar.GetEllapsedTime();
						}
					}
				}
			}
			thisCar.ResetOvertakeOffsets();
			return;
		}

		targetWaypoints = IRDSWPManager.wayPointsRace[currentWaypoints].InverseTransformPoint( tr.position );
		targetOrientation = IRDSWPManager.wayPointsRacePrev[currentWayOrientation].InverseTransformPoint( tr.position );
		targetWayRight = IRDSWPManager.wayPointRight[currentWayWRight].InverseTransformPoint( tr.position );
		targetOrientationPrev = IRDSWPManager.wayPointsRacePrev[currentWayOrientationPrev].InverseTransformPoint( thisCar.GetCenter().position );
		targetWayRightPrev = IRDSWPManager.wayPointRight[currentWayWRightPrev].InverseTransformPoint( thisCar.GetCenter().position );
		targetWayLeft = IRDSWPManager.wayPointsRace[currentWaypointPrev].InverseTransformPoint( tr.position );
		targetWayLeftPrev = IRDSWPManager.wayPointsRace[currentWayWLeftPrev].InverseTransformPoint( thisCar.GetCenter().position );
		targetWaypointsLast = IRDSWPManager.wayPointRight[currentWayWRight].InverseTransformPoint( thisCar.frontPoint.position );
		targetWaypointsPrev = IRDSWPManager.wayPointsRacePrev[currentWayOrientation].InverseTransformPoint( thisCar.frontPoint.position );


		//speed control
		if ( lastWaypointsForSpeed != currentWaypointsForSpeed )
		{
			// Indices that have reached the list length first wrap to 0. The span from last to
			// current is then recomputed with GetMaxSpeed, split in two when it wraps: with 100
			// waypoints, last 95 and current 3 cover 95..99 and then 0..2.
			if ( currentWaypointsForSpeed >= IRDSWPManager.wayPointsRace.Count )
				currentWaypointsForSpeed = 0;

			if ( lastWaypointsForSpeed >= IRDSWPManager.wayPointsRace.Count )
				lastWaypointsForSpeed = 0;

			if ( lastWaypointsForSpeed > currentWaypointsForSpeed )
			{
				for ( int i = lastWaypointsForSpeed; i < IRDSWPManager.wayPointsRace.Count; i++ )
				{
					if ( !thisCar.yellowFlag )
					{
						thisCar.listSpeedContainer[i] = thisCar.GetMaxSpeed( i, IRDSWPManager.areaWaypointsChange, IRDSWPManager.wayPointsRace );
					}else
					{
						// Under a yellow flag, entries are lowered to spdLimit only when strictly
						// inside the restricted span, which may itself wrap. A first of 90 and a
						// last of 10 match 95 or 2 but not 90 or 50; other entries keep their old
						// cap.
						if ( ( i > thisCar.firstWaypointSpdRest && i < thisCar.lastWaypointSpdRest ) || ( thisCar.firstWaypointSpdRest > thisCar.lastWaypointSpdRest && ( i > thisCar.firstWaypointSpdRest || i < thisCar.lastWaypointSpdRest ) ) )
							thisCar.listSpeedContainer[i] = thisCar.spdLimit;
					}
				}
				for ( int i = 0; i < currentWaypointsForSpeed; i++ )
				{
					if ( !thisCar.yellowFlag )
					{
						thisCar.listSpeedContainer[i] = thisCar.GetMaxSpeed( i, IRDSWPManager.areaWaypointsChange, IRDSWPManager.wayPointsRace );
					}else
					{
						if ( ( i > thisCar.firstWaypointSpdRest && i < thisCar.lastWaypointSpdRest ) || ( thisCar.firstWaypointSpdRest > thisCar.lastWaypointSpdRest && ( i > thisCar.firstWaypointSpdRest || i < thisCar.lastWaypointSpdRest ) ) )
							thisCar.listSpeedContainer[i] = thisCar.spdLimit;
					}
				}
			}else
			{
				for ( int i = lastWaypointsForSpeed; i < currentWaypointsForSpeed; i++ )
				{
					if ( !thisCar.yellowFlag )
					{
						thisCar.listSpeedContainer[i] = thisCar.GetMaxSpeed( i, IRDSWPManager.areaWaypointsChange, IRDSWPManager.wayPointsRace );
					}else
					{
						if ( ( i > thisCar.firstWaypointSpdRest && i < thisCar.lastWaypointSpdRest ) || ( thisCar.firstWaypointSpdRest > thisCar.lastWaypointSpdRest && ( i > thisCar.firstWaypointSpdRest || i < thisCar.lastWaypointSpdRest ) ) )
							thisCar.listSpeedContainer[i] = thisCar.spdLimit;
					}
				}
			}
		}

		// Counts how many waypoints the speed index is ahead of the trailing index, across the
		// wrap. With 100 waypoints, trailing index 98 and speed index 3 give 3 + 2 = 5; without a
		// wrap it reduces to speed minus trailing.
		int distanceToWP = currentWaypointPrev > currentWaypointsForSpeed ? ( currentWaypointsForSpeed + ( IRDSWPManager.wayPointsRace.Count - currentWaypointPrev ) ) : ( IRDSWPManager.wayPointsRace.Count - currentWaypointPrev ) - ( IRDSWPManager.wayPointsRace.Count - currentWaypointsForSpeed );
		// This is stored before the increment below, so the next step recomputes exactly the entry
		// passed here.
		lastWaypointsForSpeed = currentWaypointsForSpeed;

		// The speed index advances one step per physics step while it is less than a fifth of the
		// lap ahead (under 20 with 100 waypoints). Integer division makes the limit 0 for fewer
		// than 5 waypoints, so the index then never advances.
		if ( distanceToWP < IRDSWPManager.wayPointsRace.Count / 5 )
			currentWaypointsForSpeed++;

		// Measured against the waypoint behind the trailing one; being behind it, with z below 0,
		// is treated as driving the wrong way.
		Vector3 targetWayLeftwWRong = IRDSWPManager.wayPointsRace[currentWayWLeft].InverseTransformPoint( thisCar.GetCenter().position );

		// Passing the trailing waypoint clears wrongWay and moves currentWayWLeft up to the old
		// trailing index. The right-list and prev-list indices are then re-derived through the
		// nInitialPrev and nInitialNext lookup arrays.
		if ( targetWayLeft.z > 0 && Mathf.Abs( targetWayLeft.x ) < irds_man.areaWaypointsChange )
		{
			thisCar.wrongWay = false;
			currentWayWLeft = currentWaypointPrev;

			currentWaypointPrev++;

			if ( currentWaypointPrev >= IRDSWPManager.wayPointsRace.Count )
			{
				currentWaypointPrev = 0;
			}

			if ( currentWayWLeft >= IRDSWPManager.wayPointsRace.Count )
			{
				currentWayWLeft = 0;
			}

			targetWayLeft = IRDSWPManager.wayPointsRace[currentWaypointPrev].InverseTransformPoint( thisCar.GetCenter().position );
			currentWayWRightPrev = IRDSWPManager.nInitialPrev[currentWaypointPrev];
			currentWayOrientationPrev = IRDSWPManager.nInitialNext[currentWaypointPrev];
			targetOrientationPrev = IRDSWPManager.wayPointsRacePrev[currentWayOrientationPrev].InverseTransformPoint( thisCar.GetCenter().position );
			targetWayRightPrev = IRDSWPManager.wayPointRight[currentWayWRightPrev].InverseTransformPoint( thisCar.GetCenter().position );
			targetWayLeftwWRong = IRDSWPManager.wayPointsRace[currentWayWLeft].InverseTransformPoint( thisCar.GetCenter().position );
		}else if ( targetWayLeftwWRong.z < 0 )
		{
			// This branch has no sideways check. Both trailing indices step back by one, wrapping
			// below 0 to the last index.
			thisCar.wrongWay = true;
			currentWayWLeft--;
			currentWaypointPrev--;
			if ( currentWaypointPrev < 0 )
			{
				currentWaypointPrev = IRDSWPManager.wayPointsRace.Count - 1;
			}
			if ( currentWayWLeft < 0 )
			{
				currentWayWLeft = IRDSWPManager.wayPointsRace.Count - 1;
			}
			targetWayLeft = IRDSWPManager.wayPointsRace[currentWaypointPrev].InverseTransformPoint( thisCar.GetCenter().position );
			currentWayWRightPrev = IRDSWPManager.nInitialPrev[currentWaypointPrev];
			currentWayOrientationPrev = IRDSWPManager.nInitialNext[currentWaypointPrev];
			targetOrientationPrev = IRDSWPManager.wayPointsRacePrev[currentWayOrientationPrev].InverseTransformPoint( thisCar.GetCenter().position );
			targetWayRightPrev = IRDSWPManager.wayPointRight[currentWayWRightPrev].InverseTransformPoint( thisCar.GetCenter().position );
			targetWayLeftwWRong = IRDSWPManager.wayPointsRace[currentWayWLeft].InverseTransformPoint( thisCar.GetCenter().position );

		}

		// The lap-counter index wraps at Count - 1, not Count. With 100 waypoints, passing index
		// 98 makes it 99, which resets it to 0 and, unless the race has ended, counts a lap and
		// its time.
		if ( targetWayLeftPrev.z > 0 && Mathf.Abs( targetWayLeftPrev.x ) < irds_man.areaWaypointsChange )
		{
			currentWayWLeftPrev++;
			if ( currentWayWLeftPrev >= IRDSWPManager.wayPointsRace.Count - 1 )
			{
				currentWayWLeftPrev = 0;
				thisCar.getEllapsedTime();
				thisCar.TimerStart();
				if ( !thisCar.GetEndRace() )
				{
					thisCar.SetLap( thisCar.GetLap() + 1 );
					thisCar.SetTotalTime( thisCar.GetTotalTime() + thisCar.GetEllapsedTime() );
					if ( thisCar.GetEllapsedTime() < thisCar.fastestLapTime || thisCar.fastestLapTime == 0 )
					{
						thisCar.fastestLapTime = thisCar.GetEllapsedTime();
					}
				}
			}
		}

		// The main target advances once the car is less than one lookahead behind it, and steps
		// back only when it is more than two lookaheads behind. With a lookahead of 10, anything
		// between -20 and -10 leaves the index where it is.
		if ( targetWaypoints.z > -thisCar.GetLookahead() && Mathf.Abs( targetWaypoints.x ) < irds_man.areaWaypointsChange )
		{
			if ( thisCar.yellowFlag )
			{
				if ( ( currentWaypoints > thisCar.firstWaypointSpdRest && currentWaypoints < thisCar.lastWaypointSpdRest ) || ( thisCar.firstWaypointSpdRest > thisCar.lastWaypointSpdRest && ( currentWaypoints > thisCar.firstWaypointSpdRest || currentWaypoints < thisCar.lastWaypointSpdRest ) ) )
				{
					thisCar.listSpeedContainer[currentWaypoints] = thisCar.spdLimit;
					thisCar.listSpeedContainer[currentWaypointPrev] = thisCar.spdLimit;
				}
			}
			currentWaypointsPrev = currentWaypoints;
			currentWaypoints++;
			if ( currentWaypoints >= IRDSWPManager.wayPointsRace.Count )
			{
				currentWaypoints = 0;
			}
			if ( currentWaypointsPrev >= IRDSWPManager.wayPointsRace.Count )
			{
				currentWaypointsPrev = 0;
			}
			currentWayWRight = IRDSWPManager.nInitialPrev[currentWaypoints];
			currentWayOrientation = IRDSWPManager.nInitialNext[currentWaypoints];
			targetWaypointsLast = IRDSWPManager.wayPointRight[currentWayWRight].InverseTransformPoint( thisCar.frontPoint.position );
			targetWaypointsPrev = IRDSWPManager.wayPointsRacePrev[currentWayOrientation].InverseTransformPoint( thisCar.frontPoint.position );
			targetWaypoints = IRDSWPManager.wayPointsRace[currentWaypoints].InverseTransformPoint( tr.position );
			targetOrientation = IRDSWPManager.wayPointsRacePrev[currentWayOrientation].InverseTransformPoint( tr.position );
			targetWayRight = IRDSWPManager.wayPointRight[currentWayWRight].InverseTransformPoint( tr.position );
		}else if ( targetWaypoints.z < -thisCar.GetLookahead() * 2 && Mathf.Abs( targetWaypoints.x ) < irds_man.areaWaypointsChange )
		{
			currentWaypointsPrev = currentWaypoints;
			currentWaypoints--;
			if ( currentWaypoints < 0 )
			{
				currentWaypoints = IRDSWPManager.wayPointsRace.Count - 1;
			}
			if ( currentWaypointsPrev < 0 )
			{
				currentWaypointsPrev = IRDSWPManager.wayPointsRace.Count - 1;
			}
			currentWayWRight = IRDSWPManager.nInitialPrev[currentWaypoints];
			currentWayOrientation = IRDSWPManager.nInitialNext[currentWaypoints];
			targetWaypointsLast = IRDSWPManager.wayPointRight[currentWayWRight].InverseTransformPoint( thisCar.frontPoint.position );
			targetWaypointsPrev = IRDSWPManager.wayPointsRacePrev[currentWayOrientation].InverseTransformPoint( thisCar.frontPoint.position );
			targetWaypoints = IRDSWPManager.wayPointsRace[currentWaypoints].InverseTransformPoint( tr.position );
			targetOrientation = IRDSWPManager.wayPointsRacePrev[currentWayOrientation].InverseTransformPoint( tr.position );
			targetWayRight = IRDSWPManager.wayPointRight[currentWayWRight].InverseTransformPoint( tr.position );
		}

		// Interpolates between the trailing waypoint and the one behind it from their local z
		// values, with 0 used when RW is 0. With distances 120 and 100 and z values -4 and 16, RW
		// is -20, the factor is 0.2 and lapProgress is -120 + 20 * 0.2 = -116. A currentWayWLeft
		// on the last index uses 0 as its distance.
		var R = ( targetWayLeft.z );
		var RW = R - targetWayLeftwWRong.z;
		var levelLap = RW == 0 ? 0 : R / RW;
		thisCar.lapProgress = -IRDSWPManager.distanceToWayPoint[currentWaypointPrev] + ( IRDSWPManager.distanceToWayPoint[currentWaypointPrev] - ( currentWayWLeft == IRDSWPManager.wayPointsRace.Count - 1 ? 0 : IRDSWPManager.distanceToWayPoint[currentWayWLeft] ) ) * ( levelLap );
		if ( !thisCar.GetEndRace() )
		{
			// Subtracts (lap - 1) times the distance stored for the last waypoint, plus half the
			// car depth. With lapProgress -116, lap 2, a last distance of 500 and a depth of 4,
			// the result is -116 - 500 - 2 = -618.
			thisCar.SetPosition( thisCar.lapProgress - ( thisCar.GetLap() - 1 ) * IRDSWPManager.distanceToWayPoint[IRDSWPManager.wayPointsRace.Count - 1] - thisCar.GetCarDepth() / 2 );
		}
		// On lap 1 with the lap-counter index at 0, position is replaced by the length of
		// targetWayLeftPrev: a positive distance rather than the negative progress above.
		if ( currentWayWLeftPrev == 0 && thisCar.GetLap() == 1 && !thisCar.GetEndRace() )
		{
			thisCar.SetPosition( targetWayLeftPrev.magnitude );
		}



		if ( drawDebugRays )
		{
			Debug.DrawLine( tr.position, IRDSWPManager.wayPointsRacePrev[currentWayOrientationPrev].position, Color.yellow );
			Debug.DrawLine( tr.position, IRDSWPManager.wayPointRight[currentWayWRightPrev].position, Color.yellow );
			Debug.DrawLine( thisCar.frontPoint.position, IRDSWPManager.wayPointsRacePrev[currentWayOrientation].position, Color.white );
			Debug.DrawLine( thisCar.frontPoint.position, IRDSWPManager.wayPointRight[currentWayWRight].position, Color.red );
		}
		// Clamps x to one side: targetWaypointsLast keeps only x of 0 or more and
		// targetWaypointsPrev only x of 0 or less, so -2.5 in the first becomes 0.
		targetWaypointsLast = targetWaypointsLast.x < 0 ? new Vector3( 0, targetWaypointsLast.y, targetWaypointsLast.z ) : targetWaypointsLast;
		targetWaypointsPrev = targetWaypointsPrev.x > 0 ? new Vector3( 0, targetWaypointsPrev.y, targetWaypointsPrev.z ) : targetWaypointsPrev;
	}

}
