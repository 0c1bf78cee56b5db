using System.Collections.Generic;

/// <summary>
/// Catalogue of utility parts keyed by uid; the shop lists uids 100 to 999.
/// </summary>
public class UtilSet
{
	public Dictionary<int, UtilInfo> dataSet = new Dictionary<int, UtilInfo>();

	public UtilSet()
	{
		dataSet.Add(101, new UtilInfo("AP-Up", 20, 1000, 2000, UtilInfo.Type.AP_Up, 10, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(111, new UtilInfo("Suspension", 20, 1000, 2000, UtilInfo.Type.SUSPENSION, 10, "suspension", "UTIL_SUSPENSION"));
	}
}
