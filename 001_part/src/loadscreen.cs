/*
 * Loads the level named in CommonData.LevelName asynchronously after freeing unused assets. Each
 * frame it feeds the load's progress to the loading screen, which it first opens with the current
 * stage's race details when track data exists.
 */
using UnityEngine;

public class loadscreen : MonoBehaviour {
	private AsyncOperation	mAsync;
	private bool			mIsLoading = false;
	private bool            mIsLoadingGameScene = false;

	public UIAtlas	atlasToDestroy;
	// Use this for initialization
	void Start () {
		// Unloads unused assets and collects garbage before the next level starts loading.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		mIsLoadingGameScene = true;
		mIsLoading = true;

		mAsync = Application.LoadLevelAsync(CommonData.Instance.LevelName);
	}

	// Update is called once per frame
	void Update () {
		// Nothing reaches the loading screen until UILoadingScreen.Instance exists; until then
		// mIsLoading stays true and only the debug log runs.
		if(mIsLoading) {
			// The 0.01 floor applies only to the logged percentage, e.g. a progress of 0 logs
			// "LOADING...1".
			float progress = Mathf.Max(mAsync.progress, 0.01f);

			if(null != UILoadingScreen.Instance) {
				if (false == UILoadingScreen.Instance.IsShow) {
					if (false == mIsLoadingGameScene) {
						UILoadingScreen.Instance.Show(string.Empty, string.Empty);
					} else {
						TrackInfo trackData = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
						if (null != trackData) {

							string condition = string.Empty;
							switch (trackData.ConstraintType) {
							// CONSTRAINT_TYPE.CAR_CLASS gets " CLASS" added to its constraint text. Other
							// constraint types not listed here leave the condition empty.
							case TrackInfo.CONSTRAINT_TYPE.CAR_CLASS: {
									condition = trackData.GetConstraintString() + " CLASS";
								}
								break;

							case TrackInfo.CONSTRAINT_TYPE.SPECIFIC_CAR: {
									condition = trackData.GetConstraintString();
								}
								break;
							}
							
							string desc = string.Empty;
							switch (trackData.raceType) {
							case TrackInfo.RACE_TYPE.NORMAL: {
									desc = Localization.Get("LB_DESC_BATTLE");
								}
								break;

							case TrackInfo.RACE_TYPE.SPEED: {
									desc = Localization.Get("LB_DESC_SPEED");
								}
								break;

							case TrackInfo.RACE_TYPE.ELIMINATION: {
									desc = Localization.Get("LB_DESC_ELIMINATION");
								}
								break;								
							}


							// Rank 0 and no achievements stand when the stage has no clear record.
							int prevRank = 0;
							bool prevAchievement1 = false;
							bool prevAchievement2 = false;
							
							TrackClearInfo clearInfo = SaveData.Instance.GetTrackClearInfo(CommonData.Instance.CurStage);
							if (null != clearInfo) {
								prevAchievement1 = clearInfo.achievement1;
								prevAchievement2 = clearInfo.achievement2;
								prevRank = clearInfo.rank;
							}

							int lapCount = trackData.lapCount;

							// Elimination races show a lap count of 0 rather than the track's
							// laps.
							if (TrackInfo.RACE_TYPE.ELIMINATION == trackData.raceType) {
								lapCount = 0;
							}
							
							// The racer count is the bots plus one, e.g. 5 bots gives 6.
							UILoadingScreen.Instance.ShowRaceInfo(trackData.name, condition, trackData.botCount + 1,
							                                      lapCount,
							                                      trackData.GetRaceTypeString(), prevRank,
							                                      prevAchievement1,
							                                      trackData.GetMission1String(), 
							                                      prevAchievement2, 
							                                      trackData.GetMission2String(),
							                                      desc,
							                                      "loading_engine");
						} else {
							UILoadingScreen.Instance.Show(string.Empty, string.Empty);
						}
					}
				}

				// Once the load is done, progress is set to 1 and the loading flag is cleared so
				// Update stops reporting.
				if (mAsync.isDone) {
					UILoadingScreen.Instance.Progress(1.0f);
						mIsLoading = false;
				} else {
					UILoadingScreen.Instance.Progress(mAsync.progress);
				}
			}

			Debug.Log("LOADING..." + ((int)(progress * 100)).ToString());
		}
	}
}
