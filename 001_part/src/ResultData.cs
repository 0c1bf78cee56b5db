using System.Collections.Generic;

/// <summary>
/// What a finished race hands to the result scene, and the reward tables in MC. A season's base
/// amount is 350 + 50 per season (400 for season 1), the step of the events' cash column.
/// </summary>
public sealed class ResultData
{
	/// <summary>
	/// Counted race actions, in the order of the result screen's reward rows.
	/// </summary>
	public enum RewardElement
	{
		HIT_COUNT,
		OVERTAKE,
		RAM_ATTACK,
		POWER_RAM_ATTACK,
		KILL_COUNT,
	}

	/// <summary>
	/// 0 means the player did not finish.
	/// </summary>
	public int myRank;
	public List<RankResult> resultList;
	public int controlPlayerKillCount;
	public int obtainedStarScore;
	public float dailyBonusRate;
	public int basicRewardCash;
	public int additionalRewardCash;
	public SItemData rewardItem = SItemData.none;
	public string unlockPaint = string.Empty;
	public string unlockPaintDesc = string.Empty;

	public string carShopName;
	public int carColorNum;
	public List<WeaponUpgradeData> weaponNumSet;

	public Dictionary<RewardElement, int> rewardMap = new Dictionary<RewardElement, int>();

	/// <summary>
	/// Every star obtained pays a quarter of the season's base: 100 each in season 1.
	/// </summary>
	public static int GetStarScoreReward(int starScore, int season)
	{
		return starScore * GetSeasonBase(season) / 4;
	}

	/// <summary>
	/// First place pays the season's base, second half of it and third a quarter; 400, 200 and 100
	/// in season 1. Any other rank pays 0.
	/// </summary>
	public static int GetRankReward(int rank, int season)
	{
		switch (rank)
		{
			case 1: return GetSeasonBase(season);
			case 2: return GetSeasonBase(season) / 2;
			case 3: return GetSeasonBase(season) / 4;
		}
		return 0;
	}

	/// <summary>
	/// Each counted action pays a fixed amount: 10 per hit of the best streak, 20 per overtake,
	/// 10 per ram, 30 per power ram and 50 per kill.
	/// </summary>
	public static int GetRewardByElement(RewardElement element, int count)
	{
		int unit = 0;
		switch (element)
		{
			case RewardElement.HIT_COUNT: unit = 10; break;
			case RewardElement.OVERTAKE: unit = 20; break;
			case RewardElement.RAM_ATTACK: unit = 10; break;
			case RewardElement.POWER_RAM_ATTACK: unit = 30; break;
			case RewardElement.KILL_COUNT: unit = 50; break;
		}
		return unit * count;
	}

	/// <summary>
	/// A fully watched ad pays half the season's base: 200 in season 1.
	/// </summary>
	public static int GetAdReward(int season)
	{
		return GetSeasonBase(season) / 2;
	}

	private static int GetSeasonBase(int season)
	{
		return 350 + 50 * season;
	}

	public static ResultData Instance { get { return Nested.instance; } }

	private ResultData()
	{
		for (int i = 0; i <= (int)RewardElement.KILL_COUNT; ++i)
			rewardMap[(RewardElement)i] = 0;
	}

	private class Nested
	{
		internal static readonly ResultData instance = new ResultData();
	};
};
