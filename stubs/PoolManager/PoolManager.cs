// Stand-in for PoolManager (object pools): a pool spawns a copy by Instantiate, despawns it by SetActive(false)
// and spawns a despawned copy of the same prefab again before making a new one; a spawned copy is told OnSpawned.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	private readonly Dictionary<string, SpawnPool> mPools = new Dictionary<string, SpawnPool>();

	/// <summary>A pool asked for by a name nobody made is made then.</summary>
	public SpawnPool this[string name]
	{
		get
		{
			SpawnPool pool;
			if (!mPools.TryGetValue(name, out pool))
			{
				mPools[name] = pool = new SpawnPool();
			}
			return pool;
		}
	}
}

public class SpawnPool
{
	private readonly Dictionary<Transform, Transform> mPrefabOf = new Dictionary<Transform, Transform>();
	private readonly List<Transform> mDespawned = new List<Transform>();

	public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
	{
		mDespawned.RemoveAll(t => t == null);
		Transform copy = mDespawned.Find(t => mPrefabOf[t] == prefab);
		if (copy == null)
		{
			copy = ((GameObject)Object.Instantiate(prefab.gameObject, position, rotation)).transform;
			mPrefabOf[copy] = prefab;
		}
		else
		{
			mDespawned.Remove(copy);
			copy.position = position;
			copy.rotation = rotation;
			copy.gameObject.SetActive(true);
		}
		copy.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
		return copy;
	}

	public void Despawn(Transform copy)
	{
		copy.gameObject.SetActive(false);
		if (mPrefabOf.ContainsKey(copy))
		{
			mDespawned.Add(copy);
		}
	}
}
