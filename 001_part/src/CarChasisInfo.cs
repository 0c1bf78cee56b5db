/*
 * Describes one car chassis: its class, weapon and utility slot counts, prefab names, paint names,
 * upgrade list and the maximum level of each upgradable stat. The constructor passes name, weight,
 * price, image and description to BasePartInfo, with 0 and an empty string for two other base
 * arguments. It also splits the paint string into a list. GetMaxUpgradeLevel reads the stat limits
 * by the 0 to 3 index that UpgradeInfo uses for AP, acceleration, speed and grip.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

[System.Serializable]
public class CarChasisInfo : BasePartInfo
{
	/// <summary>
	/// Declared in order, so E is 0 and S is 5, and ALL and NONE follow as 6 and 7.
	/// </summary>
	public enum CAR_CLASS
	{
		E,
		D,
		C,
		B,
		A,
		S,
		ALL,
		NONE,
	}

	/// <summary>
	/// Picks the set of start camera paths: 1-3 for CPT_DEFAULT, 4-6 for CPT_ALT.
	/// </summary>
	public enum TYPE_CAM_PREVIEW_TYPE
	{
		CPT_DEFAULT,
		CPT_ALT,
	}
	
	public CAR_CLASS carClass;
	
    public int forwardWeaponCount;
    public int backwardWeaponCount;
    public int maxUtilCount;

	public string prefabName;
	public string shopPrefabName;
	
	
	public List<UpgradeInfo> updradeList;
	
	//max level..
	public int spdLevelUpCount;
	public int accelLevelUpCount;
	public int gripLevelUpCount;
	public int apLevelUpCount;
	
	public float ap = 100.0f;
	public float supportWeight = 500.0f;
	public List<string> paintList = new List<string>();
	public TYPE_CAM_PREVIEW_TYPE camPreviewType;

	public CarChasisInfo(CAR_CLASS carClass, string name, int weight, int price, float supportWeight, int forwardWeaponCount, int backwardWeaponCount, int maxUtilCount, string strPaintList, List<UpgradeInfo> updradeList, 	int spdLevelUpCount, 	int accelLevelUpCount, int gripLevelUpCount, int apLevelUpCount, int camPreviewType, string prefabName, string shopPrefabName, string imageName, string desc)
		: base(name, weight, price, 0, string.Empty, imageName, desc)
	{
		this.carClass = carClass;
		this.supportWeight = supportWeight;
		this.ap = ap;
		
        this.forwardWeaponCount = forwardWeaponCount;
        this.backwardWeaponCount = backwardWeaponCount;
        this.maxUtilCount = maxUtilCount;
		
		// Splits only on a comma followed by a space. "Red, Blue,  Green" gives Red, Blue and
		// Green after Trim, while "Red,Blue" stays one name. An empty string yields one empty
		// name, and a null string makes Regex.Split throw.
		string[] paintNames = Regex.Split(strPaintList, ", ");
		foreach(string paintName in paintNames)
		{
			paintList.Add(paintName.Trim());
		}
		
		this.spdLevelUpCount = spdLevelUpCount;
		this.accelLevelUpCount = accelLevelUpCount;
		this.gripLevelUpCount = gripLevelUpCount;
		this.apLevelUpCount = apLevelUpCount;
		// The cast does not check range, so a value other than 0 or 1 is stored as an undefined
		// enum value.
		this.camPreviewType = (TYPE_CAM_PREVIEW_TYPE)camPreviewType;
		this.prefabName = prefabName;
		this.shopPrefabName = shopPrefabName;
		this.updradeList = updradeList;
	}
	
	
	/// <summary>
	/// Any index outside 0 to 3 returns 0.
	/// </summary>
	public int GetMaxUpgradeLevel(int index)
	{
		int returnValue = 0;
		switch (index)
		{
			case 0: returnValue = apLevelUpCount; break;
			case 1: returnValue = accelLevelUpCount; break;
			case 2: returnValue = spdLevelUpCount; break;
			case 3: returnValue = gripLevelUpCount; break;
			default:
			break;
		}
		return returnValue;
	}
        
    // Use this for initialization
    void Awake()
    {

    }
	 
    // Use this for initialization
    void Start()
    {

    }
	
	
    // Update is called once per frame
    void Update()
    {

    }
}
