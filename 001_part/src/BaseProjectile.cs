/*
 * Holds the settings a projectile carries: speed, range, power, force, effect level, shooter
 * instance ID, type and target. Its empty virtual Update is there for subclasses to override.
 */
using UnityEngine;

public class BaseProjectile : PropergateListener {
	
	public enum Type { KINETIC, EXPLOSION, BEAM }
	
	public GameObject decalPrefab;
	
	[HideInInspector]
	public float speed = 10.0f;
	[HideInInspector]
	public float dist = 100.0f;
	
	public float power = 10.0f;
	public float force = 10.0f;
	public int effLevel;
	
	[HideInInspector]
	public int shooterInstanceID;
	
	public Type projectileType;
	
	[HideInInspector]
	public bool isControlPlayerProjectile;
	
	[HideInInspector]
	public EntityInfo target;
	
	protected virtual void Update ()
	{
		
	}
}
