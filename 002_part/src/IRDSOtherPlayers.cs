/*
 * Serializable settings for one additional player, using the same field names as the player fields
 * of IRDSLevelLoadVariables and carrying its own IRDSControlAsigment bindings.
 */
using System;
using UnityEngine;

[System.Serializable]
public class IRDSOtherPlayers
{
	public string playerName;
	public Color32[] selectedCarColor;
	public bool controlDigital;
	public bool automaticGearShifting;
	public bool pitsAutoPilot;
	public bool disableDamage;
	public bool autoSteering;
	public bool autoBrake;
	public bool autoThrottle;
	[SerializeField]
	public IRDSControlAsigment controlAsigments;
	public string selectedCar = "";
	public bool automaticClutch = true;
	public bool startEngineOnStart = true;
	public string preferredCameraView = "";
}
