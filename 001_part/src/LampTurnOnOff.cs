using UnityEngine;

/// <summary>
/// Has no behaviour of its own; it marks lamp objects only.
/// </summary>
public class LampTurnOnOff : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
