// Stand-in for KGF's KGFOrbitCam (orbit camera): keeps its target speeds and whether rotation is on; moves no camera.
using UnityEngine;

public class KGFOrbitCam : MonoBehaviour
{
	public class Target
	{
		public float itsPositionSpeed;
		public float itsRotationSpeed;
	}

	public Target itsTarget = new Target();
	public bool rotationEnabled = true;

	public void SetRotationEnable(bool enable) { rotationEnabled = enable; }
}
