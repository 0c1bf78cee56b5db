/*
 * A pickup that, through Adapt, raises ammo or AP by a clamped percent or passes the car to
 * BaseStage for a mission, then hides itself and reappears after regenTime seconds via Invoke. The
 * alreayAdapt flag blocks further Adapt calls until RegenItem runs. Start hides mission items
 * unless a GET_ITEM mission is still uncleared, hides other items in speed races, and spawns a
 * light column only for active items above Medium quality.
 */
using UnityEngine;

public class Item : MonoBehaviour {
    public Type type;
    public float value;
	public float regenTime = 180f;
	
	EntityInfo entityInfo;

	BaseStage baseStage;

	public GameObject lightColumn;
	LightColumnScaler columnScaler;

	bool alreayAdapt = false;
	// Use this for initialization
	void Start () {
		alreayAdapt = false;


		CustomStageStarter stageStarter =
		(CustomStageStarter)FindObjectOfType(typeof(CustomStageStarter));

		baseStage = stageStarter.GetComponent<BaseStage>();

		if (type == Type.Mission) {
			var trackInfo = CommonData.Instance.GetTrackData(
							CommonData.Instance.CurStage);

			// With no track data a mission item stays visible.
			if (trackInfo != null) {
				if ((trackInfo.mission1type == TrackInfo.MISSION_TYPE.GET_ITEM &&
					!baseStage.isMission1Clear) ||
						(trackInfo.mission2type == TrackInfo.MISSION_TYPE.GET_ITEM &&
					!baseStage.isMission2Clear)) {
					//アイテム取得ミッションが出ていて、クリアしていなかったら表示する。
				}
				else {
					gameObject.SetActive(false);
				}
			}
		}
		else if (stageStarter &&
				stageStarter.gameMode == CustomStageStarter.GameMode.SPEED_RACE
				&& type != Type.Mission) {
			//スピードレースの時は表示しない。ミッションを除く。
			gameObject.SetActive(false);
		}


		if (lightColumn && gameObject.activeSelf &&
				QualityManager.quality > MwQuality.Medium) {
			var column = Instantiate(lightColumn,
							transform.position,transform.rotation) as GameObject;

			columnScaler = column.GetComponent<LightColumnScaler>();
		}
    }
    
    // Update is called once per frame
    void Update () {
        
    }

	public void Adapt(CustomizeCarSetting carSetting) {

		// Ignores repeat pickups until RegenItem clears the flag.
		if (alreayAdapt) {
			return;
		}

        switch( type ) {
            case Type.AmmoUpPercent:
		            // value is clamped to 1–100: 150 becomes 100 and 0 becomes 1.
		            carSetting.weaponController.AllWeaponAmmoUp(
		                    Mathf.Clamp( value, 1.0f, 100.0f ) ) ;
		            if (carSetting.entityInfo &&
					carSetting.entityInfo.isControlPlayer == true) {
			            UIMessageManager.Instance.AddItem(
			            Localization.Get("MSG_AMMO_UP"), 3.0f) ;
				}

				MasterAudio.PlaySound3DAtVector3AndForget("weapon_change",
								transform.position);
                break;

			case Type.APUpPercent:

					carSetting.health.CurApUpByPercent(
						Mathf.Clamp( value, 1.0f, 100.0f) );
					if (carSetting.entityInfo &&
					carSetting.entityInfo.isControlPlayer == true) {
						UIMessageManager.Instance.AddItem(
					        Localization.Get("MSG_AP_UP"), 3.0f );
					}

				MasterAudio.PlaySound3DAtVector3AndForget("weapon_change",
								transform.position);
				break;

				case Type.Mission:

					if (baseStage) {
						baseStage.GetMissionItem(carSetting);
					}
					break;
        }
		
		// Runs for every type, mission items included, so each pickup goes through the regen
		// cycle.
		ItemDestroy();
	}

	void ItemDestroy() {
		alreayAdapt = true;
		Invoke("RegenItem", regenTime );

		if (columnScaler) {
			columnScaler.MakeSmall();
		}

		gameObject.SetActive(false);
	}

	void RegenItem() {
		alreayAdapt = false;

		// columnScaler exists only when Start spawned a column, so low-quality items and items
		// hidden at Start skip the scaling.
		if (columnScaler) {
			columnScaler.MakeBig();
		}
		
		gameObject.SetActive(true);
	}
    
    public enum Type {
        AmmoUpPercent,
        APUpPercent,
		Mission,
    }
    
}
