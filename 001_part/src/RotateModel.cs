/*
 * Spins the object about axis in local space every frame. A nonzero degreePerFrame turns it a
 * fixed step per frame; otherwise degreePerSecond is scaled by frame time, so 30 at 0.02 s gives
 * 0.6 degrees.
 */
using UnityEngine;

[AddComponentMenu("UI Scripts/Rotate Model")]
public class RotateModel : MonoBehaviour
{
	public float degreePerFrame = 0.0f;
	public float degreePerSecond = 30.0f;
	public Vector3 axis = Vector3.forward;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		Quaternion org = gameObject.transform.localRotation;
		
		Quaternion rot = new Quaternion();
		
		if(degreePerFrame == 0.0f)
		{
			rot = Quaternion.AngleAxis(degreePerSecond * Time.deltaTime, axis);
		}
		else
		{
			rot = Quaternion.AngleAxis(degreePerFrame, axis);
		}
					
		gameObject.transform.localRotation = org * rot;
	}
}
