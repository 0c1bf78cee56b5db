using UnityEngine;

/// <summary>
/// Tables of hit effects per projectile kind, looked up by the surface's physic material and the
/// projectile's effect level. No entry gives null, and the projectile then shows nothing.
/// </summary>
public class MaterialImpactManager : MonoBehaviour
{
	public MaterialImpactClip[] kineticClips = new MaterialImpactClip[0];
	public MaterialImpactClip[] explosionClips = new MaterialImpactClip[0];
	public MaterialImpactClip[] beamClips = new MaterialImpactClip[0];

	private static MaterialImpactManager instance = null;

	public static MaterialImpactManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(MaterialImpactManager)) as MaterialImpactManager;
				if (instance == null)
				{
					instance = new GameObject("_MaterialImpactManager").AddComponent<MaterialImpactManager>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// The quality effects are shown at, which is the game's current quality.
	/// </summary>
	public MwQuality currentQuality
	{
		get { return QualityManager.quality; }
	}

	public static MaterialImpactClip GetKineticTypeHitEffect(PhysicMaterial mat, int effLevel)
	{
		return Find(Instance.kineticClips, mat, effLevel);
	}

	public static MaterialImpactClip GetExplosionTypeHitEffect(PhysicMaterial mat, int effLevel)
	{
		return Find(Instance.explosionClips, mat, effLevel);
	}

	public static MaterialImpactClip GetBeamTypeHitEffect(PhysicMaterial mat, int effLevel)
	{
		return Find(Instance.beamClips, mat, effLevel);
	}

	/// <summary>
	/// The entry for this material and level, else the default entry of that level.
	/// </summary>
	private static MaterialImpactClip Find(MaterialImpactClip[] clips, PhysicMaterial mat, int effLevel)
	{
		MaterialImpactClip found = null;
		foreach (MaterialImpactClip clip in clips)
		{
			if (clip.effLevel != effLevel)
			{
				continue;
			}
			if (mat != null && clip.physicMaterial == mat)
			{
				return clip;
			}
			if (clip.physicMaterial == null)
			{
				found = clip;
			}
		}
		return found;
	}
}
