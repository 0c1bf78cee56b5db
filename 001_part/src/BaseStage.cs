/*
 * Runs one race stage. Awake sets up the minimap, saved mission flags and audio. Start finds the
 * UI, then either plays an opening camera-path cinema or skips it, and uses timed Invoke calls to
 * hand control to the player. During the race, events from other components (Overtake,
 * HitProjectileAttack, DoRamAttack, GetMissionItem, DestroyAtHealth) update counters and
 * mission-clear flags, while Update and the countdown coroutines decide when the race ends. The
 * race-ending paths go through ProcessResultDataAndGoResultScene, which fills ResultData, pays
 * rewards into SaveData and loads the result scene, latched by alreadyEndSet so it acts once.
 * Pause, resume and quit go through the game menu handlers, which change Time.timeScale and the
 * sound volumes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reads scene singletons (CommonData, SaveData, ResultData, EntityInfo.controlPlayer,
/// RankingCalulator) and looks up most UI pieces by child name under the orthographic UI root
/// chosen in Start, so renaming those scene objects breaks the lookups.
/// </summary>
public class BaseStage : MonoBehaviour
{
    #region Editable attributes

    /// <summary>
    /// Road material whose _Shininess is set to specCinema while the opening plays and to specGame
    /// once StartSignal runs; if left unassigned, SpecularIn does nothing.
    /// </summary>
    public GameObject roadSpecularObject;
    public float specCinema = 0.15f;
    public float specGame = 0.02f;

    /// <summary>
    /// Position given to the pathCameraTarget object before it is attached to the player car; the
    /// cloned camera paths aim their bezier target at it.
    /// </summary>
    public Vector3 visualCameraTargetOffset;
    
    /// <summary>
    /// Passed to GetEstimateLastLaptime when each car's time is estimated for the rank lists.
    /// </summary>
    public float trackLength = 5000f;

    /// <summary>
    /// When false, or when no start camera path was found, Start skips the cinema and calls
    /// StartSignal and StartSignalF2 after 0.3 s.
    /// </summary>
    public bool enableStartCinema = true;

    /// <summary>
    /// Sets EntityInfo.setControlPlayerAI in Awake. It also makes the mission, counter, play-time
    /// and pause handlers return early, and changes DestroyAtHealth to only retarget the camera.
    /// </summary>
    public bool isDemoStage;

    #endregion

    /// <summary>
    /// Shadow distance saved in Start before it is lowered for the opening; StartSignalF2 puts it
    /// back.
    /// </summary>
    private float oldShadowDistance;
    private Transform gameFinishUI;
    private Transform gameOverUI;
    /// <summary>
    /// Transform of the first UIRoot whose child camera is orthographic, found in Start; later
    /// label lookups search under it.
    /// </summary>
    private Transform mTrUIRoot;
    /// <summary>
    /// Fire button root; SetupUI picks the phone or tablet variant and StartSignalF2 sets its final
    /// visibility.
    /// </summary>
    private Transform mTrRootFireButton;
    private Transform mTRFireButton;
    /// <summary>
    /// Manual driving buttons, shown or hidden by ChangeControlType according to the control
    /// setting.
    /// </summary>
    private Transform mTrRootManualBtns;
    private UILabel remainCarLabel;
    private UILabel remainCarDataLabel;
    private UILabel miniTimerLabel;
    /// <summary>
    /// Scene camera paths that animate the main camera during the opening; which three are used
    /// depends on the car's camera preview type.
    /// </summary>
    private CameraPathBezierAnimator startCameraPath1;
    private CameraPathBezierAnimator startCameraPath2;
    private CameraPathBezierAnimator startCameraPath3;
    /// <summary>
    /// Clones of the start paths attached to the player car by SquadSpawnWalker; path 3 is stopped
    /// when the race starts.
    /// </summary>
    private CameraPathBezierAnimator fcamPath1;
    private CameraPathBezierAnimator fcamPath2;
    private CameraPathBezierAnimator fcamPath3;
    private CarCameras carCameras;
    /// <summary>
    /// True only during the one second after StartSignal, while the camera's rotation damping is
    /// held at 100.
    /// </summary>
    private bool recoverDamping;
    /// <summary>
    /// Set only when quitting a tutorial race, which loads the main scene asynchronously; while
    /// mIsLoading is true, Update skips play-time counting and Escape handling.
    /// </summary>
    private AsyncOperation mAsync;
    private bool mIsLoading;
    private int overtakeCount;
    private int controlPlayerKillCount;
    /// <summary>
    /// Cached at the end of Start; Update reads its isEndRace and driverName, and DestroyAtHealth
    /// compares attacker IDs with its transform.
    /// </summary>
    private EntityInfo controlPlayerEntityInfo;
    /// <summary>
    /// gameMode, weaponLimitTime and startBotCount are copied once from the scene's
    /// CustomStageStarter in Start.
    /// </summary>
    private CustomStageStarter.GameMode gameMode;
    private float weaponLimitTime;
    /// <summary>
    /// Number of enemy bots. Ranks on destruction are startBotCount + 1 minus the number already
    /// destroyed: with 5 bots and 2 destroyed, the next car destroyed gets rank 4.
    /// </summary>
    private int startBotCount;
    /// <summary>
    /// Decremented for each destroyed non-player car and shown on the remaining-cars label in the
    /// two last-man modes.
    /// </summary>
    private int remainEnemyCars;
    /// <summary>
    /// Latched in Update so the end-of-race checks there fire only once.
    /// </summary>
    private bool isResultProcess;
    /// <summary>
    /// Seeded from saved clear info in Awake, so a mission cleared on an earlier run stays cleared
    /// and is not announced again.
    /// </summary>
    [HideInInspector]
    public bool isMission1Clear;
    [HideInInspector]
    public bool isMission2Clear;
    /// <summary>
    /// Every ram counts here; powerRamAttackCount counts only the power rams among them.
    /// </summary>
    private int ramAttackCount;
    private int powerRamAttackCount;
    private TrackInfo _trackInfo;
    /// <summary>
    /// Length of the current hit chain, reset to 0 two seconds after the last hit. maxHitCount
    /// keeps the longest chain and is reported as HIT_COUNT.
    /// </summary>
    private int hitCount;
    private int maxHitCount;
    /// <summary>
    /// Countdown in seconds used by both timer coroutines. It is reset to lastmanStandingTimer
    /// after each elimination and set to 20 by OnProcessAllEnemyEndRace.
    /// </summary>
    private float curLastmanStandingTimer;
    private MwHealth health;
    /// <summary>
    /// Driver names in the order their cars were destroyed, including the player's. Its count
    /// drives the destruction ranks and the last-man win check in Update.
    /// </summary>
    private List<string> destroyedEnemyDriverList = new List<string>();
    /// <summary>
    /// Message slot id returned by AddItemByIndex and passed back in, so successive hit messages
    /// update one slot instead of stacking; -1 before the first hit.
    /// </summary>
    private int hitTextID = -1;
    private float lastmanStandingTimer = 30f;
    /// <summary>
    /// True until StartSignalF2 hands control to the player; Update skips its end-of-race checks
    /// while this is set.
    /// </summary>
    private bool isCinemaMode = true;

    /// <summary>
    /// Prepares stage state that does not need the UI roots. It sets the AI flag for the player
    /// car, the minimap texture and bounds, the mission flags from the save, and makes sure the
    /// audio prefabs exist.
    /// </summary>
    void Awake()
    {
        carCameras = Camera.main.GetComponent<CarCameras>();
		if (isDemoStage)
			EntityInfo.setControlPlayerAI = true;
		else
			EntityInfo.setControlPlayerAI = false;
		
        // Keeps the device screen from dimming while racing.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (CommonData.Instance.TutorialMode)
        {
			Instantiate(Resources.Load("RootTutorial") as GameObject, Vector3.zero, Quaternion.identity);
        }


        curLastmanStandingTimer = lastmanStandingTimer;
        FollowerIndicator.ClearFollowerDic();

        FollowerIndicator.SetSpeedUnitString(GameSettings.Instance.SpeedUnit);
        UITools.EnableMainUI2D(false);

        CarSoundVolumeController.Instance.volume = 1.0f;

        ramAttackCount = 0;

        // CurStage is the key both for the track data here and for the saved clear info below;
        // with no track data, the minimap and mission logic is skipped.
        _trackInfo = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
        if (_trackInfo != null)
        {
            if (NJGMap.instance != null)
            {
                NJGMap.instance.userMapTexture =
                    Resources.Load("GUI/Images/" + _trackInfo.minimapImageName, typeof(Texture2D)) as Texture2D;
                // The track bounds' x and y become the world x and z extents of the map; y is 0.
                NJGMap.instance.manualBounds = new Vector3(_trackInfo.bounds.x * 1.0f, 0, _trackInfo.bounds.y * 1.0f);
            }
            if (UIMiniMap.instance != null)
            {
                // Zoom scales with track width: bounds.x 1000 gives 3.0 and 500 gives 1.5.
                float zoom = (_trackInfo.bounds.x * 3.0f) / 1000.0f;
                UIMiniMap.instance.zoom = zoom;
            }
        }
        TrackClearInfo clearInfo = SaveData.Instance.GetTrackClearInfo(CommonData.Instance.CurStage);
        if (clearInfo != null)
        {
            isMission1Clear = clearInfo.achievement1;
            isMission2Clear = clearInfo.achievement2;
        }

        QualitySettings.lodBias = 1.0f;

        //For playlist controller, master audio

        MasterAudio ma = FindObjectOfType(typeof(MasterAudio)) as MasterAudio;
        // The audio prefabs are created only when no MasterAudio object is already in the scene,
        // so a second one is not added.
        if (ma == null)
        {
            GameObject plObj = Instantiate(Resources.Load("audio/PlaylistControllerUI") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            GameObject maObj = Instantiate(Resources.Load("audio/MasterAudio") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        }
    }

    /// <summary>
    /// Runs as a coroutine. The first frame reads the stage settings, finds the UI labels and runs
    /// SetupUI. After one yield it sets up audio and camera paths and schedules the race start.
    /// With the cinema: 0.5 s wait, 3 s fade-in, fade-out at 9.2 s, then StartSignal and
    /// StartSignalF2 together at 10.5 s.
    /// </summary>
    IEnumerator Start()
    {
        MwShowFps showFPS = Camera.main.GetComponent<MwShowFps>();
        if (showFPS)
        {
            showFPS.enabled = false;
        }

        SpecularIn(specCinema);
        isCinemaMode = true;

        // Assumes a CustomStageStarter is in the scene; its weapon time, bot count and mode are
        // copied once here.
        CustomStageStarter stageStarter = (CustomStageStarter)FindObjectOfType(typeof(CustomStageStarter));
        weaponLimitTime = stageStarter.weaponStartTime;
        startBotCount = stageStarter.botCount;
        gameMode = stageStarter.gameMode;

        remainEnemyCars = startBotCount;

        // Takes the first UIRoot whose child camera is orthographic and skips perspective UI
        // roots; if none match, mTrUIRoot stays null.
        List<UIRoot> uiRootList = UIRoot.list;
        foreach (var uiRoot in uiRootList)
        {
            Camera cam = uiRoot.gameObject.GetComponentInChildren<Camera>();
            if (cam.orthographic == true)
            {
                mTrUIRoot = uiRoot.gameObject.transform;
                break;
            }
        }

        Transform remainCarsLabel = MwUtil.FindChildRecursive(mTrUIRoot, "RemainCarsLabel");
        if (remainCarsLabel)
        {
            remainCarLabel = remainCarsLabel.GetComponent<UILabel>();
        }

        Transform remainCars = MwUtil.FindChildRecursive(mTrUIRoot, "RemainCars");
        if (remainCars)
        {
            remainCarDataLabel = remainCars.GetComponent<UILabel>();
        }

        // Only the two last-man modes show the remaining-cars counter, starting at the bot count;
        // other modes hide both labels.
        if (gameMode == CustomStageStarter.GameMode.LASTMAN_STAND_BATTLE || gameMode == CustomStageStarter.GameMode.LASTMAN_STAND)
        {
            remainCarDataLabel.text = remainEnemyCars.ToStringLookup();
        }
        else
        {
            NGUITools.SetActive(remainCarLabel.gameObject, false);
            NGUITools.SetActive(remainCarDataLabel.gameObject, false);
        }

        Transform miniTimer = MwUtil.FindChildRecursive(mTrUIRoot, "MiniTimer");
        if (miniTimer)
        {
            // The timer text is the first child of MiniTimer.
            miniTimerLabel = miniTimer.GetChild(0).GetComponent<UILabel>();
        }
        // Kept hidden until one of the countdown coroutines shows it.
        NGUITools.SetActive(miniTimerLabel.gameObject, false);


        if (! isDemoStage)
            FadeScreen.Init(1.0f);
        else
            FadeScreen.Init(0.0f);

        SetupUI();
        
        // Waits one frame. The code below reads EntityInfo.controlPlayer and its components, which
        // must be set by then.
        yield return null;
        
        Debug.Log("BaseStage Start!!!!");

        MasterAudio.ChangePlaylistByName("GAME", true);
        MasterAudio.PlaylistMasterVolume = GameSettings.Instance.MusicVolume;
        MasterAudio.SetBusVolumeByName("SFX", GameSettings.Instance.SFXVolume);

        CarSoundVolumeController.Instance.volume = GameSettings.Instance.EngineVolume;

        // The default preview type uses StartCameraPath1 to 3, and any other type uses 4 to 6;
        // each path found animates the main camera.
        if (EntityInfo.controlPlayer.GetComponent<CustomizeCarSetting>().carChasisInfo.camPreviewType == CarChasisInfo.TYPE_CAM_PREVIEW_TYPE.CPT_DEFAULT)
        {
            //main camera
            GameObject mainCamPathObj1 = GameObject.Find("StartCameraPath1");
            if (mainCamPathObj1)
            {
                startCameraPath1 = mainCamPathObj1.GetComponent<CameraPathBezierAnimator>();
                startCameraPath1.animationTarget = Camera.main.transform;
            }

            GameObject mainCamPathObj2 = GameObject.Find("StartCameraPath2");
            if (mainCamPathObj2)
            {
                startCameraPath2 = mainCamPathObj2.GetComponent<CameraPathBezierAnimator>();
                startCameraPath2.animationTarget = Camera.main.transform;
            }

            GameObject mainCamPathObj3 = GameObject.Find("StartCameraPath3");
            if (mainCamPathObj3)
            {
                startCameraPath3 = mainCamPathObj3.GetComponent<CameraPathBezierAnimator>();
                startCameraPath3.animationTarget = Camera.main.transform;
            }
        }
        else
        {
            GameObject mainCamPathObj1 = GameObject.Find("StartCameraPath4");
            if (mainCamPathObj1)
            {
                startCameraPath1 = mainCamPathObj1.GetComponent<CameraPathBezierAnimator>();
                startCameraPath1.animationTarget = Camera.main.transform;
            }

            GameObject mainCamPathObj2 = GameObject.Find("StartCameraPath5");
            if (mainCamPathObj2)
            {
                startCameraPath2 = mainCamPathObj2.GetComponent<CameraPathBezierAnimator>();
                startCameraPath2.animationTarget = Camera.main.transform;
            }

            GameObject mainCamPathObj3 = GameObject.Find("StartCameraPath6");
            if (mainCamPathObj3)
            {
                startCameraPath3 = mainCamPathObj3.GetComponent<CameraPathBezierAnimator>();
                startCameraPath3.animationTarget = Camera.main.transform;
            }
        }

        // The follow camera is switched off while a start path drives the main camera, and
        // StartSignal turns it back on.
        if (startCameraPath1 && carCameras)
        {
            carCameras.enabled = false;
        }

        GameFinishUISetting();

        oldShadowDistance = QualitySettings.shadowDistance;
        // Shadows are drawn only to 10 units during the opening, or 100 in a demo stage, until
        // StartSignalF2 restores the saved distance.
        QualitySettings.shadowDistance = 10.0f;

        if (isDemoStage)
            QualitySettings.shadowDistance = 100.0f;

        if (startCameraPath1 && enableStartCinema)
        {
            yield return new WaitForSeconds(0.5f);

            FadeScreen.FadeIn(3);   
            
			// StartSignal and StartSignalF2 share the 10.5 s mark. StartSignalF1 starts a 0.7 s
			// fade-out at 9.2 s, so the screen is dark for about 0.6 s before F2 fades back in.
			Invoke("StartSignal", 10.5f);
            Invoke("StartSignalF1", 9.2f);
            Invoke("StartSignalF2", 10.5f);

            // Creates the car-attached camera path clones that play through the opening.
            StartCoroutine("SquadSpawnWalkerInGamePhase");
        }
        else
        {
			Invoke("StartSignal", 0.3f);
			Invoke("StartSignalF2", 0.3f);

            // Demo timing: fade out over 1 s starting at 1 s, hide the prepare screen at 2 s once
            // dark, then fade in over 5 s from 2.1 s. ChangeLogoPanelDepth follows at about 7.2 s.
            if (isDemoStage)
            {
                Invoke("DemoStageFadeOut", 1.0f);
                Invoke("HidePrepareScreen", 2.0f);
                Invoke("DemoStageFadeIn", 2.1f);
            }
            
            // Without the cinema the player car is made visible and collidable at once and the
            // shop model's renderers are hidden; StartSignalF2 repeats this at 0.3 s.
            PlayerColliderEnable(EntityInfo.controlPlayer.transform, true);
			MwUtil.AllRendererEnableSet(EntityInfo.controlPlayer.transform, true);
			GameObject shopGO = EntityInfo.controlPlayer.GetComponent<CustomizeCarSetting>().shopGameObject;
			if (shopGO != null)
				MwUtil.AllRendererEnableSet(shopGO.transform, false);
        }

		// Cached only if still unset, for Update and DestroyAtHealth.
		if (controlPlayerEntityInfo == null)
			controlPlayerEntityInfo = EntityInfo.controlPlayer.GetComponent<EntityInfo>();
    }

    private void DemoStageFadeOut()
    {
        FadeScreen.FadeOut(1.0f);
    }

    private void HidePrepareScreen()
    {
        // Does nothing if the screen is not found under the UI root.
        Transform prepareScreen = MwUtil.FindChildRecursive(mTrUIRoot, "PrepareScreen");
        if (prepareScreen != null)
        {
            NGUITools.SetActive(prepareScreen.gameObject, false);
        }
    }

    private void ChangeLogoPanelDepth()
    {
        // Raises the RootLogo panel to depth 99 once the demo fade-in has finished, so it draws
        // above panels with lower depth.
        Transform rootLogo = MwUtil.FindChildRecursive(mTrUIRoot, "RootLogo");

        UIPanel panel = rootLogo.GetComponent<UIPanel>();

        if (panel != null)
        {
            panel.depth = 99;
        }
    }

    private void DemoStageFadeIn()
    {
        // ChangeLogoPanelDepth is scheduled 0.1 s after this fade is due to end.
        float fadeInDuration = 5.0f;
        FadeScreen.FadeIn(fadeInDuration);
        Invoke("ChangeLogoPanelDepth", fadeInDuration + 0.1f);
    }

    private void PlayerColliderEnable(Transform tr, bool value)
    {

        // Only the MeshCollider on a direct child named Collider is toggled; if that child or
        // component is missing, nothing changes.
        Transform collider = tr.FindChild("Collider");
        if (collider)
        {
            MeshCollider mc = collider.GetComponent<MeshCollider>();
            if (mc)
            {
                mc.enabled = value;
            }
        }
    }

    void SpecularIn(float v)
    {
        if (roadSpecularObject)
        {
            // Sets the road's _Shininess; roads without the object assigned are left as they are.
            roadSpecularObject.renderer.material.SetFloat("_Shininess", v);
        }
    }
    
    void StartSignalF1()
    {
        // Starts the fade to dark 1.3 s before StartSignalF2 fades back in, hiding the switch from
        // cinema to gameplay view.
        FadeScreen.FadeOut(0.7f);
    }		
    
    /// <summary>
    /// Switches from the cinema to play. It restores shadows, fades in, sets the fire button and
    /// control UI, shows the message UI, and makes the player car visible and collidable. It then
    /// destroys the shop model, which must exist here because it is dereferenced. Clearing
    /// isCinemaMode lets Update start its end checks, and LASTMAN_STAND starts its elimination
    /// loop.
    /// </summary>
    void StartSignalF2()
    {
        QualitySettings.shadowDistance = oldShadowDistance;
        FadeScreen.FadeIn(0.7f);
		bool viewFireButton = true;
		if (gameMode == CustomStageStarter.GameMode.SPEED_RACE)
			viewFireButton = false;
		else if (true)
			viewFireButton = false;
		
        NGUITools.SetActive(mTrRootFireButton.gameObject, viewFireButton);
        // Runs after SetupUI has found mTrRootManualBtns, which it toggles.
        ChangeControlType();
        
        UITools.EnableMainUI2D(true);
        UIMessageManager.Instance.Show();
        UIMessageManager.Instance.WarmUp();
        PlayerColliderEnable(EntityInfo.controlPlayer.transform, true);
		MwUtil.AllRendererEnableSet(EntityInfo.controlPlayer.transform, true);
		MwUtil.AllRendererEnableSet(EntityInfo.controlPlayer.GetComponent<CustomizeCarSetting>().shopGameObject.transform, false);
        // Renderers are hidden first, then the shop model is destroyed; it cannot be shown again
        // after this.
        Destroy(EntityInfo.controlPlayer.GetComponent<CustomizeCarSetting>().shopGameObject);
		
        isCinemaMode = false;


        if (gameMode == CustomStageStarter.GameMode.LASTMAN_STAND)
        {
            StartCoroutine("LastmanStandingProcess");
        }
    }

    /// <summary>
    /// Starts the race proper. Road specular goes to the game value and the follow camera comes
    /// back on with rotation damping 100, so it settles behind the car at once. Damping sets it
    /// back to 3 one second later.
    /// </summary>
    void StartSignal()
    {
		SpecularIn(specGame);
		
        if (carCameras)
        {
            carCameras.enabled = true;
            carCameras.rotationDamping = 100f;
            recoverDamping = true;
            Invoke("Damping", 1f);
        }
        if (fcamPath3)
        {
            // Stops the last cloned path so it no longer drives the camera.
            fcamPath3.Stop();
        }
        // StartRace goes to components on this same GameObject; DontRequireReceiver means no error
        // if none handle it.
        SendMessage("StartRace", SendMessageOptions.DontRequireReceiver);
        // The player car is put in gear 2 at the start signal.
        EntityInfo.controlPlayer.GetComponent<Drivetrain>().gear = 2;
    }





    /// <summary>
    /// Invoked fadeoutTime + 0.1 s after the results are processed, once the white fade has
    /// finished. It stops the SFX bus before switching scenes.
    /// </summary>
    void LoadLevel()
    {
        MasterAudio.StopBus("SFX");
        Debug.Log("loadLebel resultScene");
        Application.LoadLevel("resultScene");
    }

    void Damping()
    {
        // Restores the normal rotation damping after the one-second snap set in StartSignal.
        carCameras.rotationDamping = 3f;
        recoverDamping = false;
    }

    /// <summary>
    /// Set after the first ProcessResultDataAndGoResultScene call; later calls do nothing. It also
    /// stops OnApplicationPause from opening the menu after the race has ended.
    /// </summary>
    private bool alreadyEndSet = false;
    
    /// <summary>
    /// Gives the player a 20 s countdown, which ends the race as a loss when it runs out.
    /// </summary>
    public void OnProcessAllEnemyEndRace()
    {
        Debug.Log("---------<<<<<<<<<<<<<< all enemy end race. 2");
        curLastmanStandingTimer = 20.0f;
        
        StartCoroutine("ProcessAllEnemyEndRace");
    }

    /// <summary>
    /// Each frame shows the remaining time to two decimals and subtracts deltaTime. At zero it ends
    /// the race as game over, ranked by the destruction count: 5 bots with 1 destroyed gives rank
    /// 5. Further passes after zero find alreadyEndSet set and do nothing more.
    /// </summary>
    IEnumerator ProcessAllEnemyEndRace()
    {
        if (miniTimerLabel)
        {
            NGUITools.SetActive(miniTimerLabel.gameObject, true);
            miniTimerLabel.color = Color.red;
        }
        while(true )
        {
            miniTimerLabel.text = string.Format("{0:f2}", curLastmanStandingTimer);
            curLastmanStandingTimer -= Time.deltaTime;
            if (curLastmanStandingTimer <= 0.0f)
            {
                int resultRank = startBotCount + 1 - destroyedEnemyDriverList.Count;
                ProcessResultDataAndGoResultScene(false, resultRank);
                curLastmanStandingTimer = 0.0f;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Last-man countdown. After weaponLimitTime + 2 s it counts down from 30, turning the timer
    /// red while the player ranks last. At zero the timer restarts and the last-ranked car is
    /// destroyed, unless the player is the only car left. The loop stops once the player was last
    /// when the timer ran out.
    /// </summary>
    IEnumerator LastmanStandingProcess()
    {
        yield return new WaitForSeconds(weaponLimitTime + 2.0f);

        if (miniTimerLabel)
        {
            NGUITools.SetActive(miniTimerLabel.gameObject, true);
        }
        while (true)
        {
            miniTimerLabel.text = string.Format("{0:f2}", curLastmanStandingTimer);
            curLastmanStandingTimer -= Time.deltaTime;

            
            int rank = RankingCalulator.Instance.GetRanking(EntityInfo.controlPlayerIndicator);
            bool isPlayerLast = false;
            bool isClear = false;
            // Example: 3 cars with the player 3rd gives red and isPlayerLast, so at zero the last
            // car is destroyed and the loop ends. With the player 2nd the timer turns white, the
            // last car is destroyed and the timer restarts at 30. Rank 1 of 1 is a clear: the
            // timer is hidden and no one is eliminated.
            if (rank == RankingCalulator.Instance.GetSize())
            {
                miniTimerLabel.color = Color.red;
                if (rank == 1)
                {
                    if (miniTimerLabel)
                    {
                        NGUITools.SetActive(miniTimerLabel.gameObject, false);
                    }
                    isClear = true;
                }
                isPlayerLast = true;
            }
            else
            {
                miniTimerLabel.color = Color.white;
            }

            if (curLastmanStandingTimer <= 0.0f)
            {
                curLastmanStandingTimer = lastmanStandingTimer;
                if (!isClear)
                    EliminateLastCar();
                if (isPlayerLast)
                {
                    miniTimerLabel.text = string.Format("{0:f2}", 0.0f);
                    break;
                }
                
            }
            yield return null;
        }
    }
    
    
    
    /// <summary>
    /// Wraps SquadSpawnWalker so Start can launch it by name.
    /// </summary>
    IEnumerator SquadSpawnWalkerInGamePhase()
    {
        yield return StartCoroutine("SquadSpawnWalker");
    }

    /// <summary>
    /// Clones the three start paths and attaches each clone to the player car, so the opening
    /// follows the car while it moves. Paths 1 to 3 are chained through nextAnimation, so playing
    /// path 1 runs all three. It needs startCameraPath1 to 3 to have been found in Start.
    /// </summary>
    IEnumerator SquadSpawnWalker()
    {
        GameObject cloneCam1 = Instantiate(startCameraPath1.gameObject) as GameObject;
        fcamPath1 = cloneCam1.GetComponent<CameraPathBezierAnimator>();

        MwUtil.AttachKeepLocal(EntityInfo.controlPlayer, cloneCam1.transform);

        GameObject cloneCam2 = Instantiate(startCameraPath2.gameObject) as GameObject;
        fcamPath2 = cloneCam2.GetComponent<CameraPathBezierAnimator>();

        MwUtil.AttachKeepLocal(EntityInfo.controlPlayer, cloneCam2.transform);

        GameObject cloneCam3 = Instantiate(startCameraPath3.gameObject) as GameObject;
        fcamPath3 = cloneCam3.GetComponent<CameraPathBezierAnimator>();

        MwUtil.AttachKeepLocal(EntityInfo.controlPlayer, cloneCam3.transform);

		// The target is placed at visualCameraTargetOffset, then attached to the player car
		// through AttachKeepLocal, and all three paths aim at it.
		GameObject target = new GameObject("pathCameraTarget");
        target.transform.position = visualCameraTargetOffset;
		MwUtil.AttachKeepLocal(EntityInfo.controlPlayer, target.transform);

        fcamPath1.bezier.target = target.transform;
        fcamPath1.nextAnimation = fcamPath2;

        fcamPath2.bezier.target = target.transform;
        fcamPath2.nextAnimation = fcamPath3;

        Vector3 tp = EntityInfo.controlPlayer.transform.position;

        float height = carCameras.height;
        float pitch = carCameras.pitchAngle;

        Vector3 targetPos = new Vector3(tp.x, tp.y + height + pitch, tp.z);

        fcamPath3.bezier.target = target.transform;

		// Waits one frame after building the clones before playing the first path.
		yield return null;
        fcamPath1.Play();

        yield return new WaitForSeconds(1.0f);
    }

    #region Set Bots on track

    /// <summary>
    /// Hides the FinishGame and GameOver panels under the first UIRoot found;
    /// ProcessResultDataAndGoResultScene later shows one of them.
    /// </summary>
    private void GameFinishUISetting()
    {
        UIRoot root = (UIRoot)FindObjectOfType(typeof(UIRoot));

        if (root)
        {
            gameFinishUI = MwUtil.FindChildRecursive(root.transform, "FinishGame");
            if (gameFinishUI)
            {
                gameFinishUI.gameObject.SetActive(false);
            }
            gameOverUI = MwUtil.FindChildRecursive(root.transform, "GameOver");
            if (gameOverUI)
            {
                gameOverUI.gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Invoked by Update 5 s after the last enemy is destroyed in the last-man modes; counts as a
    /// finished race with rank 1.
    /// </summary>
    private void ProcessLastmanStandBattleResultAndGoResultScene1()
    {
        ProcessResultDataAndGoResultScene(true, 1);
    }

    /// <summary>
    /// Ends the race and fills ResultData. endType true shows the finish panel and false the
    /// game-over panel; playerRank 0 comes from quitting and skips rewards and saving. It disables
    /// the player's AI controller, fades to white over 2 s, builds the rank list, pays rewards,
    /// saves, and loads the result scene 2.1 s later.
    /// </summary>
    void ProcessResultDataAndGoResultScene(bool endType, int playerRank)
    {
        if (alreadyEndSet == false)
        {
            UIMessageManager.Instance.Clear();

			if (endType == true)
            	gameFinishUI.gameObject.SetActive(true);
			else
				gameOverUI.gameObject.SetActive(true);
					
            EntityInfo.controlPlayer.GetComponent<IRDSUnityCarAIController>().enabled = false;

            float fadeoutTime = 2.0f;
            FadeScreen.FadeOut(fadeoutTime, Color.white);

            ResultData.Instance.myRank = playerRank;

            Debug.Log("my rank = " + ResultData.Instance.myRank);

            int rewardCash = 1000;
            int correctedReward = 1000;
            if (_trackInfo != null)
            {
                rewardCash = _trackInfo.rewardCash;
            }

            // Stays 99999 unless the player's car is still alive and playerRank is non-zero.
            float raceTimeOfCurrentPlayerDriver = 99999f;

            List<RankResult> rankList = new List<RankResult>();

            // Destroyed cars are left out here and appended after the sort with time -1.
            foreach (EntityInfo objInfo in EntityInfo.objList)
            {
                MwHealth health = objInfo.GetComponent<MwHealth>();
                if (health.curHealth <= 0.0f)
                    continue;
                float time = objInfo.GetEstimateLastLaptime(trackLength);
                rankList.Add(new RankResult(objInfo.ai.GetDriverName(), time));
                if (objInfo.isControlPlayer && playerRank!=0)
                {
                    raceTimeOfCurrentPlayerDriver = time;
                }
            }
            rankList.Sort(RankResult.RankResultCompareFunc);

            // The list is reversed so the most recently destroyed car is listed first among the
            // destroyed. Destruction order A, B, C is appended as C, B, A, below every surviving
            // car.
            destroyedEnemyDriverList.Reverse();
            
            Debug.Log("----ControlPlayerKillCount =  " + controlPlayerKillCount);
            foreach (string driverName in destroyedEnemyDriverList)
            {
                Debug.Log("Destroyed enemy---------  " + driverName);
            }

            foreach (string driverName in destroyedEnemyDriverList)
            {
                rankList.Add(new RankResult(driverName, -1f));
            }

            Debug.Log("--------------ranking-------------------");

            foreach (RankResult rankResult in rankList )
            {
                Debug.Log("driver name " + rankResult.name + " time  " + rankResult.time);
            }

            Debug.Log("----------------------------------------");

            ResultData.Instance.carShopName = EntityInfo.controlPlayer.GetComponent<CustomizeCarSetting>().carChasisInfo.shopPrefabName; 
            ResultData.Instance.carColorNum = EntityInfo.controlPlayer.GetComponent<CarDiffuseColorSetter>().colorNum;
            ResultData.Instance.resultList = rankList;
            ResultData.Instance.controlPlayerKillCount = controlPlayerKillCount;
            ResultData.Instance.obtainedStarScore = 0;
            ResultData.Instance.dailyBonusRate = 0;
            ResultData.Instance.rewardItem = SItemData.none;

            ResultData.Instance.unlockPaint = string.Empty;
            ResultData.Instance.unlockPaintDesc = string.Empty;

            // The reward loop below reads rewardMap for RewardElement values 0 to 4 by casting the
            // index, so each of those keys must be filled here.
            ResultData.Instance.rewardMap[ResultData.RewardElement.HIT_COUNT] = maxHitCount;
            ResultData.Instance.rewardMap[ResultData.RewardElement.OVERTAKE] = overtakeCount;
            ResultData.Instance.rewardMap[ResultData.RewardElement.RAM_ATTACK] = ramAttackCount;
            ResultData.Instance.rewardMap[ResultData.RewardElement.POWER_RAM_ATTACK] = powerRamAttackCount;
            ResultData.Instance.rewardMap[ResultData.RewardElement.KILL_COUNT] = controlPlayerKillCount;

            if (playerRank > 0)
            {
                SCar currentCar = SaveData.Instance.CurrentCar;
                if (currentCar != null)
                {
                    if (_trackInfo != null)
                    {
                        int prevStarScore = SaveData.Instance.StarScore;

                        float recordTime = raceTimeOfCurrentPlayerDriver;
                        // && binds tighter than ||. Course or speed races that did not finish
                        // normally, and every elimination race, record 99999 s, so those runs
                        // cannot meet a time mission.
                        if ((_trackInfo.raceType == TrackInfo.RACE_TYPE.COURSE || _trackInfo.raceType == TrackInfo.RACE_TYPE.SPEED) && !endType
                            || _trackInfo.raceType == TrackInfo.RACE_TYPE.ELIMINATION)
                        {
                            recordTime = 99999f;
                        }
                        
                        // Seconds and milliseconds are split from the float: 83.25 gives 83 s and
                        // 250 ms, shown as 00:01:23.2500000.
                        System.TimeSpan recordTimeSpan = new System.TimeSpan(0, 0, 0, (int)recordTime, (int)(recordTime % 1.0f * 1000f));
                        Debug.Log("PLAYER RACE TIME = " + recordTimeSpan.ToString());
                        // Only one time mission is checked: mission 1 if it is RACE_TIME,
                        // otherwise mission 2. The limit is whole seconds, and a record equal to
                        // the limit clears it.
                        if (_trackInfo.mission1type == TrackInfo.MISSION_TYPE.RACE_TIME)
                        {
							System.TimeSpan misssionTimeSpan = new System.TimeSpan(0, 0, _trackInfo.mission1int);
                            if (recordTimeSpan <= misssionTimeSpan)
                            {
                                isMission1Clear = true;
                            }
                        }
                        else if (_trackInfo.mission2type == TrackInfo.MISSION_TYPE.RACE_TIME)
                        {
                            System.TimeSpan misssionTimeSpan = new System.TimeSpan(0, 0, _trackInfo.mission2int);
                            if (recordTimeSpan <= misssionTimeSpan)
                            {
                                isMission2Clear = true;
                            }
                        }
                        

                        // The remaining-AP mission is checked at the finish, before the clear info
                        // is saved.
                        CheckApRemainMission();

						// Saves rank, mission flags and time for the track and returns the star
						// score that the reward is based on.
						int starScore = SaveData.Instance.SetTrackClearInfo(_trackInfo.UID, playerRank, isMission1Clear, isMission2Clear, recordTime);
                        correctedReward = ResultData.GetStarScoreReward(starScore, _trackInfo.season);
                        correctedReward += ResultData.GetRankReward(playerRank, _trackInfo.season);
                        // Total = star reward + rank reward + the five element rewards. A daily
                        // bonus then adds a truncated share, and double reward doubles the result:
                        // 1500 at rate 0.2 gives 1800, then 3600.
                        for (int i = 0; i < 5; ++i)
                        {
                            correctedReward += ResultData.GetRewardByElement((ResultData.RewardElement)i, ResultData.Instance.rewardMap[(ResultData.RewardElement)i]);
                        }

                        if (SaveData.Instance.IsNeededDailyBonus)
                        {
                            float bonusRate = SaveData.Instance.DailyBonusRateValue;
                            correctedReward += (int)(correctedReward * bonusRate);
                            ResultData.Instance.dailyBonusRate = bonusRate;
                        }
						if (CommonData.Instance.IsDoubleReward)
							correctedReward *= 2;
						
                        SaveData.Instance.Cash += correctedReward;
                        ResultData.Instance.basicRewardCash = correctedReward;
                        ResultData.Instance.additionalRewardCash = 0;
                        
                        ResultData.Instance.obtainedStarScore = starScore;

                        // At 3 or more stars, a locked reward item is unlocked. If the reward has
                        // type NONE and a positive index, that index is paid as cash, but only
                        // when IsNewStarScore is set.
                        TrackClearInfo trackInfo = SaveData.Instance.GetTrackClearInfo(_trackInfo.UID);
                        if (trackInfo != null)
                        {
                            int curStarScore = trackInfo.GetStarScore();
                            if (curStarScore >= 3)
                            {
                                if (_trackInfo.rewardItem != SItemData.none && 
                                    SaveData.Instance.IsLockedItem(_trackInfo.rewardItem))
                                {
                                    if (SaveData.Instance.UnlockItem(_trackInfo.rewardItem))
                                    {
                                        ResultData.Instance.rewardItem = new SItemData(_trackInfo.rewardItem);
                                    }
                                }
                                else if (_trackInfo.rewardItem.type == SItemData.PART_TYPE.NONE &&
                                    _trackInfo.rewardItem.index > 0 &&
                                    trackInfo.IsNewStarScore)
                                {
                                    SaveData.Instance.Cash += _trackInfo.rewardItem.index;
                                    ResultData.Instance.rewardItem = new SItemData(_trackInfo.rewardItem);
                                }
                            }
                        }


						
                        // Achievements are reported only when the star total grew and the new
                        // total equals one of the listed values exactly.
                        int nextStarScore = SaveData.Instance.StarScore;
                        
                        #region Report social progress
                        if (nextStarScore > prevStarScore)
                        {
                            switch (nextStarScore)
                            {
                                case 60:
                                    if (SocialManager.Instance.ReportProgress("MR_NOVICE", 100))
                                    {
                                    }
                                    break;
                                case 120:
                                    if (SocialManager.Instance.ReportProgress("MR_AMATEUR", 100))
                                    {
                                    }
                                    break;
                                case 180:
                                    if (SocialManager.Instance.ReportProgress("MR_EXPERT", 100))
                                    {
                                    }
                                    break;
                                case 320:
                                    if (SocialManager.Instance.ReportProgress("MR_MASTER", 100))
                                    {
                                    }
                                    break;
                                case 395:
                                    if (SocialManager.Instance.ReportProgress("MR_GRANDMASTER", 100))
                                    {
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                        
                        #endregion
                        
                        #region Report mission rewards

                        // The money achievement is reported when this race paid more than 1000.
                        if (correctedReward > 1000)
                        {
                            if (SocialManager.Instance.ReportProgress("MR_MONEY", 100))
                            {
                            }
                        }

                        #endregion						
                    }

                    // Finishing in the top 3 unlocks a paint for the current car.
                    if (playerRank <= 3)
                    {
                        ResultData.Instance.unlockPaint = SaveData.Instance.UnlockPaintConvenience(currentCar.carUID);
                        ResultData.Instance.unlockPaintDesc = EntityInfo.controlPlayer.GetComponent<CustomizeCarSetting>().carChasisInfo.partName;
                    }
                    
                    // Saves locally, then to the cloud.
                    SaveData.Instance.Save();
                    SaveData.Instance.SaveToCloud();
                }
            }
            else
            {
                // A quit, with rank 0, pays nothing.
                ResultData.Instance.basicRewardCash = 0;
                ResultData.Instance.additionalRewardCash = 0;
            }

            // Reported when the player's rank equals the number of entries in the rank list.
            if (rankList.Count == playerRank)
            {
                if (SocialManager.Instance.ReportProgress("MR_NICE_GUY", 100))
                {
                }
            }


            #region code need review
            // Non-speed modes pass the stage's weapon part list to the result scene.
            if (gameMode != CustomStageStarter.GameMode.SPEED_RACE)
            {
				CustomStageStarter stageStarter = (CustomStageStarter)FindObjectOfType(typeof(CustomStageStarter));
                ResultData.Instance.weaponNumSet = stageStarter.weaponPartNumList;
            }
            #endregion
            
            // Fades the engine sound out over 0.5 s while the screen fades.
            StartCoroutine(CarSoundVolumeToZero(Time.time));
			
			// On low quality the music fades over half the fade time and the loading screen is
			// shown before the scene switch.
			if (QualityManager.quality == MwQuality.Low)
			{
	        	MasterAudio.FadePlaylistToVolume(0, fadeoutTime*0.5f);
			
	        	Transform rootLoading = MwUtil.FindChildRecursive(mTrUIRoot, "RootLoading");
	        	if (rootLoading != null)
	        	{
	            	NGUITools.SetActive(rootLoading.gameObject, true, false);
	        	}
			}
			
	        // Loads the result scene once the 2 s white fade is done.
	        Invoke("LoadLevel", fadeoutTime + 0.1f);
        }
        alreadyEndSet = true;
    }

    /// <summary>
    /// Announces and marks a mission once; repeat calls for a cleared mission, and numbers other
    /// than 1 or 2, do nothing.
    /// </summary>
    void MissionClear(int missionNum)
    {
        if (isDemoStage)
            return;

        switch (missionNum)
        {
            case 1:
                if (!isMission1Clear)
                {
                    UIMessageManager.Instance.AddItem(string.Format(Localization.Get("MSG_MISSION_CLEARED"), 1), 3f);
                    isMission1Clear = true;
                    MasterAudio.PlaySound("ui_missionClear");
                }
                break;
            case 2:
                if (!isMission2Clear)
                {
                    UIMessageManager.Instance.AddItem(string.Format(Localization.Get("MSG_MISSION_CLEARED"), 2), 3f);
                    isMission2Clear = true;
                    MasterAudio.PlaySound("ui_missionClear");
                }
                break;
        }
    }

    /// <summary>
    /// Clears the remaining-AP mission when the remaining AP percentage is strictly above the
    /// target: target 50 with ratio 0.62 gives 62 &gt; 50 and clears, while exactly 0.5 does not.
    /// Mission 2 is checked only when mission 1 is not an uncleared AP mission.
    /// </summary>
    public void CheckApRemainMission()
    {
        if (isDemoStage)
            return;

        if (EntityInfo.controlPlayer == null)
            return;

        if (_trackInfo != null)
        {
            if (_trackInfo.mission1type == TrackInfo.MISSION_TYPE.REMAIN_AP && isMission1Clear == false)
            {
                float apRatio = EntityInfo.controlPlayer.GetComponent<MwHealth>().GetApRatio();
                if (_trackInfo.mission1int < (apRatio*100.0f))
                {
                    MissionClear(1);
                }
            }
            else if (_trackInfo.mission2type == TrackInfo.MISSION_TYPE.REMAIN_AP && isMission2Clear == false)
            {
                float apRatio = EntityInfo.controlPlayer.GetComponent<MwHealth>().GetApRatio();
                if (_trackInfo.mission2int < (apRatio*100.0f))
                {
                    MissionClear(2);
                }
            }
        }
    }

    /// <summary>
    /// Counts every overtake, even without track data. While the overtake mission is uncleared it
    /// shows progress as "count / target" and clears when the count reaches the target; otherwise
    /// it shows the plain message.
    /// </summary>
    public void Overtake()
    {
        if (isDemoStage)
            return;

        overtakeCount++;
        if (_trackInfo != null)
        {
            if (_trackInfo.mission1type == TrackInfo.MISSION_TYPE.OVERTAKE &&
                isMission1Clear == false)
            {
                UIMessageManager.Instance.AddItem(Localization.Get("MSG_OVERTAKE") + " " + overtakeCount + " / " + _trackInfo.mission1int, 3f);
                if (_trackInfo.mission1int <= overtakeCount)
                {
                    MissionClear(1);
                }
            }
            else if (_trackInfo.mission2type == TrackInfo.MISSION_TYPE.OVERTAKE &&
                isMission2Clear == false)
            {
                UIMessageManager.Instance.AddItem(Localization.Get("MSG_OVERTAKE") + " " + overtakeCount + " / " + _trackInfo.mission2int, 3f);
                if (_trackInfo.mission2int <= overtakeCount)
                {
                    MissionClear(2);
                }
            }
            else
            {
                UIMessageManager.Instance.AddItem(Localization.Get("MSG_OVERTAKE"), 3f);
            }
        }
    }

    public void GotoMain()
    {
        // Fades out over 0.7 s, then loads the main scene 1.7 s later; GotoMain2 does the same
        // after 1.0 s.
        FadeScreen.FadeOut(0.7f);
        Invoke("GotoMainLevel", 1.7f);
    }

    public void GotoMain2()
    {
        FadeScreen.FadeOut(0.7f);
        Invoke("GotoMainLevel", 1.0f);
    }

    public void GotoMainLevel()
    {
        MasterAudio.StopBus("SFX");
        Application.LoadLevel("main");
    }

    /// <summary>
    /// Counts consecutive hits. Each hit restarts a 2 s timer, so hits at 0, 1.5 and 3.0 s make a
    /// chain of 3, and a 2.5 s gap resets it. The chain mission uses ==, so it clears when the
    /// chain reaches the target exactly.
    /// </summary>
    public void HitProjectileAttack()
    {
        if (isDemoStage)
            return;

        hitCount++;
        if (hitCount > maxHitCount)
        {
            maxHitCount = hitCount;
        }

        float duration = 2.0f;
        // Cancelling the pending reset before scheduling a new one keeps a single 2 s window
        // measured from the latest hit.
        if (IsInvoking("HitCounterToZero"))
        {
            CancelInvoke("HitCounterToZero");
        }
        Invoke("HitCounterToZero", duration);

        if (_trackInfo != null)
        {
            if (_trackInfo.mission1type == TrackInfo.MISSION_TYPE.CONTINUOUS_HITS &&
                isMission1Clear == false)
            {
                hitTextID = UIMessageManager.Instance.AddItemByIndex(hitTextID, string.Format(Localization.Get("MSG_HIT_COUNT2"), hitCount.ToStringLookup(), _trackInfo.mission1int.ToStringLookup()), duration);
                if (_trackInfo.mission1int == hitCount)
                {
                    MissionClear(1);
                }
            }

            else if (_trackInfo.mission2type == TrackInfo.MISSION_TYPE.CONTINUOUS_HITS &&
                isMission2Clear == false)
            {
                hitTextID = UIMessageManager.Instance.AddItemByIndex(hitTextID, string.Format(Localization.Get("MSG_HIT_COUNT2"), hitCount.ToStringLookup(), _trackInfo.mission2int.ToStringLookup()), duration);
                if (_trackInfo.mission2int == hitCount)
                {
                    MissionClear(2);
                }
            }
            else
            {
                hitTextID = UIMessageManager.Instance.AddItemByIndex(hitTextID, string.Format(Localization.Get("MSG_HIT_COUNT"), hitCount.ToStringLookup()), duration);
            }
        }
    }

    void HitCounterToZero()
    {
        hitCount = 0;
    }

    /// <summary>
    /// The ram counters and the saved ram count go up for any car passed in. The message and
    /// mission check run only when that car is the player and track data exists. A ram mission
    /// clears once the count reaches the target.
    /// </summary>
    public void DoRamAttack(CustomizeCarSetting carSetting, bool isPower)
    {
        if (isDemoStage)
            return;

        if (isPower)
            powerRamAttackCount++;
        ramAttackCount++;
        SaveData.Instance.IncreaseRamCount();

        if (carSetting.entityInfo.isControlPlayer == true &&
            _trackInfo != null)
        {
            if (_trackInfo.mission1type == TrackInfo.MISSION_TYPE.RAM_VEHICLES &&
                isMission1Clear == false)
            {
                UIMessageManager.Instance.AddItem(Localization.Get(isPower ? "MSG_POWER_RAM_ATTACK" : "MSG_RAM_ATTACK") + " " + ramAttackCount + " / " + _trackInfo.mission1int, 3f);
                if (_trackInfo.mission1int <= ramAttackCount)
                {
                    MissionClear(1);
                }
            }
            else if (_trackInfo.mission2type == TrackInfo.MISSION_TYPE.RAM_VEHICLES &&
                isMission2Clear == false)
            {
                UIMessageManager.Instance.AddItem(Localization.Get(isPower ? "MSG_POWER_RAM_ATTACK" : "MSG_RAM_ATTACK") + " " + ramAttackCount + " / " + _trackInfo.mission2int, 3f);
                if (_trackInfo.mission2int <= ramAttackCount)
                {
                    MissionClear(2);
                }
            }
            else
            {
                UIMessageManager.Instance.AddItem(Localization.Get(isPower ? "MSG_POWER_RAM_ATTACK" : "MSG_RAM_ATTACK"), 3f);
            }
        }
    }
    
    /// <summary>
    /// Does nothing unless one of the missions is GET_ITEM. The player picking the item clears that
    /// mission; another car picking it shows a message with that driver's name.
    /// </summary>
    public void GetMissionItem(CustomizeCarSetting carSetting)
    {
        if (isDemoStage)
            return;

        if (_trackInfo != null &&
            (_trackInfo.mission1type == TrackInfo.MISSION_TYPE.GET_ITEM ||
            _trackInfo.mission2type == TrackInfo.MISSION_TYPE.GET_ITEM))
        {
        }
        else
        {
            return;
        }

        if (carSetting.entityInfo.isControlPlayer == true)
        {
            if (_trackInfo.mission1type == TrackInfo.MISSION_TYPE.GET_ITEM)
            {
                MissionClear(1);
                
            }
            else if (_trackInfo.mission2type == TrackInfo.MISSION_TYPE.GET_ITEM)
            {
                MissionClear(2);
            }   
        }
        else
        {
            // [ffcc00] and [-] are NGUI color tags that highlight the driver name in the message.
            UIMessageManager.Instance.AddItem(string.Format(Localization.Get("MSG_TAKE_MISSION_ITEM"),
                "[ffcc00]" + carSetting.entityInfo.driverName + "[-]", Localization.Get("LB_MISSION_ITEM")), 3f);
        }
    }
    
    private void EliminateLastCar()
    {
        // Destroys whichever car RankingCalulator ranks last, which may be the player.
        EntityInfo.DestroyPlayer(RankingCalulator.Instance.GetLastPlayrer().gameObject);
    }

    private void Update()
    {
        // End checks run only after the cinema and before results start. Last-man modes wait until
        // every bot is in destroyedEnemyDriverList, then award a win after 5 s. Other modes end
        // when the player's car reports isEndRace.
        if (!isResultProcess && !isCinemaMode)
        {
            if (gameMode == CustomStageStarter.GameMode.LASTMAN_STAND_BATTLE ||
                gameMode == CustomStageStarter.GameMode.LASTMAN_STAND)
            {
                if (startBotCount == destroyedEnemyDriverList.Count)
                {
                    isResultProcess = true;
                    Invoke("ProcessLastmanStandBattleResultAndGoResultScene1", 5.0f);
                }
            }
            else if (controlPlayerEntityInfo && controlPlayerEntityInfo.isEndRace)
            {
                isResultProcess = true;

                int resultRank = RankingCalulator.Instance.GetRanking(EntityInfo.controlPlayerIndicator);
                List<RankResult> rankList = new List<RankResult>();

                // 시간을 구해서 정렬을 한다
                foreach (EntityInfo objInfo in EntityInfo.objList)
                {
                    MwHealth health = objInfo.GetComponent<MwHealth>();
                    if (health.curHealth <= 0.0f)
                        continue;

                    rankList.Add(new RankResult(objInfo.ai.GetDriverName(), objInfo.GetEstimateLastLaptime(trackLength)));
                }
                // The rank is recounted from this list: sorted [B, player, C] gives rank 2. If the
                // player's name is missing, the rank becomes the list size plus one.
                rankList.Sort(RankResult.RankResultCompareFunc);

                resultRank = 1;

                foreach (RankResult rankResult in rankList)
                {
                    if (controlPlayerEntityInfo.driverName == rankResult.name)
                        break;

                    resultRank++;
                }

                ProcessResultDataAndGoResultScene(true, resultRank);
            }
        }

        if (mIsLoading)
        {
			float progress = Mathf.Max(mAsync.progress, 0.01f);
        }
        else
        {
            // Play time is saved only outside demo stages and only while no scene is loading.
            if (!isDemoStage)
                SaveData.Instance.IncreasePlayTime(Time.deltaTime);

            // Escape closes the top-most open UI in this order: a non-blocking message box, the
            // game menu (resume), the settings panel. With none open it pauses.
            if (Input.GetKeyDown(KeyCode.Escape) && IRDSStatistics.GetCanRace() && !isDemoStage)
            {
                if (UIMessageBox.IsShow)
                {
                    if (!UIMessageBox.IsBlockBox)
                    {
                        UIMessageBox.Hide();
                    }
                }
                else if (UIGameMenu.Instance.IsShow)
                {
                    UIGameMenu.Instance.OnBtnResume();
                }
                else if (UIGameSettings.Instance.IsShow)
                {
                    UIGameSettings.Instance.OnBtnClose();
                }
                else
                {
                    OnBtnPauseClicked();
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Fades the engine volume linearly to 0 over 0.5 s of game time from timeStamp. With a start
    /// volume of 0.8, at 0.25 s RemapVal gives 0.4, leaving 0.4; the last line forces exactly 0.
    /// </summary>
    IEnumerator CarSoundVolumeToZero(float timeStamp)
    {
        float startVolume = CarSoundVolumeController.Instance.volume;
        float changeDuration = 0.5f;

        while (Time.time <= timeStamp + changeDuration)
        {
            float volume = MwUtil.RemapVal(Time.time, timeStamp, timeStamp + changeDuration, 0, startVolume);
            volume = Mathf.Clamp01(startVolume - volume);

			CarSoundVolumeController.Instance.volume = volume;

            yield return null;
        }

		CarSoundVolumeController.Instance.volume = 0.0f;

    }

    // Event receiver - called when a car is destroyed
    void DestroyAtHealth(GameObject destroyedObj)
    {
        // In a demo stage, if the camera's target car was destroyed, the camera moves to the first
        // living non-player car; nothing else happens.
        if (isDemoStage)
        {
            if (destroyedObj.transform == carCameras.target)
            {
                for (int i = 0; i < EntityInfo.objList.Count; ++i)
                {
                    EntityInfo newTarget = EntityInfo.objList[i];
                    if (newTarget == null || newTarget.health.curHealth <= 0.0f)
                        continue;
                    if (newTarget.isControlPlayer == true)
                        continue;

                    carCameras.target = newTarget.transform;
                    break;
                }
            }
            return;
        }


        // The rank is taken before the name is added: with 5 bots and 2 already destroyed, the
        // player destroyed now gets rank 4.
        EntityInfo destroyedInfo = destroyedObj.GetComponent<EntityInfo>();
        if (destroyedInfo)
        {
            int resultRank = startBotCount + 1 - destroyedEnemyDriverList.Count;
            destroyedEnemyDriverList.Add(destroyedInfo.ai.GetDriverName());

            if (destroyedInfo.isControlPlayer)
            {
                ProcessResultDataAndGoResultScene(false, resultRank);
            }
            else
            {
				if (destroyedInfo.health)
				{
                    // A kill counts for the player when the health's attacker ID equals the
                    // player's transform instance ID, the same kind of ID GetEnemyName compares.
                    if (destroyedInfo.health.attackerInstanceID == controlPlayerEntityInfo.transform.GetInstanceID())
					{
                        controlPlayerKillCount++;
                     	UIMessageManager.Instance.AddItem(string.Format(Localization.Get("MSG_YOU_KILLED"),"[ffcc00]" + destroyedInfo.ai.GetDriverName() + "[-]"), 3f);
                        SaveData.Instance.IncreaseKillCount();

                        #region Mission

                        // A specific-racer mission matches the destroyed driverName against the
                        // mission string. A kill-count mission uses ==, so it clears when the kill
                        // count reaches the target exactly.
                        if (isMission1Clear == false ||
                            isMission2Clear == false)
                        {
                            if (_trackInfo != null)
                            {
                                if (_trackInfo.mission1type == TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER &&
                                    destroyedInfo.driverName == _trackInfo.mission1)
                                {
                                    MissionClear(1);
                                }
                                else if (_trackInfo.mission2type == TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER &&
                                    destroyedInfo.driverName == _trackInfo.mission2)
                                {
                                    MissionClear(2);
                                }

                                if (_trackInfo.mission1type == TrackInfo.MISSION_TYPE.KILL_RACERS &&
                                    _trackInfo.mission1int == controlPlayerKillCount)
                                {
                                    MissionClear(1);
                                }
                                else if (_trackInfo.mission2type == TrackInfo.MISSION_TYPE.KILL_RACERS &&
                                    _trackInfo.mission2int == controlPlayerKillCount)
                                {
                                    MissionClear(2);
                                }
                            }
                        }

                        #endregion
                    }
					else if (destroyedInfo.health.attackerInstanceID == -1234)
					{
						UIMessageManager.Instance.AddItem(string.Format(Localization.Get("LB_A_WAS_ELIMINATED"),"[ffcc00]" + destroyedInfo.ai.GetDriverName() + "[-]"), 3f);
					}
					else
					{
						// Other attacker IDs are turned into a driver name through GetEnemyName.
						UIMessageManager.Instance.AddItem(string.Format(Localization.Get("LB_A_DESTROYED_B"), GetEnemyName(destroyedInfo.health.attackerInstanceID), "[ffcc00]" + destroyedInfo.ai.GetDriverName() + "[-]"), 3f);
					}
					
				}

                // Decremented for every destroyed non-player car, even one without a health
                // component.
                remainEnemyCars--;

                if (gameMode == CustomStageStarter.GameMode.LASTMAN_STAND_BATTLE ||
                    gameMode == CustomStageStarter.GameMode.LASTMAN_STAND)
                {
                    remainCarDataLabel.text = remainEnemyCars.ToStringLookup();
                }
            }
        }
    }
    
    /// <summary>
    /// Linear search over all entities by transform instance ID; returns "unknown" when none match.
    /// </summary>
    private string GetEnemyName(int instanceID)
    {
        string enemyName = "unknown";

        foreach (EntityInfo target in EntityInfo.objList)
        {
            if (instanceID == target.transform.GetInstanceID())
            {
                enemyName = target.driverName;
                break;
            }
        }
        return enemyName;
    }
    
    /// <summary>
    /// Finds the orthographic UI camera with the same rule as Start, and returns early if there is
    /// none. It picks phone or tablet button roots with IsPad, removes the brake indicator in speed
    /// races, and wires the pause button.
    /// </summary>
    private void SetupUI()
    {
        GameObject cameraGO = null;

        List<UIRoot> uiRootList = UIRoot.list;
        foreach (var uiRoot in uiRootList)
        {
            Camera cam = uiRoot.gameObject.GetComponentInChildren<Camera>();
            if (cam.orthographic == true)
            {
                cameraGO = cam.gameObject;
                break;
            }
        }
        if (cameraGO == null)
            return;

        bool isTablet = NativeFunctions.IsPad();

        if (!isTablet)
        {
            mTrRootFireButton = MwUtil.FindChildRecursive(cameraGO.transform, "RootFireButton");
        }
        else
        {
            mTrRootFireButton = MwUtil.FindChildRecursive(cameraGO.transform, "RootFireButtonTablet");
        }
        // The fire root is shown here and hidden or shown again in StartSignalF2.
        NGUITools.SetActive(mTrRootFireButton.gameObject, true);

        mTRFireButton = MwUtil.FindChildRecursive(mTrRootFireButton, "FireButton");

        if (!isTablet)
        {
            mTrRootManualBtns = MwUtil.FindChildRecursive(cameraGO.transform, "RootManualBtns");
        }
        else
        {
            mTrRootManualBtns = MwUtil.FindChildRecursive(cameraGO.transform, "RootManualBtnsTablet");
        }
        

        if (gameMode == CustomStageStarter.GameMode.SPEED_RACE)
        {
           // Searched from the UI camera's parent, not from the camera itself.
           Transform colliderChangeWeapon = MwUtil.FindChildRecursive(cameraGO.transform.parent, "ColliderChangeWeapon");
           BrakeIndicator brakeIndicator = colliderChangeWeapon.GetComponentsInChildren<BrakeIndicator>(true)[0];
           if (brakeIndicator != null)
           {
               Destroy(brakeIndicator);
           }
        }

        //Funcs
        Transform btnPause = MwUtil.FindChildRecursive(cameraGO.transform, "BtnPause");
        if (btnPause != null)
        {
            UIButton btn = btnPause.GetComponentsInChildren<UIButton>(true)[0];
            if (btn)
            {
                // NGUI's EventDelegate binds by method name, so OnBtnPauseClicked must keep that
                // name and stay on this component.
                btn.onClick.Add(new EventDelegate(this, "OnBtnPauseClicked"));
            }
        }   
    }

    /// <summary>
    /// Mutes the SFX bus and engine sound, hides the 2D UI and opens the game menu with the mission
    /// flags and kill count. Time stops one frame later through StopTimeAtNextFrame.
    /// </summary>
    public void OnBtnPauseClicked()
    {
        StartCoroutine(StopTimeAtNextFrame());

        MasterAudio.SetBusVolumeByName("SFX", 0f);
        CarSoundVolumeController.Instance.volume = 0f;

        UITools.EnableMainUI2D(false);
        UIGameMenu.Instance.Show(gameObject, isMission1Clear, isMission2Clear, controlPlayerKillCount);
    }

    IEnumerator StopTimeAtNextFrame()
    {
        yield return null;
        Time.timeScale = 0f;
    }

    /// <summary>
    /// AUTO control shows the brake collider and hides the manual buttons, and other types do the
    /// reverse; nothing changes if ColliderBrake is not found.
    /// </summary>
    public void ChangeControlType()
    {
        Transform colliderBrake = MwUtil.FindChildRecursive(mTrUIRoot, "ColliderBrake");
        if (colliderBrake != null)
        {
            if (GameSettings.Instance.ControlType == GameSettings.CONTROL_TYPE.AUTO)
            {
                if (colliderBrake != null)
                {
                    NGUITools.SetActive(colliderBrake.gameObject, true);
                }
                if (mTrRootManualBtns != null)
                {
                    NGUITools.SetActive(mTrRootManualBtns.gameObject, false);
                }
            }
            else
            {
                if (colliderBrake != null)
                {
                    NGUITools.SetActive(colliderBrake.gameObject, false);
                }
                if (mTrRootManualBtns != null)
                {
                    NGUITools.SetActive(mTrRootManualBtns.gameObject, true);
                }
            }
        }
    }

    #region Game Menu

    public void OnBtnBackToGameMenu()
    {
        // Reopens the game menu with the extra true flag.
        UIGameMenu.Instance.Show(gameObject, isMission1Clear, isMission2Clear, controlPlayerKillCount, true);
    }

    /// <summary>
    /// Undoes OnBtnPauseClicked: time back to 1, 2D UI on, and SFX and engine volume restored from
    /// the settings.
    /// </summary>
    public void OnBtnGameMenuResume()
    {
        Time.timeScale = 1f;
        UITools.EnableMainUI2D(true);
        MasterAudio.SetBusVolumeByName("SFX", GameSettings.Instance.SFXVolume);
        CarSoundVolumeController.Instance.volume = GameSettings.Instance.EngineVolume;
    }

    public void OnBtnGameMenuSettings()
    {
        UIGameSettings.Instance.Show(gameObject, true);
    }
    
    public void OnBtnGameMenuInfo()
    {
    }

    public void OnBtnGameMenuQuitRace()
    {
        // Time is restored first because the Invoke calls that load the next scene run on scaled
        // time and would not fire at timeScale 0.
        Time.timeScale = 1f;
        UITools.EnableMainUI2D(true);
        MasterAudio.SetBusVolumeByName("SFX", GameSettings.Instance.SFXVolume);
        CarSoundVolumeController.Instance.volume = GameSettings.Instance.EngineVolume;

        if (!CommonData.Instance.TutorialMode)
        {
			// Outside a tutorial, quitting ends the race as game over with rank 0, so nothing is
			// paid or saved.
			ProcessResultDataAndGoResultScene(false, 0);
        }
        else
        {
			// In a tutorial, the race goes straight back to the main scene asynchronously and the
			// tutorial flag is cleared; mIsLoading stops Update's play-time and Escape handling.
			MasterAudio.ChangePlaylistByName("UI", true);
            MasterAudio.StopBus("SFX");
            CommonData.Instance.TutorialMode = false;
            mIsLoading = true;
            mAsync = Application.LoadLevelAsync("main");
        }
    }

    #endregion
    
    void OnApplicationPause(bool pause)
    {
        // Opens the pause menu when the app is sent to the background during a race, unless
        // results have started or the stage is a demo.
        if (pause && !alreadyEndSet && IRDSStatistics.GetCanRace() && !isDemoStage)
        {
            OnBtnPauseClicked();
        }
    }
}
