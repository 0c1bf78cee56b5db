using UnityEngine;

/// <summary>
/// Holds the player name and chassis name for one controlled car.
/// </summary>
public class ControlPlayerData : MonoBehaviour {

    public string playerName;
    public string carChasisName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
