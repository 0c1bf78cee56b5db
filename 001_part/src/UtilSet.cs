using System.Collections.Generic;

/// <summary>
/// Catalogue of utility parts keyed by uid; the shop lists uids 100 to 999.
/// </summary>
public class UtilSet
{
	public Dictionary<int, UtilInfo> dataSet = new Dictionary<int, UtilInfo>();

	public UtilSet()
	{
		// Ids group in families by their tens: even tens raise AP, odd tens the support weight, and 200, the last
		// track's reward, raises AP. A family gives 5 percent more than the one before it of its type and each grade
		// (the last digit) 5 more, priced at 100 a percent and twice that to unlock.
		dataSet.Add(101, new UtilInfo("AP-Up", 20, 1000, 2000, UtilInfo.Type.AP_Up, 10, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(102, new UtilInfo("AP-Up II", 20, 1500, 3000, UtilInfo.Type.AP_Up, 15, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(111, new UtilInfo("Suspension", 20, 1000, 2000, UtilInfo.Type.SUSPENSION, 10, "suspension", "UTIL_SUSPENSION"));
		dataSet.Add(112, new UtilInfo("Suspension II", 20, 1500, 3000, UtilInfo.Type.SUSPENSION, 15, "suspension", "UTIL_SUSPENSION"));
		dataSet.Add(113, new UtilInfo("Suspension III", 20, 2000, 4000, UtilInfo.Type.SUSPENSION, 20, "suspension", "UTIL_SUSPENSION"));
		dataSet.Add(121, new UtilInfo("AP-Up S", 20, 1500, 3000, UtilInfo.Type.AP_Up, 15, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(122, new UtilInfo("AP-Up S II", 20, 2000, 4000, UtilInfo.Type.AP_Up, 20, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(123, new UtilInfo("AP-Up S III", 20, 2500, 5000, UtilInfo.Type.AP_Up, 25, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(131, new UtilInfo("Suspension S", 20, 1500, 3000, UtilInfo.Type.SUSPENSION, 15, "suspension", "UTIL_SUSPENSION"));
		dataSet.Add(132, new UtilInfo("Suspension S II", 20, 2000, 4000, UtilInfo.Type.SUSPENSION, 20, "suspension", "UTIL_SUSPENSION"));
		dataSet.Add(133, new UtilInfo("Suspension S III", 20, 2500, 5000, UtilInfo.Type.SUSPENSION, 25, "suspension", "UTIL_SUSPENSION"));
		dataSet.Add(141, new UtilInfo("AP-Up R", 20, 2000, 4000, UtilInfo.Type.AP_Up, 20, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(142, new UtilInfo("AP-Up R II", 20, 2500, 5000, UtilInfo.Type.AP_Up, 25, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(143, new UtilInfo("AP-Up R III", 20, 3000, 6000, UtilInfo.Type.AP_Up, 30, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(151, new UtilInfo("Suspension R", 20, 2000, 4000, UtilInfo.Type.SUSPENSION, 20, "suspension", "UTIL_SUSPENSION"));
		dataSet.Add(152, new UtilInfo("Suspension R II", 20, 2500, 5000, UtilInfo.Type.SUSPENSION, 25, "suspension", "UTIL_SUSPENSION"));
		dataSet.Add(153, new UtilInfo("Suspension R III", 20, 3000, 6000, UtilInfo.Type.SUSPENSION, 30, "suspension", "UTIL_SUSPENSION"));
		dataSet.Add(161, new UtilInfo("AP-Up X", 20, 2500, 5000, UtilInfo.Type.AP_Up, 25, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(162, new UtilInfo("AP-Up X II", 20, 3000, 6000, UtilInfo.Type.AP_Up, 30, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(163, new UtilInfo("AP-Up X III", 20, 3500, 7000, UtilInfo.Type.AP_Up, 35, "ap_up", "UTIL_AP_UP"));
		dataSet.Add(200, new UtilInfo("AP-Up Max", 20, 4000, 8000, UtilInfo.Type.AP_Up, 40, "ap_up", "UTIL_AP_UP"));
	}
}
