using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bullet marks on a moving object: each hit places decalPrefab at the hit point, facing along the
/// shot and parented to the object so it moves with it. Past maxDecals the oldest mark goes.
/// </summary>
public class DecalDynamicObject : MonoBehaviour
{
	public GameObject decalPrefab;
	public int maxDecals = 10;

	private Queue<GameObject> mDecals = new Queue<GameObject>();

	public void AddDecalProjector(Vector3 direction, RaycastHit hit)
	{
		GameObject decal = Instantiate(decalPrefab, hit.point, Quaternion.LookRotation(direction)) as GameObject;
		decal.transform.parent = transform;
		mDecals.Enqueue(decal);
		if (mDecals.Count > maxDecals)
		{
			Destroy(mDecals.Dequeue());
		}
	}
}
