/*
 * Drives an AI-owned weapon each frame. It takes the target from the AISearchTarget component,
 * aims 0.3 units above it, and turns firing on or off by comparing this frame's fire flag with the
 * last one. With a target in aiming range and enableFire set, it fires only when the forward
 * raycast is not blocked by a layer-0 object. Out of range it still aims but holds fire. With no
 * target it switches to the first mine weapon and fires it, or aims to the default position if
 * there is none.
 */
using UnityEngine;

public class AIWeaponController : BaseWeaponController
{
	AISearchTarget targetManager;
	bool oldFire;
	CRegulator regulator = new CRegulator(1.0f);
	
	int mask;
	Transform _tr;
	float aimingDistanceSqr;
	
	// Use this for initialization
	void Start () {
		_tr = transform;
		targetManager = GetComponent<AISearchTarget>();
		
		// Kept squared so Update can compare against sqrMagnitude without a square root; an
		// aimingDistance of 50 gives 2500.
		aimingDistanceSqr = targetManager.aimingDistance * targetManager.aimingDistance;
		
		mask = 0;
		mask |= 1 << (LayerMask.NameToLayer("Default") & 31);
	}
	
	bool IsSeeingTarget (EntityInfo target)
	{
		RaycastHit hit;
		// The ray follows the controller's facing, not the line to the target. It counts as
		// blocked only when it hits a layer-0 object, so a miss also returns true.
		if( Physics.Raycast(seekStartTransform.position, _tr.forward, out hit, targetManager.aimingDistance, mask) )
		{
			if(hit.transform.gameObject.layer == 0)
			{					
				return false;
			}
		}
		
		return true;
	}
	
	int GetWeaponMineNum ()
	{
		for(int i=0; i<weaponSet.Count; i++)
		{
			if(weaponSet[i].isMineType)
			{	
				return i;
			}
		}
		
		return -1;
	}
	
	bool SetWeaponToMine ()
	{
		int mineNum = GetWeaponMineNum();
		if(mineNum == -1) return false;
		
		ChangeWeapon( mineNum );
		return true;
	}
	
	void SetNonMineWeapon ()
	{
		BaseWeapon curWeapon = GetCurWeapon();
		if(curWeapon)
		{
			if(curWeapon.isMineType)
			{
				ChangeWeapon();	
			}
		}
	}

	void ProcessWeaponChange ()
	{
		BaseWeapon curWeapon = GetCurWeapon();
		if(curWeapon)
		{
			if(curWeapon.curAmmoCount == 0 
				&& !IsInvoking("WeaponFill"))
			{
				// The IsInvoking check stops a second refill being queued while one is pending.
				Invoke("WeaponFill", 10.0f);
			}
		}
	}
	
	void WeaponFill ()
	{
		BaseWeapon curWeapon = GetCurWeapon();
		if(curWeapon)
		{
			curWeapon.FillAmmoByPercent(70.0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		base.Update();
		
		if( regulator.Update(Time.deltaTime) )
		{
			ProcessWeaponChange();
		}
	
		bool fireBt = false;		
		EntityInfo target = targetManager.GetTarget();
		if( target )
		{
			SetNonMineWeapon();
			
			Vector3 tarPos = target._tr.position;
			float distanceSqr = (transform.position - tarPos).sqrMagnitude;
			
			if(distanceSqr < aimingDistanceSqr)
			{
				if(enableFire)
				{
					if(IsSeeingTarget(target))
					{
							fireBt = true;
					}
				}
			
				Vector3 aimingPos = tarPos;
				aimingPos.y += 0.3f;
				
				WeaponAiming(aimingPos);
			}
			
			else
			{
				fireBt = false;
				
				Vector3 aimingPos = tarPos;
				aimingPos.y += 0.3f;
				
				WeaponAiming(aimingPos);
			}
		}
		
		else
		{
			if(GetWeaponMineNum() == -1)
			{
				fireBt = false;
				WeaponAmingDefault();
			}
			
			else if(enableFire)
			{
				SetWeaponToMine();
				fireBt = true;
			}
		}
		
		// Edge detection, so StartFire and EndFire run once per change of state rather than every
		// frame.
		if(!oldFire && fireBt) StartFire();
		if(oldFire && !fireBt) EndFire();
		
		oldFire = fireBt;
	}
	
}
