/*
 * Holds a size and a 2D offset; the Vector3.zero defaults convert implicitly to Vector2.zero.
 */
using UnityEngine;

public class IRDSMarker : MonoBehaviour
{
	public Vector2 markerSize = Vector3.zero;
	public Vector2 offset2 = Vector3.zero;
}
