/*
 * Sets up and runs a race stage. Awake reads the current track's data to pick the game mode, lap
 * count and weapon delay, and keeps one terrain set according to quality. It also writes the
 * player and bot cars into IRDSLevelLoadVariables and locates the UI it needs, with racing held
 * off. Start gives the cars the default cubemap and sets camera cull distances. StartRace lets
 * everyone drive, then Update counts down the weapon delay and, at zero, enables firing for every
 * entity once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Serializable so entries of weaponPartNumList are stored and edited as plain fields in the
/// inspector.
/// </summary>
[Serializable]
public struct WeaponUpgradeData
{
    public int weaponNum;
    public int bulletSpeedLevel;
    public int capacityLevel;
    public int weightLevel;

    public WeaponUpgradeData(int weaponNum, int bulletSpeedLevel, int capacityLevel, int weightLevel)
    {
        this.weaponNum = weaponNum;
        this.bulletSpeedLevel = bulletSpeedLevel;
        this.capacityLevel = capacityLevel;
        this.weightLevel = weightLevel;
    }
}

public class CustomStageStarter : MonoBehaviour
{
    public enum GameMode
    {
        BATTLE_RACE,
        SPEED_RACE,
        /// <summary>
        /// 마지막 사람 남을때까지 싸우면서 달림. 탑승 위치에서 출발. 무기는 많이 나감.
        /// </summary>
        LASTMAN_STAND_BATTLE,

        /// <summary>
        /// 시작점에서 제일 멀리감. 제일 늦게 도착하면 탈락. 무기는 전무.
        /// </summary>
        LASTMAN_STAND,
    }

    public IRDSManager manager;
    public GameMode gameMode = GameMode.BATTLE_RACE;
    public float racingStartTime = 3f;
    public float weaponStartTime = 5f;
    public bool isNight = false;
    /// <summary>
    /// Seconds left before weapons unlock. It is copied from weaponStartTime after the delay is
    /// chosen in Awake, and Update counts it down.
    /// </summary>
    private float curWeaponStartTime;
    public string playerName;
    public int playerColorNum = 0;
    public int playerCarChasisNum = 0;
    public List<WeaponUpgradeData> weaponPartNumList;
    public List<int> utilPartNumList;

    public int spdUpgradeLevel;
    public int accUpgradeLevel;
    public int gripUpgradeLevel;
    public int apUpgradeLevel;
    public int botStartIndex = 0;
    public int botCount = 0;
    public int totalLaps = 2;
    /// <summary>
    /// Bot data keyed by driver name, filled by EnemyCarSetting with one entry for each bot given
    /// to the level.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, BotInfo> botMap = new Dictionary<string, BotInfo>();

    Transform raceTimeViewer;
    IRDSLevelLoadVariables level;

    SettingsMenuEx settingsMenu;

    UILabel weaponLimitLabel;
    Transform mTrRootFireButton;
    Transform mTRFireButton;

    /// <summary>
    /// Latches after the first unlock, so the OnFirstWeaponActivate broadcast and the fire-button
    /// intro each happen once.
    /// </summary>
    bool isWeaponActivate = false;

    private bool suspendWeaponStartTimeForTutorial = false;
    /// <summary>
    /// While true, Update still shows the countdown but does not decrease it. Awake clears it on
    /// each load.
    /// </summary>
    public bool SuspendWeaponStartTimeForTutorial
    {
        get
        {
            return suspendWeaponStartTimeForTutorial;
        }
        set
        {
            suspendWeaponStartTimeForTutorial = value;
        }
    }

    void Awake()
    {
        Application.targetFrameRate = 30;

        SuspendWeaponStartTimeForTutorial = false;

        TrackInfo trackData = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
        // Without track data for the current stage, the inspector values for mode, laps and bot
        // range stay in use.
        if (trackData != null)
        {
            botStartIndex = trackData.botStartIndex;
            botCount = trackData.botCount;

            // Elimination modes use 99 laps, so the race is not ended by laps in practice. NORMAL and
            // unknown types fall back to a battle race.
            switch (trackData.raceType)
            {
                case TrackInfo.RACE_TYPE.NORMAL:
                case TrackInfo.RACE_TYPE.BATTLE_RACE:
                default:
                    {
                        gameMode = GameMode.BATTLE_RACE;
                        totalLaps = trackData.lapCount;
                    }
                    break;
                case TrackInfo.RACE_TYPE.SPEED:
                    {
                        gameMode = GameMode.SPEED_RACE;
                        totalLaps = trackData.lapCount;
                    }
                    break;
                case TrackInfo.RACE_TYPE.ELIMINATION:
                    {
                        gameMode = GameMode.LASTMAN_STAND;
                        totalLaps = 99;
                    }
                    break;
                case TrackInfo.RACE_TYPE.LAST_MAN_STANDING:
                    {
                        gameMode = GameMode.LASTMAN_STAND_BATTLE;
                        totalLaps = 99;
                    }
                    break;
            }

            
        }

        // Weapon delay precedence is LASTMAN_STAND_BATTLE at 10 s, then tutorial at 5 s, then 30 s
        // for any stage with track data. Otherwise the inspector value remains.
        if (gameMode == GameMode.LASTMAN_STAND_BATTLE)
        {
            weaponStartTime = 10f;
        }
        else if(CommonData.Instance.TutorialMode)
        {
            weaponStartTime = 5f;
        }
        else if(trackData != null)
        {
            weaponStartTime = 30f;
        }
        curWeaponStartTime = weaponStartTime;

        isWeaponActivate = false;

        level = (IRDSLevelLoadVariables)FindObjectOfType(typeof(IRDSLevelLoadVariables));
        // Racing stays disabled so that Update does nothing until StartRace turns it on.
        IRDSStatistics.SetCanRace(false);

        // Quality Low or below, or a scene with no medium terrains, keeps terrainHigh. Otherwise
        // the medium set replaces it.
        if (QualityManager.quality <= MwQuality.Low)
        {
            UseHighTerrain();
        }
        else
        {
            if (terrainMediumArray.Length == 0)
            {
                UseHighTerrain();
            }
            else
            {
                UseSubTerrain();
            }
        }

        GC.Collect();

        // Both methods write into level, so they run after it is found. The manager is switched on
        // only after the cars and laps are in place.
        PlayerCarSetting();
        EnemyCarSetting();

        // LASTMAN_STAND_BATTLE gets 100 laps in the level, one more than the 99 stored in
        // totalLaps.
        if (gameMode == GameMode.LASTMAN_STAND_BATTLE)
        {
            level.laps = 100;
        }
        else
        {
            level.laps = totalLaps;
        }
        if (manager)
        {
            manager.gameObject.SetActive(true);
        }

        UIRoot uiRoot = (UIRoot)FindObjectOfType(typeof(UIRoot));
        if (uiRoot)
        {
            Transform weaponLimitLabelTransform = MwUtil.FindChildRecursive(uiRoot.transform, "WeaponLimitLabel");
            if (weaponLimitLabelTransform)
            {
                weaponLimitLabel = weaponLimitLabelTransform.GetComponent<UILabel>();
            }

            Transform speedTrans = MwUtil.FindChildRecursive(uiRoot.transform, "SpeedMeterUnit");
            if (speedTrans)
            {
                UILabel speedLabel = speedTrans.GetComponent<UILabel>();
                speedLabel.text = GameSettings.Instance.SpeedUnit == GameSettings.SPEED_UNIT.MPH ? "mph" : "kph";
            }

            raceTimeViewer = MwUtil.FindChildRecursive(uiRoot.transform, "LabelRaceTime");

			// Tablet and non-tablet layouts use differently named fire-button roots. The chosen
			// root is activated here and its FireButton child is cached.
			bool isTablet = NativeFunctions.IsPad();

			if(!isTablet)
			{
				mTrRootFireButton = MwUtil.FindChildRecursive(uiRoot.transform, "RootFireButton");
			}
			else
			{
				mTrRootFireButton = MwUtil.FindChildRecursive(uiRoot.transform, "RootFireButtonTablet");
			}

            NGUITools.SetActive(mTrRootFireButton.gameObject, true);
            mTRFireButton = MwUtil.FindChildRecursive(mTrRootFireButton, "FireButton");
        }

        TrembleManager.instance.scale = 0.2f;
    }

    /// <summary>
    /// Gives terrainHigh the shared physics material and removes every medium terrain. Each one is
    /// deactivated and then destroyed immediately, so it is gone within this frame.
    /// </summary>
    void UseHighTerrain()
    {
        if (terrainHigh)
        {
            terrainHigh.terrainData.physicMaterial = terrainMaterial;
        }

        foreach (Terrain terrain in terrainMediumArray)
        {
            if (terrain.lightmapIndex < LightmapSettings.lightmaps.Length)
            {
                LightmapSettings.lightmaps[terrain.lightmapIndex] = null;
            }
            terrain.gameObject.SetActive(false);
            DestroyImmediate(terrain.gameObject);
        }
    }

    /// <summary>
    /// The reverse of UseHighTerrain: terrainHigh is destroyed and each medium terrain gets the
    /// physics material. Null entries in the array are skipped here.
    /// </summary>
    void UseSubTerrain()
    {
        if (terrainHigh)
        {
            if (terrainHigh.lightmapIndex < LightmapSettings.lightmaps.Length)
            {
                LightmapSettings.lightmaps[terrainHigh.lightmapIndex] = null;
            }
            terrainHigh.gameObject.SetActive(false);
            DestroyImmediate(terrainHigh.gameObject);
        }
        foreach (Terrain terrain in terrainMediumArray)
        {
            if (terrain)
            {
                terrain.terrainData.physicMaterial = terrainMaterial;
            }
        }
    }
    public PhysicMaterial terrainMaterial;
    public Terrain terrainHigh;
    public Terrain[] terrainMediumArray;

    public Cubemap defaultCarCubeMap;

    /// <summary>
    /// Picks the player's chassis. A saved current car uses its item data, its saved or random
    /// paint and the social user name. Without one, playerCarChasisNum indexes a fresh
    /// CarChasisPartSet and the inspector name stays.
    /// </summary>
    void PlayerCarSetting()
    {
        CarChasisInfo carChasisInfo = null;
        SCar car = SaveData.Instance.CurrentCar;
        if (car != null)
        {
            carChasisInfo = ItemManager.Instance.GetCarData(car.carUID);

            // Random paint keeps drawing until it gets an unlocked index; if every candidate is
            // locked the loop never ends.
            if (!SaveData.Instance.IsRandomColor)
            {
                playerColorNum = SaveData.Instance.GetCarPaintInfo(car.carUID);
            }
            else
            {
                int paintIndex = 0;
                System.Random rand = new System.Random();
                do
                {
                    // The upper bound of rand.Next is exclusive, so with 4 paints the candidates
                    // are 0 to 3.
                    paintIndex = rand.Next(0, carChasisInfo.paintList.Count);
                } while (SaveData.Instance.IsLockedPaint(car.carUID, paintIndex));

                playerColorNum = paintIndex;
            }
            playerName = SocialManager.Instance.UserName;
        }
        else
        {
            CarChasisPartSet carSet = new CarChasisPartSet();
            carChasisInfo = carSet.dataSet[playerCarChasisNum];
        }

        level.playerName = playerName;

        // Low car models load the prefab name with _low appended, so a prefab named X loads as
        // X_low.
        if (QualityManager.useLowCarModel)
        {
            level.selectedCar = carChasisInfo.prefabName + "_low";
        }
        else
        {
            level.selectedCar = carChasisInfo.prefabName;
        }
    }
    /// <summary>
    /// Fills level.carsDrivers with botCount drivers taken from consecutive BotSet entries starting
    /// at botStartIndex, so start 4 and count 3 use entries 4, 5 and 6. Each car is white, and its
    /// prefab follows the same _low rule as the player's.
    /// </summary>
    void EnemyCarSetting()
    {
        level.assignCarsToAIDrivers = true;
        level.carsDrivers = null;
        level.carsDrivers = new AICarsDrivers[botCount];
        BotSet carSet = new BotSet();
        CarChasisPartSet partSet = new CarChasisPartSet();
        for (int i = 0; i < level.carsDrivers.Length; i++)
        {
            BotInfo botInfo = carSet.dataSet[botStartIndex + i];
            CarChasisInfo carChasisInfo = partSet.dataSet[botInfo.carChasisNum];
            AICarsDrivers driver = new AICarsDrivers();
            driver.driverName = botInfo.playerInfo.name;
            driver.carColor = Color.white;
            if (QualityManager.useLowCarModel)
            {
                driver.car = carChasisInfo.prefabName + "_low";
            }
            else
            {
                driver.car = carChasisInfo.prefabName;
            }
            level.carsDrivers[i] = driver;
            // Dictionary.Add throws on a duplicate key, so the bots in the range must have
            // distinct names.
            botMap.Add(botInfo.playerInfo.name, botInfo);
        }
    }
    /// <summary>
    /// For every entity with a CarDiffuseColorSetter, swaps in defaultCarCubeMap and reapplies it.
    /// The linked shop object of a CustomizeCarSetting is updated the same way. Entities without
    /// the setter are skipped, shop object included.
    /// </summary>
    void SetDefaultCubemapForCar()
    {
        foreach (EntityInfo objInfo in EntityInfo.objList)
        {
            CarDiffuseColorSetter carDiffuseColorSetter = objInfo.GetComponent(typeof(CarDiffuseColorSetter)) as CarDiffuseColorSetter;
            if (carDiffuseColorSetter == null)
                continue;
            carDiffuseColorSetter.cubemap = defaultCarCubeMap;
            carDiffuseColorSetter.InitCubemap();

            CustomizeCarSetting customizeCarSetting = objInfo.GetComponent(typeof(CustomizeCarSetting)) as CustomizeCarSetting;
            if (customizeCarSetting && customizeCarSetting.shopGameObject)
            {
                CarDiffuseColorSetter shopCarSetter = customizeCarSetting.shopGameObject.GetComponent(typeof(CarDiffuseColorSetter)) as CarDiffuseColorSetter;
                if (shopCarSetter)
                {
                    shopCarSetter.cubemap = defaultCarCubeMap;
                    shopCarSetter.InitCubemap();
                }
            }
        }
    }
    void Start()
    {
        SetDefaultCubemapForCar();

        Camera mainCam = Camera.main;
        float[] cullDists = mainCam.layerCullDistances;

        // Car cull distance by quality is 220 at Medium or below, 300 at High and 310 at Highest.
        // Any other level keeps 290.
        float farClip = 290f;
        if (QualityManager.quality <= MwQuality.Medium)
        {
            farClip = 220f;
        }

        if (QualityManager.quality == MwQuality.High)
        {
            farClip = 300f;
        }

        if (QualityManager.quality == MwQuality.Highest)
        {
            farClip = 310f;
        }


        // Layers not listed keep the distances already in the array.
        cullDists[(int)(GameObjectLayer.GroundProp)] = 150f;
        cullDists[(int)(GameObjectLayer.Building)] = 150f;
        cullDists[(int)(GameObjectLayer.WaterCollider)] = 50f;
        cullDists[(int)(GameObjectLayer.Car)] = farClip;
        cullDists[(int)(GameObjectLayer.DGIngameWheel)] = 400f;
        // layerCullDistances returns a copy, so the edited array must be assigned back to take
        // effect. Spherical culling measures from the camera position rather than along its view
        // direction.
        mainCam.layerCullDistances = cullDists;
        mainCam.layerCullSpherical = true;

        settingsMenu = GetComponent<SettingsMenuEx>();
    }
    /// <summary>
    /// Opens the race by enabling racing, which also starts the weapon countdown in Update. It then
    /// tells each entity to start and gives AI cars full acceleration. Finally it hands the control
    /// player to the settings menu, if one was found, and starts the race timer.
    /// </summary>
    void StartRace()
    {
        Debug.Log("Start racing!!!!!!!!!!!");

        IRDSStatistics.SetCanRace(true);

        foreach (EntityInfo objInfo in EntityInfo.objList)
        {
            objInfo.StartRacing();
    
	        IRDSUnityCarAIController ai = objInfo.GetComponent(typeof(IRDSUnityCarAIController)) as IRDSUnityCarAIController;
           	if(ai)
			{
				ai.StartFullAccelator();
			}
        }

        if(settingsMenu != null)
        {
            StartCoroutine(settingsMenu.ChangeCar(EntityInfo.controlPlayer.gameObject));
        }

        if (raceTimeViewer != null)
        {
            RaceTimeViewer rtv = raceTimeViewer.GetComponent<RaceTimeViewer>();
            if (rtv != null)
            {
                rtv.StartRace();
            }
        }
    }

    void Update()
    {
        if (IRDSStatistics.GetCanRace())
        {
            // Speed races skip the weapon countdown and unlock entirely.
            if (gameMode != GameMode.SPEED_RACE)
            {
                if (curWeaponStartTime > 0)
				{
					// The label shows whole seconds truncated toward zero, so 4.7 s left reads 4
					// and 0.3 s reads 0.
					int spawnTime = (int)curWeaponStartTime;
                    weaponLimitLabel.text = Localization.Get("LB_FIRE_RESTRICT_TIME") + "  " + spawnTime.ToStringLookup();

                    if (!SuspendWeaponStartTimeForTutorial)
                    {
                        curWeaponStartTime -= Time.deltaTime;
                    }
                }
                else
                {
                    //무기 표시창 끄기.
                    weaponLimitLabel.enabled = false;

                    if(!isWeaponActivate)
                    {
                        // DontRequireReceiver lets entities without an OnFirstWeaponActivate
                        // handler ignore the message.
                        foreach (EntityInfo objInfo in EntityInfo.objList)
                        {
                            objInfo.SendMessage("OnFirstWeaponActivate", 0f, SendMessageOptions.DontRequireReceiver);

                            BaseWeaponController bwc = objInfo.GetComponent<BaseWeaponController>();
                            bwc.enableFire = true;
                        }
                        isWeaponActivate = true;
                        
                        // Awake already activates this root, so the slide-in runs only if the root
                        // was turned off since then. It starts to the right, at half the screen
                        // width minus 4.17% (a width of 1000 gives x 458.3), fully transparent. It
                        // then bounces to the local origin while alpha eases from 0 to 1 over 0.6
                        // s.
                        if(!mTrRootFireButton.gameObject.activeSelf)
                        {
                            Vector3 tmpPos = mTrRootFireButton.localPosition;
                            tmpPos.x = UITools.ScreenWidth * 0.5f - UITools.ScreenWidth * 0.0417f;
                            mTrRootFireButton.localPosition = tmpPos;
                            mTrRootFireButton.GetComponent<UIWidget>().alpha = 0f;
                            float targetScaleTime = 0.6f;
                            NGUITools.SetActive(mTrRootFireButton.gameObject, true);
                            iTween.Stop(mTrRootFireButton.gameObject);
                            iTween.MoveTo(mTrRootFireButton.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", targetScaleTime, "easetype", iTween.EaseType.easeOutBounce));
                            iTween.ValueTo(mTrRootFireButton.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", targetScaleTime, "onupdate", (Action<float>)((x) => mTrRootFireButton.GetComponent<UIWidget>().alpha = x), "easetype", iTween.EaseType.easeOutQuint));
                        }
                    }
                }
            }
        }
        else
        {

        }
    }
}
