using System.Collections.Generic;

/// <summary>
/// The racer roster keyed by racer number: 0 to 9 are the regular racers and 100 is the boss.
/// Names must differ, because a race keys its bots by name.
/// </summary>
public class PlayerSet
{
	public Dictionary<int, PlayerInfo> playerSet = new Dictionary<int, PlayerInfo>();

	public PlayerSet()
	{
		playerSet.Add(0, new PlayerInfo("VIPER"));
		playerSet.Add(1, new PlayerInfo("HAMMER"));
		playerSet.Add(2, new PlayerInfo("BLADE"));
		playerSet.Add(3, new PlayerInfo("GHOST"));
		playerSet.Add(4, new PlayerInfo("COBRA"));
		playerSet.Add(5, new PlayerInfo("WOLF"));
		playerSet.Add(6, new PlayerInfo("SPIKE"));
		playerSet.Add(7, new PlayerInfo("FANG"));
		playerSet.Add(8, new PlayerInfo("BOLT"));
		playerSet.Add(9, new PlayerInfo("DOZER"));

		playerSet.Add(100, new PlayerInfo("WARLORD"));
	}
}
