using UnityEngine;

/// <summary>
/// Per-camera settings for following a car, selected by cameraType.
/// </summary>
public class CustomCameraInfo : MonoBehaviour {

    public CarCameras.Cameras cameraType;
    public float yawAngle;
    public float distance = 10f;
    public float height = 2.5f;
    public float pitchAngle = -2.5f;
    public float rotationDamping = 3f;
    public float heightDamping = 2f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
