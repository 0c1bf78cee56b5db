/// <summary>
/// Plain data: three indices, left and right free-space flags, two weights and an
/// IRDSCarControllerAI reference.
/// </summary>
public class IRDSobstaclesInRange
{
	public int obstacleIndex;
	public int obstacleToLeftIndex;
	public int obstacleToRightIndex;
	public bool freeSpaceOnRight;
	public bool freeSpaceOnLeft;
	public float distanceWeight;
	public float sideWeight;
	public IRDSCarControllerAI vars;
}
