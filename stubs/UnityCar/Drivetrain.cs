// Stand-in for UnityCar's Drivetrain (car physics): keeps the gear, the speed and the gear ratios; nothing turns.
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
	/// <summary>Index into gearRatios: 0 is reverse, 1 neutral, 2 first gear.</summary>
	public int gear = 1;
	public float[] gearRatios = { -3f, 0f, 3f, 2f, 1.5f, 1.2f, 1f };
	public bool automatic = true;
	/// <summary>Speed in m/s.</summary>
	public float velo;
}
