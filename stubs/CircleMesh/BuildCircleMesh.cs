// Stand-in for BuildCircleMesh (ring mesh builder script): keeps the ring's end angle and width; builds no mesh.
using UnityEngine;

public class BuildCircleMesh : MonoBehaviour
{
	public float endAngle = 360f;
	public float circleWidth = 1f;

	public void ForceRefreshMesh() { }
}
