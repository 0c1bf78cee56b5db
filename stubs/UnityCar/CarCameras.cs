// Stand-in for UnityCar's CarCameras (chase camera): keeps its target and settings; moves no camera.
using UnityEngine;

public class CarCameras : MonoBehaviour
{
	public enum Cameras { SmoothLookAt, MouseOrbit, FixedTo, Map }

	public Transform target;
	public float height = 2.5f;
	public float pitchAngle = -2.5f;
	public float rotationDamping = 3f;
	public float heightDamping = 2f;
	public float distance = 6f;
	public float yawAngle;
	public Cameras mycamera;
}
