/*
 * Each frame, keeps this projector a fixed height above its parent, looking straight down and
 * turned with the parent's forward. It is enabled only while the main camera is near the parent.
 */
using UnityEngine;

public class BlobShadowController : MonoBehaviour {

    Projector projector;
    Transform mainCameraTransform;
    Transform myTransform;


    public float offset = 8.246965f;
    /// <summary>
    /// Compared with the squared camera distance, so a limit of 20 units needs 400.
    /// </summary>
    public float maxDistanceSqrt = 1;
    Vector3 posTemp = new Vector3();
	// Use this for initialization
	void Start () {
        projector = GetComponent<Projector>();
        mainCameraTransform = Camera.main.transform;
        myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        myTransform.position = myTransform.parent.position + Vector3.up * offset;
        myTransform.rotation = Quaternion.LookRotation(-Vector3.up, myTransform.parent.forward);

        posTemp = mainCameraTransform.position - myTransform.parent.position;
        float disTemp = posTemp.sqrMagnitude;

        if (disTemp > maxDistanceSqrt)
        {
            projector.enabled = false;
        }
        else
        {
            projector.enabled = true;
        }
	}
}
