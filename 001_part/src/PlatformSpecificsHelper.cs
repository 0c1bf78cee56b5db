/*
 * At start, scales the x and y size of each BoxCollider on this object by the local scale of the
 * first PlatformSpecifics child, and leaves z as it is.
 */
using UnityEngine;

public class PlatformSpecificsHelper : MonoBehaviour {

	
	void Start () {
		PlatformSpecifics platformSpecific = GetComponentInChildren<PlatformSpecifics>();
		if(platformSpecific != null)
		{
			BoxCollider[] boxcolliders = GetComponents<BoxCollider>();
			
			foreach(BoxCollider collider in boxcolliders)
			{
				Vector3 colSize = collider.size;
				
				colSize.x *= platformSpecific.transform.localScale.x;
				colSize.y *= platformSpecific.transform.localScale.y;
				
				collider.size = colSize;
			}
		}
	}
	
	void Update () {
	
	}
}
