using UnityEngine;

public class IfNoChildrenThenDestroy : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Checked every frame; the holder destroys itself once its last child is gone.
		if( transform.childCount == 0 ) {
			
			Destroy( gameObject );
		}
	}
}
