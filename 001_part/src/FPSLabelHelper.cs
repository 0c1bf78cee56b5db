/*
 * Shows the minimum or maximum frame rate from a UILabelFPSCounter in this object's UILabel.
 * Update first adds up frame time until startWaitSeconds has passed, then resets the chosen
 * extreme on the counter once. After that, whenever the regulator fires, it writes "MIN " or "MAX
 * " and the value with two decimals.
 */
using UnityEngine;

public class FPSLabelHelper : MonoBehaviour
{
	public enum FPS_TYPE {
		MIN_FPS,
		MAX_FPS
	}

	public GameObject fpsCounterObject;
	UILabelFPSCounter fpsCounter;
	UILabel label;
	public FPS_TYPE fpsType;

	float accumTime;
	bool waitComplete;
	public float startWaitSeconds = 5f;

	CRegulator regulator = new CRegulator(1f);


	// Use this for initialization
	void Start ()
	{
		if (fpsCounterObject != null) {
			fpsCounter = fpsCounterObject.GetComponent<UILabelFPSCounter>();
		}
		label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!waitComplete) {
			accumTime += Time.deltaTime;
			// The comparison is strictly greater than, so with the default of 5 the reset happens
			// on the first frame whose running total passes 5 seconds.
			if (accumTime > startWaitSeconds) {
				waitComplete = true;
				if (fpsCounter != null) {
					if (fpsType == FPS_TYPE.MIN_FPS) fpsCounter.InitMinFPS();
					else if (fpsType == FPS_TYPE.MAX_FPS) fpsCounter.InitMaxFPS();
				}
			}
		} else {
			// A missing counter or label leaves the text unchanged without error.
			if (regulator.Update(Time.deltaTime) && fpsCounter != null && label != null) {
				if (fpsType == FPS_TYPE.MIN_FPS) label.text = "MIN " + fpsCounter.GetMinFPS().ToString("f2");
				else if (fpsType == FPS_TYPE.MAX_FPS) label.text = "MAX " + fpsCounter.GetMaxFPS().ToString("f2");
			}
		}
	}
}
