/*
 * Makes a muzzle flash flicker. While playing, each frame sets its scale to the original scale
 * times a random factor and a booster, and gives it a random z rotation. The booster starts at
 * startScale and falls to 1. AnimateStop hides the flash by zeroing its scale, and AnimatePlay
 * restores it.
 */
using UnityEngine;

public class AnimateMuzzleFlash : MonoBehaviour {
	
	public float startScale = 5.0f;
	Vector3 oriScale;
	
	public float randMinScale = 0.5f;
	public float randMaxScale = 1.5f;
	
	float boosterScale = 1.0f;
	float totalTime = 0;
	
	bool isPlay = true;
	
	// Use this for initialization
	void Awake () {
		oriScale = transform.localScale;
		isPlay = true;
		
		boosterScale = startScale;
	}
	
	public void AnimatePlay ()
	{
		if(isPlay) return;
		
		isPlay = true;
		transform.localScale = oriScale;
		boosterScale = startScale;
	}
	
	public void AnimateStop ()
	{
		isPlay = false;
		transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		if(isPlay)
		{
			transform.localScale = oriScale * Random.Range(randMinScale, randMaxScale) * boosterScale;
			
			Vector3 r = transform.localEulerAngles;
			r.z = Random.Range(0f, 90f);
			transform.localEulerAngles = r;
			
			
			// The booster drops by 40 per second and is clamped at 1, so a startScale of 5 reaches
			// 1 after 0.1 seconds.
			boosterScale -= 40.0f * Time.deltaTime;
			boosterScale = Mathf.Max(1.0f, boosterScale);
		}
		
		totalTime += Time.deltaTime;
	}
}
