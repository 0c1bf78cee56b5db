// Stand-in for the small iRDS (racing AI) types the game names: the AI driver setup, the driver settings and the
// place markers; they keep their values.
using System;
using UnityEngine;

[Serializable]
public class AICarsDrivers
{
	public string driverName;
	public string car;
	public Color carColor;
}

[Serializable]
public class DriversSettings
{
}

public class IRDSPlaceMarkers : MonoBehaviour
{
}
