/*
 * Player-side weapon control for a car: HUD presses, wired up in SetupWeaponUI, start and stop
 * firing, change weapons and set the tutorial flags. Each physics step picks an aim point ahead of
 * the car and locks on to one car, either by a raycast when targetRegionSize is 0 or by a square
 * screen region otherwise. The lock is held in oldLockOnCar, oldTargetIndicator and aimTime, and
 * LockOff releases it. Marking the previous-ranked player pauses while a lock builds up. The
 * current weapon's name label is shown near the weapon for one second after a change.
 */
using UnityEngine;

public class playerWeaponController : BaseWeaponController
{
    private bool oldFire = false;

    /// <summary>
    /// Held-button state from the HUD; Update acts only on the press edge, so holding the button
    /// changes weapon once.
    /// </summary>
    private int ecLayer;
    /// <summary>
    /// Distance ahead of the seek point used for the aim point when no candidate car is found.
    /// </summary>
    float defaultWeaponAimRange = 90.0f;
    /// <summary>
    /// Layer mask holding only the "Car" layer bit, used by the raycast in AimingWeapon.
    /// </summary>
    private int mask1;
    [HideInInspector]
    public Vector3 aimPos = Vector3.zero;

    /// <summary>
    /// Cleared while aimTime is non-zero; EnableMarkPrevplayer sets it back 3 s after aimTime
    /// returns to 0.
    /// </summary>
    bool enableMarkPrevplayer = true;

    bool weaponChangeBtnPressed = false;
    private bool oldWeaponChangeBtnPressed = false;


    /// <summary>
    /// Opens a window in which a fire press with a non-mine weapon sets FireTutorialSuccess; the
    /// flag stays set until Start or End resets it.
    /// </summary>
    public void FireTutorialCheckStart()
    {
        FireTutorialSuccess = false;
        mIsFireTutorialChecking = true;
    }

    public void FireTutorialCheckEnd()
    {
        FireTutorialSuccess = false;
        mIsFireTutorialChecking = false;
    }


    public bool FireTutorialSuccess
    {
        get;

        private set;

    }

    bool mIsFireTutorialChecking = false;

    /// <summary>
    /// Same window for mines: only a fire press while the current weapon's aim type is MineAim sets
    /// MineTutorialSuccess.
    /// </summary>
    public void MineTutorialCheckStart()
    {
        MineTutorialSuccess = false;
        mIsMineTutorialChecking = true;
    }

    public void MineTutorialCheckEnd()
    {
        MineTutorialSuccess = false;
        mIsMineTutorialChecking = false;
    }


    public bool MineTutorialSuccess
    {
        get;

        private set;

    }

    bool mIsMineTutorialChecking = false;

    /// <summary>
    /// Reports whether the change button is held right now, not whether a weapon change has
    /// happened.
    /// </summary>
    public bool ChangeWeaponTutorial
    {
        get
        {
            return weaponChangeBtnPressed;
        }
    }

    // Use this for initialization
    private void Awake() {
        base.Awake();
        _tr = transform;

        FireTutorialSuccess = false;
        MineTutorialSuccess = false;

        int Default = LayerMask.NameToLayer("Default");
        int Car = LayerMask.NameToLayer("Car");

        // Only bit number Car is set; for example, a Car layer of 8 gives a mask of 256.
        mask1 = 1 << Car;

        // A size of 0 selects the raycast branch of AimingWeapon until a weapon supplies an aim
        // size.
        targetRegionSize = 0;
        aimTime = 0;

        mainCamera = Camera.main;
	}
	
	void Start () {
	}

    /// <summary>
    /// Finds the 2D HUD root, attaches the weapon-name label and hides it, takes the current
    /// weapon's lock region size, and caches the FireIndicator and playerSearchTarget that the
    /// aiming and label code later use.
    /// </summary>
    public void SetupWeaponUI()
    {
        var uiRootList = UIRoot.list;

        // Every orthographic UIRoot overwrites uiroot2d, so the last one in the list wins.
        foreach (var uiRoot in uiRootList)
        {
            Camera uiCam = uiRoot.gameObject.GetComponentInChildren<Camera>();
            if (uiCam.orthographic)
            {
                uiroot2d = uiRoot.transform;
            }
        }


        Transform anchor = uiroot2d.transform.FindChildRecursive("AnchorRight");
        if (anchor != null)
        {
            hudPanel = anchor.gameObject;
        }

        Transform weaponBase1 = uiroot2d.transform.FindChildRecursive("ui_move");

        GameObject weaponListTemplate = Resources.Load("GUI/Templates/WeaponListInfo") as GameObject;
        weaponLabelGameObject = NGUITools.AddChild(weaponBase1.gameObject, weaponListTemplate);

        UILabel[] labels = weaponLabelGameObject.GetComponentsInChildren<UILabel>(true);
        if (labels.Length > 0)
        {
            weaponLabel = labels[0];
        }

        ChangeWeaponLabelText();

        // A duration of 0 makes the label's children transparent at once, so it stays hidden until
        // a weapon change shows it.
        foreach (Transform tx in weaponLabelGameObject.transform)
        {
            TweenColor.Begin(tx.gameObject, 0.0f, Color.clear);
        }

        if (weaponSet != null && curWeaponNum < weaponSet.Count)
        {
            // AimSize is halved before mapping, so targetRegionSize works as a half-width of the
            // lock square.
            targetRegionSize = RemapAimSize(weaponSet[curWeaponNum].AimSize / 2f);
        }

        fireIndicator = GetComponent<FireIndicator>();
        searcher = GetComponent<playerSearchTarget> ();

        // The HUD's fire button and weapon-change area pass their presses on to this car.
        UIEventListener.Get(uiroot2d.FindChildRecursive("FireButton").gameObject).onPress = (go, down) => SendMessage(down ? "FireButtonIsPressed" : "FireButtonIsReleased");
        UIEventListener.Get(uiroot2d.FindChildRecursive("ColliderChangeWeapon").gameObject).onPress = (go, down) => SendMessage(down ? "WeaponChangeButtonIsPressed" : "WeaponChangeButtonIsReleased");
    }

    /// <summary>
    /// Maps a 0–1 size onto 0–ScreenHeight through RemapVal and truncates the result to whole
    /// pixels.
    /// </summary>
    int RemapAimSize(float size)
    {
        return (int)MwUtil.RemapVal(size, 0f, 1f, 0f, UITools.ScreenHeight);
    }

    void OnDestroy()
    {
        // The label is a child of the HUD object, not of this car, so it outlives the car and is
        // hidden here.
        if (weaponLabelGameObject)
            weaponLabelGameObject.SetActive(false);
    }

    void FireButtonIsPressed()
    {
        StartFire();

        // The tutorial flags are split by the current weapon's aim type, so one press can satisfy
        // only one of the two checks.
        if (mIsFireTutorialChecking && CurWeaponType != BaseWeapon.AimType.MineAim)
        {
            FireTutorialSuccess = true;
        }

        if (mIsMineTutorialChecking && CurWeaponType == BaseWeapon.AimType.MineAim)
        {
            MineTutorialSuccess = true;
        }
    }

    void FireButtonIsReleased()
    {
        EndFire();
    }

    void WeaponChangeButtonIsPressed()
    {
        weaponChangeBtnPressed = true;
    }

    void WeaponChangeButtonIsReleased()
    {
        weaponChangeBtnPressed = false;
    }

    /// <summary>
    /// On the first weapon activation, shows the label and has it track the weapon for one second,
    /// then sizes the chase indicator for that weapon.
    /// </summary>
    protected override void FirstWeaponActivateSet()
    {
        base.FirstWeaponActivateSet();

        isNeedLabelRepositionCalc = true;
        TweakWeaponLabelColorUnhide();
        Invoke("TweakWeaponLabelColorHide", 1f);
        Invoke("RepositionCalcFalse", 1f);

        BaseWeapon curWeapon = GetCurWeapon();
        if (curWeapon)
        {
            targetRegionSize = RemapAimSize(curWeapon.AimSize / 2f);
            fireIndicator.ChangeChaseIndicatorSize(targetRegionSize);
        }
    }

    /// <summary>
    /// After the base class switches weapon, recomputes the lock region and tells the fire
    /// indicator the size and that a change took place.
    /// </summary>
    public override void ChangeWeapon()
    {
        base.ChangeWeapon();
        BaseWeapon curWeapon = GetCurWeapon();
        if (curWeapon)
        {
            targetRegionSize = RemapAimSize(curWeapon.AimSize / 2f);
            fireIndicator.ChangeChaseIndicatorSize(targetRegionSize);
            fireIndicator.isChangedWeapon = true;
        }
    }
    
	/// <summary>
	/// Cancels any pending hide and tracking stop before scheduling new ones, so a second change
	/// within one second restarts the full second instead of being cut short by the earlier timer.
	/// </summary>
	private void ChangeWeaponLabelText()
    {
        BaseWeapon curWeapon = GetCurWeapon();
        if (curWeapon == null)
        {
            return;
        }
        weaponLabelGameObject.GetComponentsInChildren<UILabel>(true)[0].text = curWeapon.weaponName;
        CancelInvoke("TweakWeaponLabelColorHide");
        CancelInvoke("RepositionCalcFalse");
        isNeedLabelRepositionCalc = true;
        TweakWeaponLabelColorUnhide();
        Invoke("TweakWeaponLabelColorHide", 1f);
        Invoke("RepositionCalcFalse", 1f);
    }

    RankingIndicator oldPrevPlayerIndicator;


    /// <summary>
    /// Projects the weapon's position to screen pixels, moves the origin to the screen centre, then
    /// rescales pixels to UI units; for example, x 1200 on a 1920-wide camera becomes 240 before
    /// rescaling.
    /// </summary>
    void RepositionWeaponLabel()
    {
        if (curWeaponNum >= weaponSet.Count) return;
        BaseWeapon curWeapon = weaponSet[curWeaponNum];
        if (curWeapon)
        {
            Vector3 labelWorldPos = curWeapon._tr.position;
            if (curWeapon.isMineType)
            {
                // Mine weapons get their label 0.2 units higher.
                labelWorldPos.y += 0.2f;
            }
            Vector3 pos = mainCamera.WorldToScreenPoint(labelWorldPos);
            Vector3 viewportPos = pos;

            viewportPos.x -= mainCamera.pixelWidth / 2.0f;
            viewportPos.y -= mainCamera.pixelHeight / 2.0f;
            viewportPos.z = 0;
            

            viewportPos.x = MwUtil.RemapVal(viewportPos.x, 0, mainCamera.pixelWidth, 0, UITools.ScreenWidth);
            viewportPos.y = MwUtil.RemapVal(viewportPos.y, 0, mainCamera.pixelHeight, 0, UITools.ScreenHeight);
            weaponLabelGameObject.transform.localPosition = viewportPos;
            weaponLabel.text = curWeapon.weaponName;
        }
    }

    /// <summary>
    /// Fades every child of the label to transparent over 0.2 s; it is scheduled one second after
    /// the label is shown.
    /// </summary>
    void TweakWeaponLabelColorHide()
    {
        for(int i = 0; i < weaponLabelGameObject.transform.childCount; i++)
        {
            Transform tfPrt = weaponLabelGameObject.transform;
            TweenColor.Begin(tfPrt.GetChild(i).gameObject, 0.2f, Color.clear);
        } 
    }

    void TweakWeaponLabelColorUnhide()
    {
        for (int i = 0; i < weaponLabelGameObject.transform.childCount; i++)
        {
            TweenColor.Begin(weaponLabelGameObject.transform.GetChild(i).gameObject, 0.2f, Color.white);
        }
    }

    /// <summary>
    /// Ends the one-second window in which LateUpdate moves the label.
    /// </summary>
    void RepositionCalcFalse()
    {
        isNeedLabelRepositionCalc = false;
    }

	// Update is called once per frame
	private void Update () {
        base.Update();
        bool tempFire = false;


        // Rising edge of the change button: ChangeWeapon switches the weapon and
        // ChangeWeaponLabelText then shows its name.
        if (weaponChangeBtnPressed && !oldWeaponChangeBtnPressed)
        {
            ChangeWeapon();
            ChangeWeaponLabelText();
        }
		
        oldWeaponChangeBtnPressed = weaponChangeBtnPressed;

        if (tempFire && !oldFire)
        {
            StartFire();
        }

        if (!tempFire && oldFire)
        {
            EndFire();
        }
        oldFire = tempFire;
	}

    /// <summary>
    /// Runs after all Update calls, so the label follows the weapon's position for the current
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        if (isNeedLabelRepositionCalc)
        {
            RepositionWeaponLabel();
        }
    }

    /// <summary>
    /// Each physics step the previous-ranked player is marked unless that is paused, then aiming
    /// runs. While aimTime is non-zero that mark is removed and paused; once aimTime is 0 again, a
    /// single re-enable is scheduled 3 s later, and the IsInvoking check keeps it from being queued
    /// twice.
    /// </summary>
    void FixedUpdate()
    {
        if (enableMarkPrevplayer)
            MarkPrevPlayerRankIndicator();

        AimingWeapon();
        if (aimTime == 0)
        {
            if (!enableMarkPrevplayer && !IsInvoking("EnableMarkPrevplayer"))
                Invoke("EnableMarkPrevplayer", 3f);
        }
        else
        {
            if (oldPrevPlayerIndicator != null)
                oldPrevPlayerIndicator.OffPrevPlayer();
            oldPrevPlayerIndicator = null;
            enableMarkPrevplayer = false;
        }
    }

    void EnableMarkPrevplayer()
    {
        enableMarkPrevplayer = true;
    }

    void MarkPrevPlayerRankIndicator()
    {                
        // Fetches the RankingIndicator that RankingCalulator returns for the control player; while
        // it stays the same car, only SetPrevPlayer is repeated.
        RankingIndicator prevRankingPlayer = RankingCalulator.Instance.GetPrevRankingPlayer(EntityInfo.controlPlayerIndicator);
        if (prevRankingPlayer)
        {
            prevRankingPlayer.SetPrevPlayer();
            if(oldPrevPlayerIndicator)
            {
                if(oldPrevPlayerIndicator != prevRankingPlayer)
                {
                    // A different car replaced the earlier mark, so the earlier one is switched
                    // off before the reference moves on.
                    oldPrevPlayerIndicator.OffPrevPlayer();
                }
            }

            oldPrevPlayerIndicator = prevRankingPlayer;
        }
        else
        {
            if (oldPrevPlayerIndicator)
                oldPrevPlayerIndicator.OffPrevPlayer();
            oldPrevPlayerIndicator = null;
        }
    }

    // 최초 lock-on 를 발동시킴
    [HideInInspector]
    public int aimObjLayer = -1;
    /// <summary>
    /// Picks a forward aim point from the nearest eligible car, then locks on with a raycast or
    /// with the screen region, and aims the weapon at the chosen point. It returns early with no
    /// camera or while firing is disabled.
    /// </summary>
    void AimingWeapon()
    {
        if (mainCamera == null)
            return;
        if (!enableFire)
            return;

        Vector3 seekPos;
        if(seekStartTransform)
            seekPos = seekStartTransform.position;
        else
        {
            // Without a seekStartTransform, the seek point is 0.8 units above the car's pivot.
            seekPos = _tr.position;
            seekPos.y += 0.8f;
        }

        // Cars whose line distance is 1000 or more never become nearestEntity.
        float nearestPathLength = 1000;
        EntityInfo nearestEntity = null;
        
        int len = EntityInfo.objList.Count;
        for (int i = 0; i < len; i++)
        {
            EntityInfo one = EntityInfo.objList[i];

            if (one.isControlPlayer)
                continue;

           
            // Only cars whose AI GetPosition value is lower than the control player's remain
            // candidates.
            if (one.ai.GetPosition() >= EntityInfo.controlPlayerCarAI.GetPosition())
                continue;

            if(one.distanceToCamera > 350f)
                continue;
            
            // Distance from the car to the line from the seek point to 500 units straight ahead;
            // the smallest value wins.
            float pathLength = MwUtil.DistancePointLine(one.transform.position, seekPos, seekPos + _tr.forward * 500f);
            if (pathLength < nearestPathLength)
            {
                nearestPathLength = pathLength;
                nearestEntity = one;
            }
        }
        
        float aimDistance;

        if (nearestEntity == null)
        {
            aimDistance = defaultWeaponAimRange;
        }
        else
        {
            // 10 units are added so the aim point lies past the target; a car 40 away gives a
            // point 50 ahead.
            aimDistance = Vector3.Distance(_tr.position, nearestEntity.transform.position) + 10f;
        }

        Vector3 wPos = seekPos + _tr.forward * aimDistance;
        if (nearestEntity != null)
        {
            // The aim height follows the target car, 0.3 above its pivot.
            wPos.y = nearestEntity.transform.position.y + 0.3f;
        }

        Vector3 tempAimAlternativePos = wPos;

        // 타겟팅을 하지 않은 미사일/고정 타입의 경우
        if (targetRegionSize == 0f)
        {
            Vector3 direciton = (wPos - seekPos);
            var calcMagitued = direciton.magnitude;
            // Normalises the direction; the raycast length is limited to the distance to wPos, so
            // cars beyond the aim point are not hit.
            direciton = direciton / calcMagitued;
            
            RaycastHit hitInfo;
            if (Physics.Raycast(seekPos, direciton, out hitInfo, calcMagitued, mask1))
            {
                aimObjLayer = hitInfo.transform.root.gameObject.layer;
                aimPos = hitInfo.point;
                tempAimAlternativePos = aimPos;

                CollisionData cData = hitInfo.collider.GetComponent<CollisionData>();
                if (cData)
                {
                    RankingIndicator rankIndi = cData.rankIndicator;

                    if(rankIndi)
                    {
                        IRDSUnityCarAIController useAICon = rankIndi.unityCarAiController;

                        // Squared distance is passed to the AI, as in the auto-aim branch.
                        float distance = Vector3.SqrMagnitude(hitInfo.point - seekPos);
                        {
                            aimTime += Time.deltaTime;
                            // Raycast weapons lock at full ratio on the first hit, without waiting
                            // on aimTime.
                            lockOnRatio = 1;
                            rankIndi.LockOn(0,0);

                            useAICon.LockOn(distance);

                            // Switching cars calls LockOff after the new AI lock, which releases
                            // the old car and indicator but also resets the aimTime just added and
                            // clears the searcher.
                            if (oldLockOnCar && oldLockOnCar != useAICon)
                            {
                                LockOff();
                            }

                            if (useAICon)
                                oldLockOnCar = useAICon;

                            if (rankIndi)
                            {
                                oldTargetIndicator = rankIndi;
                            }
                        }
                    }
                }
                else
                {
                    // A Car-layer collider without CollisionData releases the lock, but aimPos
                    // keeps the hit point.
                    LockOff();
                }
            }
            else
            {
                aimObjLayer = -1;
                aimPos = wPos;
                LockOff();
            }
        }
        else    // AimType == autoAim 에만 해당 됨. size는 0-1 사이인 단위를 픽셀단위로.
        {
            aimPos = wPos;
            tempAimAlternativePos = aimPos;

            // Moves the aim point's screen position to centre-origin coordinates so that
            // IsInsideLockOn can compare it with each car.
            Vector3 aim2d = mainCamera.WorldToScreenPoint(aimPos);
            aim2d.x -= (mainCamera.pixelWidth / 2f);
            aim2d.y -= (mainCamera.pixelHeight / 2f);
            aim2d.z = 0;

            // 각각의 기체들에 대해서
            // 레이다에 인식됐는 지 판단한다.
            var carList = EntityInfo.objList;
            // aimDistance is reused here as the nearest camera distance among cars inside the lock
            // square.
            aimDistance = 100000;
            EntityInfo target = null;
            foreach (EntityInfo car in carList)
            {
                // player car continue;
                if (car.isControlPlayer)
                    continue;

                Vector3 pos2d = mainCamera.WorldToScreenPoint(car.transform.position);

                if (IsInsideLockOn(targetRegionSize, pos2d, aim2d))
                {
                    float cameraDistance = Vector3.Distance(car.transform.position, mainCamera.transform.position);
                    if(cameraDistance < aimDistance)
                    {
                        aimDistance = cameraDistance;
                        target = car;
                    }
                }
            }

            if (target)
            {
                // A target without an AI controller cannot be locked, so any held lock is
                // released.
                IRDSUnityCarAIController useAICon = target.GetComponent<IRDSUnityCarAIController>();
                if(useAICon)
                {
                    tempAimAlternativePos = target.transform.position;

                    RankingIndicator rankIndi = target.GetComponent<RankingIndicator>();
                    
                    // The previous target is released before the new one is locked, so LockOff
                    // does not clear the new lock.
                    if (oldLockOnCar && oldLockOnCar != useAICon)
                    {
                        LockOff();
                    }

                    aimTime += Time.deltaTime;
                    // aimTime grows while the same car stays locked, and the ratio climbs toward 1
                    // as it nears the weapon's AimTime.
                    lockOnRatio = GetAimTimeRatio();
                    // 대상의 RankIndicator에 Lock-On을 시킨다.
                    rankIndi.LockOn(1, lockOnRatio);
                    
                    // 대상이 속한 AI에 LockOn을 시킨다.
                    useAICon.LockOn(aimDistance * aimDistance);

                    // The searcher is told of the target only in this branch; the raycast branch
                    // leaves it unchanged.
                    searcher.SetTarget(target);

                    if (useAICon)
                        oldLockOnCar = useAICon;

                    if (rankIndi)
                    {
                        oldTargetIndicator = rankIndi;
                    }
                }    
                else
                {
                    LockOff();
                }
            }
            else
            {
                aimObjLayer = -1;
                aimPos = wPos;
                tempAimAlternativePos = aimPos;
                LockOff();
            }
        }
        
        // Weapon Aiming
        WeaponAiming(tempAimAlternativePos);
    }

    /// <summary>
    /// Clamps aimTime to the selected weapon's AimTime, so it stops growing, then maps it onto 0–1
    /// through RemapVal.
    /// </summary>
    float GetAimTimeRatio()
    {
        BaseWeapon selWpn = weaponSet[curWeaponNum];
        float maxAimTime = selWpn.AimTime;
        if (aimTime > maxAimTime)
        {
            aimTime = maxAimTime;
        }
        float ratio = MwUtil.RemapVal(aimTime, 0, maxAimTime, 0, 1);
        return ratio;
    }

    /// <summary>
    /// With nothing locked it only resets aimTime and clears the searcher, so the aiming branches
    /// call it every step without checking.
    /// </summary>
    void LockOff()
    {
        // timer reset
        aimTime = 0;

        // delete lock on
        searcher.ClearTarget();

        if (oldLockOnCar)
        {
            oldLockOnCar.LockOff();
            oldLockOnCar = null;
        }

        if (oldTargetIndicator)
        {
            oldTargetIndicator.LockOff();
            oldTargetIndicator = null;
        }
    }

    /// <summary>
    /// Half-size of the square lock region in UI pixels; 0 selects raycast aiming.
    /// </summary>
    int targetRegionSize;
    /// <summary>
    /// Seconds a lock has been held on the current car; reset by LockOff.
    /// </summary>
    float aimTime;

    playerSearchTarget searcher;    // lock on 무기가 타겟을 찜 했을 때의 렉 온 오브젝트

    IRDSUnityCarAIController oldLockOnCar;
    RankingIndicator oldTargetIndicator;
    GameObject hudPanel;

    
    Transform uiroot2d;

    GameObject weaponLabelGameObject;
    UILabel weaponLabel;
    FireIndicator fireIndicator;

    Camera mainCamera;
    /// <summary>
    /// True for one second after the label is shown, while LateUpdate keeps moving it.
    /// </summary>
    bool isNeedLabelRepositionCalc = false;


    /// <summary>
    /// Rejects points behind the camera (z ≤ 0), centres the point, subtracts the centred aim
    /// point, rescales the difference to UI units and tests it against a square; with lockOnSize
    /// 100, an x difference of 120 is outside.
    /// </summary>
    bool IsInsideLockOn(int lockOnSize, Vector3 pos, Vector3 offset)
    {
        if (pos.z <= 0f)
        {
            return false;
        }

        int x_diff = (int)(pos.x - mainCamera.pixelWidth / 2f) - (int)offset.x;
        int y_diff = (int)(pos.y - mainCamera.pixelHeight / 2f) - (int)offset.y;

        x_diff = (int)MwUtil.RemapVal(x_diff, -mainCamera.pixelWidth / 2f, mainCamera.pixelWidth / 2f, -UITools.ScreenWidth / 2f, UITools.ScreenWidth / 2f);
        y_diff = (int)MwUtil.RemapVal(y_diff, -mainCamera.pixelHeight / 2f, mainCamera.pixelHeight / 2f, -UITools.ScreenHeight / 2f, UITools.ScreenHeight / 2f);

        if(x_diff < -lockOnSize || x_diff > lockOnSize)
        {
            return false;
        }
        if (y_diff > lockOnSize || y_diff < -lockOnSize)
        {
            return false;
        }

        return true;
    }
    
    public BaseWeapon.AimType CurWeaponType {
        get { return GetCurWeapon().AimingType; }
    }

	/// <summary>
	/// Cached in Awake for this car's position and forward direction.
	/// </summary>
	Transform _tr;
}
