/// <summary>
/// Lets work run at a fixed interval: Update adds the frame time and returns true once per
/// interval elapsed.
/// </summary>
public class CRegulator
{
	private float mInterval;
	private float mElapsed = 0.0f;

	public CRegulator(float interval)
	{
		mInterval = interval;
	}

	/// <summary>
	/// The leftover past the interval is kept, so an interval of 1 and frames of 0.4 s fire at
	/// 1.2 s and then at 2.0 s.
	/// </summary>
	public bool Update(float deltaTime)
	{
		mElapsed += deltaTime;
		if (mElapsed < mInterval)
		{
			return false;
		}
		mElapsed -= mInterval;
		return true;
	}
}
