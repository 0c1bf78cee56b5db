/*
 * Sets the rendering tier on the camera it sits on. Awake fills unassigned effect references from
 * the same object, optionally takes the tier from MwQualityCheck.GetQuality, and then applies it.
 * Applying a tier writes the static quality value and low-spec flags and switches the bloom,
 * colour and motion effects. It also sets the physics step, fog, shadow distance and global shader
 * LOD, with IsLegacyGPU deciding bloom from system memory and the GPU name. ApproxQuality and
 * AdjustLevel estimate a tier from fill rate, screen size and the same name checks.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

[RequireComponent(typeof(Camera)), ExecuteInEditMode]
public class QualityManager : MonoBehaviour
{
	public bool autoChoseQualityOnStart = true;

	public MwQuality currentQuality = MwQuality.Highest;

	public float minAcceptableFramerate = 30f;

	public MobileBloom bloom;

	public FastBloom fastBloom;

	public LensDirtiness dirtyBloom;

	public ColorCorrectionCurves colorCorrection;

	public AmplifyColorEffect colorEffect;

	public AmplifyMotionEffect motionEffect;

	public static MwQuality quality = MwQuality.Highest;

	public static bool useLowCarModel = false;

	public static bool useLowSpecStage = false;

	/// <summary>
	/// Only Low turns both low-spec flags on; the other three tiers turn them off, and any other
	/// value leaves them unchanged. The parameter hides the static field of the same name.
	/// </summary>
	public static void SetQualityPropertyData(MwQuality quality)
	{
		Debug.Log("Map select Spec = " + quality);
		if (quality == MwQuality.Low)
		{
			QualityManager.useLowCarModel = true;
			QualityManager.useLowSpecStage = true;
		}
		else if (quality == MwQuality.Medium)
		{
			QualityManager.useLowCarModel = false;
			QualityManager.useLowSpecStage = false;
		}
		else if (quality == MwQuality.High)
		{
			QualityManager.useLowCarModel = false;
			QualityManager.useLowSpecStage = false;
		}
		else if (quality == MwQuality.Highest)
		{
			QualityManager.useLowCarModel = false;
			QualityManager.useLowSpecStage = false;
		}
	}

	private void Awake()
	{
		// These checks use Unity's overloaded bool test, so a destroyed component also counts as
		// missing; fastBloom is not looked up and stays as assigned in the inspector.
		if (!this.bloom)
		{
			this.bloom = GetComponent<MobileBloom>();
		}
		if (!this.dirtyBloom)
		{
			this.dirtyBloom = GetComponent<LensDirtiness>();
		}
		if (!this.colorCorrection)
		{
			this.colorCorrection = GetComponent<ColorCorrectionCurves>();
		}
		if (!this.colorEffect)
		{
			this.colorEffect = GetComponent<AmplifyColorEffect>();
		}
		if (!this.motionEffect)
		{
			this.motionEffect = GetComponent<AmplifyMotionEffect>();
		}
		if (this.autoChoseQualityOnStart)
		{
			this.AutoDetectQuality();
		}
		this.ApplyAndSetQuality(this.currentQuality);
	}

	private void AutoDetectQuality()
	{
		this.currentQuality = MwQualityCheck.GetQuality();
		Debug.Log(string.Format("MetalRacer: Quality set to '{0}'{1}", this.currentQuality.ToString(), " (Android)"));
	}

	private void ApplyAndSetQuality(MwQuality newQuality)
	{
		QualityManager.quality = newQuality;
		QualityManager.SetQualityPropertyData(QualityManager.quality);
		bool isLegacyGPU = this.IsLegacyGPU();
		// Low and Medium differ only in shadow distance (10 against 17). In both, every path
		// leaves bloom and any fastBloom disabled, the lens dirt and motion effects off, and fog
		// off.
		if (QualityManager.quality == MwQuality.Low)
		{
			if (isLegacyGPU)
			{
				this.EnableFx(this.bloom, false);
				if (this.fastBloom)
				{
					this.EnableFx(this.fastBloom, false);
				}
			}
			else if (this.fastBloom)
			{
				this.EnableFx(this.bloom, false);
				this.EnableFx(this.fastBloom, false);
			}
			else
			{
				this.EnableFx(this.bloom, false);
			}
			this.EnableFx(this.dirtyBloom, false);
			// When colorEffect exists it is the only colour effect left on; otherwise
			// colorCorrection is enabled, and every tier makes the same choice.
			if (this.colorEffect)
			{
				this.EnableFx(this.colorCorrection, false);
				this.EnableFx(this.colorEffect, true);
			}
			else
			{
				this.EnableFx(this.colorCorrection, true);
			}
			this.EnableFx(this.motionEffect, false);
			// A fixed step of 0.03333 s runs physics at about 30 steps per second, and every tier
			// uses that value.
			Time.fixedDeltaTime = 0.03333f;
			RenderSettings.fog = false;
			QualitySettings.shadowDistance = 10f;
		}
		else if (QualityManager.quality == MwQuality.Medium)
		{
			if (isLegacyGPU)
			{
				this.EnableFx(this.bloom, false);
				if (this.fastBloom)
				{
					this.EnableFx(this.fastBloom, false);
				}
			}
			else if (this.fastBloom)
			{
				this.EnableFx(this.bloom, false);
				this.EnableFx(this.fastBloom, false);
			}
			else
			{
				this.EnableFx(this.bloom, false);
			}
			this.EnableFx(this.dirtyBloom, false);
			if (this.colorEffect)
			{
				this.EnableFx(this.colorCorrection, false);
				this.EnableFx(this.colorEffect, true);
			}
			else
			{
				this.EnableFx(this.colorCorrection, true);
			}
			this.EnableFx(this.motionEffect, false);
			Time.fixedDeltaTime = 0.03333f;
			RenderSettings.fog = false;
			QualitySettings.shadowDistance = 17f;
		}
		else if (QualityManager.quality == MwQuality.High)
		{
			// From High up, non-legacy devices get exactly one bloom variant, chosen in the order
			// dirtyBloom, fastBloom, bloom; legacy devices get none.
			if (isLegacyGPU)
			{
				this.EnableFx(this.bloom, false);
				if (this.fastBloom)
				{
					this.EnableFx(this.fastBloom, false);
				}
			}
			else if (this.dirtyBloom)
			{
				this.EnableFx(this.bloom, false);
				this.EnableFx(this.fastBloom, false);
				this.EnableFx(this.dirtyBloom, true);
			}
			else if (this.fastBloom)
			{
				this.EnableFx(this.bloom, false);
				this.EnableFx(this.fastBloom, true);
			}
			else
			{
				this.EnableFx(this.bloom, true);
			}
			if (this.colorEffect)
			{
				this.EnableFx(this.colorCorrection, false);
				this.EnableFx(this.colorEffect, true);
			}
			else
			{
				this.EnableFx(this.colorCorrection, true);
			}
			this.EnableFx(this.motionEffect, false);
			// High and Highest never set RenderSettings.fog, so fog keeps the scene's value or the
			// value from an earlier Low or Medium application.
			Time.fixedDeltaTime = 0.03333f;
			QualitySettings.shadowDistance = 17f;
		}
		else if (QualityManager.quality == MwQuality.Highest)
		{
			if (isLegacyGPU)
			{
				this.EnableFx(this.bloom, false);
				if (this.fastBloom)
				{
					this.EnableFx(this.fastBloom, false);
				}
			}
			else if (this.dirtyBloom)
			{
				this.EnableFx(this.bloom, false);
				this.EnableFx(this.fastBloom, false);
				this.EnableFx(this.dirtyBloom, true);
			}
			else if (this.fastBloom)
			{
				this.EnableFx(this.bloom, false);
				this.EnableFx(this.fastBloom, true);
			}
			else
			{
				this.EnableFx(this.bloom, true);
			}
			if (this.colorEffect)
			{
				this.EnableFx(this.colorCorrection, false);
				this.EnableFx(this.colorEffect, true);
			}
			else
			{
				this.EnableFx(this.colorCorrection, true);
			}
			this.EnableFx(this.motionEffect, true);
			Time.fixedDeltaTime = 0.03333f;
			QualitySettings.shadowDistance = 25f;
		}
		Debug.Log("MetalRacer: setting shader LOD to " + QualityManager.quality);
		// The enum's numeric value becomes the shader LOD cap, so subshaders whose LOD is above it
		// are not used.
		Shader.globalMaximumLOD = (int)QualityManager.quality;
	}

	private void EnableFx(MonoBehaviour fx, bool enable)
	{
		// Missing effects are skipped, so any tier works with whatever subset of effects is
		// assigned.
		if (fx)
		{
			fx.enabled = enable;
		}
	}

	private MwQuality ApproxQuality()
	{
		int fillrate = SystemInfo.graphicsPixelFillrate;
		// A negative fill rate is treated as unknown and replaced by an estimate. For example,
		// shader level 30 gives 3000, four processors double it to 6000, and 512 MB or more of
		// graphics memory doubles it again to 12000.
		if (fillrate < 0)
		{
			int graphicsShaderLevel = SystemInfo.graphicsShaderLevel;
			if (graphicsShaderLevel < 10)
			{
				fillrate = 1000;
			}
			else if (graphicsShaderLevel < 20)
			{
				fillrate = 1300;
			}
			else if (graphicsShaderLevel < 30)
			{
				fillrate = 2000;
			}
			else
			{
				fillrate = 3000;
			}
			int processorCount = SystemInfo.processorCount;
			if (processorCount >= 6)
			{
				fillrate *= 3;
			}
			else if (processorCount >= 3)
			{
				fillrate *= 2;
			}
			int graphicsMemorySize = SystemInfo.graphicsMemorySize;
			if (graphicsMemorySize >= 512)
			{
				fillrate *= 2;
			}
			else if (graphicsMemorySize <= 128)
			{
				fillrate /= 2;
			}
		}
		// At 1280x720 and 30 fps the base rate is (921600 + 120000) * 30 / 1e6 = 31.25, and each
		// entry in thresholds is a multiple of it.
		int pixels = Screen.width * Screen.height + 120000;
		float baseRate = pixels * (this.minAcceptableFramerate / 1E+06f);
		float[] thresholds = new float[]
		{
			5f,
			30f,
			80f,
			130f,
			200f,
			320f
		};
		int level = 0;
		// level counts the thresholds the fill rate beats, capped at one below the number of
		// quality names. At 1280x720 and 30 fps, a fill rate of 3000 beats 156.25, 937.5 and 2500
		// but not 4062.5, so level is 3 when at least four names exist.
		while (level < QualitySettings.names.Length - 1 && fillrate > baseRate * thresholds[level])
		{
			level++;
		}
		MwQuality result = MwQuality.Low;
		// Continuing the example with AdjustLevel at 0 and a width of 1920 or less, a fill rate
		// under 6000 lowers level to 2, which gives Medium.
		level += this.AdjustLevel();
		if (Screen.width > 1920)
		{
			level--;
		}
		if (fillrate < 6000)
		{
			level--;
		}
		// After the clamp, 1 gives Low, 2 to 3 give Medium, and 4 or more give High; this method
		// never returns Highest.
		if (level < 1)
		{
			level = 1;
		}
		if (level >= 4)
		{
			result = MwQuality.High;
		}
		else if (level >= 2)
		{
			result = MwQuality.Medium;
		}
		return result;
	}

	private bool IsLegacyGPU()
	{
		// Below 1000 MB of system memory the device counts as legacy whatever its GPU name.
		if (SystemInfo.systemMemorySize < 1000)
		{
			return true;
		}
		bool result = false;
		string graphicsDeviceName = SystemInfo.graphicsDeviceName;
		// Any name containing this marker is legacy. For the two checks below, the first run of
		// digits in the name is the model number: a first number of 220 is legacy under the 230
		// limit and 330 is not. An unparsable number leaves the result false.
		if (graphicsDeviceName.Contains("Mali-"))
		{
			result = true;
		}
		else if (!graphicsDeviceName.Contains("Mali-T"))
		{
			if (graphicsDeviceName.Contains("SGX"))
			{
				int model;
				if (Regex.Match(graphicsDeviceName, "[0-9]+").Success && int.TryParse(Regex.Match(graphicsDeviceName, "[0-9]+").Value, out model) && model <= 540)
				{
					result = true;
				}
			}
			else if (graphicsDeviceName.Contains("Adreno"))
			{
				int model;
				if (Regex.Match(graphicsDeviceName, "[0-9]+").Success && int.TryParse(Regex.Match(graphicsDeviceName, "[0-9]+").Value, out model) && model <= 230)
				{
					result = true;
				}
			}
		}
		return result;
	}

	private int AdjustLevel()
	{
		// Gives ApproxQuality an offset of -1, 0 or +1; low memory always gives -1, and a name
		// with the first marker always gives 0.
		if (SystemInfo.systemMemorySize < 1000)
		{
			return -1;
		}
		int result = 0;
		string graphicsDeviceName = SystemInfo.graphicsDeviceName;
		if (graphicsDeviceName.Contains("Mali-"))
		{
			return result;
		}
		if (!graphicsDeviceName.Contains("Mali-T") && graphicsDeviceName.Contains("PowerVR"))
		{
			int model;
			if (Regex.Match(graphicsDeviceName, "[0-9]+").Success && int.TryParse(Regex.Match(graphicsDeviceName, "[0-9]+").Value, out model))
			{
				// With the nested marker, 540 or below gives -1 and 544 or above gives +1, which
				// leaves 541 to 543 at 0; other names in this branch need 6400 or more for +1.
				if (graphicsDeviceName.Contains("SGX"))
				{
					if (model <= 540)
					{
						result = -1;
					}
					else if (model >= 544)
					{
						result = 1;
					}
				}
				else if (model >= 6400)
				{
					result = 1;
				}
			}
		}
		else if (graphicsDeviceName.Contains("Adreno"))
		{
			// Reached only when the branch above does not match: 230 or below gives -1, 320 or
			// above gives +1, and values in between or an unparsable number give 0.
			int model;
			if (Regex.Match(graphicsDeviceName, "[0-9]+").Success && int.TryParse(Regex.Match(graphicsDeviceName, "[0-9]+").Value, out model))
			{
				if (model <= 230)
				{
					result = -1;
				}
				else if (model >= 320)
				{
					result = 1;
				}
			}
		}
		return result;
	}

	private void OnDestroy()
	{
		if (this.fastBloom)
		{
			// DestroyImmediate also works in edit mode, where ExecuteInEditMode lets this
			// component run and a deferred Destroy is not allowed.
			UnityEngine.Object.DestroyImmediate(this.fastBloom);
		}
	}
}
