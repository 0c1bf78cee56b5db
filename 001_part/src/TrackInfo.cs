using UnityEngine;

/// <summary>
/// One career event: the track it runs on, its bots and laps, race type, car constraint, cash
/// reward, the stars needed to open it, two missions and a reward item.
/// </summary>
[System.Serializable]
public class TrackInfo
{
	public enum RACE_TYPE
	{
		MIN = 0,
		NORMAL = MIN,		// battle race
		SPEED,
		ELIMINATION,
		LAST_MAN_STANDING,
		BATTLE_RACE,
		COURSE,
	}

	/// <summary>
	/// The class constraints follow the order of CarChasisInfo.CAR_CLASS; a car constraint's value
	/// is the car's UID.
	/// </summary>
	public enum CONSTRAINT
	{
		NONE = -1,
		CLASS_E = 0,
		CLASS_D,
		CLASS_C,
		CLASS_B,
		CLASS_A,
		CLASS_S,
		CAR_101 = 101,
	}

	public enum CONSTRAINT_TYPE
	{
		NONE = -1,
		MIN = 0,
		CAR_CLASS = MIN,	// lowest car class
		SPECIFIC_CAR,
	}

	public enum MISSION_TYPE
	{
		NONE = -1,
		RAM_VEHICLES,
		CONTINUOUS_HITS,
		KILL_RACERS,
		KILL_SPECIFIC_RACER,
		OVERTAKE,
		GET_ITEM,
		RACE_TIME,
		REMAIN_AP,
	}

	public int UID;
	public int season;

	public string name;
	public string sceneName;
	public string minimapImageName;
	public string previewImageName;
	public Vector2 bounds;

	public int botStartIndex;
	public int botCount;
	public int lapCount;

	public RACE_TYPE raceType;
	public CONSTRAINT constraint;

	public int rewardCash;
	public int necessaryStarScore;

	/// <summary>
	/// The mission targets are kept as given; the int copies are the targets parsed as numbers, 0
	/// when a target is not a number (a racer's name or an item's text).
	/// </summary>
	public MISSION_TYPE mission1type;
	public string mission1;
	public int mission1int;
	public MISSION_TYPE mission2type;
	public string mission2;
	public int mission2int;

	/// <summary>
	/// A NONE type with a positive index is a cash reward of that amount.
	/// </summary>
	public SItemData rewardItem;

	public TrackInfo(int UID, int season, TrackRawData rawData, int botStartIndex, int botCount, int lapCount, RACE_TYPE raceType, CONSTRAINT constraint, int rewardCash, int necessaryStarScore, MISSION_TYPE mission1type, string mission1, MISSION_TYPE mission2type, string mission2, SItemData.PART_TYPE rewardType, int rewardIndex)
	{
		this.UID = UID;
		this.season = season;

		this.name = rawData.name;
		this.sceneName = rawData.sceneName;
		this.minimapImageName = rawData.minimapImageName;
		this.previewImageName = rawData.previewImageName;
		this.bounds = rawData.bounds;

		this.botStartIndex = botStartIndex;
		this.botCount = botCount;
		this.lapCount = lapCount;
		this.raceType = raceType;
		this.constraint = constraint;
		this.rewardCash = rewardCash;
		this.necessaryStarScore = necessaryStarScore;

		this.mission1type = mission1type;
		this.mission1 = mission1;
		int.TryParse(mission1, out mission1int);
		this.mission2type = mission2type;
		this.mission2 = mission2;
		int.TryParse(mission2, out mission2int);

		this.rewardItem = new SItemData(rewardType, rewardIndex);
	}

	public CONSTRAINT_TYPE ConstraintType
	{
		get
		{
			if (constraint == CONSTRAINT.NONE)
				return CONSTRAINT_TYPE.NONE;
			if (constraint <= CONSTRAINT.CLASS_S)
				return CONSTRAINT_TYPE.CAR_CLASS;
			return CONSTRAINT_TYPE.SPECIFIC_CAR;
		}
	}

	/// <summary>
	/// The class letter ("E") or the required car's name, wrapped in the highlight colour tag when
	/// one is given; empty without a constraint. Callers add the "CLASS" word.
	/// </summary>
	public string GetConstraintString(string highlight = "")
	{
		string text = string.Empty;

		switch (ConstraintType)
		{
			case CONSTRAINT_TYPE.CAR_CLASS: text = ((CarChasisInfo.CAR_CLASS)constraint).ToString(); break;
			case CONSTRAINT_TYPE.SPECIFIC_CAR: text = ItemManager.Instance.GetCarData((int)constraint).partName; break;
			default:
				return string.Empty;
		}

		return Highlight(text, highlight);
	}

	/// <summary>
	/// NORMAL and any unlisted type read as a battle race.
	/// </summary>
	public string GetRaceTypeString()
	{
		string returnString = string.Empty;

		switch (raceType)
		{
			case RACE_TYPE.SPEED: returnString = Localization.Get("LB_SPEED_RACE"); break;
			case RACE_TYPE.ELIMINATION: returnString = Localization.Get("LB_ELIMINATION"); break;
			case RACE_TYPE.LAST_MAN_STANDING: returnString = Localization.Get("LB_LAST_MAN_STANDING"); break;
			default:
				returnString = Localization.Get("LB_BATTLE_RACE");
			break;
		}

		return returnString;
	}

	public string GetMission1String(string highlight = "")
	{
		return GetMissionString(mission1type, mission1, highlight);
	}

	public string GetMission2String(string highlight = "")
	{
		return GetMissionString(mission2type, mission2, highlight);
	}

	/// <summary>
	/// The localized text of "LB_MISSION_" plus the type name, then the target; for example
	/// OVERTAKE with "3" gives the text of LB_MISSION_OVERTAKE followed by " 3". NONE gives an
	/// empty string.
	/// </summary>
	private static string GetMissionString(MISSION_TYPE type, string target, string highlight)
	{
		if (type == MISSION_TYPE.NONE)
			return string.Empty;

		return Localization.Get("LB_MISSION_" + type.ToString()) + " " + Highlight(target, highlight);
	}

	private static string Highlight(string text, string highlight)
	{
		if (string.IsNullOrEmpty(highlight))
			return text;

		return highlight + text + "[-]";
	}
}
