// Stand-in for UnityCar's Axles and Wheel (car physics): the car's wheels with the surface each is on; nothing rolls.
using UnityEngine;

public enum SurfaceType { Road, Offroad }

public enum WheelPos { FRONT_LEFT, FRONT_RIGHT, REAR_LEFT, REAR_RIGHT }

public class Axles : MonoBehaviour
{
	public Wheel[] allWheels = new Wheel[0];
}

public class Wheel : MonoBehaviour
{
	public SurfaceType surfaceType;
	public WheelPos wheelPos;
}
