/// <summary>
/// One ring of a target circle and its original end angle.
/// </summary>
public class CircleAnimData
{
	public BuildCircleMesh buildCircleMesh;
	public float end;
}
