using UnityEngine;

/// <summary>
/// Volume of the cars' own sounds (engine, tyres), 0 to 1: every audio source on a racing car
/// plays at this volume.
/// </summary>
public class CarSoundVolumeController : MonoBehaviour
{
	private static CarSoundVolumeController instance = null;

	public static CarSoundVolumeController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("_CarSoundVolumeController").AddComponent<CarSoundVolumeController>();
			}
			return instance;
		}
	}

	public float volume = 1.0f;

	void LateUpdate()
	{
		foreach (EntityInfo info in EntityInfo.objList)
		{
			foreach (AudioSource source in info.GetComponentsInChildren<AudioSource>())
			{
				source.volume = volume;
			}
		}
	}
}
