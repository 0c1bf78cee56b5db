using UnityEngine;

public class DeactivatorOnQuality2 : MonoBehaviour {
	public MwQuality qualityThreshhold = MwQuality.High;
	// Use this for initialization
	void Awake () {
		// The reverse of DeactivatorOnQuality: hides the object when quality is strictly above the
		// threshold.
		if( QualityManager.quality > qualityThreshhold )
			gameObject.SetActiveRecursively( false );

		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
