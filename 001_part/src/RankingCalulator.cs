using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared table of race position per car, found in the scene or created on first access.
/// </summary>
public class RankingCalulator : MonoBehaviour
{
	private static RankingCalulator mInst;

	private CRegulator regulator = new CRegulator(0.2f);

	private Dictionary<RankingIndicator, float> playerMap = new Dictionary<RankingIndicator, float>();

	public static RankingCalulator Instance
	{
		get
		{
			if (mInst == null)
			{
				mInst = (RankingCalulator)UnityEngine.Object.FindObjectOfType(typeof(RankingCalulator));
				if (mInst == null)
				{
					GameObject gameObject = new GameObject("_RankingCalulator");
					mInst = gameObject.AddComponent<RankingCalulator>();
				}
			}
			return mInst;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void AddPlayer(RankingIndicator obj)
	{
		// Dictionary.Add throws if the same indicator registers twice.
		this.playerMap.Add(obj, 0f);
	}

	public void DeletePlayer(RankingIndicator obj)
	{
		this.playerMap.Remove(obj);
	}

	public int GetSize()
	{
		return this.playerMap.Count;
	}

	/// <summary>
	/// Rank is 1 plus the number of cars with a smaller value, so equal values share a rank and an
	/// unregistered car gets 1.
	/// </summary>
	public int GetRanking(RankingIndicator obj)
	{
		int num = 1;
		if (!this.playerMap.ContainsKey(obj))
		{
			return num;
		}
		float num2 = this.playerMap[obj];
		foreach (KeyValuePair<RankingIndicator, float> current in this.playerMap)
		{
			if (current.Value < num2)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the car whose value is nearest below this one by more than 2, or null if there is
	/// none.
	/// </summary>
	public RankingIndicator GetPrevRankingPlayer(RankingIndicator obj)
	{
		if (!this.playerMap.ContainsKey(obj))
		{
			return null;
		}
		float num = this.playerMap[obj];
		float num2 = 9999999f;
		RankingIndicator result = null;
		foreach (KeyValuePair<RankingIndicator, float> current in this.playerMap)
		{
			float num3 = num - current.Value;
			if (num3 > 2f && num3 < num2)
			{
				result = current.Key;
				num2 = num3;
			}
		}
		return result;
	}

	public RankingIndicator GetLastPlayrer()
	{
		// The list is sorted ascending, so the last entry holds the largest value; an empty map
		// throws here.
		List<KeyValuePair<RankingIndicator, float>> list = KGFUtility.ToDynList<KeyValuePair<RankingIndicator, float>>(this.playerMap);
		list.Sort((KeyValuePair<RankingIndicator, float> firstPair, KeyValuePair<RankingIndicator, float> nextPair) => firstPair.Value.CompareTo(nextPair.Value));
		return list[list.Count - 1].Key;
	}

	public void UpdateDistance(RankingIndicator obj, float distance)
	{
		// The indexer also adds a car that was never registered.
		this.playerMap[obj] = distance;
	}
}
