using UnityEngine;

public class DeactivateBigOccluder : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Runs once at start: hides this object and all children, then stops this script so its
		// empty Update is never called.
		gameObject.SetActiveRecursively( false );		
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
