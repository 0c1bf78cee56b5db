/*
 * Spins the object about its own z axis at degTh degrees per second; each enable widens the
 * BuildCircleMesh ring fourteenfold, and Update shrinks it back.
 */
using UnityEngine;

public class rotateCircle : MonoBehaviour {
    BuildCircleMesh circleMesh;
    float width;

    public float degTh = 1;

	void Awake () {
        circleMesh = gameObject.GetComponent<BuildCircleMesh>();
        width = circleMesh.circleWidth;
    }
	
	void Start () {
	}

    void OnEnable()
    {
        circleMesh.circleWidth = width * 14f;
    }

	void Update () {
        Quaternion plus = Quaternion.Euler(0, 0, degTh * Time.deltaTime);
        transform.rotation *= plus;

        if (circleMesh.circleWidth != width)
        {
            // Moves the width toward the stored width by 352 units per second, rebuilding the mesh
            // each step.
            circleMesh.circleWidth = MwUtil.Approach(width, circleMesh.circleWidth, Time.deltaTime * 40f * 8.8f);
            circleMesh.ForceRefreshMesh();
        }
    }
}
