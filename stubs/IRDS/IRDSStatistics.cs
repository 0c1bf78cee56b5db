// Stand-in for iRDS's IRDSStatistics (racing AI race state): the can-race flag, the lap count and the drivers. On
// the race manager's object it starts the race when that object is switched on, as the package does: it lays the
// track and makes the player's car and the AI cars named in IRDSLevelLoadVariables (game classes, reached by name).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IRDSStatistics : MonoBehaviour
{
	/// <summary>The game's own components a car prefab carries, added by name after the package's, in this order.</summary>
	public static string[] CarComponents = { "EntityInfo", "IRDSNavigateTWaypoints", "IRDSUnityCarAIController", "RankingIndicator", "MwHealth", "CarDiffuseColorSetter", "CustomizeCarSetting" };

	private static bool sCanRace;
	private static IRDSCarControllerAI sCurrentCar;
	private static readonly List<IRDSCarControllerAI> sDrivers = new List<IRDSCarControllerAI>();

	public static bool GetCanRace() { return sCanRace; }
	public static void SetCanRace(bool value) { sCanRace = value; }

	/// <summary>The laps of the race: IRDSLevelLoadVariables.laps.</summary>
	public static int GetTotalLaps()
	{
		Object level = FindObjectOfType(Engine.FindType("IRDSLevelLoadVariables"));
		return level == null ? 0 : ((dynamic)level).laps;
	}

	/// <summary>The car the race is followed on: the player's.</summary>
	public static IRDSCarControllerAI GetCurrentCar() { return sCurrentCar; }

	public IRDSCarControllerAI[] GetAllDrivers() { return sDrivers.Where(d => d != null).ToArray(); }
	public int GetCurrentCarPosition() { return sCurrentCar.racePosition; }
	public float GetCurrentCarTotalTime() { return sCurrentCar.GetTotalTime(); }
	public string GetCurrentCarTotalTimeString() { return sCurrentCar.GetTotalTimeString(); }
	public bool GetCurrentCarEndRace() { return sCurrentCar.GetEndRace(); }

	void Awake()
	{
		Component manager = GetComponents(Engine.FindType("IRDSManager")).FirstOrDefault();
		if (manager != null)
		{
			StartRace(manager);
		}
	}

	private static void StartRace(Component manager)
	{
		sDrivers.Clear();
		IRDSWPManager.MakeRing(manager.transform, 16, 100f);
		dynamic man = manager;
		if (man.areaWaypointsChange == 0f)
		{
			man.areaWaypointsChange = IRDSWPManager.areaWaypointsChange;
		}
		dynamic level = FindObjectOfType(Engine.FindType("IRDSLevelLoadVariables"));
		sCurrentCar = MakeCar((string)level.selectedCar, (string)level.playerName, true);
		foreach (AICarsDrivers driver in (AICarsDrivers[])level.carsDrivers ?? new AICarsDrivers[0])
		{
			MakeCar(driver.car, driver.driverName, false);
		}
	}

	/// <summary>Makes a car from its prefab on the grid behind the first waypoint, one place further back per car.</summary>
	private static IRDSCarControllerAI MakeCar(string prefab, string driver, bool pilot)
	{
		Transform start = IRDSWPManager.wayPointsRace[0];
		Vector3 place = start.position - start.forward * (5f + 8f * sDrivers.Count);
		GameObject car = (GameObject)Instantiate(Resources.Load(prefab), place, start.rotation);
		car.AddComponent("IRDSCarControllInput");
		if (pilot)
		{
			car.SendMessage("SetCarPilot", true);
		}
		IRDSCarControllerAI ai = car.AddComponent<IRDSCarControllerAI>();
		ai.SetDriverName(driver);
		car.AddComponent<Drivetrain>();
		car.AddComponent<Axles>();
		foreach (string component in CarComponents)
		{
			car.AddComponent(component);
		}
		sDrivers.Add(ai);
		return ai;
	}
}
