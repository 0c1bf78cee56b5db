// Stand-in for the decal system's DecalDynamicObject (decals on moving objects): no decal is drawn.
using UnityEngine;

public class DecalDynamicObject : MonoBehaviour
{
	public void AddDecalProjector(Vector3 direction, RaycastHit hit) { }
}
