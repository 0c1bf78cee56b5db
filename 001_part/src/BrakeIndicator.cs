/*
 * Shows an icon under the finger while this object is pressed and fades it out on release. Awake
 * creates the prefab as a child of parentGameObject, and Start hides it. On touch down, OnPress
 * moves the icon to the touch and sets its alpha to 1, and OnDrag keeps it under the finger. On
 * release, a 0.3 s linear alpha tween runs to 0, and its completion hides the icon. OnDestroy
 * destroys the icon this component made.
 */
using UnityEngine;

[AddComponentMenu("UI Scripts/Brake Indicator")]
public class BrakeIndicator : MonoBehaviour
{
	public GameObject parentGameObject;
	public GameObject prefabIcon;

	GameObject goIcon;
	UISprite sprIcon;

	void Awake() {
		// If either reference is unset, no icon exists, and the later handlers that use goIcon and
		// sprIcon need it.
		if (parentGameObject != null && prefabIcon != null) {
			goIcon = NGUITools.AddChild(parentGameObject, prefabIcon);
			sprIcon = goIcon.GetComponent<UISprite>();
		}
	}

	// Use this for initialization
	void Start ()
	{
		NGUITools.SetActive(goIcon, false);
	}

	void OnDestroy() {
		sprIcon = null;
		Destroy(goIcon);
		goIcon = null;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		Vector2 pos = UICamera.currentTouch.pos;
		Vector3 localPos = goIcon.transform.localPosition;
		// The touch position is passed with the screen range and UITools' range to
		// MwUtil.RemapVal, and the result becomes the icon's local position.
		localPos.x = MwUtil.RemapVal(pos.x, 0, Screen.width, 0, UITools.ScreenWidth);
		localPos.y = MwUtil.RemapVal(pos.y, 0, Screen.height, 0, UITools.ScreenHeight);
		goIcon.transform.localPosition = localPos;
	}

	protected virtual void OnPress(bool isDown) {
		// Stopping the running tween first keeps an earlier release fade from lowering alpha or
		// hiding the icon after a new press.
		iTween.Stop(goIcon);

		if (isDown) {
			Vector2 pos = UICamera.currentTouch.pos;
			Vector3 localPos = goIcon.transform.localPosition;
			localPos.x = MwUtil.RemapVal(pos.x, 0, Screen.width, 0, UITools.ScreenWidth);
			localPos.y = MwUtil.RemapVal(pos.y, 0, Screen.height, 0, UITools.ScreenHeight);
			goIcon.transform.localPosition = localPos;

			sprIcon.alpha = 1f;
			NGUITools.SetActive(goIcon, true);
		} else {
			float duration = 0.3f;
			// The fade starts from the icon's current alpha, so a release during an earlier fade
			// continues from where that fade left off.
			iTween.ValueTo(goIcon, iTween.Hash("from", sprIcon.alpha, "to", 0f, "time", duration,
			                                   "onupdate", (System.Action<float>)((x) => {
				sprIcon.alpha = x;
			}),
			                                   "oncomplete", (System.Action<float>)((x) => {
				NGUITools.SetActive(goIcon, false);
			}),												
			                                   "easetype", iTween.EaseType.linear));
		}
	}
}
