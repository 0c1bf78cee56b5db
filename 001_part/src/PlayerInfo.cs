/// <summary>
/// A racer of the roster; the name is what the race shows and what missions name as a target.
/// </summary>
[System.Serializable]
public class PlayerInfo
{
	public string name;

	public PlayerInfo(string name)
	{
		this.name = name;
	}
}
