// Stand-in for Camera Path's CameraPathBezierAnimator (camera fly-through): plays over its pathTime and, when it
// finishes, plays its nextAnimation; moves no camera.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
	public Transform animationTarget;
	public CameraPathBezier bezier;
	public CameraPathBezierAnimator nextAnimation;
	public float pathTime = 10f;
	public bool isPlaying;
	private float mTime;

	void Awake()
	{
		bezier = GetComponent<CameraPathBezier>();
		if (bezier == null)
		{
			bezier = gameObject.AddComponent<CameraPathBezier>();
		}
	}

	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
	public void Seek(float percent) { mTime = percent * pathTime; }

	void Update()
	{
		if (!isPlaying)
		{
			return;
		}
		mTime += Time.deltaTime;
		if (mTime >= pathTime)
		{
			isPlaying = false;
			mTime = 0f;
			if (nextAnimation != null)
			{
				nextAnimation.Play();
			}
		}
	}
}

/// <summary>The path the animator follows; keeps what its camera looks at.</summary>
public class CameraPathBezier : MonoBehaviour
{
	public Transform target;
}
