using UnityEngine;

/// <summary>
/// Brake light of a car: the light material glows at the start intensity, plus brakeIntensity
/// while the car brakes. The material is the "BrakeLight" child's, else the one named with
/// "brake_lights".
/// </summary>
public class BrakeLights : MonoBehaviour
{
	public float brakeIntensity = 1.0f;

	private Material mMaterial;
	private IRDSCarControllInput mInput;
	private float mBreaklightValue = 0.0f;
	private float mStartIntensity = 0.0f;

	void Awake()
	{
		Transform trBrakeLight = MwUtil.FindChildRecursive(transform, "BrakeLight");
		mMaterial = trBrakeLight ? trBrakeLight.renderer.material : MwUtil.FindMaterialByContainWord(transform, "brake_lights");
	}

	/// <summary>
	/// Sets the intensity InitBrakeLightStartIntensity will use.
	/// </summary>
	public void SetBreaklightValue(float value)
	{
		mBreaklightValue = value;
	}

	public void InitBrakeLightStartIntensity()
	{
		mStartIntensity = mBreaklightValue;
		mMaterial.SetFloat("_Intensity", mStartIntensity);
	}

	void Start()
	{
		mInput = GetComponent<IRDSCarControllInput>();
	}

	/// <summary>
	/// A shop model has no driver input, so it keeps the start intensity.
	/// </summary>
	void Update()
	{
		if (mInput == null)
		{
			return;
		}
		mMaterial.SetFloat("_Intensity", mInput.GetBrakeInput() > 0.0f ? mStartIntensity + brakeIntensity : mStartIntensity);
	}
}
