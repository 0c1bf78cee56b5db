/*
 * Caches the RankingIndicator and MwHealth found on this object's root transform when Start runs.
 */
using UnityEngine;

public class CollisionData : MonoBehaviour {

	[HideInInspector]
	public RankingIndicator rankIndicator;
	[HideInInspector]
	public MwHealth health;

	// Use this for initialization
	void Start()
	{
		rankIndicator = transform.root.GetComponent<RankingIndicator>();
		health = transform.root.GetComponent<MwHealth>();
	}
}
