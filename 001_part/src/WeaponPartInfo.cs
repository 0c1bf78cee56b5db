using System.Collections.Generic;

/// <summary>
/// Weapon or mine definition: facing direction, upgrade ladder, the highest level of each upgrade
/// category and the model prefab name.
/// </summary>
[System.Serializable]
public class WeaponPartInfo : BasePartInfo
{
	/// <summary>
	/// Forward weapons fire ahead; backward ones are mines dropped behind.
	/// </summary>
	public enum DirectionType
	{
		Foward,
		Backward,
	}

	/// <summary>
	/// Same order as CInvenData's UPGRADE_TYPE indexes and WeaponUpgradeInfo's values.
	/// </summary>
	public enum UpradeCategory
	{
		BULLET_SPEED,
		CAPACITY,
		WEIGHT,
		MAX
	}

	public DirectionType directionType;

	/// <summary>
	/// One entry per level, level 0 first.
	/// </summary>
	public List<WeaponUpgradeInfo> updradeList;

	public int bulletSpeedLevelUpCount;
	public int capacityLevelUpCount;
	public int weightLevelUpCount;

	public string prefabName;

	public WeaponPartInfo(string name, int weight, int price, int unlockPrice, DirectionType directionType, List<WeaponUpgradeInfo> updradeList, int bulletSpeedLevelUpCount, int capacityLevelUpCount, int weightLevelUpCount, string prefabName, string imageName, string desc)
		: base(name, weight, price, unlockPrice, string.Empty, imageName, desc)
	{
		this.directionType = directionType;
		this.updradeList = updradeList;
		this.bulletSpeedLevelUpCount = bulletSpeedLevelUpCount;
		this.capacityLevelUpCount = capacityLevelUpCount;
		this.weightLevelUpCount = weightLevelUpCount;
		this.prefabName = prefabName;
	}

	/// <summary>
	/// The index order is UpradeCategory's; any other index gives 0.
	/// </summary>
	public int GetMaxUpgradeLevel(int index)
	{
		int returnValue = 0;
		switch (index)
		{
			case 0: returnValue = bulletSpeedLevelUpCount; break;
			case 1: returnValue = capacityLevelUpCount; break;
			case 2: returnValue = weightLevelUpCount; break;
			default:
			break;
		}
		return returnValue;
	}
}
