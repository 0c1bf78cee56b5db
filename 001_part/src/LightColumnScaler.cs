using UnityEngine;

/// <summary>
/// Light column over an item: MakeSmall shrinks it to nothing across its width and MakeBig grows
/// it back, each over 1 / speed seconds.
/// </summary>
public class LightColumnScaler : MonoBehaviour
{
	public float speed = 2.0f;

	private Vector3 mOriginScale;
	private float mScale = 1.0f;
	private float mTargetScale = 1.0f;

	void Awake()
	{
		mOriginScale = transform.localScale;
	}

	public void MakeSmall()
	{
		mTargetScale = 0.0f;
	}

	public void MakeBig()
	{
		mTargetScale = 1.0f;
	}

	void Update()
	{
		mScale = MwUtil.Approach(mTargetScale, mScale, speed * Time.deltaTime);
		transform.localScale = new Vector3(mOriginScale.x * mScale, mOriginScale.y, mOriginScale.z * mScale);
	}
}
