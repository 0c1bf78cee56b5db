/*
 * Reads race data from the scene's IRDSStatistics every frame. Start finds the statistics object
 * and keeps as playerCar the last driver whose inputs report a pilot. Update logs one line per
 * driver with name, position, lap times, lap and finish flag, then reads the same kind of figures
 * for the current car and for playerCar. timeFormat turns elapsed seconds into a colon-separated
 * string.
 */
using UnityEngine;
using System;

public class Stats : MonoBehaviour
{
    public IRDSCarControllerAI[] drivers;
    public IRDSStatistics stats;

    public IRDSCarControllerAI playerCar;

    void Start()
    {
        stats = FindObjectOfType(typeof(IRDSStatistics)) as IRDSStatistics;
        // Update fetches the driver list again each frame, so this first value only lasts until
        // the first frame.
        drivers = stats.GetAllDrivers();

        foreach (IRDSCarControllerAI driver in stats.GetAllDrivers())
        {
            // When several drivers report a pilot, the last one in the list wins.
            if(driver.GetCarInputs().GetCarPilot())
            {
                playerCar = driver;
            }
        }
    }

    void Update()
    {
        drivers = stats.GetAllDrivers();

        for (int i = 0; i < drivers.Length; i++)
        {
            string name = drivers[i].GetDriverName();
            int position = drivers[i].racePosition;
            float singleLapTime = drivers[i].GetCurrentLapTime();
            string singleLapTimeStr = drivers[i].GetCurrentLapTimeString();
            float fastestLapTime = drivers[i].GetFastestLapTime();
            string fastestLapTimeStr = drivers[i].GetFastestLapTimeString();

            int lap = drivers[i].GetLap();
            bool endRace = drivers[i].GetEndRace();

            Debug.Log(name + " " + position + " " + singleLapTimeStr + " " + fastestLapTimeStr + " " + lap + " " + endRace);
        }

        if (IRDSStatistics.GetCurrentCar() != null)
        {
            string name = IRDSStatistics.GetCurrentCar().GetDriverName();
            // Elapsed seconds since this car's start time, measured against Unity's Time.time.
            float ellapsedTime = Time.time - IRDSStatistics.GetCurrentCar().GetStartTime();
            string singleLaptimeStr = timeFormat(ellapsedTime);

            int position = stats.GetCurrentCarPosition();
            position = IRDSStatistics.GetCurrentCar().racePosition;

            float totalTime = stats.GetCurrentCarTotalTime();
            string totalTimeStr = stats.GetCurrentCarTotalTimeString();

            bool endRace = stats.GetCurrentCarEndRace();

            int lap = IRDSStatistics.GetCurrentCar().GetLap();
            int totalLap = IRDSStatistics.GetTotalLaps();
        }

        if (playerCar != null)
        {
            string name = playerCar.GetDriverName();
            float ellapsedTime = Time.time - playerCar.GetStartTime();
            string singleLaptimeStr = timeFormat(ellapsedTime);

            float fastestLapTime = playerCar.GetFastestLapTime();
            string fastestLapTimeStr = playerCar.GetFastestLapTimeString();

            int position = playerCar.racePosition;
            float totalTime = playerCar.GetTotalTime();
            string totalTimeStr = playerCar.GetTotalTimeString();
            bool endRace = playerCar.GetEndRace();

            int lap = playerCar.GetLap();
            int totalLap = IRDSStatistics.GetTotalLaps();
        }
    }

    /// <summary>
    /// Splits the seconds with TimeSpan. The hour value is truncated TotalHours, so it includes
    /// whole days, while minutes, seconds and milliseconds are the component parts. For example,
    /// 75.25 seconds has 0 days and gives "00:01:15:250"; the 00 format pads numbers but does not
    /// shorten a three-digit millisecond value.
    /// </summary>
    string timeFormat(float ellapsedTime)
    {
        TimeSpan testTimer = TimeSpan.FromSeconds(ellapsedTime);
        int tDay = Mathf.FloorToInt((float)Math.Truncate(testTimer.TotalDays));
        int tHour = Mathf.FloorToInt((float)Math.Truncate(testTimer.TotalHours));
        int tMin = testTimer.Minutes;
        int tSec = testTimer.Seconds;
        int tMilli = testTimer.Milliseconds;

        string returnStr = "";

        if (tDay == 0)
            returnStr = string.Format("{0:00}:{1:00}:{2:00}:{3:00}", tHour, tMin, tSec, tMilli);
        else if (tHour == 0)
            returnStr = string.Format("{0:00}:{1:00}:{2:00}", tMin, tSec, tMilli);
        else
            returnStr = string.Format("{0:00}:{1:00}:{2:00}:{3:00}:{4:00}", tDay, tHour, tMin, tSec, tMilli);

        return returnStr;
    }
}
