/*
 * Draws a full-screen colour over the UI and fades its alpha with iTween, through static calls
 * used around scene changes. Awake builds a panel with a 2x2 white texture that UIStretch sizes to
 * the screen, starting as opaque black. Start hangs the panel under a UI root and sets the stretch
 * camera. FadeTo calls Init to add a collider, pick the colour and show the fade object, then
 * tweens the alpha. A fade ending below 1 removes the collider and hides the object afterwards.
 * All state is static and shared by every caller.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI Scripts/Fade Screen")]
public class FadeScreen : MonoBehaviour
{
	static private GameObject mPanelObject;
	// The screen fade object
	static private GameObject mFadeObject;
	// The screen fade panel
	static private UIPanel mPanel;
	// The texture used for transitions
	static private Texture2D mFadeTexture;
	static private UITexture mUITexture;
	static private BoxCollider mBoxCollider;
	private static Color mFadeColor;
	
	private static UIStretch mStretch;

	void Awake()
	{
		mPanelObject = new GameObject("CL Screen Fade Panel");
		mFadeObject = new GameObject("CL Screen Fade");
		mFadeObject.transform.parent = mPanelObject.transform;
		mPanel = mPanelObject.AddComponent<UIPanel>();
		// This panel is drawn under BlockInput's panel at depth 300.
		mPanel.depth = 100;
		mFadeObject.layer = (mPanelObject.layer = LayerMask.NameToLayer("GUI"));
		mFadeTexture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		Color[] cols = new Color[mFadeTexture.width * mFadeTexture.height];
		for (int i = 0; i < cols.Length; ++i) cols[i] = Color.white;
		mFadeTexture.SetPixels(cols);
		mFadeTexture.filterMode = FilterMode.Bilinear;
		mFadeTexture.Apply();
		mUITexture = mFadeObject.AddComponent<UITexture>();
		mUITexture.shader = Shader.Find("Unlit/Transparent Colored");
		mUITexture.mainTexture = mFadeTexture;
		mFadeColor = new Color(0f, 0f, 0f, 1f);
		mUITexture.color = mFadeColor;
		mStretch = mFadeObject.AddComponent<UIStretch>();
		mStretch.style = UIStretch.Style.Both;
	}

	void Start()
	{
		List<UIRoot> roots = UIRoot.list;
		if (roots.Count == 1) {
			mPanelObject.transform.parent = roots[0].gameObject.transform;
			Camera uiCam = roots[0].gameObject.GetComponentInChildren<Camera>();
			mStretch.uiCamera = uiCam;
		} else if (roots.Count > 1) {
			// When there are several roots, the first one whose child camera is orthographic is
			// used.
			foreach (UIRoot root in roots) {
				Camera uiCam = root.gameObject.GetComponentInChildren<Camera>();
				if (uiCam.orthographic) {
					mPanelObject.transform.parent = root.gameObject.transform;
					mStretch.uiCamera = uiCam;
					break;
				}
			}
		}
	}
	
	// Used for transitioning between different NGUI compliant scenes
	static public void Init(float startAlpha, Color? color = null)
	{
		// The null check means only one collider is added, however many fades overlap.
		if (mBoxCollider == null) {
			NGUITools.AddWidgetCollider(mUITexture.gameObject);
			mBoxCollider = mUITexture.gameObject.GetComponent<BoxCollider>();
		}
		
		// A colour that differs from the stored one replaces it. Otherwise only the alpha is
		// reset, and only when it differs. Example: Init(1f) with no colour while the fade sits at
		// alpha 0 gives the stored colour at alpha 1.
		if (color != null && (mFadeColor != (Color)color || color == null)) {
			mFadeColor = (Color)color;
			mUITexture.color = new Color(mFadeColor.r, mFadeColor.g, mFadeColor.b, startAlpha);
		} else {
			if (mUITexture.color.a != startAlpha)
				mUITexture.color = new Color(mFadeColor.r, mFadeColor.g, mFadeColor.b, startAlpha);
		}
		NGUITools.SetActive(mFadeObject, true);
	}

	/// <summary>
	/// Returns 0 until Awake has created the panel.
	/// </summary>
	static public int GetPanelDepth() {
		int depth = 0;
		if (mPanel != null) {
			depth = mPanel.depth;
		}
		return depth;
	}
	
	static public void FadeTo(float start, float end, float time, Color? color = null)
	{
		Init(start, color);
		// The tween is keyed on mPanelObject, and its update callback rebuilds the colour from
		// mFadeColor with the current alpha each step.
		iTween.ValueTo(mPanelObject, iTween.Hash("from", start, "to", end, "time", time,
		                                         "onupdate", (System.Action<float>)((x) => {
			mUITexture.color = new Color(mFadeColor.r, mFadeColor.g, mFadeColor.b, x);
		}),
		                                         "oncomplete", (System.Action<float>)((x) => {
			// Only fades ending below full opacity hide the object. FadeOut, which runs 0 to 1,
			// leaves an opaque screen whose collider keeps taking touches until a later fade
			// clears it.
			if (end < 1f) {
				Object.Destroy(mBoxCollider);
				mBoxCollider = null;
				NGUITools.SetActive(mFadeObject, false);
			}
		}),												
		                                         "easetype", iTween.EaseType.linear));
	}
	
	static public void FadeIn(float time, Color? color = null)
	{
		// FadeIn runs from opaque to clear, and FadeOut runs the other way.
		FadeTo(1f, 0f, time, color);
	}
	
	static public void FadeOut(float time, Color? color = null)
	{
		FadeTo(0f, 1f, time, color);
	}
}
