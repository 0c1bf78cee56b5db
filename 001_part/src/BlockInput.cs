/*
 * Makes a full-screen, invisible NGUI widget that any code can switch on and off through static
 * calls to swallow touches. Awake builds a panel with a 2x2 white texture that UIStretch sizes to
 * the screen. Start hangs the panel under a UI root and gives the stretch that root's camera.
 * Enable adds a widget collider so touches land on the blocker, and Disable removes the collider
 * and hides the blocker. All state is static, so the last BlockInput to wake owns it, and Enable
 * or Disable need an Awake to have run first.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI Scripts/Block Input")]
public class BlockInput : MonoBehaviour
{
	static private GameObject mPanelObject;
	static private GameObject mBlockObject;
	static private UIPanel mPanel;
	static private Texture2D mTex;
	static private UITexture mUITexture;
	static private BoxCollider mBoxCollider;

	static private UIStretch mStretch;

	void Awake()
	{
		mPanelObject = new GameObject("Input Blocker Panel");
		mBlockObject = new GameObject("Input Blocker");
		mBlockObject.transform.parent = mPanelObject.transform;
		mPanel = mPanelObject.AddComponent<UIPanel>();
		// A depth of 300 is above FadeScreen's 100, so the blocker sits on top of a fade.
		mPanel.depth = 300;
		mBlockObject.layer = (mPanelObject.layer = LayerMask.NameToLayer("GUI"));
		mTex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		Color[] cols = new Color[mTex.width * mTex.height];
		for (int i = 0; i < cols.Length; ++i) cols[i] = Color.white;
		mTex.SetPixels(cols);
		mTex.filterMode = FilterMode.Bilinear;
		mTex.Apply();
		mUITexture = mBlockObject.AddComponent<UITexture>();
		mUITexture.shader = Shader.Find("Unlit/Transparent Colored");
		mUITexture.mainTexture = mTex;
		mUITexture.color = new Color(0f, 0f, 0f, 0f);
		mStretch = mBlockObject.AddComponent<UIStretch>();
		mStretch.style = UIStretch.Style.Both;
	}

	void Start()
	{
		List<UIRoot> roots = UIRoot.list;
		// With one root, that root is used as is. With several, the first root whose child camera
		// is orthographic wins. With no roots, the panel stays unparented.
		if (roots.Count == 1) {
			mPanelObject.transform.parent = roots[0].gameObject.transform;
			Camera uiCam = roots[0].gameObject.GetComponentInChildren<Camera>();
			mStretch.uiCamera = uiCam;
		} else if (roots.Count > 1) {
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

	static public void Enable()
	{
		NGUITools.SetActive(mBlockObject, true);
		// Because of the null check, repeated Enable calls add only one collider.
		if (mBoxCollider == null) {
			NGUITools.AddWidgetCollider(mUITexture.gameObject);
			mBoxCollider = mUITexture.gameObject.GetComponent<BoxCollider>();
			mUITexture.alpha = 0.01f;
		}
	}

	static public void Disable()
	{
		// Disable does nothing to the collider when none exists, so calling it twice is harmless.
		if (mBoxCollider != null) {
			Object.Destroy(mBoxCollider);
			mBoxCollider = null;
			mUITexture.alpha = 0f;
		}
		NGUITools.SetActive(mBlockObject, false);
	}
}
