using UnityEngine;

public class DeactivatorOnQualityHigh : MonoBehaviour {
	public MwQuality qualityThreshhold = MwQuality.High;
	// Use this for initialization
	void Awake () {
		// Hides the object at the threshold quality or above, so with the default High it shows
		// only below High.
		if( QualityManager.quality >= qualityThreshhold )
			gameObject.SetActiveRecursively( false );

		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
