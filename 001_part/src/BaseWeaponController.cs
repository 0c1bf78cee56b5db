/*
 * Holds a list of weapons and routes control to the current one: it cycles or picks the current
 * index, starts and ends fire, and schedules activation of the current weapon through Invoke.
 * Weapons call back into it for fire permission (enableFire) and energy use. It turns selected
 * weapons toward a point or a moving target, or back to rest, moving 20 percent of the way on each
 * call. Several methods index weaponSet with curWeaponNum directly, so it must stay a valid index.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseWeaponController : MonoBehaviour 
{
    /// <summary>
    /// Appended to the look rotation when aiming. BaseWeapon.localRot, 90 degrees about the same
    /// axis, undoes it in Fire, so bullets leave along the look direction.
    /// </summary>
    static Quaternion weaponRotQuat = Quaternion.Euler(270, 0, 0);

    public List<BaseWeapon> weaponSet;

    [HideInInspector]
    public int curWeaponNum;
    /// <summary>
    /// Starts at maxWeaponEnergy; UseWeaponEnergy lowers it and floors it at 0.
    /// </summary>
    [HideInInspector]
    public float curWeaponEnergy;

    public float maxWeaponEnergy = 100.0f;
    public float weaponEnergyRechargeTime = 5.0f;
    public float curRechargeTime = 0;
    [HideInInspector]
    public float ammoPowerUpPercent = 1.0f;
    [HideInInspector]
    public float lockOnRatio = 0.0f;

    /// <summary>
    /// Gates StartFire and EndFire, and weapons read it every frame through IsEnableFire.
    /// </summary>
    public bool enableFire = false;

    protected Transform seekStartTransform;
    private Transform _tr;

    // Initialize game object
    protected void Awake()
    {
        _tr = transform;

        curWeaponNum = 0;
        curWeaponEnergy = maxWeaponEnergy;

        // The forward look rotation is the identity; WeaponAmingDefault eases selected weapons
        // back to it.
        forwardQuat.SetLookRotation(Vector3.forward);
        seekStartTransform = _tr.FindChild("SeekStart");
    }

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
    protected void Update()
    {

	}

    public bool IsEnableFire()
    {
        return enableFire;
    }

    /// <summary>
    /// Energy 3 minus 2 leaves 1; a further 2 would reach -1, which is floored to 0 and starts
    /// curRechargeTime at weaponEnergyRechargeTime.
    /// </summary>
    public void UseWeaponEnergy( float energy )
    {
        curWeaponEnergy -= energy;

        if( curWeaponEnergy <= 0 ) 
        {
            curRechargeTime = weaponEnergyRechargeTime;
            curWeaponEnergy = 0;
        }
    }

    /// <summary>
    /// Returns null for a missing or empty list; otherwise curWeaponNum must be in range.
    /// </summary>
    public BaseWeapon GetCurWeapon() 
    {
        if (weaponSet == null) 
        {
		    return null;
        }
		
		if (weaponSet.Count == 0) 
        {
            return null;
        }

        return weaponSet[curWeaponNum];
    }

    public void AllWeaponCapacityUp(float value)
    {
        if (weaponSet == null)
        {
            Debug.Log("weaponset is null ");
            return;
        }

        foreach (BaseWeapon weapon in weaponSet)
        {
            if (weapon == null)
            {
                Debug.Log("weapon is null ");
                continue;
            }
            weapon.CapacityUpByPercent(value);
        }

    }

    public void AllWeaponAmmoUp(float value)
    {
        foreach (BaseWeapon weapon in weaponSet)
        {
            weapon.FillAmmoByPercent(value);
        }
    }

    /// <summary>
    /// Ends fire on the current weapon and deselects it, then selects the next one, wrapping
    /// around: with 3 weapons, index 2 moves to 0. Lists of one or none are left alone.
    /// </summary>
    public virtual void ChangeWeapon()
    {
        if ( weaponSet.Count <= 1 )
        {
            return;
        }

        weaponSet[curWeaponNum].OnEndFire();
        weaponSet[curWeaponNum].FirstWeaponDeactivate();

        MasterAudio.PlaySound3DAtVector3AndForget("weapon_change", _tr.position);

        curWeaponNum++;

        if ( curWeaponNum >= weaponSet.Count ) {
            curWeaponNum = 0;
        }

        weaponSet[curWeaponNum].FirstWeaponActivate();
    }

    /// <summary>
    /// Ignores the current index and indexes at or beyond the list size.
    /// </summary>
    public virtual void ChangeWeapon(int weaponNum)
    {
        if (curWeaponNum == weaponNum)
            return;
        if (weaponSet.Count <= 1)
        {
            return;
        }
        if (weaponNum >= weaponSet.Count)
        {
            return;
        }
        weaponSet[curWeaponNum].OnEndFire();
        weaponSet[curWeaponNum].FirstWeaponDeactivate();

        MasterAudio.PlaySound3DAtVector3AndForget("weapon_change", _tr.position);

        curWeaponNum = weaponNum;
        if (curWeaponNum >= weaponSet.Count)
        {
            curWeaponNum = 0;
        }

        weaponSet[curWeaponNum].FirstWeaponActivate();
    }

    public void StartFire()
    {
        if (!enableFire)
            return;
        if (weaponSet == null)
            return;

        // Passes itself so the weapon can ask IsEnableFire and charge energy.
        weaponSet[curWeaponNum].OnStartFire( this );
    }

    /// <summary>
    /// Gated like StartFire; while enableFire is false, the weapon stops its own loop effects
    /// through IsEnableFire, but its firing flag stays set.
    /// </summary>
    public void EndFire()
    {
        if (!enableFire)
            return;
        if (weaponSet == null)
            return;

        weaponSet[curWeaponNum].OnEndFire();
    }

    /// <summary>
    /// Delays activation of the current weapon by time seconds.
    /// </summary>
    public void OnFirstWeaponActivate(float time)
    {
        Invoke("FirstWeaponActivate", time);
    }
    public void OnFirstWeaponDeactivate(float time)
    {
        Invoke("FirstWeaponDeactivate", time);
    }

    /// <summary>
    /// Hook run after FirstWeaponActivate; empty here.
    /// </summary>
    virtual protected void FirstWeaponActivateSet()
    {

    }

    private void FirstWeaponActivate()
    {
        if (weaponSet == null)
            return;

        if (curWeaponNum < weaponSet.Count)
        {
            weaponSet[curWeaponNum].FirstWeaponActivate();
        }

        FirstWeaponActivateSet();
    }

    private void FirstWeaponDeactivate()
    {
        if (weaponSet == null)
            return;

        weaponSet[curWeaponNum].FirstWeaponDeactivate();
    }

    public virtual float GetAverageWeaponDistance()
    {
        float result = 0;
        int selectedCount = 0;
        foreach (BaseWeapon weapon in weaponSet)
        {
            if (weapon.IsSelected)
            {
                result += weapon.range;
                selectedCount++;
            }
        }
        // The average of the selected weapons only: one selected weapon with range 100 out of 2
        // gives 100, and none selected gives 0.
        return selectedCount == 0 ? 0 : result / selectedCount;
    }

    /// <summary>
    /// Selected, unlocked, non-mine weapons turn 20 percent of the way toward pos on each call, so
    /// the turn rate depends on how often this is called.
    /// </summary>
    public void WeaponAiming( Vector3 pos )
    {
        if ( weaponSet == null )
            return;

        Vector3 direction;
        
        for ( int i = 0; i < weaponSet.Count; i++ ) 
        {
            BaseWeapon weapon = weaponSet[i];

            if ( !weapon.IsSelected )
                continue;

            if ( weapon.ignoreState )
                continue;
            if (weapon.isMineType)
                continue;

            direction = pos - weapon._tr.position;
            tempQuat.SetLookRotation(direction);
            tempQuat = tempQuat * weaponRotQuat;
            weapon._tr.rotation = Quaternion.Slerp(weapon._tr.rotation, tempQuat, 0.2f);


        }
    }

	/// <summary>
	/// A CharacterController's velocity is used first, then a Rigidbody's; a target with neither
	/// counts as still.
	/// </summary>
	Vector3 GetTargetVelocity( Transform target)
	{
        CharacterController con = target.GetComponent<CharacterController>();
        if (con)
        {
            return con.velocity;
        }
        Rigidbody rigid = target.GetComponent<Rigidbody>();
        if (rigid)
        {
            return rigid.velocity;
        }

		return Vector3.zero;
	}

    /// <summary>
    /// Leads the target by distance / (bullet speed + target speed): 100 units away, speed 50 and a
    /// target at 10 give about 1.67 s, so the aim is 16.7 units ahead. Unlike WeaponAiming,
    /// mine-type weapons are not skipped.
    /// </summary>
    public void WeaponPredictAiming( Transform target )
    {
	    Vector3 targetWorldPosition = target.position;

        Vector3 targetTempVelocity = GetTargetVelocity( target );
		float targetVelocityMag = targetTempVelocity.magnitude;

        foreach( BaseWeapon weapon in weaponSet )
        {
            if ( !weapon.IsSelected )
            {
                continue;
            }

            if ( weapon.ignoreState ) 
            {
                continue;
            }

			Vector3 targetRefposition = target.position - weapon.spawnPoint.position;

			float timeToHit = targetRefposition.magnitude / (weapon.speed + targetVelocityMag);
			Vector3 velocityAdjustedPoint = targetWorldPosition + targetTempVelocity * timeToHit;
			Vector3 targetPosition = velocityAdjustedPoint - weapon._tr.position;

            tempQuat.SetLookRotation(targetPosition);
            tempQuat = tempQuat * weaponRotQuat;

            weapon._tr.rotation = Quaternion.Slerp(weapon._tr.rotation, tempQuat, 0.2f);
        }
    }

    Quaternion forwardQuat = new Quaternion();
    public void WeaponAmingDefault()
    {
        if ( weaponSet == null )
            return;

        for ( int i = 0; i < weaponSet.Count; i++ ) 
        {
            BaseWeapon weapon = weaponSet[i];

            if ( !weapon.IsSelected )
                continue;

            if ( weapon.ignoreState )
                continue;

            weapon._tr.localRotation = Quaternion.Slerp(weapon._tr.localRotation, forwardQuat, 0.2f);
        }
    }

    /// <summary>
    /// Scratch rotation reused by the aiming methods.
    /// </summary>
    Quaternion tempQuat = new Quaternion();

    public void UnselectedWeaponAmingDefault()
    {
        if (weaponSet == null)
            return;

        tempQuat.SetLookRotation(Vector3.forward);

        foreach (BaseWeapon weapon in weaponSet)
        {
            if (weapon.IsSelected)
                continue;

            weapon._tr.localRotation = Quaternion.Slerp(weapon._tr.localRotation, forwardQuat, 0.2f);
        }
    }
}
