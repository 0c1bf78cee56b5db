/*
 * When any collider enters this object's trigger, ScareAll is called on the assigned
 * LandingSpotController, if one is set.
 */
using UnityEngine;

public class BirdScareCol : MonoBehaviour {

    public LandingSpotController spotController;
	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (spotController)
        {
            spotController.ScareAll();
        }
    }
}
