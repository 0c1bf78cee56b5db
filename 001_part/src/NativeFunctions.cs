using UnityEngine;

/// <summary>
/// Device queries.
/// </summary>
public static class NativeFunctions
{
	/// <summary>
	/// Tablets are told apart by their squarer screens: 4:3 and 16:10 count as a pad, 16:9 and
	/// wider as a phone.
	/// </summary>
	public static bool IsPad()
	{
		return (float)Screen.width / Screen.height < 1.7f;
	}

	/// <summary>
	/// Two-letter country code of the device's region, for example "US".
	/// </summary>
	public static string GetCountryCode()
	{
		return System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}
}
