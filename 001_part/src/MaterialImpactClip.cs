using UnityEngine;

/// <summary>
/// Hit effect and sound for one surface material at one effect level. A null physicMaterial
/// makes the entry the default for surfaces that have no entry of their own.
/// </summary>
[System.Serializable]
public class MaterialImpactClip
{
	public PhysicMaterial physicMaterial;
	public int effLevel;
	public GameObject effect;
	public AudioClip audioClip;
}
