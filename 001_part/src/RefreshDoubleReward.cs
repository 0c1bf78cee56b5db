/*
 * Keeps the label at "1 TIME" while the double reward is active and empty otherwise, checking at
 * Start and whenever the CRegulator built with 1.0 reports true for the frame time.
 */
using UnityEngine;
using System;

[AddComponentMenu("UI Scripts/Refresh Double Reward")]
public class RefreshDoubleReward : MonoBehaviour {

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
		if(SaveData.Instance.IsDoubleReward() == true )
		{
			label.text = "1 TIME";
		}
		else
		{
			label.text = string.Empty;
		}
	}
}
