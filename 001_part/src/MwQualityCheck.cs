using UnityEngine;

/// <summary>
/// Answers the quality tier to use: the player's visual quality setting, or the device's own tier
/// while GameSettings asks for a check.
/// </summary>
public static class MwQualityCheck
{
	/// <summary>
	/// While GameSettings.IsNeededCheckVisualQuality is set (first start, old settings file, or
	/// before the settings are loaded) the tier comes from the device and the flag is cleared;
	/// GameSettings.Init calls this then, so that path never reads GameSettings.Instance.
	/// </summary>
	public static MwQuality GetQuality()
	{
		if (GameSettings.IsNeededCheckVisualQuality)
		{
			GameSettings.IsNeededCheckVisualQuality = false;
			return GetDeviceQuality();
		}

		switch (GameSettings.Instance.VisualQuality)
		{
			case GameSettings.VISUAL_QUALITY.LOW: return MwQuality.Low;
			case GameSettings.VISUAL_QUALITY.HIGH: return MwQuality.High;
			case GameSettings.VISUAL_QUALITY.VERY_HIGH: return MwQuality.Highest;
		}
		return MwQuality.Medium;
	}

	/// <summary>
	/// By system memory: under 1000 MB Low, under 2000 MB Medium, else High; never Highest.
	/// </summary>
	private static MwQuality GetDeviceQuality()
	{
		if (SystemInfo.systemMemorySize < 1000)
			return MwQuality.Low;
		if (SystemInfo.systemMemorySize < 2000)
			return MwQuality.Medium;
		return MwQuality.High;
	}
}
