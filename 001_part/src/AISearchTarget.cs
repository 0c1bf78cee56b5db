using UnityEngine;

/// <summary>
/// Target finder for AI cars: each frame it picks the nearest other car that is ahead of this one
/// and within sightDistance. Cars that can no longer be targeted have left EntityInfo.objList.
/// </summary>
public class AISearchTarget : BaseSearchTarget
{
	private EntityInfo target;
	private Transform _tr;

	void Awake()
	{
		_tr = transform;
	}

	void Update()
	{
		target = null;
		float nearestSqr = sightDistance * sightDistance;
		foreach (EntityInfo one in EntityInfo.objList)
		{
			if (one._tr == _tr)
			{
				continue;
			}
			Vector3 diff = one._tr.position - _tr.position;
			float distSqr = diff.sqrMagnitude;
			// In sight means in front: a car beside or behind is not seen.
			if (distSqr < nearestSqr && Vector3.Dot(diff, _tr.forward) > 0.0f)
			{
				nearestSqr = distSqr;
				target = one;
			}
		}
	}

	public override EntityInfo GetTarget()
	{
		return target;
	}

	public override void ClearTarget()
	{
		target = null;
	}
}
