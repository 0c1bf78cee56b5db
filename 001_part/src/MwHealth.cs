using UnityEngine;

/// <summary>
/// Armour points (AP) of one car. Damage arrives already scaled by the projectile; each hit wears
/// the paint and bumper through BumperCrasher. At zero AP the car dies once: the stage and the
/// follower indicator are told, it stops being a target, and it is removed after destroyDelay
/// seconds of coasting, which also takes it out of the ranking.
/// </summary>
public class MwHealth : MonoBehaviour
{
	public float maxHealth = 100.0f;
	[HideInInspector]
	public float curHealth;
	/// <summary>
	/// Scales the knockback a hit gives this car; projectiles read it.
	/// </summary>
	public float antiForceRatio = 1.0f;
	public float destroyDelay = 3.0f;

	/// <summary>
	/// Transform instance id of the last car that hit this one; -1234 when the race removed it.
	/// </summary>
	[HideInInspector]
	public int attackerInstanceID = 0;
	[HideInInspector]
	public bool alreadyDestroyQueued = false;
	[HideInInspector]
	public EntityInfo entityInfo;

	private BumperCrasher bumperCrasher;
	private BaseStage baseStage;

	void Awake()
	{
		curHealth = maxHealth;
	}

	void Start()
	{
		entityInfo = GetComponent<EntityInfo>();
		bumperCrasher = GetComponent<BumperCrasher>();
		baseStage = (BaseStage)FindObjectOfType(typeof(BaseStage));
	}

	public float GetApRatio()
	{
		return curHealth / maxHealth;
	}

	/// <summary>
	/// Adds a percentage of the maximum, capped at the maximum; 25 on a 100 AP car adds 25.
	/// </summary>
	public void CurApUpByPercent(float percent)
	{
		curHealth = Mathf.Min(maxHealth, curHealth + maxHealth * percent / 100.0f);
		bumperCrasher.SetAPRatio(GetApRatio());
	}

	public void OnDamage(float damage, Vector3 direction, int attackerID, bool isMine)
	{
		if (alreadyDestroyQueued)
		{
			return;
		}
		attackerInstanceID = attackerID;
		curHealth = Mathf.Max(0.0f, curHealth - damage);
		bumperCrasher.SetAPRatio(GetApRatio());
		if (curHealth <= 0.0f)
		{
			Die();
		}
	}

	public void Die()
	{
		if (alreadyDestroyQueued)
		{
			return;
		}
		alreadyDestroyQueued = true;
		curHealth = 0.0f;

		entityInfo.RemoveTarget();
		baseStage.SendMessage("DestroyAtHealth", gameObject, SendMessageOptions.DontRequireReceiver);
		SendMessage("BeKilled", gameObject, SendMessageOptions.DontRequireReceiver);
		// Its follower indicator, now hidden and dropped, stops putting the car back among the followers.
		GetComponent<FollowerIndicator>().enabled = false;
		Destroy(gameObject, destroyDelay);
	}
}
