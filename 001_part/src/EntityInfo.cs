/*
 * Keeps per-racer race state and a static registry, objList, that the static helpers scan by
 * GameObject or driverName. Start flags mission targets and fills the static control-player fields
 * for the car whose input has a pilot. After StartRacing, Update adds up race time and a speed
 * average until the AI reports the race end. It then measures the shared track length once and
 * tells BaseStage when all enemies are done.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///エンティティ情報を保持する。１つのエンティティにつき１つ。このスクリプトで座標を持つのではな
///く、transformなどのプレハブで設定された内容を持たせる。
///エミッター情報はこのclassで設定し、複数のエミッターを複製、保持する。
/// </summary>
public class EntityInfo : MonoBehaviour {
    public int  team = 0;
    [HideInInspector]
    public float    raceAccumTime = 0.0f;
    [HideInInspector]
    public int rankForResult;

	[HideInInspector]
	public bool isStartRace = false;
	[HideInInspector]
	public bool isEndRace = false;

    [HideInInspector]
    public bool isMissionTarget = false;


    float   oldVelocity = 0.0f;
    /// <summary>
    /// Running speed in km/h: each racing frame Update sets it to the mean of its old value and the
    /// new speed, so the weight of older frames halves every frame.
    /// </summary>
    float   averageVelocity = 0.0f;

    [HideInInspector]
    public Transform                _tr           = null;
    [HideInInspector]
    public List<Transform>          projectileList = new List<Transform>();
    GameObject                      indicator     = null;

    /// <summary>
    /// Static and shared by all racers; -1 means not measured yet, and the first racer whose AI
    /// reports the race end sets it in Update.
    /// </summary>
    public  static  float   totalTrackLength  = -1.0f;

    [HideInInspector]
    public static bool isPlayControlPlayerLoopSound = false;

    public static List<EntityInfo>        objList       = new List<EntityInfo>();
    [HideInInspector]
    public  static bool             setControlPlayerAI  = false;

    /// <summary>
    /// Set in Start by the racer whose input has a car pilot; if several do, the last one to run
    /// Start wins.
    /// </summary>
    public  static  Transform       controlPlayer           = null;
    public  static 	RankingIndicator controlPlayerIndicator = null;
    public  static  IRDSCarControllerAI controlPlayerCarAI	= null;
	public	static	EntityInfo	    controlPlayerInfo		= null;

    [HideInInspector]
    public	float			distanceToCamera		= 0.0f;
    [HideInInspector]
	public	bool			isControlPlayer			= false;

    [HideInInspector]
	public	IRDSCarControllerAI		ai					= null;
	IRDSCarControllInput	conInput				= null;
    [HideInInspector]
    public string driverName;
    [HideInInspector]
    public MwHealth health;
	Drivetrain drivetrain = null;

	bool isPrintLog = false;

	public bool canBeTarget = true;

	CustomStageStarter stageStarter;
	BaseStage baseStage;

    /// <summary>
    /// Registers only when canBeTarget, so only such racers appear in objList scans; the BaseStage
    /// found here is what Update notifies when enemies finish.
    /// </summary>
    void Awake() {
		if (canBeTarget) {
			objList.Add(this);
		}

		drivetrain = GetComponent<Drivetrain>();
        health = GetComponent<MwHealth>();
        _tr  = transform;

		stageStarter =
		(CustomStageStarter)FindObjectOfType(typeof(CustomStageStarter));

		baseStage = stageStarter.GetComponent<BaseStage>();
    }

	public void MakeAIMode () {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Applies the same OnDamage call to every entry whose GameObject matches, not just the first.
	/// </summary>
	public static void DestroyPlayer(GameObject obj) {
		for (int i = 0; i < objList.Count; ++i) {
			if (objList[i].gameObject == obj) {
				objList[i].GetComponent<MwHealth>().OnDamage(100000f, Vector3.zero, -1234, false);
			}
		}
	}

	public static void DestroyPlayer(string name) {
		for (int i = 0; i < objList.Count; ++i) {
			if (objList[i].driverName == name) {
				objList[i].GetComponent<MwHealth>().OnDamage(100000f, Vector3.zero, -1234, false);
			}
		}
	}

	public static void EliminatePlayer(string name) {
		for (int i = 0; i < objList.Count; ++i) {
			if (objList[i].driverName == name) {
				objList[i].GetComponent<MwHealth>().Die();
			}
		}
	}

	/// <summary>
	/// Returns true on the first non-player entry whose distanceToCamera is below 7; an empty list
	/// or one holding only the player gives false.
	/// </summary>
	public static bool IsControlPlayerNearEnemyCar() {
		for (int i = 0; i < objList.Count; ++i) {
			if (objList[i].isControlPlayer == true) continue;
			if (objList[i].distanceToCamera < 7) {
				return true;
			}
		}

		return false;
	}

    void    Start() {

        ai = GetComponent<IRDSCarControllerAI>();

        if( ai ) {
            driverName = ai.GetDriverName();
        }

		var trackInfo = CommonData.Instance.GetTrackData(
							CommonData.Instance.CurStage);

		// mission1 is tested first and mission2 only when that fails; either sets isMissionTarget
		// only while its achievement slot is not yet cleared for this track.
		if (trackInfo != null) {
			if (trackInfo.mission1type == TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER
					&& driverName == trackInfo.mission1
					&& SaveData.Instance.IsClearedAchievement(
								trackInfo.UID, 1) == false) {
				isMissionTarget = true;
			}
			else if (trackInfo.mission2type == TrackInfo.MISSION_TYPE.KILL_SPECIFIC_RACER
					&& driverName == trackInfo.mission2
					&& SaveData.Instance.IsClearedAchievement(
								trackInfo.UID, 2) == false) {
				isMissionTarget = true;
			}
		}

		isControlPlayer   = false;

        conInput    = GetComponent<IRDSCarControllInput>();

        if( conInput && conInput.GetCarPilot() ) {
            controlPlayer           = _tr;
            isControlPlayer         = true;
            if( ai ) {
                controlPlayerCarAI  = ai;
            }
            controlPlayerInfo       = this;
            controlPlayerIndicator  = GetComponent<RankingIndicator>();

            // With setControlPlayerAI set, the player car is deactivated right after the static
            // fields point at it.
            if( setControlPlayerAI ) {
                MakeAIMode();
            }
        }

        NJGMapItem mapitem = gameObject.AddComponent<NJGMapItem>();
        if(mapitem != null)
        	mapitem.type = isControlPlayer ? NJGMapItem.MAP_ITEM_TYPE.SELF : NJGMapItem.MAP_ITEM_TYPE.ENEMY;

        if(isControlPlayer && UIMiniMap.instance != null)
            UIMiniMap.instance.target = _tr;
    }

    public void RemoveTarget() {
        objList.Remove(this);
    }

	void OnDestroy() {
		if (canBeTarget) {
			objList.Remove(this);
		}

		// Only controlPlayer is cleared; controlPlayerInfo, controlPlayerCarAI and
		// controlPlayerIndicator keep their references.
		if (isControlPlayer) {
			controlPlayer = null;
		}
    }

	public void StartRacing() {
		isStartRace = true;
	}


	public float GetEstimateLastLaptime(float trackLength) {
		float result = 0.0f;
		var lapCount = IRDSStatistics.GetTotalLaps();
		var totalLength = lapCount * trackLength;

        Debug.Log ("enter GetLastLaptime");

		if (isEndRace == true) {
			result = this.raceAccumTime;
		}
		else {
			// Distance covered is the negated AI position. Example: 3 laps of 1000 give 3000; with
			// 2500 covered, 500 remain, and at an average of 72 km/h (20 m/s) predictTime is 25.
			var currPos = - ai.GetPosition();

			var remainTrackLength = totalLength - currPos;
			
			//km/h -> m/s
			var predictTime =
					remainTrackLength / (this.averageVelocity / 3.6f);

			result = this.raceAccumTime + predictTime;

            Debug.Log("tl " + totalTrackLength + " curPos " + currPos);

            Debug.Log("tl " + totalTrackLength + 
			          " remain " + remainTrackLength + 
			          " aveVel " + this.averageVelocity + 
			          " predictTime " + predictTime +
			          " accumTime " + this.raceAccumTime);
		}
		
        Debug.Log("exit GetLastLaptime");

		return result;
	}

	public float GetVelocityByKmPerHour() {
		return Mathf.Abs(drivetrain.velo) * 3.6f;
	}

    void    Update() {

		if (isStartRace == true && isEndRace == false) {
			this.raceAccumTime += Time.deltaTime;

			// Speed is truncated to whole km/h before averaging. Example: average 100 and speed
			// 80.7 give 80, so the new average is 90.
			int speed = (int)this.GetVelocityByKmPerHour();
			this.averageVelocity += speed;
			this.averageVelocity /= 2;

			this.oldVelocity = speed;
		}

		if ( ai.GetEndRace() && !isEndRace ) {
			isEndRace		= true;

			//最初に入ってきたときにtotalTrackLengthを取得する。
			if (totalTrackLength == -1.0f) {
				var lapCount = IRDSStatistics.GetTotalLaps();
				// The finishing position is taken as laps+1 lap lengths. Example: 3 laps and
				// position -4000 give lapLength 1000 and totalTrackLength 3000.
				var lapLength = -(ai.GetPosition() / (lapCount + 1));
				totalTrackLength = lapLength * lapCount;
			}

			// Only a finishing enemy triggers the count; a finishing player never notifies
			// BaseStage here.
			if (isControlPlayer == false) {
				var wCnt = 0;	
				for (var i = 0; i < objList.Count; ++i) {
					if (objList[i].isEndRace == true && objList[i].isControlPlayer == false) {
						wCnt++;	
					}
				}
				
				// Counts the finished enemies, the player left out, against the list size minus
				// one, so all enemies are finished once that many are done.
				var length = (objList.Count - 1);
				if ((wCnt >= length) && (baseStage)) {
					baseStage.OnProcessAllEnemyEndRace();
				}

			}
		}
    }


}
