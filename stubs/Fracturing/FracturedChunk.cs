// Stand-in for Ultimate Fracturing's FracturedChunk (breakable object piece): nothing breaks.
using UnityEngine;

public class FracturedChunk : MonoBehaviour
{
	public void Impact(Vector3 position, float force, float radius, bool alsoImpactFreeChunks) { }
}
