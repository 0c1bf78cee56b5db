// Stand-in for NJG MiniMap (Ninjutsu Games): the map, the mini map view and the items shown on it keep their
// values; nothing is drawn.
using UnityEngine;

public class NJGMap : MonoBehaviour
{
	public static NJGMap instance;
	public Texture2D userMapTexture;
	public Vector3 manualBounds;

	void Awake() { instance = this; }
}

public class UIMiniMap : MonoBehaviour
{
	public static UIMiniMap instance;
	public float zoom = 1f;
	public Transform target;

	void Awake() { instance = this; }
}

public class NJGMapItem : MonoBehaviour
{
	public enum MAP_ITEM_TYPE { SELF, ENEMY }

	public MAP_ITEM_TYPE type;
}
