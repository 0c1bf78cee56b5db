using UnityEngine;

/// <summary>
/// A damped shake along one direction: a sine of the given angular frequency whose size falls as
/// 1 / (1 + damping * t * t). It stops after count half-waves or after duration seconds.
/// </summary>
public class Tremble
{
	private Vector3 mDirection;
	private float mFrequency;
	private float mAmplitude;
	private int mCount;
	private float mDamping;
	private float mDuration = 0.0f;
	private float mTime = 0.0f;

	public bool IsDone
	{
		get { return mTime >= mDuration; }
	}

	/// <summary>
	/// For example a weapon's recoil, (up, 30, 0.1, 1, 200, 0.3), is one push of about 0.1 s.
	/// </summary>
	public void StartTremble(Vector3 direction, float frequency, float amplitude, int count, float damping, float duration)
	{
		mDirection = direction;
		mFrequency = frequency;
		mAmplitude = amplitude;
		mCount = count;
		mDamping = damping;
		mDuration = duration;
		mTime = 0.0f;
	}

	/// <summary>
	/// Advances the shake and returns the current offset; zero once it is done.
	/// </summary>
	public Vector3 Update(float deltaTime)
	{
		if (IsDone)
		{
			return Vector3.zero;
		}
		mTime += deltaTime;
		float phase = mTime * mFrequency;
		if (IsDone || phase >= mCount * Mathf.PI)
		{
			mTime = mDuration;
			return Vector3.zero;
		}
		return mDirection * (mAmplitude * Mathf.Sin(phase) / (1.0f + mDamping * mTime * mTime));
	}
}
