/// <summary>
/// Graphics quality tiers, lowest first. Each value is also the shader LOD cap the tier sets.
/// </summary>
public enum MwQuality
{
	Low = 100,
	Medium = 200,
	High = 300,
	Highest = 400,
}
