using UnityEngine;
using System.Collections;

/// <summary>
/// Race-scene helper that hands the follow camera to a car.
/// </summary>
public class SettingsMenuEx : MonoBehaviour
{
	/// <summary>
	/// Waits one frame, so the car's own start-up has run, then points the camera at it.
	/// </summary>
	public IEnumerator ChangeCar(GameObject car)
	{
		yield return null;
		Camera.main.GetComponent<CarCameras>().target = car.transform;
	}
}
