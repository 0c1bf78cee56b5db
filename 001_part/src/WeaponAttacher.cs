using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mounts weapon models on a car at the joints named in JointsSet: slot 0 on joint 1, slot 1 on
/// joint 2 and so on, while backward weapons (mines) go on the rear joint 5. Each model is named
/// "WeaponSlot" + slot, so a slot can be emptied again.
/// </summary>
public static class WeaponAttacher
{
	private static JointsSet sJointsSet = new JointsSet();

	/// <summary>
	/// carRoot may be the car model or any object above it; the joint is searched below it. A
	/// model already in the slot is replaced. The weapon is added to weaponSet when one is given.
	/// </summary>
	public static BaseWeapon AttachWeapon(Transform carRoot, List<BaseWeapon> weaponSet, int weaponIndex, int slot)
	{
		WeaponPartInfo info = ItemManager.Instance.GetItemByIndex(SItemData.PART_TYPE.WEAPON, weaponIndex) as WeaponPartInfo;
		int jointNum = (info.directionType == WeaponPartInfo.DirectionType.Backward) ? 5 : slot + 1;
		Transform joint = MwUtil.FindChildRecursive(carRoot, sJointsSet.GetJointName(jointNum));

		DetachWeapon(carRoot, true, slot);

		GameObject go = Object.Instantiate(Resources.Load("parts/weapon/" + info.prefabName)) as GameObject;
		go.name = "WeaponSlot" + slot;
		go.transform.parent = joint;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;

		BaseWeapon weapon = go.GetComponent<BaseWeapon>();
		weapon.joint = joint.gameObject;
		if (weaponSet != null)
		{
			weaponSet.Add(weapon);
		}
		return weapon;
	}

	public static void DetachWeapon(Transform carRoot, bool immediate, int slot)
	{
		foreach (Transform tr in carRoot.GetComponentsInChildren<Transform>(true))
		{
			if (tr.name == "WeaponSlot" + slot)
			{
				tr.parent = null;
				if (immediate)
				{
					Object.DestroyImmediate(tr.gameObject);
				}
				else
				{
					Object.Destroy(tr.gameObject);
				}
			}
		}
	}
}
