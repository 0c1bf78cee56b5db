using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script makes a gameObject and all its children rendering materials to have 
/// a given render queue.
/// </summary>
[ExecuteInEditMode]
public class SetRenderQueue : MonoBehaviour
{
	/// <summary>
	/// Material copies made by this component. It owns them and destroys them in OnDestroy.
	/// </summary>
	List<Material> m_MaterialList;
	public int RenderQueue = 3000;

	#region MonoBehaviour functions list

	void Awake()
	{
		m_MaterialList = new List<Material>();
	}

	// Use this for initialization
	void Start()
	{
		LoadMaterial();
		LoadChildrenMaterial();
	}
	
	void OnDestroy()
	{
		// The created material copies are destroyed.
		if(m_MaterialList.Count > 0)
		{
			for(int i = m_MaterialList.Count - 1; i >= 0 ; -- i)
			{
				Destroy(m_MaterialList[i]);
			}
		}
	}

	#endregion

	#region private functions

	// try to load the renderer from this gameObject
	void LoadMaterial()
	{
		Renderer renderSrc = renderer;
		if(renderSrc == null)
		{
			// try to load a particle system renderer
			ParticleSystem ps = GetComponent<ParticleSystem>();
			if(ps != null)
				renderSrc = ps.renderer;
		}
		if(renderSrc != null)
		{
			// Copying sharedMaterial changes the queue for this renderer only, not for every
			// object that shares the asset.
			Material mtl = new Material(renderSrc.sharedMaterial);
			mtl.renderQueue = RenderQueue;
			renderSrc.material = mtl;
			m_MaterialList.Add(mtl);
		}
	}

	void LoadChildrenMaterial()
	{
		Renderer renderSrc = renderer;
		// The result includes this object's own transform. Inactive children are not returned.
		Transform[] all_child = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform go in all_child)
		{
			renderSrc = go.renderer;
			if(renderSrc == null)
			{
				// try to load a particle system renderer
				ParticleSystem ps = go.GetComponent<ParticleSystem>();
				if(ps != null)
					renderSrc = ps.renderer;
			}
			if(renderSrc != null)
			{
				Material mtl = new Material(renderSrc.sharedMaterial);
				mtl.renderQueue = RenderQueue;
				renderSrc.material = mtl;
				m_MaterialList.Add(mtl);
			}
		}
	}
	#endregion
}
