// Stand-in for UnityCar's CarCameras (chase camera): keeps its target and settings; each frame it puts its camera
// distance behind and height above the target, looking along the target's forward. No damping, no other views.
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

	void LateUpdate()
	{
		if (target != null)
		{
			transform.position = target.position - target.forward * distance + Vector3.up * height;
			transform.rotation = target.rotation;
		}
	}
}
