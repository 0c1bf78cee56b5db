/*
 * Builds a full-screen tinted overlay in its own NGUI panel and fades it in or switches it on and
 * off. Init must be called before SetActive or Show, as it creates every object they use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIDimmer {

	private GameObject mPanelObject = null;
	private GameObject mDimmerObject = null;
	private UIPanel mPanel = null;
	private Texture2D mDimmerTexture = null;
	private UITexture mUITexture = null;

	public void Init(Color? color = null, int depth = 75)
	{
		mPanelObject = new GameObject("CL Dimmer Panel");
		mDimmerObject = new GameObject("CL Dimmer");
		mDimmerObject.transform.parent = mPanelObject.transform;

		mPanel = mPanelObject.AddComponent<UIPanel>();
		mPanel.depth = depth;

		mDimmerObject.layer = mPanelObject.layer = LayerMask.NameToLayer("GUI");
		
		// A 2x2 all-white texture, so the UITexture colour alone sets the tint; the default is
		// black at half alpha.
		mDimmerTexture = new Texture2D(2,2,TextureFormat.ARGB32, false);
		Color[] cols = new Color[4];
		for(int i = 0; i < cols.Length; i++) cols[i] = Color.white;
		mDimmerTexture.SetPixels(cols);
		mDimmerTexture.filterMode = FilterMode.Bilinear;
		mDimmerTexture.Apply();
		
		mUITexture = mDimmerObject.AddComponent<UITexture>();
		mUITexture.shader = Shader.Find("Unlit/Transparent Colored");
		mUITexture.mainTexture = mDimmerTexture;
		mUITexture.color = color.HasValue ? color.Value : new Color(0,0,0,0.5f);

		UIStretch stretch = mDimmerObject.AddComponent<UIStretch>();
		stretch.style = UIStretch.Style.Both;

		// Gives the dimmer a collider that follows its size.
		NGUITools.AddWidgetCollider(mDimmerObject);
		mUITexture.autoResizeBoxCollider = true;

		List<UIRoot> uiList = UIRoot.list;
		// With one root the panel goes under it; with several, under the first orthographic
		// camera; with none it stays unparented.
		if (uiList.Count == 1)
		{
			mPanelObject.transform.parent = uiList[0].gameObject.transform;
			stretch.uiCamera = uiList[0].gameObject.GetComponentInChildren<Camera>();
		}
		else if(uiList.Count > 1)
		{
			foreach(UIRoot uiRoot in uiList)
			{
				Camera cam = uiRoot.gameObject.GetComponentInChildren<Camera>();
				if(cam.orthographic)
				{
					mPanelObject.transform.parent = cam.transform;
					stretch.uiCamera = cam;
					break;
				}
			}
		}
	}

	public void SetActive(bool flag)
	{
		mDimmerObject.SetActive(flag);
		mPanel.alpha = flag ? 1.0f : 0.0f;
	}
	
	public void Show(float time)
	{
		mDimmerObject.SetActive(true);
		mPanel.alpha = 0.0f;

		// Stops any tween still running on the panel so it does not fight this one; the fade
		// ignores time scale, so it still plays when time scale is zero.
		iTween.Stop(mPanel.gameObject);
		iTween.ValueTo(mPanel.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", time, "ignoretimescale", true,
		                                               "onupdate", (System.Action<float>)((float x) => {

				mPanel.alpha = x;

			}),
			"easetype", iTween.EaseType.easeOutQuint
			));
	}
}
