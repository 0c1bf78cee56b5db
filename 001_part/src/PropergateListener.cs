/*
 * Gives subclasses empty virtual visibility hooks to override.
 */
using UnityEngine;

public class PropergateListener : MonoBehaviour
{
	public virtual void BecameVisible()
	{
	}

	public virtual void BecameInvisible()
	{
	}
}
