using UnityEngine;

public class DeactivatorOnQuality : MonoBehaviour {
	public MwQuality qualityThreshhold = MwQuality.High;
	// Use this for initialization
	void Awake () {
		// Hides the object only when the current quality is below the threshold; at or above it
		// stays visible.
		if( QualityManager.quality < qualityThreshhold )
			gameObject.SetActiveRecursively( false );

		// Disables only this script, so the check runs a single time per load.
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
