/*
 * Shows the power-package booster's remaining time, or nothing while it is inactive, checking at
 * Start and whenever the CRegulator built with 1.0 reports true for the frame time.
 */
using UnityEngine;
using System;

[AddComponentMenu("UI Scripts/Refresh Power Package")]
public class RefreshPowerPackage : MonoBehaviour {

	private UILabel label;
	private string daysFormat;
	private string hoursFormat; 

	private CRegulator regulator = new CRegulator(1.0f);

	void Start () {
		daysFormat = Localization.Get("LB_REMAIN_TIME_DAYS");
		hoursFormat = Localization.Get("LB_REMAIN_TIME_HOURS");
		label = GetComponent<UILabel>();

		Refresh ();
	}

	void Update () {
		if(regulator.Update(Time.deltaTime) == true)
		{
			Refresh ();
		}

	}

	void Refresh ()
	{
		if(SaveData.Instance.IsPowerPackageBooster() == true )
		{
			TimeSpan ellapsed = SaveData.Instance.PowerPackageBoosterRemainTime;

			// The days format gets days, hours and minutes; under one day the hours format gets
			// hours, minutes and seconds, so 1 day 3 h passes 1, 3 and the minutes.
			if(ellapsed.Days > 0)
				label.text = string.Format(daysFormat, ellapsed.Days, ellapsed.Hours, ellapsed.Minutes); 
			else
				label.text = string.Format(hoursFormat, ellapsed.Hours, ellapsed.Minutes, ellapsed.Seconds);
		}
		else
		{
			label.text = string.Empty;
		}
	}
}
