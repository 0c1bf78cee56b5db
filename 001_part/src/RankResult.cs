/*
 * Pairs a name with a time. RankResultCompareFunc orders results by ascending time, so a sort puts
 * the shortest time first.
 */
using UnityEngine;

public struct RankResult {
	
	public string name;
	public float time;
	
	public RankResult (string name, float time)
	{
		this.name = name;
		this.time = time;
	}
	
	public static int RankResultCompareFunc (RankResult a, RankResult b)
	{
		if(a.time < b.time) return -1;
		if(a.time > b.time) return 1;
		
		return 0;
	}
}
