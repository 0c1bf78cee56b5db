/// <summary>
/// Utility part: its type and the percentage bonus it gives.
/// </summary>
[System.Serializable]
public class UtilInfo : BasePartInfo
{
	/// <summary>
	/// AP_Up raises the car's AP and SUSPENSION its support weight, each by value percent.
	/// </summary>
	public enum Type
	{
		AP_Up,
		SUSPENSION,
	}

	public Type type;
	public int value;

	public UtilInfo(string name, int weight, int price, int unlockPrice, Type type, int value, string imageName, string desc)
		: base(name, weight, price, unlockPrice, string.Empty, imageName, desc)
	{
		this.type = type;
		this.value = value;
	}
}
