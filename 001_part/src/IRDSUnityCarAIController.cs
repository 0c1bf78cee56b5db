/*
 * Turns AI or player control into the per-frame throttle, brake, steer, handbrake, clutch and gear
 * values that CarController asks for through GetInput. Each channel comes from
 * IRDSCarControllInput when that channel is automated or the car has no pilot, and otherwise from
 * Unity input axes. LockOn, SetEvade and LockOff share the alreadyInvoke, isLockOn and evadeValue
 * flags to add a delayed random sideways nudge to AI steering. GetInput also scales throttle and
 * cornering speed by comparing this car's race position with the controlled player's, using a
 * threshold that Awake picks per season.
 */
using UnityEngine;
using System;

public class IRDSUnityCarAIController : CarController
{
    public string throttleAxis = "Throttle";
    public string brakeAxis = "Brake";
    public string steerAxis = "Horizontal";
    public string handbrakeAxis = "Handbrake";
    public string clutchAxis = "Clutch";
    public string shiftUpButton = "ShiftUp";
    public string shiftDownButton = "ShiftDown";
    public string startEngineButton = "StartEngine";

    public bool normalizeThrottleInput = false;
    public bool exponentialThrottleInput = false;

    public bool normalizeBrakesInput = false;
    public bool exponentialBrakesInput = false;

    public bool normalizeClutchInput = false;
    public bool exponentialClutchInput = false;

    int season;
    bool isLockOn;
    bool alreadyInvoke;
    float evadeValue;
    /// <summary>
    /// Scale for the evade nudge; LockOn overwrites it from AIEvadeParameter.SideMoveMultiplier.
    /// </summary>
    float evadeMulti = 1;
    float lockonSqrtDist;
    Axles axles;
    IRDSCarControllInput carInputs;
    MwHealth health;
    EntityInfo entityInfo;
    AIEvadeParameter botParam;
    bool startAccel;
    /// <summary>
    /// -1 means no cornering factor has been saved yet; the first boost in GetInput replaces it
    /// with the AI's own value so that value can be restored later.
    /// </summary>
    float originalCornerFactor = -1;
    /// <summary>
    /// Throttle multiplier for cars whose position is lower than the player's; 0.4 also stays in
    /// place for a season outside 1 to 6 or when no track data exists.
    /// </summary>
    float seasonAccelTh = 0.4F;
    IRDSCarControllerAI ai;

    public void Awake()
    {
        carInputs = GetComponent<IRDSCarControllInput>();
        axles = GetComponent<Axles>();
        health = GetComponent<MwHealth>();
        entityInfo = GetComponent<EntityInfo>();
        botParam = GetComponent<AIEvadeParameter>();
        ai = GetComponent<IRDSCarControllerAI>();

        TrackInfo track = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
        if (track != null)
        {
            season = track.season;

            // Seasons 1 to 6 raise the threshold in steps of 0.05, from 0.4 up to 0.65.
            switch (season)
            {
                case 1:
                    seasonAccelTh = 0.4F;
                    break;
                case 2:
                    seasonAccelTh = 0.45F;
                    break;
                case 3:
                    seasonAccelTh = 0.5F;
                    break;
                case 4:
                    seasonAccelTh = 0.55F;
                    break;
                case 5:
                    seasonAccelTh = 0.6F;
                    break;
                case 6:
                    seasonAccelTh = 0.65F;
                    break;
            }
            Debug.Log(" season =  " + season);
        }
    }

    /// <summary>
    /// Keeps startAccel set for half a second; while it is set, GetInput pushes non-player cars
    /// below gear 2 up into gear 2.
    /// </summary>
    public void StartFullAccelator()
    {
        startAccel = true;
        Invoke("StartAccelOff", 0.5F);
    }

    void StartAccelOff()
    {
        startAccel = false;
    }

    /// <summary>
    /// Schedules one SetEvade after a random reaction time between ReactTimeMin and ReactTimeMax;
    /// later calls do nothing until LockOff clears alreadyInvoke. Nothing is scheduled when the car
    /// has no AIEvadeParameter.
    /// </summary>
    public void LockOn(float sqrtDistance)
    {
        if (alreadyInvoke)
        {
            return;
        }

        if (botParam == null)
        {
            return;
        }

        evadeMulti = botParam.SideMoveMultiplier;

        lockonSqrtDist = sqrtDistance;

        Invoke("SetEvade", UnityEngine.Random.Range(botParam.ReactTimeMin, botParam.ReactTimeMax));
        alreadyInvoke = true;

    }

    /// <summary>
    /// Clears both flags and cancels a pending SetEvade, so the next LockOn starts a fresh reaction
    /// delay and GetInput stops adding the nudge.
    /// </summary>
    public void LockOff()
    {
        isLockOn = false;
        alreadyInvoke = false;
        CancelInvoke("SetEvade");
    }

    /// <summary>
    /// The isLockOn guard picks the evade direction once per lock. Random.Range(1, 3) on ints
    /// excludes 3, so evadeValue becomes minus or plus a magnitude that MwUtil.RemapVal derives
    /// from lockonSqrtDist over 0 to 22550, with end values of 0.1 and 0.03 times evadeMulti.
    /// </summary>
    void SetEvade()
    {
        if (!isLockOn)
        {
            isLockOn = true;

            float wideMultiplier = MwUtil.RemapVal(lockonSqrtDist, 0, 22550F, 0.1F * evadeMulti, 0.03F * evadeMulti);
            int randVal = UnityEngine.Random.Range(1, 3);

            if (randVal == 1)
            {
                evadeValue = -wideMultiplier;
            }

            if (randVal == 2)
            {
                evadeValue = wideMultiplier;
            }
        }
    }

    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
    {
        // A car queued for destruction drops all inputs and gear to zero and keeps a small fixed
        // steer of 0.07.
        if (health && health.alreadyDestroyQueued)
        {
            throttleInput = 0;
            brakeInput = 0;
            steerInput = 0.07F;
            handbrakeInput = 0;
            clutchInput = 0;
            startEngineInput = false;
            targetGear = 0;
            return;
        }

        if (carInputs.auto3 || !carInputs.GetCarPilot())
        {
            throttleInput = carInputs.GetThrottleInput();
        }
        else
        {
            throttleInput = Input.GetAxisRaw(throttleAxis);
        }

        if (carInputs.auto1 || !carInputs.GetCarPilot())
        {
            brakeInput = carInputs.GetBrakeInput();
        }
        else
        {
            brakeInput = Input.GetAxisRaw(brakeAxis);
        }

        if (carInputs.auto2 || !carInputs.GetCarPilot())
        {
            steerInput = carInputs.GetSteerInput();

            // The nudge is added only while the AI steers almost straight, with an absolute value
            // under 0.1.
            if (isLockOn)
            {
                if (Mathf.Abs(steerInput) < 0.1F)
                {
                    // 0 means no wheel is off the road, 1 only left wheels, 2 only right wheels, 3
                    // both sides. For example, if front-left and then rear-right leave
                    // SurfaceType.Road, the value goes 0 to 1 to 3.
                    int wheelChking = 0;

                    for (int j = 0; j < axles.allWheels.Length; j++)
                    {
                        Wheel wheel = axles.allWheels[j];

                        if (wheel.surfaceType != SurfaceType.Road)
                        {
                            if (wheelChking == 0)
                            {
                                if (wheel.wheelPos == WheelPos.FRONT_LEFT || wheel.wheelPos == WheelPos.REAR_LEFT)
                                {
                                    wheelChking = 1;
                                }

                                if (wheel.wheelPos == WheelPos.FRONT_RIGHT || wheel.wheelPos == WheelPos.REAR_RIGHT)
                                {
                                    wheelChking = 2;
                                }
                            }

                            if (wheelChking == 1)
                            {
                                if (wheel.wheelPos == WheelPos.FRONT_RIGHT || wheel.wheelPos == WheelPos.REAR_RIGHT)
                                {
                                    wheelChking = 3;
                                }
                            }

                            if (wheelChking == 2)
                            {
                                if (wheel.wheelPos == WheelPos.FRONT_LEFT || wheel.wheelPos == WheelPos.REAR_LEFT)
                                {
                                    wheelChking = 3;
                                }
                            }
                        }
                    }

                    float evadeSteer = 0;
                    // With no wheel off the road, or wheels off on both sides, the random
                    // evadeValue is used; with one side off, a fixed 0.1 of the sign tied to that
                    // side is used instead.
                    if (wheelChking == 0 || wheelChking == 3)
                    {
                        evadeSteer = evadeValue;
                    }
                    else if (wheelChking == 1)
                    {
                        evadeSteer = 0.1F;
                    }
                    else if (wheelChking == 2)
                    {
                        evadeSteer = -0.1F;
                    }

                    steerInput += evadeSteer;
                }
            }
        }
        else
        {
            steerInput = Input.GetAxisRaw(steerAxis);
        }

        if (carInputs.GetCarPilot())
        {
            handbrakeInput = Input.GetAxisRaw(handbrakeAxis);
            clutchInput = Input.GetAxisRaw(clutchAxis);
            startEngineInput = Input.GetButton(startEngineButton);

            // Normalizing maps an axis range of -1 to 1 onto 0 to 1, so -1 becomes 0 and 0 becomes
            // 0.5. Squaring runs after normalizing, so 0.5 becomes 0.25.
            if (normalizeThrottleInput)
            {
                throttleInput = (throttleInput + 1.0F) / 2.0F;
            }

            if (exponentialThrottleInput)
            {
                throttleInput = throttleInput * throttleInput;
            }

            if (normalizeBrakesInput)
            {
                brakeInput = (brakeInput + 1.0F) / 2.0F;
            }

            if (exponentialBrakesInput)
            {
                brakeInput = brakeInput * brakeInput;
            }

            if (normalizeClutchInput)
            {
                clutchInput = (clutchInput + 1.0F) / 2.0F;
            }

            if (exponentialClutchInput)
            {
                clutchInput = clutchInput * clutchInput;
            }
        }
        else
        {
            handbrakeInput = carInputs.GetHandBrakeInput();
            clutchInput = 0;
            startEngineInput = false;
        }

        // Throttle stays at zero until the race has started for this entity, even when input is
        // held.
        if (entityInfo && !entityInfo.isStartRace)
        {
            throttleInput = 0;
        }

        if (startAccel && !entityInfo.isControlPlayer && carInputs.GetTargetGear() < 2)
        {
            drivetrain.gear = 2;
            carInputs.SetTargetGear(2);
        }

        //plus
        if (entityInfo.ai.GetPosition() < EntityInfo.controlPlayerCarAI.GetPosition())
        {
            if (entityInfo.distanceToCamera > 105)
            {
                throttleInput = throttleInput * seasonAccelTh;
            }

            if (originalCornerFactor != -1)
            {
                ai.SetCorneringSpeedFactor(originalCornerFactor);
            }
        }
        //minus
        else if (EntityInfo.controlPlayerCarAI.GetPosition() - entityInfo.ai.GetPosition() < -10)
        {
            if (originalCornerFactor == -1)
            {
                originalCornerFactor = ai.GetCorneringSpeedFactor();
            }
            ai.SetCorneringSpeedFactor(1.6F);
        }

        targetGear = drivetrain.gear;

        // && binds tighter than ||, so this runs when auto3 is set on a manual drivetrain, or when
        // the car has no pilot. The returned gear moves at most one step per call toward the
        // stored target, for example from 2 to 3 when the target is 4. The stored target is
        // clamped to a valid index in gearRatios.
        if (carInputs.auto3 && !drivetrain.automatic || !carInputs.GetCarPilot())
        {
            if (carInputs.GetTargetGear() > targetGear)
            {
                targetGear += 1;
                carInputs.SetTargetGear(Mathf.Clamp(carInputs.GetTargetGear(), 0, drivetrain.gearRatios.Length - 1));
            }

            if (carInputs.GetTargetGear() < targetGear)
            {
                targetGear -= 1;
                carInputs.SetTargetGear(Mathf.Clamp(carInputs.GetTargetGear(), 0, drivetrain.gearRatios.Length - 1));
            }
        }
    }
}
