/*
 * Counts scaled frame time from the StartRace call and shows it as minutes, seconds and
 * milliseconds each frame. TimeSpan.Minutes drops hours, so 3725.5 seconds displays as 02:05.500.
 */
using UnityEngine;

[AddComponentMenu("UI Scripts/Race Time Viewer")]
public class RaceTimeViewer : MonoBehaviour
{
	private bool isRaceStarted = false;
	private UILabel labelRaceTime;
	private float accumTime = 0.0f;
	private System.TimeSpan raceTimeSpan = new System.TimeSpan();
	
	private void Start()
	{
		labelRaceTime = this.GetComponent<UILabel>();
		labelRaceTime.text = "00:00.000";
	}

	private void Update()
	{
		if ( isRaceStarted == true )
		{
			accumTime += Time.deltaTime;
			raceTimeSpan = System.TimeSpan.FromSeconds( accumTime );
			labelRaceTime.text = string.Format( "{0:D2}:{1:D2}.{2:D3}", raceTimeSpan.Minutes, raceTimeSpan.Seconds, raceTimeSpan.Milliseconds );
		}
	}
	
	public void StartRace()
	{
		isRaceStarted = true;
	}
}
