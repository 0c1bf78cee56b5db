// Stand-in for UnityCar's BrakeLights: keeps the brake light value; lights nothing.
using UnityEngine;

public class BrakeLights : MonoBehaviour
{
	public float brakeLightValue;

	public void SetBreaklightValue(float value) { brakeLightValue = value; }
}
