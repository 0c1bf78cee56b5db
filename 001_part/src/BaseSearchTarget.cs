using UnityEngine;

public class BaseSearchTarget : MonoBehaviour {
	
	public float sightDistance = 100.0f;
	public float aimingDistance = 50.0f;
	
	/// <summary>
	/// Null means no target; subclasses override it.
	/// </summary>
	public virtual EntityInfo GetTarget ()
	{
		return null;
	}
	
	public virtual void ClearTarget ()
	{
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
