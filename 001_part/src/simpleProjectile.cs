/*
 * Moves a projectile straight ahead each frame and raycasts along the distance it covered since
 * the last frame. On a hit it applies damage through CollisionData health, pushes rigidbodies,
 * strikes fractured chunks, and adds decals, impact effects and tremble. It dies when its
 * remaining dist drops below 0 or when it hits something. With a destroyTime it stops and hides
 * its children, except those carrying DoNotDesoroyBulletImmediatly, and is removed after that
 * delay. Pool-spawned projectiles are despawned and reset in OnEnable, while others are destroyed.
 * Subclasses can change movement and ray direction through ProcessMove, GetCollisionCheckDir and
 * PreUpdate.
 */
using UnityEngine;

public class simpleProjectile : BaseProjectile {
	[System.Serializable]
	public enum ETrembleType {
		NONE,
		WEAK,
		MEDIUM,
		STRONG
	}

	public ETrembleType trembleType = ETrembleType.WEAK;
	public float destroyTime;
	float spawnTime;
	protected Transform tr;
	protected Vector3 prevPos;
	int mask;
	int ecLayer;
	protected Vector3 startPos;
	protected Vector3 hitPos;
	protected float sqrLengthToTargetAtStartPos;
	Vector3 forward;
	public Vector3 Forward { 
		get { return forward; }
		set  {
			forward = value;
			tr.forward = value;
		}
	}
	[HideInInspector]
	public bool alreadyKilled;
	public bool isMine;
	protected bool usePool;
	ParticleSystem particle;
	[HideInInspector]
	public BaseStage baseStage;

	void Awake() {
		// The Car layer is always in the mask. When isMine is false, layers 0, 31, WaterCollider,
		// GroundProp and 21 are added. The mask is built once here, so changing isMine later does
		// not change it.
		mask = (1 << (int)GameObjectLayer.Car);

		if (!isMine) {
			mask |= (1 << 0);
			mask |= (1 << 31);
			mask |= (1 << (int)GameObjectLayer.WaterCollider);
			mask |= (1 << (int)GameObjectLayer.GroundProp);
			mask |= (1 << 21);
		}

		alreadyKilled = false;
		particle = GetComponentInChildren<ParticleSystem>();

		tr = transform;
	}
	/// <summary>
	/// This flag is set when the object receives OnSpawned, and it makes ImmediatlyDestroy hand the
	/// object back to the "Projectiles" pool and take effects from the "Effect" pool.
	/// </summary>
	void OnSpawned() {
		usePool = true;
	}

	bool destroyed = false;
	protected virtual void OnEnable() {
		tr = transform;
		forward = tr.forward;
		spawnTime = Time.time;
		// Resetting prevPos and startPos to the current position stops the first raycast from a
		// reused object from spanning back to where it last died.
		prevPos = tr.position;
		// A pooled projectile that died with a destroyTime hid its children; they show again.
		if (alreadyKilled && destroyTime != 0) {
			foreach (Transform child in transform) {
				if (!child.GetComponent<DoNotDesoroyBulletImmediatly>()) child.gameObject.SetActive(true);
			}
		}
		alreadyKilled = false;
		destroyed = false;
		if (particle) particle.enableEmission = true;

		startPos = tr.position;
	}

	private void Die()
	{
		alreadyKilled = true;
		if (destroyTime == 0) ImmediatlyDestroy();
		else {
			// Setting speed to 0 also stops the dist countdown, and Update returns early once
			// alreadyKilled is set.
			speed = 0;
			if (particle) particle.enableEmission = false;
			foreach (Transform child in transform)
			{
				DoNotDesoroyBulletImmediatly bullet = child.GetComponent<DoNotDesoroyBulletImmediatly>();
				if (bullet)
				{
				}
				else
				{
					child.gameObject.SetActive(false);
				}
			}
			// Invoke calls ImmediatlyDestroy by name after destroyTime seconds.
			Invoke("ImmediatlyDestroy", destroyTime);
		}

	}
	protected void ImmediatlyDestroy() {
		// The destroyed flag makes removal happen once even when ImmediatlyDestroy is reached more
		// than once. OnEnable clears the flag for the next pooled use.
		if (destroyed) return;

		if (usePool) PoolManager.Pools["Projectiles"].Despawn(transform);
		else Destroy(gameObject);

		destroyed = true;
		if (target)
		{
			// The transform is taken out of the target's projectileList so the target no longer
			// holds it.
			target.projectileList.Remove(tr);
		}
	}

	protected virtual void PreUpdate() {
	}
	MaterialImpactClip GetMaterialImpact(PhysicMaterial mat) {
		if (projectileType == Type.KINETIC) {
			return MaterialImpactManager.GetKineticTypeHitEffect(mat, effLevel);
		} else if (projectileType == Type.EXPLOSION) {
			return MaterialImpactManager.GetExplosionTypeHitEffect(mat, effLevel);
		} else if (projectileType == Type.BEAM) {
			return MaterialImpactManager.GetBeamTypeHitEffect(mat, effLevel);
		}
		return null;
	}

	public void MakeTremble()
	{
		// Only qualities above Medium tremble. WEAK adds weapon fire, and MEDIUM and STRONG add
		// explosions whose second argument is 0.4 and 0.9. All use range 0.6.
		if (MaterialImpactManager.Instance.currentQuality <= MwQuality.Medium) return;
		float range = 0.6f;
		if (trembleType == ETrembleType.WEAK)
		{
			TrembleManager.instance.AddWeaponFire(tr.position, 1.5f, 100.0f, range);
		}
		if (trembleType == ETrembleType.MEDIUM)
		{
			TrembleManager.instance.AddExplosion(tr.position, 0.4f, 100.0f, range);
		}
		if (trembleType == ETrembleType.STRONG)
		{
			TrembleManager.instance.AddExplosion(tr.position, 0.9f, 100.0f, range);
		}
	}
	public void MakeDestroyEffect(Vector3 pos, Quaternion rotation, PhysicMaterial mat) {
		MaterialImpactClip clip = GetMaterialImpact(mat);
		// A material with no clip, or a projectileType without a lookup, gives no effect and no
		// sound.
		if (clip == null)
			return;

		if (usePool) PoolManager.Pools["Effect"].Spawn(clip.effect.transform, pos, rotation);
		else Instantiate(clip.effect, pos, rotation);

		if (clip.audioClip != null) MasterAudio.PlaySound3DAtVector3AndForget(clip.audioClip.name, pos);
	}

	/// <summary>
	/// LookRotation(normal) points local Z along the hit normal. Multiplying by this 90-degree X
	/// rotation makes the effect's local Y point along the normal instead.
	/// </summary>
	static Quaternion localRot = Quaternion.Euler(90, 0, 0);
	protected virtual void ProcessMove() {
		tr.position += Forward * speed * Time.deltaTime;
	}
	protected virtual Vector3 GetCollisionCheckDir() {
		return tr.position - prevPos;
	}
	// For optimization
	bool isVisible = true;
	public override void BecameVisible() {
		isVisible = true;
	}
	public override void BecameInvisible() {
		isVisible = false;
	}

	
	[HideInInspector]
	public float decPowerMultiflier = 0.3f;						// power 감소 비율.

	protected virtual void Update()
	{
		PreUpdate();

		// A dying projectile waiting on destroyTime stays here without moving or colliding.
		if (alreadyKilled) return;

		ProcessMove();

		// Example: speed 100 over a 0.02 s frame takes 2 from dist. Once dist is below 0 the
		// projectile dies where it stands, and the raycast below still runs this frame.
		dist -= speed * Time.deltaTime;
		if (dist < 0) {
			hitPos = tr.position;
			Die();
		}

		Vector3 checkDir = GetCollisionCheckDir();

		float checkDist = checkDir.magnitude;
		// Dividing by the length gives a unit direction, so the ray covers exactly the segment
		// from prevPos to the new position. A zero-length move skips the check.
		if (checkDist > 0)
		{
			checkDir /= checkDist;
			RaycastHit hit;
			if (Physics.Raycast(prevPos, checkDir, out hit, checkDist, mask))
			{
				// A projectile with isMine false ignores a hit on the transform whose instance id
				// is shooterInstanceID.
				if (isMine || hit.transform.GetInstanceID() != shooterInstanceID)
				{
					
					bool should_activate = true;

					if (should_activate) {
						hitPos = hit.point;
						tr.position = hit.point;
					
						Quaternion q = Quaternion.LookRotation(hit.normal);
					
						bool playerHitted = false;

						int layer = hit.collider.gameObject.layer;
						MwHealth damagedHealth = null;
						if (layer == (int)GameObjectLayer.Car || layer == 31)
						{
							CollisionData col = hit.collider.GetComponent<CollisionData>();
							if (col)
							{
								damagedHealth = col.health;
								if (damagedHealth)
								{
									if (damagedHealth.entityInfo && damagedHealth.entityInfo.isControlPlayer)
									{
										MakeTremble();
										playerHitted = true;
									}
									// A hit on anything other than the controlled player, from a
									// projectile that isn't the player's, scales power by
									// decPowerMultiflier. Example: 10 × 0.3 = 3 damage.
									if (playerHitted == false && isControlPlayerProjectile == false) {
										power = power * decPowerMultiflier;
									}
									
									damagedHealth.OnDamage(power, checkDir, shooterInstanceID, isMine);
									if(isControlPlayerProjectile)
									{
										baseStage.HitProjectileAttack();
									}
									
								}
							}
						}

						if (layer == (int)GameObjectLayer.GroundProp && hit.rigidbody)
						{
							// Ground props get a fixed impulse of 130 along the flight direction,
							// separate from the root push below.
							hit.rigidbody.AddForceAtPosition(this.Forward * 130, hit.point, ForceMode.Impulse);
						}

						if (layer == 21)
						{
							FracturedChunk fracturedChunk = hit.collider.GetComponent<FracturedChunk>();
				
							if (fracturedChunk)
							{
								fracturedChunk.Impact(hit.point, 2, 2f, true);
							}
						}
				
						if (hit.transform.root.rigidbody) {
							if (damagedHealth) {
								// When the hit has health, the root push is scaled by its
								// antiForceRatio before being applied.
								force = force * damagedHealth.antiForceRatio;
							}
							hit.transform.root.rigidbody.AddForceAtPosition(this.Forward * force, hit.point, ForceMode.Impulse);
						}
					
						// Effects are made only while the projectile is visible. Above Medium
						// quality, every hit gets an impact effect and player-related hits also
						// get a decal. At Medium or below, only player-related hits get an effect.
						if (isVisible)
						{
							Quaternion hitRot = q * localRot;
							if (QualityManager.quality > MwQuality.Medium) {
								if (playerHitted || isControlPlayerProjectile) {
									DecalDynamicObject decal = hit.collider.GetComponent<DecalDynamicObject>();
									if (decal) {
										decal.AddDecalProjector(checkDir, hit);
									}
								}

								MakeDestroyEffect(hit.point, hitRot, hit.collider.sharedMaterial);
							} else {
								if (playerHitted || isControlPlayerProjectile) {
									MakeDestroyEffect(hit.point, hitRot, hit.collider.sharedMaterial);
								}
							}
						}

						Die();
					}
				}
			}
		}

		// This position becomes the start of next frame's ray.
		prevPos = tr.position;
	}
}
