using UnityEngine;

public class TutorialTrigger : MonoBehaviour {
	/// <summary>
	/// Holds a tutorial event. This component never invokes it itself.
	/// </summary>
	public EventDelegate tutorialEvent = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
