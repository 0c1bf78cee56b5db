/*
 * Fades a car's decal paint and breaks its bumper loose as a ratio falls. Start gathers the
 * materials that use the two decal car-paint shaders and stores each one's original reflection and
 * fresnel strengths. SetAPRatio rewrites those material values and, below set thresholds, calls
 * BreakBumper or BumperOff. Both of those add a Rigidbody to the bumper and a spring HingeJoint on
 * this object, sharing the bumperBody and joint fields. Whichever runs first builds them, and the
 * other reuses them.
 */
using UnityEngine;
using System.Collections.Generic;

public class BumperCrasher : MonoBehaviour
{
	public GameObject bumper;
	public bool breakable;
	
	/// <summary>
	/// Used as the joint's anchor in this object's local space. It is applied with
	/// autoConfigureConnectedAnchor turned off.
	/// </summary>
	public Vector3 anchor = new Vector3(-0.68f, 0.58f, -1.45f);


	public float maxDecalValue = 1.0f;
	public float activateAPRatio = 0.6f;		//0.6
	bool isBumperOff;
	bool isBumperBreak;
	HingeJoint joint;
	Rigidbody bumperBody;
	
	/// <summary>
	/// Filled by CollectCarShader in Start. If SetAPRatio runs before Start, it finds an empty list
	/// and only runs the bumper checks.
	/// </summary>
	private List<MaterialData> materialSet = new List<MaterialData>();
	
	private class MaterialData
	{
		public Material material;
		public float originReflectionPower;
		public float originFresnelPower;
		public bool hasDecal;
		public bool hasReflection;
		public bool hasFresnel;
	}

	// Use this for initialization
	void Start()
	{
		isBumperOff = false;
		isBumperBreak = false;
		joint = null;
		bumperBody = null;
		
		CollectCarShader();
		
	}
	
	void CollectCarShader()
	{
		Renderer[] rendererList = GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in rendererList)
		{
			// materials gives this renderer its own copies, so SetFloat later changes this car only,
			// not every renderer that shares the asset.
			Material[] materialList = renderer.materials;
			foreach(Material material in materialList)
			{
				if(material.shader.name.Contains("Car Paint Medium Detail Decal")
				 || material.shader.name.Contains("Car Paint Low Detail_decal"))
				{
					MaterialData materialData = new MaterialData();
					materialData.material = material;
					if(material.HasProperty("_decalPower"))
					{
						materialData.hasDecal = true;
					}
					if(material.HasProperty("_Reflection"))
					{
						materialData.originReflectionPower = material.GetFloat("_Reflection");
						materialData.hasReflection = true;
					}
					
					if(material.HasProperty("_FrezPow"))
					{
						materialData.originFresnelPower = material.GetFloat("_FrezPow");
						materialData.hasFresnel = true;
					}
					
					materialSet.Add(materialData);
				}
			}
		}
	}

	/// <summary>
	/// With ratio 0.25 and maxDecalValue 1, _decalPower becomes 0.75. The clamp keeps it within 0
	/// to 1, so any ratio at or above maxDecalValue gives 0.
	/// </summary>
	public void SetAPRatio(float ratio)
	{
		
		for(int i = 0; i < materialSet.Count; ++i)
		{
			MaterialData materialData = materialSet[i];
			if(materialData.hasDecal)
			{
				materialData.material.SetFloat("_decalPower", Mathf.Clamp01(maxDecalValue - ratio));
			}
			if(materialData.hasReflection)
			{
				float newPower = MwUtil.RemapVal(ratio, 0f, 1f, 0f, materialData.originReflectionPower);
				materialData.material.SetFloat("_Reflection", newPower);
			}
			if(materialData.hasFresnel)
			{
				float newPower = MwUtil.RemapVal(ratio, 0f, 1f, 0f, materialData.originFresnelPower);
				materialData.material.SetFloat("_FrezPow", newPower);
			}
		}
		
		// Below 0.3 the bumper breaks regardless of breakable. With ratio 0.2 on a non-breakable
		// car, both calls run with BreakBumper first. BumperOff then finds the Rigidbody and joint
		// already built, so it only sets its flag and plays the sound again.
		if (!isBumperBreak && ratio < 0.3f)
		{
			BreakBumper();
		}
		
		
		// Non-breakable cars drop the bumper at the softer threshold, 0.6 by default, and only
		// once, guarded by isBumperOff.
		if (!breakable && !isBumperOff && ratio < activateAPRatio)
		{
			BumperOff();
		}
		return;
	}

	public void BreakBumper()
	{
		if (bumper == null) return;
		if (isBumperBreak) return;
		
		MasterAudio.PlaySound3DAndForget("bumper_off", transform);
		
		isBumperBreak = true;

		if (bumperBody == null)
		{
			bumperBody = bumper.AddComponent<Rigidbody>();
		}

		if (joint == null)
		{
			joint = gameObject.AddComponent<HingeJoint>();
			joint.axis = new Vector3(0, 0, 1);
			joint.anchor = anchor;
			joint.connectedBody = bumperBody;
			joint.autoConfigureConnectedAnchor = false;
			joint.useSpring = true;
			var someSpring = new JointSpring();
			someSpring.damper = 10f; //10f;
			someSpring.spring = 90f;	//90f
			someSpring.targetPosition = 0f;
			joint.spring = someSpring;
		}
		// Unlike BumperOff, this sets a break force of 5, so Unity breaks the joint once a force
		// above that acts on it. It is set even when BumperOff built the joint earlier.
		joint.breakForce = 5f;	//5.0f
	}

	public void BumperOff()
	{
		if (bumper == null) return;
		if (isBumperOff) return;

		isBumperOff = true;
		
		MasterAudio.PlaySound3DAndForget("bumper_off", transform);

		if (bumperBody == null)
		{
			bumperBody = bumper.AddComponent<Rigidbody>();
		}
		
		if (joint == null)
		{
			joint = gameObject.AddComponent<HingeJoint>();
			joint.axis = new Vector3(0, 0, 1);
			joint.anchor = anchor;
			joint.connectedBody = bumperBody;
			joint.autoConfigureConnectedAnchor = false;
			joint.useSpring = true;
			var someSpring = new JointSpring();
			someSpring.damper = 10f;//10f;
			someSpring.spring = 90f;	//90f
			someSpring.targetPosition = 0f;
			joint.spring = someSpring;
		}

	}

	// Update is called once per frame
	void Update()
	{
	}
}
