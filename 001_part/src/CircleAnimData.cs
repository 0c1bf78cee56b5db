/// <summary>
/// One ring of a target reticle and the end angle it was built with.
/// </summary>
public class CircleAnimData
{
	public BuildCircleMesh buildCircleMesh;
	public float end;
}
