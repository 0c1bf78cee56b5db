/*
 * Serializable input bindings, embedded in IRDSLevelLoadVariables and IRDSOtherPlayers so that
 * each player carries its own set. String fields name input axes and buttons, and KeyCode fields
 * name keyboard keys, each with a default that the inspector can replace.
 */
using UnityEngine;
using System;

[System.Serializable]
public class IRDSControlAsigment
{
	public string steeringAxis = "Horizontal";
	public string throttleAxis = "Vertical1";
	public string brakeAxis = "Vertical2";
	public string shiftUpButton = "ShiftUp";
	public string shiftDownButton = "ShiftDown";
	public string handbrakeButton = "Jump";
	public string clutchAxis = "Clutch";
	public string startEngineButton = "StartEngine";
	public KeyCode throttleKey = KeyCode.UpArrow;
	public KeyCode altThrottleKey = KeyCode.LeftShift;
	public KeyCode brakesKey = KeyCode.DownArrow;
	public KeyCode leftKey = KeyCode.LeftArrow;
	public KeyCode rightKey = KeyCode.RightArrow;
	public KeyCode handbrakeKey = KeyCode.Space;
	public KeyCode shiftUpKey = KeyCode.A;
	public KeyCode shiftDownKey = KeyCode.Z;
	public KeyCode clutchKey = KeyCode.S;
	public KeyCode startEngineKey = KeyCode.Q;
}
