// The weapon prefabs' content that the game's art would give them (Resources.Load alone gives blank ones): each weapon
// model is a BaseWeapon, named as the first game weapon (uid 100 on) using it, with its firing sound and its bullet, a
// projectile; the backward weapons lay mines.
using System.Linq;
using UnityEngine;

namespace GameHost
{
	public static class Prefabs
	{
		public static void Install()
		{
			GameObject bullet = (GameObject)Resources.Load("parts/weapon/Bullet");
			bullet.AddComponent<simpleProjectile>();
			GameObject mine = (GameObject)Resources.Load("parts/weapon/Mine");
			mine.AddComponent<simpleProjectile>().isMine = true;
			foreach (WeaponPartInfo info in new WeaponPartSet().dataSet.OrderBy(part => part.Key < 100).Select(part => part.Value))
			{
				GameObject model = (GameObject)Resources.Load("parts/weapon/" + info.prefabName);
				if (model.GetComponents<BaseWeapon>().Length > 0)
				{
					continue;
				}
				BaseWeapon weapon = model.AddComponent<BaseWeapon>();
				weapon.weaponName = info.partName;
				weapon.isMineType = info.directionType == WeaponPartInfo.DirectionType.Backward;
				weapon.AimingType = weapon.isMineType ? BaseWeapon.AimType.MineAim : BaseWeapon.AimType.StaticAim;
				weapon.bulletPrefab = weapon.isMineType ? mine : bullet;
				model.AddComponent<AudioSource>().clip = new AudioClip { name = info.prefabName };
			}
		}
	}
}
