/*
 * Carries race setup values as inspector-editable fields: track, cars, AI drivers, assists,
 * respawn options, control bindings and settings for additional players. Awake acts only when
 * destroy is false. It then marks the object with DontDestroyOnLoad, so these values stay readable
 * after another level loads; with destroy true the object goes away with its scene.
 */
using UnityEngine;

public class IRDSLevelLoadVariables : MonoBehaviour
{
	public string[] driversNames;
	public string playerName;
	public string trackToRace = "";
	public string selectedCar = "";
	public int numberOfAiCars;
	public int levelOfAICarsMin;
	public int levelOfAICarsMax;
	public Color32[] selectedCarColor;
	public Color32[] carAiColors;
	public bool threeWideStyle;
	public int laps;
	public bool controlDigital;
	public bool automaticGearShifting;
	public bool pitsAutoPilot;
	public bool disableDamage;
	public bool autoSteering;
	public bool autoBrake;
	public bool autoThrottle;
	public bool AIcarDemo;
	public bool respwanActive = true;
	public bool respawnAtWP = true;
	public float respawnTime = 3;
	public float unstuckTime = 2;
	public bool automaticClutch = true;
	public bool startEngineOnStart = true;
	public int fuelComsumptionMultiplier = 1;
	public string preferredCameraView = "";
	public Shader[] carShader;
	public string[] shaderColorPropertyName;
	public string[] carsFolders;
	[SerializeField]
	public DriversSettings[] driverSettings;
	public bool assignCarsToAIDrivers;
	[SerializeField]
	public AICarsDrivers[] carsDrivers;
	[SerializeField]
	public IRDSControlAsigment controlAsigments;
	[SerializeField]
	public IRDSOtherPlayers[] otherPlayers;

	public bool destroy = true;
	public bool randomAIDrivers = true;
	public bool initialPreviewOnRace = true;

	void Awake()
	{
		getDestroyed( destroy );
	}
	/// <summary>
	/// Only the false case does anything; nothing here ever destroys the object explicitly.
	/// </summary>
	void getDestroyed( bool destroyOBJ )
	{
		if ( !destroyOBJ )
		{
			DontDestroyOnLoad( transform.gameObject );
		}
	}
}
