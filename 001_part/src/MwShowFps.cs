using UnityEngine;

/// <summary>
/// Frame-rate readout in the top-left corner, averaged over each half second. The stages turn it
/// off through enabled.
/// </summary>
public class MwShowFps : MonoBehaviour
{
	private const float INTERVAL = 0.5f;

	private CRegulator mRegulator = new CRegulator(INTERVAL);
	private int mFrames = 0;
	private string mText = string.Empty;

	void Update()
	{
		++mFrames;
		if (mRegulator.Update(Time.deltaTime))
		{
			mText = (mFrames / INTERVAL).ToString("f1") + " FPS";
			mFrames = 0;
		}
	}

	void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 120, 20), mText);
	}
}
