using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Camera shake. Each shake is sized by its power times scale, fading with distance from the
/// camera to nothing at maxDistance, and all running shakes are added to the main camera's
/// position after the camera has been placed for the frame.
/// </summary>
public class TrembleManager : MonoBehaviour
{
	private const float FREQUENCY = 40.0f;

	private static TrembleManager sInstance = null;

	public static TrembleManager instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = new GameObject("_TrembleManager").AddComponent<TrembleManager>();
			}
			return sInstance;
		}
	}

	public float scale = 1.0f;

	private List<Tremble> mTrembles = new List<Tremble>();

	/// <summary>
	/// A firing kick along the camera's view.
	/// </summary>
	public void AddWeaponFire(Vector3 position, float power, float maxDistance, float duration)
	{
		Add(position, Camera.main.transform.forward, power, maxDistance, duration);
	}

	/// <summary>
	/// A blast shake in a random direction.
	/// </summary>
	public void AddExplosion(Vector3 position, float power, float maxDistance, float duration)
	{
		Add(position, Random.insideUnitSphere.normalized, power, maxDistance, duration);
	}

	private void Add(Vector3 position, Vector3 direction, float power, float maxDistance, float duration)
	{
		float distance = Vector3.Distance(position, Camera.main.transform.position);
		float amplitude = power * scale * (1.0f - distance / maxDistance);
		if (amplitude <= 0.0f)
		{
			return;
		}
		// The shake keeps swinging for its whole duration and has faded to a tenth at the end.
		Tremble tremble = new Tremble();
		tremble.StartTremble(direction, FREQUENCY, amplitude, (int)(duration * FREQUENCY / Mathf.PI) + 1, 9.0f / (duration * duration), duration);
		mTrembles.Add(tremble);
	}

	void LateUpdate()
	{
		Vector3 offset = Vector3.zero;
		foreach (Tremble tremble in mTrembles)
		{
			offset += tremble.Update(Time.deltaTime);
		}
		mTrembles.RemoveAll(tremble => tremble.IsDone);
		Camera.main.transform.position += offset;
	}
}
