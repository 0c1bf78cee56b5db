/// <summary>
/// Layer numbers of the scenes' named layers, used as indexes into per-layer cull distances.
/// </summary>
public enum GameObjectLayer
{
	Car = 17,
	GroundProp = 19,
	Building = 20,
	WaterCollider = 22,
	DGIngameWheel = 23,
}
