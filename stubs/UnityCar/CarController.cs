// Stand-in for UnityCar's CarController (car physics): nothing is simulated; Start finds the drivetrain and each
// Update asks the subclass for its inputs, keeps them and puts the drivetrain in the asked gear.
using UnityEngine;

public abstract class CarController : MonoBehaviour
{
	protected Drivetrain drivetrain;
	public float throttle, brake, steering, handbrake, clutch;
	public bool startEngine;

	void Start()
	{
		drivetrain = GetComponent<Drivetrain>();
	}

	void Update()
	{
		int gear;
		GetInput(out throttle, out brake, out steering, out handbrake, out clutch, out startEngine, out gear);
		drivetrain.gear = gear;
	}

	protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);
}
