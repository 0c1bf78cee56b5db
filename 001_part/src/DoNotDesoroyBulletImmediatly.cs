using UnityEngine;

/// <summary>
/// Has no behaviour of its own; other code can test whether an object carries it.
/// </summary>
public class DoNotDesoroyBulletImmediatly : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
