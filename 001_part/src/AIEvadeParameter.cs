using UnityEngine;

/// <summary>
/// How an AI car dodges when locked on: a random reaction delay between the two times, in
/// seconds, and a multiplier on its sideways move.
/// </summary>
public class AIEvadeParameter : MonoBehaviour
{
	public float ReactTimeMin = 0.3f;
	public float ReactTimeMax = 1.0f;
	public float SideMoveMultiplier = 1.0f;
}
