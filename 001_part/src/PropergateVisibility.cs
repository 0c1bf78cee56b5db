using UnityEngine;

/// <summary>
/// Put on the object that has the renderer: passes the engine's visibility calls up to the
/// PropergateListener scripts on it and on its parents.
/// </summary>
public class PropergateVisibility : MonoBehaviour
{
	void OnBecameVisible()
	{
		SendMessageUpwards("BecameVisible", null, SendMessageOptions.DontRequireReceiver);
	}

	void OnBecameInvisible()
	{
		SendMessageUpwards("BecameInvisible", null, SendMessageOptions.DontRequireReceiver);
	}
}
