/*
 * Queues achievement messages and shows them one at a time in a banner built from a prefab. Start
 * creates the banner under the first UI root with an orthographic camera and anchors it.
 * ShowMessage appends to the queue, and the ShowItem coroutine shows the head with a fade in, hold
 * and fade out before removing it. mIsShowing keeps one coroutine running at a time, and Update
 * restarts it while items remain. Instance finds the scene object lazily and may return null.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// UI : 업적 메시지
[AddComponentMenu("UI Scripts/Achievement Message")]
public class UIAchievementMessage : MonoBehaviour {

	/* singleton */
	private static UIAchievementMessage instance = null;
	public static UIAchievementMessage Instance {
		get {
			if( null == instance ) {
				instance = FindObjectOfType( typeof(UIAchievementMessage) ) as UIAchievementMessage;
				
				if( null == instance ) {
					Debug.Log( "Failed to get UIAchievementMessage.Instance" );
				}
			}
			
			return instance;
		}
	}
	
	public GameObject prefabAchievementMessage;

	private GameObject moMessage = null;
	private UIWidget mWgtBody = null;
	private UILabel mLbMessage = null;
	private UISprite mSprImage = null;
	private UITexture mTexImage = null;
	private bool mIsShowing = false;

	private Transform mTRUIRoot = null;
	private List<KeyValuePair<string, Texture2D>> mMessageList = new List<KeyValuePair<string, Texture2D>>();
	
	void Awake()
	{
		mIsShowing = false;
	}

	void Start()
	{
		List<UIRoot> uiList = UIRoot.list;
		foreach(UIRoot uiRoot in uiList)
		{
			Camera cam = uiRoot.gameObject.GetComponentInChildren<Camera>();
			if(cam.orthographic)
			{
				mTRUIRoot = uiRoot.gameObject.transform;
				break;
			}
		}
		
		moMessage = NGUITools.AddChild( mTRUIRoot.gameObject, prefabAchievementMessage );
		Transform labelMessage = MwUtil.FindChildRecursive(moMessage.transform, "Label");
		mLbMessage = labelMessage.GetComponentsInChildren<UILabel>(true)[0];
		Transform imgSprite = MwUtil.FindChildRecursive(moMessage.transform, "Sprite");
		mSprImage = imgSprite.GetComponentsInChildren<UISprite>(true)[0];
		Transform imgTexutre = MwUtil.FindChildRecursive(moMessage.transform, "Texture");
		mTexImage = imgTexutre.GetComponentsInChildren<UITexture>(true)[0];
		mWgtBody = moMessage.GetComponent<UIWidget>();
		mWgtBody.SetAnchor(mTRUIRoot);

		// Anchors to the root's bottom edge and centre: bottom 40 and top 180 pixels up, 400 to
		// either side, giving an 800 by 140 banner.
		mWgtBody.topAnchor.relative = 0.0f;
		mWgtBody.topAnchor.absolute = 180;
		mWgtBody.bottomAnchor.relative = 0.0f;
		mWgtBody.bottomAnchor.absolute = 40;
		mWgtBody.leftAnchor.relative = 0.5f;
		mWgtBody.leftAnchor.absolute = -400;
		mWgtBody.rightAnchor.relative = 0.5f;
		mWgtBody.rightAnchor.absolute = 400;

		mWgtBody.alpha = 0.0f;
		NGUITools.SetActive(moMessage, false);
	}

	/// <summary>
	/// Start must have run first, since ShowItem uses the banner objects it builds.
	/// </summary>
	public void ShowMessage( string message, Texture2D tex = null )
	{
		mMessageList.Add(new KeyValuePair<string, Texture2D>( message, tex ));
		if(!mIsShowing)
		{
			StartCoroutine("ShowItem");
		}
	}

	IEnumerator ShowItem()
	{
		if( mIsShowing || mMessageList.Count == 0 )
			yield break;

		mIsShowing = true;

		NGUITools.SetActive(moMessage, true);
		mWgtBody.alpha = 0.0f;

		KeyValuePair<string, Texture2D> item = mMessageList[0];

		mLbMessage.text = item.Key;
		if(item.Value == null)
		{
			NGUITools.SetActive(mSprImage.gameObject, true);
			NGUITools.SetActive(mTexImage.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(mSprImage.gameObject, false);
			NGUITools.SetActive(mTexImage.gameObject, true);
			mTexImage.mainTexture = item.Value;
		}

		float showTime = 3.0f;
		float fadeTime = 0.3f;

		iTween.ValueTo(moMessage, iTween.Hash("from", 0.0f, "to", 1.0f, "time", fadeTime,
		                                      "onupdate", (System.Action<float>)((float x) => {
			mWgtBody.alpha = x;
		}),
		                                      "easetype", iTween.EaseType.linear
		                                      ));
		// The 0.3 s fade-in runs during this 2.7 s wait, so the banner is fully visible for about
		// 2.4 s.
		yield return new WaitForSeconds(showTime - fadeTime);

		iTween.ValueTo(moMessage, iTween.Hash("from", 1.0f, "to", 0.0f, "time", fadeTime,
		                                      "onupdate", (System.Action<float>)((float x) => {
			mWgtBody.alpha = x;
		}),
		                                      "easetype", iTween.EaseType.linear
		                                      ));

		// Waits out the fade-out plus 0.1 s; the item is removed only now, 3.1 s after it
		// appeared, so messages queued meanwhile wait behind it.
		yield return new WaitForSeconds(fadeTime + 0.1f);
		mMessageList.RemoveAt(0);

		mIsShowing = false;
		NGUITools.SetActive(moMessage, false);
	}

	void Update()
	{
		// Picks up messages that arrived while one was showing, since ShowMessage only starts the
		// coroutine when idle.
		if(!mIsShowing && mMessageList.Count > 0)
		{
			StartCoroutine("ShowItem");
		}
	}
}
