/*
 * Drives one mounted weapon: it selects and stows the weapon through animations, fires pooled
 * projectiles at a fixed rate while the trigger is held, and runs the muzzle flash, light, sounds,
 * shells, recoil and camera shake according to quality level. A BaseWeaponController starts and
 * ends fire through OnStartFire and OnEndFire. OnStartFire stores that controller, which later
 * steps need for IsEnableFire, energy use and target search, so it must come before any shot. Each
 * LateUpdate, ProcessFire checks the trigger, selection, ammo, controller permission and the
 * select lock. It then calls FireGroupCount at most once per fireDelay, which runs one or more
 * timed FireGroup calls, each ending in Fire. ignoreState is the shared lock: ReverseSelectWeapon
 * sets it, and the IgnoreStateOff call scheduled by Invoke clears it when the animations end.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseWeapon : MonoBehaviour 
{
    /// <summary>
    /// Applied to the spawn point's rotation in Fire. It cancels the 270-degree X turn that
    /// BaseWeaponController adds when aiming, so a spawn point rotated like the weapon sends
    /// bullets along the aim line.
    /// </summary>
    static Quaternion localRot = Quaternion.Euler (90, 0, 0);


    /// <summary>
    /// When true, Start makes one flash object that is shown or hidden while firing. When false,
    /// FireGroup spawns a pooled flash for each group instead.
    /// </summary>
    public bool isMuzzleFlashLoop = true;

    public string weaponName;
    public bool autoWeaponRecoil = true;
    public GameObject bulletPrefab;
    public GameObject bulletPrefab_low;
    public GameObject muzzleFlashPrefab;
    public GameObject muzzleFlashPrefab_low;
    public GameObject shell;
    public Transform spawnPoint;
    public Transform shellPoint;
    public float fireDelay = 0.1f;
    /// <summary>
    /// Full width of the random spread in degrees: Fire offsets X and Y each by up to half of it,
    /// so 10 gives up to 5 degrees either way.
    /// </summary>
    public float coneAngle = 10.0f;
    [HideInInspector]
    public float maxConeAngle = 1.0f;
    public float damagePerSecond = 20.0f;
    public float useOfEnergyPerSecond = 20.0f;
    public float forcePerShoot = 20.0f;

    public float speed = 50.0f;
    public float range = 100.0f;
    public int ammoCount = 30;
    public float reloadTime = 8.0f;
    [HideInInspector]
    public bool ignoreState;

    public bool useAccuracyVirtual;
    public int accuracyVirtual = 80;
    /// <summary>
    /// Returns the virtual value when useAccuracyVirtual is set. Otherwise it returns how far
    /// coneAngle sits below maxConeAngle as a percentage: maxConeAngle 20 and coneAngle 10 give 50,
    /// and a cone wider than the maximum gives a negative number.
    /// </summary>
    public float Accuracy
    {
        get
        {
            float accuracy;
            if( useAccuracyVirtual ) {
                accuracy = accuracyVirtual;
            }
            else {
                accuracy = (maxConeAngle - coneAngle) / maxConeAngle * 100.0f;
            }

            return accuracy;
        }
    }
    public float AimSize = 0.3f;
    /// <summary>
    /// Set once the empty-ammo click has played, so the click plays only once per trigger press;
    /// OnStartFire clears it.
    /// </summary>
    bool isPlayEmptyAmmoSound = false;
    /// <summary>
    /// Set only in FirstWeaponActivate, by quality level; while it is false, FireGroup ejects no
    /// shells.
    /// </summary>
    bool isEnableShell;
    /// <summary>
    /// Starting at -1 lets the first rate check in ProcessFire pass at once.
    /// </summary>
    private float lastFireTime = -1.0f;

    [HideInInspector]
    public int curBulletSpeedLevel = 0;
    [HideInInspector]
    public int curCapacityLevel = 0;
    [HideInInspector]
    public int curWeightLevel = 0;
    public enum AimType 
    {
        StaticAim,
        ChasingAim,
        MineAim,
        ShotgunAim,
        BazookaAim,
        DynamicAim
    }

    public AimType AimingType;
    public float AimTime = 0.0f;


    [System.Serializable]
    public enum EWeaponType 
    {
        AMMO_TYPE, 
        BEAM_TYPE, 
        MISSILE_TYPE, 
    };
    public EWeaponType weaponType = EWeaponType.AMMO_TYPE;

    [System.Serializable]
    public enum ETrembleType
    {
        NONE,
        WEAK,
        MEDIUM,
        STRONG,
    };
    public ETrembleType trembleType = ETrembleType.NONE;

    // Trembler
    Tremble tremble = new Tremble();

    /// <summary>
    /// True between OnStartFire and OnEndFire; ProcessFire does nothing while it is false.
    /// </summary>
    [HideInInspector]
    public bool firing = false;
    /// <summary>
    /// Becomes true only when the select animations end (WeaponSelectOn), but turns false at the
    /// very start of OnDeSelect.
    /// </summary>
    private bool isSelected = false;

    private PlaySoundResult loopSoundResult;

    public bool IsSelected
    {
        get
        {
            return isSelected;
        }
    }
    /// <summary>
    /// Countdown in seconds; when it runs down from a positive value, Update refills curAmmoCount
    /// to ammoCount.
    /// </summary>
    private float curReloadTime = 0;
    [HideInInspector]
    public int curAmmoCount = 0;
    /// <summary>
    /// Looping flash instance created in Start and parented to spawnPoint; it stays null at Low
    /// quality or when isMuzzleFlashLoop is false.
    /// </summary>
    GameObject flash;


    /// <summary>
    /// Assigned by OnStartFire; ProcessFire, Fire and FireGroup call through it.
    /// </summary>
    protected BaseWeaponController weaponController;

    /// <summary>
    /// Fills the magazine and works out the energy each group costs. For example,
    /// useOfEnergyPerSecond 20 and fireDelay 0.1 give 2 per group with one group, or 0.5 per group
    /// with four, so a full cycle costs the same either way. Later changes to those fields do not
    /// update useEnerge.
    /// </summary>
    void Awake()
    {
        _tr = transform;

        curReloadTime = 0;
        curAmmoCount = ammoCount;

        useEnerge = useOfEnergyPerSecond * fireDelay / fireGroupCount;
    }
    /// <summary>
    /// Light on spawnPoint, or null at Low quality. FireGroup switches it on and ProcessFire
    /// switches it off on frames without a shot, so it blinks while firing.
    /// </summary>
    Light muzzleLight;

    /// <summary>
    /// Number of FireGroup runs per shot cycle, spaced fireBetweenTime seconds apart; damage and
    /// energy are split across them.
    /// </summary>
    public int fireGroupCount = 1;
    public float fireBetweenTime = 0;

    /// <summary>
    /// WeaponAiming leaves weapons with this flag unturned.
    /// </summary>
    public bool isMineType = false;

    public bool playCokingSound = false;
    public AudioSource cockingSoundNode;
    public float cockingSoundDelay = 0.5f;

    public void Start() 
    {
        // Without a spawn point, the weapon's own transform is used and no muzzle light is looked
        // up.
        if (spawnPoint == null) 
        {
            spawnPoint = _tr;
        }
        else 
        {
            muzzleLight = spawnPoint.GetComponent<Light>();
            if (muzzleLight)
            {
                muzzleLight.enabled = false;
            }
        }

        // The loop flash is built here from the normal prefab. At Low no loop flash exists at all,
        // so the low-quality flash prefab swapped in below only affects the pooled per-shot flash.
        if (QualityManager.quality <= MwQuality.Low)
        {
            muzzleLight = null;
        }
        else
        {
            if (muzzleFlashPrefab && isMuzzleFlashLoop)
            {
                flash = Instantiate(muzzleFlashPrefab, spawnPoint.position, Quaternion.identity) as GameObject;
                MwUtil.AttachKeepLocal( spawnPoint, flash.transform );
                flash.transform.position = spawnPoint.position;
                flash.SetActive( false );
            }

        }

        // Beam weapons always get a capacity of 100, whatever the inspector sets, and start full.
        if (weaponType == EWeaponType.BEAM_TYPE)
        {
            ammoCount = 100;
            curAmmoCount = ammoCount;
        }

        // On Low, each low-detail prefab replaces the normal one only when it is assigned.
        if( QualityManager.quality <= MwQuality.Low ) {
            if( bulletPrefab_low != null ) {
                bulletPrefab				= bulletPrefab_low;
            }
            if( muzzleFlashPrefab_low != null ) {
                muzzleFlashPrefab			= muzzleFlashPrefab_low;
            }
            muzzleLight = null;
        }

        isSelected = false;

        if (animation != null) 
        {
            animation.CrossFade("deactivate");

            // Puts the deactivate clip at the activate clip's length and samples it at once, so
            // the model starts in a pose from the deactivate clip rather than its default pose.
            float length = animation["activate"].length;
            animation["deactivate"].time = length;
            animation["deactivate"].enabled = true;
            animation.Sample();
        }

        isEnableShell = false;
    }

    /// <summary>
    /// Each upgrade level indexes the list, so every level must be below upgradeList.Count; an
    /// empty list leaves the weapon unchanged. Bullet speed and capacity come from their entries,
    /// and the magazine is refilled.
    /// </summary>
    public void AdaptUpgrade(List<WeaponUpgradeInfo> upgradeList)
    {
        if (upgradeList.Count == 0)
            return;
        float speed_ = upgradeList[curBulletSpeedLevel].bulletSpeed;
        float ammo_ = upgradeList[curCapacityLevel].capacity;
        float weight_ = upgradeList[curWeightLevel].weight;
        speed = speed_;
        ammoCount = (int)ammo_;
        curAmmoCount = ammoCount;
    }

    public void CapacityUpByPercent(float percent)
    {
        // The gain is truncated: 30 rounds at 10 percent become 33, while 5 percent gives 1.5,
        // which drops to 1, for 31. The magazine is then refilled to the new size.
        float capacity_up_temp = ammoCount * 0.01f * percent;
        int capa = (int)capacity_up_temp;
        ammoCount = ammoCount + capa;
        curAmmoCount = ammoCount;
    }

    public void FillAmmoByPercent(float percent)
    {
        // Adds a truncated share of capacity, then clamps: with capacity 30, 20 loaded and 50
        // percent, 15 is added and the result is clamped to 30.
        float ammo_up_temp = ammoCount * 0.01f * percent;
        int ammo = (int)ammo_up_temp;
        curAmmoCount = curAmmoCount + ammo;
        curAmmoCount = Mathf.Clamp(curAmmoCount, 0, ammoCount);
    }

    // 자동차가 스타트 할때 첫 웨폰의 호출(OnFitstWeaponActivate(float time), OnFirstWeaponDeactivate(float time))        
    bool isControlPlayer;


    public void FirstWeaponActivate()
    {
        // The EntityInfo lookup repeats until one is found on the root. It sets isControlPlayer
        // and, given a shell prefab and shellPoint, enables shells at High for the player only and
        // at Highest for any owner.
        if (entityInfo == null)
        {
            entityInfo = _tr.root.GetComponent<EntityInfo>();
            if (entityInfo)
            {
                isControlPlayer = entityInfo.isControlPlayer;
            }
            if (this.shell && shellPoint)
            {
                if (QualityManager.quality == MwQuality.High)
                {
                    if (isControlPlayer)
                    {
                        isEnableShell = true;
                    }
                }
                else if (QualityManager.quality == MwQuality.Highest)
                {
                    isEnableShell = true;
                }
            }
        }
        // Only an unselected weapon is toggled, so a second call does nothing.
        if (isSelected)
            return;
        ReverseSelectWeapon();
    }

    public void FirstWeaponDeactivate()
    {
        // Only a selected weapon is toggled; since OnDeSelect clears isSelected at once, a
        // repeated call returns here.
        if (!isSelected)
            return;
        ReverseSelectWeapon();
    }

	[HideInInspector]
	public Transform _tr;

    public virtual void Update()
    {
		Vector3 trembleVec = tremble.Update (Time.deltaTime);
		
		if (isSelected) {
			Quaternion localRotTemp = _tr.localRotation;

			// The tremble offset, turned by the weapon's local rotation, replaces its local
			// position, so recoil pushes along the weapon's own axes; unselected weapons keep
			// their position.
			_tr.localPosition = localRotTemp * trembleVec;
		}

        // Counts down only from a positive value; when it crosses zero, the magazine is refilled
        // in full.
        if (curReloadTime > 0) {
            curReloadTime -= Time.deltaTime;
            if (curReloadTime <= 0.0f) {
                curReloadTime = 0;
                curAmmoCount = ammoCount;
            }
        }


    }

    /// <summary>
    /// Optional extra animated object: OnSelect plays its activate clip before the weapon's clip,
    /// and OnDeSelect plays its deactivate clip after the weapon's clip.
    /// </summary>
    [HideInInspector]
    public GameObject joint = null;
    /// <summary>
    /// Fraction of fireDelay elapsed since the last shot, capped at 1: 0.05 s after a shot with
    /// fireDelay 0.1 gives 0.5.
    /// </summary>
    public float CurDelayRatio()
    {
        float delay = (Time.time - lastFireTime) / fireDelay;
        delay = Mathf.Min( 1, delay );
        return delay;
    }

    public void MakeMuzzleFlashNonLoop ()
    {
		if( muzzleFlashPrefab ) {
			PoolManager.Pools["Effect"].Spawn( muzzleFlashPrefab.transform , spawnPoint.position, spawnPoint.rotation );
		}
    }

    /// <summary>
    /// Firing runs after every Update in the frame, so rotations set in Update calls are already
    /// applied when Fire reads spawnPoint.
    /// </summary>
    void LateUpdate()
    {
        ProcessFire();
    }

    /// <summary>
    /// One group of a shot cycle: effects, muzzle light, a Fire call, a shell and an energy charge.
    /// FireGroupCount may run it several times through Invoke, and each run pays its own useEnerge
    /// share.
    /// </summary>
    public void FireGroup()
    {
        // At Medium or lower, flash, one-shot sound and camera shake happen only for the player's
        // weapon, and shake only at exactly Medium. Above Medium, flash and sound play for every
        // owner, while shake, recoil or the fire clip are for the player only.
        if (QualityManager.quality <= MwQuality.Medium)
        {
            if (isControlPlayer)
            {
                if (muzzleFlashPrefab && !isMuzzleFlashLoop)
                {
                    MakeMuzzleFlashNonLoop();
                }
                if (audio && !audio.loop)
                {
                    MasterAudio.PlaySound3DAtVector3AndForget(audio.clip.name, spawnPoint.position);
                }
                if (QualityManager.quality == MwQuality.Medium)
                {
                    if (trembleType == ETrembleType.WEAK)
                    {
                        TrembleManager.instance.AddWeaponFire(_tr.position, 2.0f, 10.0f, 0.5f);
                    }
                    else if (trembleType == ETrembleType.MEDIUM)
                    {
                        TrembleManager.instance.AddExplosion(_tr.position, 0.5f, 10.0f, 0.5f);
                    }
                    else if (trembleType == ETrembleType.STRONG)
                    {
                        TrembleManager.instance.AddExplosion(_tr.position, 1.5f, 10.0f, 0.5f);
                    }
                }
            }
        }
        else
        {
                if (muzzleFlashPrefab && !isMuzzleFlashLoop)
                {
                    MakeMuzzleFlashNonLoop();
                }
                if (audio && !audio.loop)
                {
                    MasterAudio.PlaySound3DAtVector3AndForget(audio.clip.name, spawnPoint.position);
                }

                if (isControlPlayer)
                {
                    if (trembleType == ETrembleType.WEAK)
                    {
                        TrembleManager.instance.AddWeaponFire(_tr.position, 2.0f, 10.0f, 0.5f);
                    }
                    else if (trembleType == ETrembleType.MEDIUM)
                    {
                        TrembleManager.instance.AddExplosion(_tr.position, 0.5f, 10.0f, 0.5f);
                    }
                    else if (trembleType == ETrembleType.STRONG)
                    {
                        TrembleManager.instance.AddExplosion(_tr.position, 1.5f, 10.0f, 0.5f);
                    }

                    // Recoil is a short upward tremble that Update applies to the local position;
                    // the fire clip plays only when recoil is off.
                    if (autoWeaponRecoil)
                    {
                        tremble.StartTremble(Vector3.up, 30.0f, 0.1f, 1, 200.0f, 0.3f);
                    }
                    else if (animation)
                    {
                        animation.CrossFade("fire");
                    }
                }
        }

        // Switched on for each group; ProcessFire switches it off on the next frame without a
        // shot.
        if (muzzleLight)
        {
            muzzleLight.enabled = true;
        }
        Fire();

        if (playCokingSound)
        {
            Invoke("PlayCockingSound", cockingSoundDelay);
        }

        if (isEnableShell)
        {
            Transform shellTransform = PoolManager.Pools["Shell"].Spawn(this.shell.transform, shellPoint.position, spawnPoint.rotation);
            GameObject shell = shellTransform.gameObject;
            // The shell gets the root's velocity plus an impulse of 2 pointing horizontally from
            // the root toward shellPoint: shellPoint at (1, 0.5, 0) from the root gives a push
            // along +X. The root must carry a Rigidbody.
            Vector3 throwVec = (shellPoint.transform.position - _tr.root.position);
            throwVec.y = 0.0f;
            throwVec.Normalize();
            shell.rigidbody.velocity = _tr.root.rigidbody.velocity;
            shell.rigidbody.AddForce(throwVec * 2.0f, ForceMode.Impulse);
        }

        // Energy is charged per group, after the shot, and only once a controller is known.
        if (weaponController)
        {
            weaponController.UseWeaponEnergy(useEnerge);
        }
    }

    private float useEnerge;


    public void PlayCockingSound()
    {
        MasterAudio.PlaySound3DAtVector3AndForget(cockingSoundNode.clip.name, spawnPoint.position);
    }
    public void ProcessFire()
    {
        if (!firing )
            return;

        if (!isSelected) 
            return;

        // Out of ammo: the click plays once per press and loop effects stop, but firing stays
        // true, so fire resumes if ammo returns while the trigger is held.
        if (curAmmoCount <= 0)
        {
            if (!isPlayEmptyAmmoSound)
            {
                MasterAudio.PlaySound3DAtVector3AndForget("gun_cocking", spawnPoint.position);
                isPlayEmptyAmmoSound = true;
            }
            StopLoopFX();
            return;
        }

        // Checked every frame, so disabling fire on the controller stops the loop effects even
        // without OnEndFire.
        if (!weaponController.IsEnableFire())
        {
            StopLoopFX();
            return;
        }

        // Nothing fires while a select or deselect animation is running.
        if (ignoreState)
        {
            return;
        }

        // Brings the loop flash back after it was hidden, for example when ammo or fire permission
        // returns.
        if (isMuzzleFlashLoop && flash && !flash.activeSelf)
        {
            PlayLoopFX();
        }


        // Rate limit: one cycle per fireDelay, costing one round however many groups it fires. On
        // frames in between, the muzzle light goes off.
        if (Time.time > lastFireTime + fireDelay)
        {
            FireGroupCount();

            lastFireTime = Time.time;
            curAmmoCount = Mathf.Max(0, curAmmoCount -= 1);
        }
        else if (muzzleLight)
        {
            muzzleLight.enabled = false;
        }
    }

    /// <summary>
    /// With more than one group, FireGroup is run through Invoke at 0, fireBetweenTime, twice
    /// fireBetweenTime and so on: 3 groups 0.05 s apart fire at 0, 0.05 and 0.1 s.
    /// </summary>
    public void FireGroupCount()
    {
        if (fireGroupCount == 1)
        {
            FireGroup();
        }
        else
        {
            float timeTemp = 0;
            for (int i = 0; i < fireGroupCount; i++)
            {
                Invoke("FireGroup", timeTemp);
                timeTemp += fireBetweenTime;
            }
        }
 
    }

    // 누를때마다 선택 해제가 된다. 
    public bool ReverseSelectWeapon()
    {
        // While a toggle is in progress, returns false and changes nothing. Otherwise it locks,
        // starts the select or deselect sequence and returns true; the IgnoreStateOff call that
        // sequence schedules lifts the lock.
        if (ignoreState)
            return false; 
        
        ignoreState = true;
        
        if (!isSelected) 
        {
            OnSelect();
        }
        else 
        {
            OnDeSelect();
        }

        return true;
    }

    /// <summary>
    /// The joint's clip plays first, and the weapon's activate clip starts when it ends; the weapon
    /// is selected and unlocked after both. For example, activate 0.5 s and joint 0.3 s start the
    /// weapon clip at 0.3 s and select at 0.8 s. Without a joint, the weapon clip starts now.
    /// </summary>
    public virtual void OnSelect()
    {
        MasterAudio.PlaySound3DAtVector3AndForget("weaponEnable", _tr.position);
        float animLen = 0;
        if (animation != null) 
        {
            animLen = animation["activate"].length;
        }
        else 
        {
            animLen = 0;
        }

        if( joint && joint.animation != null ) {
            joint.animation.CrossFade( "activate" );
            float length = joint.animation["activate"].length;
            Invoke( "WeaponActivateAnimation", length );
            animLen += length;
        }
        else {
            WeaponActivateAnimation();
        }

        Invoke("IgnoreStateOff", animLen);
        Invoke("WeaponSelectOn", animLen);
    }

    /// <summary>
    /// Reverse order of OnSelect: loop effects stop and isSelected clears at once, so firing halts.
    /// The weapon's deactivate clip plays first, then the joint's, and the lock lifts when both are
    /// done.
    /// </summary>
    public virtual void OnDeSelect()
    {
        StopLoopFX();

        MasterAudio.PlaySound3DAtVector3AndForget("weaponEnable", _tr.position);
        float animLen = 0;
        if (animation != null) 
        {
            animLen = animation["deactivate"].length;
        }
        else 
        {
            animLen = 0;
        }

        WeaponDeactivateAnimation();

        if( joint && joint.animation != null ) {
            float length = joint.animation["deactivate"].length;
            Invoke( "JointDeactivateAnimation", animLen );
            animLen += length;
        }

        isSelected = false;

        Invoke("IgnoreStateOff", animLen);
    }

    public void JointDeactivateAnimation()
    {
        joint.animation.CrossFade( "deactivate" );
    }

    public void WeaponActivateAnimation()
    {
        if (animation != null) {
            animation.CrossFade("activate");
        }
    }

    public void WeaponDeactivateAnimation()
    {
        if (animation != null) {
            animation.CrossFade("deactivate");
        }
    }

    public void WeaponSelectOn()
    {
        isSelected = true;
    }

    public void IgnoreStateOn()
    {
        ignoreState = true;
    }

    public void IgnoreStateOff()
    {
        ignoreState = false;
    }

    /// <summary>
    /// One shot: the bullet leaves the spawn point along the barrel (the aimed model's axis turned by localRot), off by
    /// up to half the cone each way, and carries its shooter's car, the searched target and this shot's share of the
    /// damage, as simpleProjectile reads them.
    /// </summary>
    public virtual void Fire()
    {
        Quaternion rot = spawnPoint.rotation * localRot * Quaternion.Euler(Random.Range(-0.5f, 0.5f) * coneAngle, Random.Range(-0.5f, 0.5f) * coneAngle, 0f);
        Transform bullet = PoolManager.Pools["Projectiles"].Spawn(bulletPrefab.transform, spawnPoint.position, rot);
        simpleProjectile projectile = bullet.GetComponent<simpleProjectile>();
        projectile.speed = speed;
        projectile.dist = range;
        // Splits one cycle's damage across its groups: damagePerSecond 20, fireDelay 0.1 and one
        // group give 2 per bullet; with four groups, each bullet carries 0.5.
        projectile.power = damagePerSecond * fireDelay / fireGroupCount;
        projectile.force = forcePerShoot;
        projectile.shooterInstanceID = _tr.root.GetInstanceID();
        projectile.isControlPlayerProjectile = isControlPlayer;
        projectile.baseStage = (BaseStage)FindObjectOfType(typeof(BaseStage));
        // The target comes from the BaseSearchTarget on the controller's object, and the bullet is
        // added to that target's projectileList.
        projectile.target = weaponController.GetComponent<BaseSearchTarget>().GetTarget();
        if (projectile.target)
        {
            projectile.target.projectileList.Add(bullet);
        }
    }

    /// <summary>
    /// firing is set before the checks, so a press made while unselected, empty or not permitted
    /// still fires once ProcessFire sees the conditions met; only the loop effects wait.
    /// </summary>
    public virtual void OnStartFire( BaseWeaponController wc )
    {
        weaponController = wc;
        
        firing = true;
		isPlayEmptyAmmoSound = false;
        if (!isSelected)
        {
            Debug.Log("Not yet select weapon!!!");
            return;
        }

        if (curAmmoCount == 0)
        {
            return;
        }

        if (!weaponController.IsEnableFire())
        {
            return;
        }

        PlayLoopFX();
    }

    /// <summary>
    /// Clearing firing stops ProcessFire; groups already scheduled by Invoke are not touched here.
    /// </summary>
    public virtual void OnEndFire()
    {
        firing = false;

        StopLoopFX();
    }

    protected EntityInfo entityInfo;
	private PlaySoundResult testResult;
	void test1(){
		Debug.Log ("test1");
		testResult = MasterAudio.PlaySound3DAtVector3(audio.clip.name, new Vector3(0, 0, 0) );
		if (testResult == null)
				Debug.Log ("null 1");
	}

	void test1stop(){
		Debug.Log ("test1stop");
		if (testResult != null)
			testResult.ActingVariation.Stop ();
	}

	PlaySoundResult testResult2;
	void test2(){
		Debug.Log ("test2");
		testResult2 = MasterAudio.PlaySound3DAtVector3(audio.clip.name, new Vector3(0, 0, 0) );
		if (testResult2 == null)
			Debug.Log ("null 2");
	}
	
	void test2stop(){
		Debug.Log ("test2stop");
		if (testResult2 != null)
			testResult2.ActingVariation.Stop ();
	}
    /// <summary>
    /// The flash animation restarts only when the flash was hidden. The loop sound follows
    /// MaterialImpactManager's quality: at Medium or lower only the player's weapon loops. Above
    /// Medium, the player's loop may stop voices so it can play, and other weapons loop only while
    /// no player loop is flagged.
    /// </summary>
    private void PlayLoopFX()
    {
        if (flash)
        {
            if (!flash.activeSelf)
            {
                AnimateMuzzleFlash animate = flash.GetComponent<AnimateMuzzleFlash>();
                if (animate)
                {
                    animate.AnimatePlay();
                }
            }
            flash.SetActiveRecursively(true);
        }

        if (MaterialImpactManager.Instance.currentQuality <= MwQuality.Medium)
        {
            // entityInfo is read here, so FirstWeaponActivate must have found an EntityInfo before
            // fire starts.
            if (audio && audio.loop && entityInfo.isControlPlayer)
            {
                // Kept, so StopLoopFX can stop the loop when the trigger is released.
                loopSoundResult = MasterAudio.PlaySound3DFollowTransform(audio.clip.name, _tr);
            }
        }
        else
        {
            if (audio && audio.loop)
            {
                if (entityInfo.isControlPlayer)
                {
                    MasterAudio.AudioGroupInfo group = MasterAudio.GetGroupInfo(audio.clip.name);

                    // When all the group's sources are playing, the last one is stopped to free a voice.
                    int playingCount = 0;
                    for (int i = 0; i < group.Sources.Count; i++)
                    {
                        MasterAudio.AudioInfo info = group.Sources[i];

                        if (info.Source.isPlaying)
                        {
                            playingCount++;
                        }
                    }
                    if (group.Sources.Count == playingCount)
                    {
                        // If the group has no sources, playingCount - 1 is -1 and this indexes out
                        // of range.
                        group.Sources[playingCount - 1].Variation.Stop();
                    }

                    
                    loopSoundResult = MasterAudio.PlaySound3DFollowTransform(audio.clip.name, _tr);

                    // If playing still fails, every variation in the group is stopped and the play
                    // is retried once.
                    if (loopSoundResult == null)
                    {
                        for (int i = 0; i < group.Sources.Count; i++)
                        {
                            MasterAudio.AudioInfo info = group.Sources[i];
                            info.Variation.Stop();
                        }

                        loopSoundResult = MasterAudio.PlaySound3DFollowTransform(audio.clip.name, _tr);
                    }

                    // Static flag shared by every entity; while it is set, non-player weapons
                    // above Medium skip their loop sound.
                    EntityInfo.isPlayControlPlayerLoopSound = true;
                }
                else
                {
                    if (!EntityInfo.isPlayControlPlayerLoopSound)
                    {
                        loopSoundResult = MasterAudio.PlaySound3DFollowTransform(audio.clip.name, _tr);
                    }
                    else
                    {
                        loopSoundResult = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// ProcessFire calls this every frame while out of ammo or not permitted. Each call hides the
    /// flash, stops any loop sound, clears the shared player-loop flag for the player's weapon and
    /// turns off the light.
    /// </summary>
    private void StopLoopFX()
    {
        if (flash)
        {
            AnimateMuzzleFlash animate = flash.GetComponent<AnimateMuzzleFlash>();
            if (animate)
            {
                animate.AnimateStop();
            }
            flash.active = false;
            flash.SetActiveRecursively( false );
        }

		if (audio && audio.loop) {
            if (loopSoundResult != null)
            {
                loopSoundResult.ActingVariation.Stop();
            }

            if (entityInfo != null && entityInfo.isControlPlayer)
            {
                EntityInfo.isPlayControlPlayerLoopSound = false;
            }
		}
		
        if (muzzleLight)
        {
            muzzleLight.enabled = false;
        }
    }
}
