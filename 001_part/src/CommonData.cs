/*
 * Holds game-wide session state in one shared instance reached through Instance: garage and
 * track-select modes, tutorial and reward flags, level name, new-season marker, current stage and
 * ten season scroll slots. Track queries walk the career list in mTrackSet linearly on each call.
 * They treat seasons as numbered from 1, take the season count as the highest number seen, and
 * count five goal stars per track. The string and byte Encrypt and Decrypt calls forward to the
 * one SimpleAES object that Init creates when the instance is built.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class CommonData
{
	public enum GARAGE_MODE
	{
		GARAGE,
		SELECT_CAR
	};

	public enum TRACK_SELECT_MODE
	{
		FROM_MAIN,
		FROM_GARAGE
	};

	/// <summary>
	/// Car upgrade rows, in UpgradeInfo's index order.
	/// </summary>
	public enum CAR_UPGRADE_TYPE
	{
		AP,
		ACCELERATION,
		SPEED,
		GRIP,
		MAX_TYPE
	};

	public bool IsCloudAvailable { get; set; }
	public GARAGE_MODE GarageMode { get; set; }
	public TRACK_SELECT_MODE TrackSelectMode { get; set; }
	public bool TutorialMode { get; set; }
	public int RecommendedCarUID { get; set; }	/// 튜토리얼 - 글로벌을 위해서 Tutorial 번호가 아니라 추천하는 자동차 번호를 입력.
	public string LevelName { get; set; }
	public int NewSeason { get; set; }

	public bool IsDoubleReward { get; set; }

    public bool IsPowerPackage { get; set; }

	/// <summary>
	/// Starts at -1 from its initializer; Init does not touch it.
	/// </summary>
	public int CurStage = -1;
	/// <summary>
	/// With TutorialMode on, the requested UID is replaced before the search. Otherwise the first
	/// career track with a matching UID wins, and null comes back when none matches.
	/// </summary>
	public TrackInfo GetTrackData( int UID )
	{
		//Tutorial일 경우 무조건 1번을 리턴
		if ( TutorialMode ) UID = 1;

		foreach( TrackInfo ti in mTrackSet.career )
		{
			if ( ti.UID == UID )
				return ti;
		}

		return null;
	}

	public List<TrackInfo> GetAllTrackList()
	{
		return mTrackSet.career;
	}

	public List<TrackInfo> GetTrackListBySeason(int season)
	{
		var retList = new List<TrackInfo>();
		foreach (TrackInfo ti in mTrackSet.career)
		{
			if (ti.season == season)
				retList.Add(ti);
		}

		return retList;
	}

	/// <summary>
	/// Sums five stars per track for seasons 1 to SeasonCount, so tracks with season 0 or below add
	/// nothing. For tracks in seasons 1, 1 and 2 the result is 10 + 5 = 15.
	/// </summary>
	public int GetGoalStarScore()
	{
		int goalScore = 0;

		for (int i = 1; i <= SeasonCount; ++i)
			goalScore += GetGoalStarScoreBySeason(i);

		return goalScore;
	}

	public int GetGoalStarScoreBySeason(int season)
	{
		return GetTrackListBySeason(season).Count * 5;
	}

	/// <summary>
	/// Returns the highest season that has a track whose necessaryStarScore is at most score, or -1
	/// if there is none. With tracks (season 1, need 0) and (season 2, need 30), a score of 20
	/// gives 1 and a score of 30 gives 2.
	/// </summary>
	public int GetMaxSeasonByStarScore(int score)
	{
		int maxSeason = -1;

		foreach (TrackInfo track in mTrackSet.career)
		{
			if ( track.necessaryStarScore <= score && maxSeason < track.season )
				maxSeason = track.season;	
		}

		return maxSeason;
	}

	public int TrackCount { get { return mTrackSet.career.Count; } }
	/// <summary>
	/// Returns 0 for an empty career list.
	/// </summary>
	public int SeasonCount
	{
		get
		{
			int seasonCount = 0;

			foreach (TrackInfo track in mTrackSet.career)
			{
				if (track.season > seasonCount)
					seasonCount = track.season;
			}

			return seasonCount;
		}
	}

	public GameObject CarModelRoot { get; set; }

	public string Encrypt( string unencrypted )
	{
		return mAES.Encrypt( unencrypted );
	}

	public string Decrypt( string encrypted )
	{
		return mAES.Decrypt( encrypted );
	}

	public byte[] Encrypt( byte[] buffer )
	{
		return mAES.Encrypt( buffer );
	}

	public byte[] Decrypt( byte[] buffer )
	{
		return mAES.Decrypt( buffer );
	}

	public void OpenRateMR()
	{
		Application.OpenURL( "market://details?id=com.melteto.MetalRacer" );
	}

	public void OpenFullVersion()
	{
		Application.OpenURL( "market://details?id=com.melteto.MetalRacer" );
	}

	public void OpenHomepage()
	{
		Application.OpenURL( "http://www.melteto.example/" );
	}

	private void Init()
	{
		mAES = new SimpleAES();

		IsCloudAvailable = false;
		CarModelRoot = null;

		TutorialMode = false;
		RecommendedCarUID = -1;

		GarageMode = CommonData.GARAGE_MODE.GARAGE;
		TrackSelectMode = CommonData.TRACK_SELECT_MODE.FROM_MAIN;

		LevelName = string.Empty;
		NewSeason = -1;

		IsDoubleReward = false;
        IsPowerPackage = false;

		mbUnlockAllSeasonsTemporary = false;
	}

	public bool IsUnlockedAllSeasonsTemporary()
	{
		return mbUnlockAllSeasonsTemporary;
	}

	public void UnlockAllSeasonssTemporaryToggle()
	{
		mbUnlockAllSeasonsTemporary = !mbUnlockAllSeasonsTemporary;
	}

	//SimpleAES
	private SimpleAES mAES;
	/// <summary>
	/// NaN compares unequal to every value, itself included, so an unset slot can only be found
	/// with float.IsNaN.
	/// </summary>
	public float[]	SeasonScrollOffsets = { float .NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN };

	private bool mbUnlockAllSeasonsTemporary;

	public static CommonData Instance { get { return Nested.instance; } }

	// Tracks
	private TrackSet mTrackSet = new TrackSet();

	// Nested Singleton
	private CommonData() { Init(); }
	/// <summary>
	/// Its static initializer builds the single instance once, and Init runs inside that
	/// construction.
	/// </summary>
	private class Nested
	{
		internal static readonly CommonData instance = new CommonData();
	};
};
