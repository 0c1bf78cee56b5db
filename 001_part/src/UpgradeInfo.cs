/// <summary>
/// Holds the stat values and costs of one car upgrade step, plus helpers that read them by a shared
/// index: 0 AP, 1 acceleration, 2 speed, 3 grip. GetTypeString and GetUnitString give the label and
/// unit for an index, and GetValue and GetCost give its value and price. For speed, GetValue and
/// GetUnitString read the same GameSettings speed unit, so the number and unit shown match. Power
/// and torque are stored but have no index. WeaponUpgradeInfo applies the same index pattern to
/// three weapon stats.
/// </summary>
public struct UpgradeInfo
{
	public UpgradeInfo(float power, int powerCost, float torque, int torqueCost, float speed, int speedCost, float grip, int gripCost, float acceleration, int accelerationCost, int ap, int apCost)
	{
		this.power = power;
		this.powerCost = powerCost;
		this.torque = torque;
		this.torqueCost = torqueCost;
		this.speed = speed;
		this.speedCost = speedCost;
		this.grip = grip;
		this.gripCost = gripCost;
		this.acceleration = acceleration;
		this.accelerationCost = accelerationCost;
		this.ap = ap;
		this.apCost = apCost;
	}
	
	
	/// <summary>
	/// Only AP is a fixed label. The other three go through Localization keys, and an unknown index
	/// gives "ERROR".
	/// </summary>
	public static string GetTypeString(int index)
	{
		string returnString = string.Empty;
		
		switch (index)
		{
			case (0): returnString = "AP"; break;
			case (1): returnString = Localization.Get("LB_ACCELERATION"); break;
			case (2): returnString = Localization.Get("LB_SPEED"); break;
			case (3): returnString = Localization.Get("LB_GRIP"); break;
			default:
				returnString = "ERROR";
			break;
		}
		
		return returnString;
	}
	
	/// <summary>
	/// For speed, the unit string follows GameSettings; a SpeedUnit other than KMPH or MPH gives an
	/// empty string.
	/// </summary>
	public static string GetUnitString(int index)
	{
		// Index 0 has no unit and index 3 shows Gs. An unknown index gives "ERROR", unlike
		// GetValue and GetCost, which give 0.
		string returnString = string.Empty;
		
		switch (index)
		{
			case (0): returnString = string.Empty; break;
			case (1): returnString = "s"; break;
			case (2): 
			{
				if (GameSettings.Instance.SpeedUnit == GameSettings.SPEED_UNIT.KMPH)
					returnString = "km/h";
				else if (GameSettings.Instance.SpeedUnit == GameSettings.SPEED_UNIT.MPH)
					returnString = "mph";
			}
			break;
			case (3): returnString = "Gs"; break;
			default:
				returnString = "ERROR";
			break;
		}
		
		return returnString;
	}
	
	/// <summary>
	/// Speed is returned as stored under KMPH. Under MPH it is divided by 1.609344 and rounded, so
	/// 200 shows as 124. Under any other unit, the result stays 0.
	/// </summary>
	public float GetValue(int index)
	{
		float returnValue = 0.0f;
		
		switch (index)
		{
			case (0): returnValue = ap; break;
			case (1): returnValue = acceleration; break;
			case (2): 
			{
				if (GameSettings.Instance.SpeedUnit == GameSettings.SPEED_UNIT.KMPH)
					returnValue = speed;
				else if (GameSettings.Instance.SpeedUnit == GameSettings.SPEED_UNIT.MPH)
					returnValue = UnityEngine.Mathf.Round(speed / 1.609344f);
			}
			break;
			case (3): returnValue = grip; break;
			default:
			break;
		}
		
		return returnValue;
	}
	
	
    public float power;
    public int powerCost;
    public float torque;
    public int torqueCost;
    public float speed;
    public int speedCost;
    public float grip;
    public int gripCost;
    public float acceleration;
    public int accelerationCost;
    public int ap;
    public int apCost;
	
	/// <summary>
	/// Uses the same index order as GetValue. Unknown indexes cost 0.
	/// </summary>
	public int GetCost(int index)
	{
		int returnValue = 0;
		
		switch (index)
		{
			case (0): returnValue = apCost; break;
			case (1): returnValue = accelerationCost; break;
			case (2): returnValue = speedCost; break;
			case (3): returnValue = gripCost; break;
			default:
			break;
		}
		
		return returnValue;
	}
}

/// <summary>
/// Values and costs for one weapon upgrade step. The index methods share the order of
/// WeaponPartInfo.UpradeCategory: 0 bullet speed, 1 capacity, 2 weight.
/// </summary>
public struct WeaponUpgradeInfo
{
	public WeaponUpgradeInfo(int bulletSpeed, int bulletSpeedCost, int capacity, int capacityCost, int weight, int weightCost)
	{
		this.bulletSpeed = bulletSpeed;
		this.bulletSpeedCost = bulletSpeedCost;
		this.capacity = capacity;
		this.capacityCost = capacityCost;
		this.weight = weight;
		this.weightCost = weightCost;
	}

	public int bulletSpeed;
	public int bulletSpeedCost;
	public int capacity;
	public int capacityCost;
	public int weight;
	public int weightCost;

	/// <summary>
	/// Unknown indexes give 0.
	/// </summary>
	public int GetValue(int index)
	{
		int returnValue = 0;

		switch (index)
		{
			case (0): returnValue = bulletSpeed; break;
			case (1): returnValue = capacity; break;
			case (2): returnValue = weight; break;
			default:
			break;
		}

		return returnValue;
	}

	/// <summary>
	/// Uses the same index order as GetValue. An unknown index costs 0, so callers cannot tell it
	/// from a free upgrade.
	/// </summary>
	public int GetCost(int index)
	{
		int returnValue = 0;

		switch (index)
		{
			case (0): returnValue = bulletSpeedCost; break;
			case (1): returnValue = capacityCost; break;
			case (2): returnValue = weightCost; break;
			default:
			break;
		}

		return returnValue;
	}
}
