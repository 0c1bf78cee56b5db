/*
 * Holds one car's driver inputs and gear-shift state, which other components read and write
 * through its getters and setters. The brake, throttle, handbrake and steering setters clamp their
 * values. FixedUpdate refreshes carSpeed from the rigidbody on every physics step, using the
 * transform cached in Awake. shiftUp and shiftDown move targetGear, with a one-second lockout kept
 * in lastTimeShifted.
 */
using UnityEngine;

public class IRDSCarControllInput : MonoBehaviour
{
	// Control Inputs
	public float brake;
	public float handbrake;
	public float steerInput;
	public float throttle;
	public bool pilot;
	private bool gopits;
	private Transform tr;
	private float carSpeed;
	private float lastTimeShifted;
	private bool drivetrain;
	public float maxTurn;
	public bool digitalControl;
	public float rpm;
	public float maxRPM;
	public int gearRatioLength;
	public bool auto1;
	public bool auto2;
	public bool auto3;
	public float topSpeed = 1;
	public int targetGear = 1;
	public float GetTopSpeed()
	{
		return topSpeed;
	}
	public void SetTopSpeed(float topSPD)
	{
		topSpeed = topSPD;
	}
	public float GetCarSpeed()
	{
		return carSpeed;
	}
	public void SetCarSpeed(float speed)
	{
		carSpeed = speed;
	}
	public void SetDigitalControl(bool digital)
	{
		digitalControl = digital;
	}
	public bool GetDigitalControl()
	{
		return digitalControl;
	}
	public float GetBrakeInput()
	{
		return brake;
	}
	public float GetLastShiftTime()
	{
		return lastTimeShifted;
	}
	public bool GetCarPilot()
	{
		return pilot;
	}
	public void SetCarPilot( bool usePilot )
	{
		pilot = usePilot;
	}
	/// <summary>
	/// The setters clamp to 0..1 with Mathf.Clamp01, so 1.4 is stored as 1 and -0.2 as 0; writing
	/// the public fields directly skips the clamp.
	/// </summary>
	public void setBrakeInput(float brake1)
	{
		brake = Mathf.Clamp01(brake1);
	}
	public void setThrottleInput(float throttle)
	{
		this.throttle = Mathf.Clamp01(throttle);
	}
	public float GetThrottleInput()
	{
		return this.throttle;
	}

	/// <summary>
	/// Clamped to -1..1, so an input of -3 is stored as -1.
	/// </summary>
	public void setSteerInput(float SteerInput)
	{
		steerInput = Mathf.Clamp(SteerInput, -1, 1);
	}
	public float GetSteerInput()
	{
		return steerInput;
	}
	public void setHandBrakeInput(float Hbrake)
	{
		handbrake = Mathf.Clamp01(Hbrake);
	}
	public float GetHandBrakeInput()
	{
		return handbrake;
	}
	public void SetMaxsteerLock(float maxSteer)
	{
		maxTurn = maxSteer;
	}
	public bool GetDrivetrain()
	{
		return this.drivetrain;
	}
	public void SetDriveTrain(bool hasDrivetrain)
	{
		drivetrain = hasDrivetrain;
	}
	public bool GetGoPits()
	{
		return gopits;
	}
	public void SetGoPits(bool _goPits)
	{
		gopits = _goPits;
	}
	public void SetTargetGear(int target)
	{
		targetGear = target;
	}
	public int GetTargetGear()
	{
		return targetGear;
	}
	public void SetRPM(float rpms)
	{
		rpm = rpms;
	}
	public void SetMaxRPM(float mRPM)
	{
		maxRPM = mRPM;
	}
	public void SetGearRatiosLength(int length)
	{
		gearRatioLength = length;
	}

	void Awake()
	{
		tr = transform;
	}

	void Start()
	{
		// drivetrain is read only here, at Start, so a later SetDriveTrain(false) leaves topSpeed
		// unchanged.
		if ( !drivetrain )
			topSpeed = 10;
	}

	void FixedUpdate()
	{
		if ( rigidbody )
		{
			// Velocity is turned into the car's local frame and only its z part is kept; Abs makes
			// reverse travel positive. Any SetCarSpeed value is overwritten on the next physics
			// step.
			carSpeed = Mathf.Abs( tr.InverseTransformDirection( rigidbody.velocity ).z );
		}
		else
		{
			carSpeed = 0;
		}
	}
	public void shiftUp()
	{
		// A shift is accepted only after more than one second: with the last shift at 4.5, a call
		// at 5.0 is ignored and one at 5.6 goes through. targetGear is not range-checked here.
		if ( Time.time - lastTimeShifted > 1 )
		{
			targetGear++;
			lastTimeShifted = Time.time;
		}
	}
	public void shiftDown()
	{
		if ( Time.time - lastTimeShifted > 1 )
		{
			lastTimeShifted = Time.time;
			targetGear--;
		}
	}
}
