/*
 * Runs the startup screen. It fades in, finds the labels of the save-conflict dialog, sets up ads
 * and graphics quality, loads save data from the cloud when possible, then loads the "main" scene
 * in the background. If the cloud is unavailable at Start, Update polls for sign-in for up to 10.5
 * seconds and then falls back to local data. A conflict fills the dialog's two columns (0 local, 1
 * cloud) and waits for a button. Every path ends in LoadMainScene, whose scene is held until the
 * load reaches 0.9 and StartHideUI has faded to black.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class preparescreen : MonoBehaviour
{
	private enum SAVE_TYPE
	{
		MIN,
		LOCAL = 0,
		CLOUD,
		MAX
	}

	private Transform mTRUIRoot;

	private Transform mTrRootMessageBoxConflict;

	private UILabel[] mArrLbUserName = new UILabel[2];

	private UILabel[] mArrLbMC = new UILabel[2];

	private UILabel[] mArrLbStars = new UILabel[2];

	private UILabel[] mArrLbCars = new UILabel[2];

	private UIWidget[] mArrWgtCurtain = new UIWidget[11];

	private string expPath;

	private string logtxt = string.Empty;

	private bool downloadStarted;

	private bool readyForLoadLevel;

	private CRegulator regWaitForCloudSignIn = new CRegulator(1f);

	private AsyncOperation mAsync;

	private bool mIsLoading;

	private const float WAITING_TIME_FOR_CLOUD_SIGN_IN = 10.5f;

	private float waitForCloudSignInAccumTime;

	private bool mWaitForCloudSignIn;

	private void Awake()
	{
		// A value of -1 is Unity's SleepTimeout.NeverSleep, so the screen stays on while this
		// scene loads.
		Screen.sleepTimeout = -1;
	}

	private void Start()
	{
		FadeScreen.FadeTo(1f, 0f, 0.3f);
		// The first root with an orthographic camera is used. The lookups below need one to exist.
		foreach (UIRoot uiRoot in UIRoot.list)
		{
			Camera uiCamera = uiRoot.gameObject.GetComponentInChildren<Camera>();
			if (uiCamera.orthographic)
			{
				mTRUIRoot = uiRoot.gameObject.transform;
				break;
			}
		}
		mTrRootMessageBoxConflict = MwUtil.FindChildRecursive(mTRUIRoot, "RootMessageBoxConflict");
		for (int i = 0; i < 2; i++)
		{
			// Index 0 reads from BtnLocalData and index 1 from BtnCloudData, the same order
			// CloudDataIsDifferentFromLocalData fills.
			Transform trButton = MwUtil.FindChildRecursive(mTrRootMessageBoxConflict, (i != 0) ? "BtnCloudData" : "BtnLocalData");
			// Passing true to GetComponentsInChildren includes inactive objects, so the labels are
			// found while the dialog is still hidden.
			mArrLbUserName[i] = MwUtil.FindChildRecursive(trButton, "LabelName").GetComponentsInChildren<UILabel>(true)[0];
			mArrLbMC[i] = MwUtil.FindChildRecursive(trButton, "LabelMC").GetComponentsInChildren<UILabel>(true)[0];
			mArrLbStars[i] = MwUtil.FindChildRecursive(trButton, "LabelStars").GetComponentsInChildren<UILabel>(true)[0];
			mArrLbCars[i] = MwUtil.FindChildRecursive(trButton, "LabelCars").GetComponentsInChildren<UILabel>(true)[0];
		}
		if (Advertisement.isSupported)
		{
			Advertisement.allowPrecache = true;
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		}
		StoreManager storeManager = StoreManager.Instance;
		SocialManager socialManager = SocialManager.Instance;
		GameSettings.Instance.Save();
		ChangeQualitySetting();
		if (SaveData.IsCloudAvailable())
		{
			// Either the completion callback or the conflict callback leads on to the main scene.
			// The conflict callback gets there through the button handlers.
			SaveData.Instance.LoadFromCloud(CloudDataLoadComplete, CloudDataIsDifferentFromLocalData);
		}
		else
		{
			mWaitForCloudSignIn = true;
		}
	}

	/// <summary>
	/// Local data is reloaded after the cloud load, succeeded or not, so the main scene starts
	/// from SaveData's current state.
	/// </summary>
	private void CloudDataLoadComplete(bool succeeded, string message)
	{
		SaveData.Instance.Load();
		LoadMainScene();
	}

	private void CloudDataIsDifferentFromLocalData(ref SaveData localData, ref SaveData cloudData)
	{
		// Cash is shown with the "N0" format, which groups thousands with no decimals.
		mArrLbUserName[0].text = localData.PlayerName;
		mArrLbMC[0].text = localData.Cash.ToString("N0");
		mArrLbStars[0].text = localData.StarScore.ToString();
		mArrLbCars[0].text = localData.CarCount.ToString();
		mArrLbUserName[1].text = cloudData.PlayerName;
		mArrLbMC[1].text = cloudData.Cash.ToString("N0");
		mArrLbStars[1].text = cloudData.StarScore.ToString();
		mArrLbCars[1].text = cloudData.CarCount.ToString();
		NGUITools.SetActive(mTrRootMessageBoxConflict.gameObject, true);
	}

	public void OnBtnSwitchToCloudData()
	{
		SaveData.Instance.UseCloudData();
		NGUITools.SetActive(mTrRootMessageBoxConflict.gameObject, false);
		LoadMainScene();
	}

	public void OnBtnKeepLocalData()
	{
		SaveData.Instance.UseLocalData();
		NGUITools.SetActive(mTrRootMessageBoxConflict.gameObject, false);
		LoadMainScene();
	}

	private IEnumerator StartHideUI()
	{
		float fadeTime = 0.3f;
		FadeScreen.FadeTo(0f, 1f, fadeTime);
		// Waiting 0.1 s beyond the fade time lets the screen be fully covered before the new scene
		// is activated.
		yield return new WaitForSeconds(fadeTime + 0.1f);
		mAsync.allowSceneActivation = true;
	}

	private void Update()
	{
		if (mIsLoading)
		{
			// The floor of 0.01 keeps the logged percentage at 1 or more.
			float progress = Mathf.Max(mAsync.progress, 0.01f);
			// A held-back load stops at 0.9. Checking allowSceneActivation makes sure the hide
			// coroutine starts only once.
			if (progress >= 0.9f && !mAsync.allowSceneActivation)
			{
				mIsLoading = false;
				StartCoroutine("StartHideUI");
			}
			Debug.Log("LOADING..." + (int)(progress * 100f));
		}
		else if (mWaitForCloudSignIn)
		{
			waitForCloudSignInAccumTime += Time.deltaTime;
			// Frame time is added up until it passes 10.5 seconds. Within that window, each
			// regulator tick checks again whether the cloud has become available.
			if (waitForCloudSignInAccumTime <= WAITING_TIME_FOR_CLOUD_SIGN_IN)
			{
				if (regWaitForCloudSignIn.Update(Time.deltaTime) && SaveData.IsCloudAvailable())
				{
					// Clearing the flag first stops Update from starting a second cloud load.
					mWaitForCloudSignIn = false;
					SaveData.Instance.LoadFromCloud(CloudDataLoadComplete, CloudDataIsDifferentFromLocalData);
				}
			}
			else
			{
				// When time runs out, the local save is loaded and the main scene starts without
				// cloud data.
				mWaitForCloudSignIn = false;
				SaveData.Instance.Load();
				LoadMainScene();
			}
		}
	}

	private void ChangeQualitySetting()
	{
		// The index starts at 1, so a quality value outside the four cases uses index 1.
		int qualityIndex = 1;
		MwQuality quality = MwQualityCheck.GetQuality();
		switch (quality)
		{
		case MwQuality.Highest:
			qualityIndex = 3;
			break;
		case MwQuality.High:
			qualityIndex = 2;
			break;
		case MwQuality.Medium:
			qualityIndex = 1;
			break;
		case MwQuality.Low:
			qualityIndex = 0;
			break;
		}
		string[] names = QualitySettings.names;
		QualitySettings.SetQualityLevel(qualityIndex);
		// names[qualityIndex] needs at least four quality levels defined in the project.
		Debug.Log("QualitySettings.SetQualityLevel = " + names[qualityIndex]);
	}

	private void LoadMainScene()
	{
		mIsLoading = true;
		// The mIsLoading flag makes Update take over from here, and it also stops the cloud
		// sign-in wait from running alongside the load.
		mAsync = Application.LoadLevelAsync("main");
		// The scene is held back until StartHideUI has faded out.
		mAsync.allowSceneActivation = false;
	}
}
