// Stand-in for the Flock asset's LandingSpotController (landing birds): there are no birds to scare.
using UnityEngine;

public class LandingSpotController : MonoBehaviour
{
	public void ScareAll() { }
}
