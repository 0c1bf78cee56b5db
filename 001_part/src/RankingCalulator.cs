/*
 * Keeps one value for each registered RankingIndicator, written by UpdateDistance, and ranks
 * players by it: the smallest value ranks first and ties share a rank. Instance returns the
 * scene's instance or creates one on a new GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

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
					mInst = new GameObject("_RankingCalulator").AddComponent<RankingCalulator>();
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

	public void AddPlayer(RankingIndicator player)
	{
		// Dictionary.Add throws on a duplicate key, so each indicator can register only once; a
		// new entry starts at 0.
		this.playerMap.Add(player, 0f);
	}

	public void DeletePlayer(RankingIndicator player)
	{
		this.playerMap.Remove(player);
	}

	public int GetSize()
	{
		return this.playerMap.Count;
	}

	public int GetRanking(RankingIndicator player)
	{
		int rank = 1;
		if (!this.playerMap.ContainsKey(player))
		{
			return rank;
		}
		float distance = this.playerMap[player];
		foreach (KeyValuePair<RankingIndicator, float> current in this.playerMap)
		{
			// Rank is one plus the count of smaller values: with values 10, 20 and 20, the first
			// ranks 1 and the other two both rank 2.
			if (current.Value < distance)
			{
				rank++;
			}
		}
		return rank;
	}

	public RankingIndicator GetPrevRankingPlayer(RankingIndicator player)
	{
		if (!this.playerMap.ContainsKey(player))
		{
			return null;
		}
		float distance = this.playerMap[player];
		float nearestGap = 9999999f;
		RankingIndicator result = null;
		foreach (KeyValuePair<RankingIndicator, float> current in this.playerMap)
		{
			// Finds the closest value more than 2 below this one: from 50, values 47, 49 and 30
			// give gaps 3, 1 and 20, so the player at 47 is returned.
			float gap = distance - current.Value;
			if (gap > 2f && gap < nearestGap)
			{
				result = current.Key;
				nearestGap = gap;
			}
		}
		return result;
	}

	public RankingIndicator GetLastPlayrer()
	{
		List<KeyValuePair<RankingIndicator, float>> list = KGFUtility.ToDynList<KeyValuePair<RankingIndicator, float>>(this.playerMap);
		// An ascending sort puts the largest value, which is the worst rank, last; at least one
		// player must be registered.
		list.Sort((KeyValuePair<RankingIndicator, float> firstPair, KeyValuePair<RankingIndicator, float> nextPair) => firstPair.Value.CompareTo(nextPair.Value));
		return list[list.Count - 1].Key;
	}

	public void UpdateDistance(RankingIndicator player, float distance)
	{
		// The indexer also adds a player that was never registered.
		this.playerMap[player] = distance;
	}
}
