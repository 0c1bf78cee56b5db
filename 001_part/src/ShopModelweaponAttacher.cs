using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On a shop car model: mounts the weapons in weaponPartNumList, slot by slot in list order. The
/// list is set right after the model is made, so the weapons are mounted in Start.
/// </summary>
public class ShopModelweaponAttacher : MonoBehaviour
{
	[HideInInspector]
	public List<WeaponUpgradeData> weaponPartNumList;

	void Start()
	{
		if (weaponPartNumList == null)
		{
			return;
		}
		for (int i = 0; i < weaponPartNumList.Count; ++i)
		{
			WeaponAttacher.AttachWeapon(transform, null, weaponPartNumList[i].weaponNum, i);
		}
	}
}
