using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sets up one race car from its data: chassis, AP, paint and weapons. The player's car takes them
/// from the save and shows its shop model until the race view takes over; a bot takes them from
/// its BotInfo. Weapons stay unable to fire until the stage activates them. In the race the car
/// picks up the items it touches; the player's car also tells the stage of its rams and overtakes.
/// </summary>
public class CustomizeCarSetting : MonoBehaviour
{
	[HideInInspector]
	public CarChasisInfo carChasisInfo;
	/// <summary>
	/// The player's shop model, shown on the car during the start; null on bots.
	/// </summary>
	[HideInInspector]
	public GameObject shopGameObject;
	[HideInInspector]
	public BaseWeaponController weaponController;
	[HideInInspector]
	public EntityInfo entityInfo;
	[HideInInspector]
	public MwHealth health;

	/// <summary>
	/// Closing speed, in metres per second, from which hitting a car is a power ram.
	/// </summary>
	const float POWER_RAM_SPEED = 20.0f;

	private BaseStage baseStage;
	/// <summary>
	/// The cars that were ahead of the player's at the last frame of the race.
	/// </summary>
	private List<EntityInfo> carsAhead = new List<EntityInfo>();

	void Start()
	{
		entityInfo = GetComponent<EntityInfo>();
		health = GetComponent<MwHealth>();
		bool isPlayer = GetComponent<IRDSCarControllInput>().GetCarPilot();
		weaponController = isPlayer ? (BaseWeaponController)GetComponent<playerWeaponController>() : GetComponent<AIWeaponController>();
		weaponController.weaponSet = new List<BaseWeapon>();
		weaponController.enableFire = false;

		CustomStageStarter stageStarter = (CustomStageStarter)FindObjectOfType(typeof(CustomStageStarter));
		baseStage = stageStarter.GetComponent<BaseStage>();
		CarDiffuseColorSetter colorSetter = GetComponent<CarDiffuseColorSetter>();

		if (isPlayer)
		{
			SetupPlayerWeapons(stageStarter);
			// Without a saved car (the tutorial) the chassis is stock: level 0, no parts.
			SCar car = SaveData.Instance.CurrentCar ?? new SCar();
			SetupHealth(car.arrUpgradeLevels[(int)CommonData.CAR_UPGRADE_TYPE.AP], CommonData.Instance.IsPowerPackage ? 1 : 0, car.listUtilIndices.ConvertAll(index =>
			{
				SItemData itemData;
				SaveData.Instance.GetItemDataByInventoryIndex(index, out itemData);
				return itemData.index;
			}));
			colorSetter.SetColor(stageStarter.playerColorNum);

			// The shop model sits on the car and is the only one drawn until the stage switches.
			shopGameObject = Instantiate(Resources.Load("carShop/" + carChasisInfo.shopPrefabName), Vector3.zero, Quaternion.identity) as GameObject;
			shopGameObject.GetComponent<CarDiffuseColorSetter>().colorNum = stageStarter.playerColorNum;
			MwUtil.AttachKeepLocal(transform, shopGameObject.transform);
			for (int i = 0; i < stageStarter.weaponPartNumList.Count; ++i)
			{
				WeaponAttacher.AttachWeapon(shopGameObject.transform, null, stageStarter.weaponPartNumList[i].weaponNum, i);
			}
			MwUtil.AllRendererEnableSet(transform, false);
			MwUtil.AllRendererEnableSet(shopGameObject.transform, true);

			GameSettings.Instance.customizeCarsetting = this;
			CameraSetting((int)GameSettings.Instance.CameraView);
			((playerWeaponController)weaponController).SetupWeaponUI();
		}
		else
		{
			BotInfo botInfo = stageStarter.botMap[GetComponent<IRDSCarControllerAI>().GetDriverName()];
			carChasisInfo = ItemManager.Instance.carSet.dataSet[botInfo.carChasisNum];
			for (int i = 0; i < botInfo.weaponNumSet.Count; ++i)
			{
				WeaponAttacher.AttachWeapon(transform, weaponController.weaponSet, botInfo.weaponNumSet[i], i);
			}
			colorSetter.SetColor(botInfo.diffuseTextureNum);
			SetupHealth(botInfo.apUpgradeLevel, 0, botInfo.utilNumSet ?? new List<int>());
		}
	}

	/// <summary>
	/// Sets the car's maximum and current AP as the garage shows them: the AP of its upgrade row (a
	/// row up with the power package), plus each AP-Up part's percent of the row at its level, rounded up.
	/// </summary>
	void SetupHealth(int apLevel, int powerPackage, List<int> utilNums)
	{
		float ap = carChasisInfo.updradeList[apLevel + powerPackage].GetValue((int)CommonData.CAR_UPGRADE_TYPE.AP);
		foreach (int utilNum in utilNums)
		{
			UtilInfo util = (UtilInfo)ItemManager.Instance.GetItemByIndex(SItemData.PART_TYPE.UTIL, utilNum);
			if (util.type == UtilInfo.Type.AP_Up)
			{
				ap += Mathf.Ceil(carChasisInfo.updradeList[apLevel].GetValue((int)CommonData.CAR_UPGRADE_TYPE.AP) * (util.value / 100.0f));
			}
		}
		health.maxHealth = ap;
		health.curHealth = ap;
	}

	void OnTriggerEnter(Collider other)
	{
		Item item = other.GetComponent<Item>();
		if (item)
		{
			item.Adapt(this);
		}
	}

	/// <summary>
	/// The player's car touching another car still in the race is a ram.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (entityInfo.isControlPlayer && EntityInfo.objList.Exists(car => car._tr == collision.transform.root))
		{
			baseStage.DoRamAttack(this, collision.relativeVelocity.magnitude >= POWER_RAM_SPEED);
		}
	}

	/// <summary>
	/// While the player races, each car that was ahead and now is not has been overtaken; a smaller
	/// position is further along the race.
	/// </summary>
	void Update()
	{
		if (!entityInfo.isControlPlayer || !entityInfo.isStartRace || entityInfo.isEndRace)
		{
			return;
		}
		float position = entityInfo.ai.GetPosition();
		List<EntityInfo> ahead = EntityInfo.objList.FindAll(car => car.ai.GetPosition() < position);
		foreach (EntityInfo car in carsAhead)
		{
			if (!ahead.Contains(car) && EntityInfo.objList.Contains(car))
			{
				baseStage.Overtake();
			}
		}
		carsAhead = ahead;
	}

	/// <summary>
	/// Mounts the current car's saved weapons, then its mines, with their upgrade levels applied,
	/// and lists them in the stage starter for the result screen.
	/// </summary>
	void SetupPlayerWeapons(CustomStageStarter stageStarter)
	{
		stageStarter.weaponPartNumList = new List<WeaponUpgradeData>();
		SCar car = SaveData.Instance.CurrentCar;
		if (car == null)
		{
			carChasisInfo = ItemManager.Instance.carSet.dataSet[stageStarter.playerCarChasisNum];
			return;
		}
		carChasisInfo = ItemManager.Instance.GetCarData(car.carUID);

		List<int> inventoryIndices = new List<int>(car.arrWeaponIndices);
		inventoryIndices.AddRange(car.arrMineIndices);
		foreach (int inventoryIndex in inventoryIndices)
		{
			CInvenData invenData;
			if (!SaveData.Instance.GetInventoryItemDataByIndex(inventoryIndex, out invenData))
			{
				continue;
			}
			int[] levels = invenData.arrUpgradeLevels;
			BaseWeapon weapon = WeaponAttacher.AttachWeapon(transform, weaponController.weaponSet, invenData.itemData.index, stageStarter.weaponPartNumList.Count);
			weapon.curBulletSpeedLevel = levels[CInvenData.UPGRADE_TYPE_BULLET_SPEED];
			weapon.curCapacityLevel = levels[CInvenData.UPGRADE_TYPE_AMMO_CAPACITY];
			weapon.curWeightLevel = levels[CInvenData.UPGRADE_TYPE_WEIGHT];
			// Sets bullet speed and ammo capacity from the levels and fills the ammo.
			weapon.AdaptUpgrade(((WeaponPartInfo)ItemManager.Instance.GetItemByIndex(invenData.itemData.type, invenData.itemData.index)).updradeList);

			stageStarter.weaponPartNumList.Add(new WeaponUpgradeData(invenData.itemData.index, weapon.curBulletSpeedLevel, weapon.curCapacityLevel, weapon.curWeightLevel));
		}
	}

	/// <summary>
	/// 0 is the third-person view and 1 the first-person one: the car's CustomCameraInfo children,
	/// in that order, give the follow camera its placement.
	/// </summary>
	public void CameraSetting(int index)
	{
		CustomCameraInfo info = GetComponentsInChildren<CustomCameraInfo>(true)[index];
		CarCameras carCameras = Camera.main.GetComponent<CarCameras>();
		carCameras.target = transform;
		carCameras.mycamera = info.cameraType;
		carCameras.yawAngle = info.yawAngle;
		carCameras.distance = info.distance;
		carCameras.height = info.height;
		carCameras.pitchAngle = info.pitchAngle;
		carCameras.rotationDamping = info.rotationDamping;
		carCameras.heightDamping = info.heightDamping;
	}
}
