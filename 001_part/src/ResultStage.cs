/*
 * Drives the race result screen: it sets up audio and shadow quality in Awake, then a long Start
 * coroutine finds every NGUI widget by name, fills the rank list and the player's rank, stars and
 * mission text, and plays a timed sequence of tweens. That sequence counts the reward up item by
 * item, shows the bonus, slides the player's panel aside, reveals the rank list and then shows, in
 * turn, the new-record, reward-item and unlock-paint panels that apply. The command bar appears
 * only when the sequence ends. Its buttons restart the race, show an ad for extra cash, or start
 * an async scene load that Update polls to drive the loading screen.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Collections;
using System.Collections.Generic;

public class ResultStage : MonoBehaviour
{
    /// <summary>
    /// Five star sprites filled in Start: slots 0 to 2 are the rank stars SprStar1..3, and slots 3
    /// and 4 are the mission stars SprStarMission1..2.
    /// </summary>
    private UISprite[] mSprStars = new UISprite[5];
    /// <summary>
    /// Optional particle effect played while a nonzero reward value is counting into the total.
    /// Null is allowed; both callbacks check it.
    /// </summary>
    public ParticleSystem rewardValueParticle;

    /// <summary>
    /// Root of the orthographic NGUI hierarchy, set at the start of Start. Every later widget
    /// lookup searches below it, so it must be found first.
    /// </summary>
    private Transform mTRUIRoot = null;

    private Transform mTRRankListTable = null;
    private UIScrollView mRankListScrollView;
    private UIGrid mRankListGrid;
    /// <summary>
    /// Rank row objects in list order, created by AddRankItems and revealed one after another near
    /// the end of Start.
    /// </summary>
    private List<GameObject> mRankObjs = null;

    private Transform mTRRootCommandBar = null;

    private Transform mTRRootRewardItemScreen = null;
    private UILabel mLbRewardTitle = null;
    private UILabel mLbRewardItemName = null;
    private UITexture mTxRewardItemImage = null;

    private Transform mTRRootUnlockPaintScreen = null;
    private UILabel mLbUnlockPaintName = null;
    private UISprite mSprUnlockPaintImage = null;

    private Transform mTRRootNewRecordScreen = null;
    private UILabel mLbLastRecord = null;
    private UILabel mLbNewRecord = null;

    private GameObject mPrefabRankItem = null;
    private UILabel mLbRank = null;
    private UILabel mLbRewardDetailItem = null;
    private UILabel mLbRewardDetailValue = null;
    private UILabel mLbReward = null;
    private UILabel mLbBonus = null;

    /// <summary>
    /// Lap times in seconds, read by ShowNewRecord. They are set only when the saved clear info
    /// reports a new record, or by the fixed-data branch of Start.
    /// </summary>
    private float mLastRecord = 0.0f;
    private float mNewRecord = 0.0f;
    /// <summary>
    /// Off-screen X start positions of the three slide-in panels. Each Hide method slides its panel
    /// to the negated value, so panels enter from the right and leave to the left.
    /// </summary>
    private float mNewRecordScreenStartX = 0.0f;
    private float mRewardItemScreenStartX = 0.0f;
    private float mUnlockPaintScreenStartX = 0.0f;
    /// <summary>
    /// Width of the rank list background, copied onto every rank row so the rows fill the list.
    /// </summary>
    private int mRankItemWidth = 0;

    private GameObject shopGameObject = null;
    private Transform mTrBtnWatchAds = null;

    /// <summary>
    /// Pending scene load, started by LoadCarStoreScene or LoadPreviousScene. Update reads it only
    /// while mIsLoading is true.
    /// </summary>
    private AsyncOperation mAsync;
    /// <summary>
    /// Set when an async load begins and cleared by Update once the load reports done.
    /// </summary>
    private bool mIsLoading = false;
    /// <summary>
    /// Chooses which loading screen Update shows: the plain one, or the race info panel for the
    /// current track.
    /// </summary>
    private bool mIsLoadingGameScene = false;

    /// <summary>
    /// Shadow distance in effect before this screen lowered it. OnDestroy writes it back so later
    /// scenes get their own setting again.
    /// </summary>
    private float oldShadowDistance;

    /// <summary>
    /// Runs before Start. It prepares the scene environment, not the UI, because the UI widgets are
    /// looked up only in Start.
    /// </summary>
    void Awake()
    {
        // Stops the device from dimming during the long unattended result animation.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        mPrefabRankItem = Resources.Load("GUI/TableItems/RankItem") as GameObject;

        UITools.EnableMainUI2D(false);

        // Creates the audio controller objects from Resources only when no MasterAudio exists yet,
        // so entering this scene from one that already has them does not make duplicates.
        MasterAudio masterAudio = FindObjectOfType(typeof(MasterAudio)) as MasterAudio;
        if(masterAudio == null)
        {
            GameObject uiAudios = GameObject.Instantiate(Resources.Load("audio/PlaylistControllerUI"), Vector3.zero, Quaternion.identity) as GameObject;
            GameObject inGameAudios = GameObject.Instantiate(Resources.Load("audio/MasterAudio"), Vector3.zero, Quaternion.identity) as GameObject;
        }
        
        // Saves the current shadow distance before overriding it. OnDestroy restores it, so these
        // two lines must stay paired.
        oldShadowDistance = QualitySettings.shadowDistance;
        QualitySettings.shadowDistance = 10f;

        MasterAudio.ChangePlaylistByName("RESULT", true);
        MasterAudio.PlaylistMasterVolume = GameSettings.Instance.MusicVolume;

        // On low quality the playlist volume is faded to 1 over one second, after being set to the
        // music volume setting on the line above.
        if (QualityManager.quality == MwQuality.Low)
        {
            MasterAudio.FadePlaylistToVolume(1f, 1f);
        }
    }

    /// <summary>
    /// Undoes the shadow distance change made in Awake.
    /// </summary>
    void OnDestroy()
    {
        QualitySettings.shadowDistance = oldShadowDistance;
    }

    /// <summary>
    /// Runs as a coroutine, so the result presentation is one timed script. Each yield is a pause
    /// that lets the tweens started before it play out. Moving a yield changes which animations
    /// overlap.
    /// </summary>
    IEnumerator Start()
    {
        var fps = Camera.main.GetComponent<MwShowFps>();
        if (fps)
        {
            fps.enabled = false;
        }

        // Starts the screen at full white. FadeIn is called later, after the first one-second
        // wait.
        FadeScreen.Init(1f, Color.white);

        // UI Start

        List<UIRoot> allUiRoots = UIRoot.list;
        // Takes the first UI root whose child camera is orthographic and treats it as the 2D
        // interface. All the FindChildRecursive calls below depend on this choice.
        foreach (UIRoot rt in allUiRoots)
        {
            Camera cam = rt.gameObject.GetComponentInChildren<Camera>();
            if (cam.orthographic == true)
            {
                mTRUIRoot = rt.gameObject.transform;
                break;
            }
        }

        // Rank List

        mTRRankListTable = MwUtil.FindChildRecursive(mTRUIRoot, "RankListGrid");
        // The scroll view sits on the grid's parent. AddRankItems hands it to each row's drag
        // component so the rows can be dragged to scroll the list.
        mRankListScrollView = mTRRankListTable.parent.GetComponent<UIScrollView>();
        mRankListGrid = mTRRankListTable.GetComponent<UIGrid>();

        // Command Bar

        mTRRootCommandBar = MwUtil.FindChildRecursive(mTRUIRoot, "RootCommandBar");

        // The ad button label shows the season's ad reward, the same value OnBtnWatchAdsClicked
        // later adds to cash.
        mTrBtnWatchAds = MwUtil.FindChildRecursive(mTRRootCommandBar, "BtnWatchAds");
        Transform trLabelBtnWatchAds = MwUtil.FindChildRecursive(mTrBtnWatchAds, "Label");
        UILabel lbBtnWatchAds = trLabelBtnWatchAds.GetComponentsInChildren<UILabel>(true)[0];
        lbBtnWatchAds.text = "GET " + ResultData.GetAdReward(SaveData.Instance.CurSeasonIndex).ToString() + "MC FREE";
        // The ad button is hidden when rank is 0, which Start shows as the LB_DNF label, and when
        // no ad is ready. The whole command bar is then hidden as well, until ShowCommandBar runs
        // at the end of Start.
        if (ResultData.Instance.myRank == 0 || Advertisement.isReady() == false)
        {
            NGUITools.SetActive(mTrBtnWatchAds.gameObject, false);
        }

        NGUITools.SetActive(mTRRootCommandBar.gameObject, false);

        // Reward Item

        mTRRootRewardItemScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootRewardItemScreen");

        Transform trRewardItemFrame = MwUtil.FindChildRecursive(mTRRootRewardItemScreen, "Frame");
        UISprite sprRewardItemFrame = trRewardItemFrame.GetComponentsInChildren<UISprite>(true)[0];
        // Parks the panel to the right, measured from its parent's origin. For example, a screen
        // width of 1280 and a frame width of 600 give (1280 + 600) / 2 + 10 = 950, so the panel's
        // left edge sits at 650, ten units past half the screen.
        mRewardItemScreenStartX = (UITools.ScreenWidth + sprRewardItemFrame.width) / 2.0f + 10f;
        mTRRootRewardItemScreen.localPosition = new Vector3(mRewardItemScreenStartX, 0f, 0f);

        Transform trRewardTitle = MwUtil.FindChildRecursive(mTRRootRewardItemScreen, "LabelTitle");
        mLbRewardTitle = trRewardTitle.GetComponentsInChildren<UILabel>(true)[0];
        Transform trRewardItemName = MwUtil.FindChildRecursive(mTRRootRewardItemScreen, "LabelItemName");
        mLbRewardItemName = trRewardItemName.GetComponentsInChildren<UILabel>(true)[0];
        Transform trRewardItemImage = MwUtil.FindChildRecursive(mTRRootRewardItemScreen, "ItemImage");
        mTxRewardItemImage = trRewardItemImage.GetComponentsInChildren<UITexture>(true)[0];

        // Unlock Paint

        mTRRootUnlockPaintScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootUnlockPaintScreen");

        Transform trUnlockPaintFrame = MwUtil.FindChildRecursive(mTRRootUnlockPaintScreen, "Frame");
        UISprite sprUnlockPaintFrame = trUnlockPaintFrame.GetComponentsInChildren<UISprite>(true)[0];
        mUnlockPaintScreenStartX = (UITools.ScreenWidth + sprUnlockPaintFrame.width) / 2.0f + 10f;
        mTRRootUnlockPaintScreen.localPosition = new Vector3(mUnlockPaintScreenStartX, 0f, 0f);

        Transform trUnlockPaintName = MwUtil.FindChildRecursive(mTRRootUnlockPaintScreen, "LabelPaintName");
        mLbUnlockPaintName = trUnlockPaintName.GetComponentsInChildren<UILabel>(true)[0];
        Transform trRewardPaintImage = MwUtil.FindChildRecursive(mTRRootUnlockPaintScreen, "PaintImage");
        mSprUnlockPaintImage = trRewardPaintImage.GetComponentsInChildren<UISprite>(true)[0];

        // New Record

        mTRRootNewRecordScreen = MwUtil.FindChildRecursive(mTRUIRoot, "RootNewRecordScreen");

        Transform trNewRecordFrame = MwUtil.FindChildRecursive(mTRRootNewRecordScreen, "Frame");
        UISprite sprNewRecordFrame = trNewRecordFrame.GetComponentsInChildren<UISprite>(true)[0];

        Transform trLastRecord = MwUtil.FindChildRecursive(mTRRootNewRecordScreen, "LabelLastRecord");
        mLbLastRecord = trLastRecord.GetComponentsInChildren<UILabel>(true)[0];
        Transform trNewRecord = MwUtil.FindChildRecursive(mTRRootNewRecordScreen, "LabelNewRecord");
        mLbNewRecord = trNewRecord.GetComponentsInChildren<UILabel>(true)[0];

        // Same off-screen offset rule as the reward item and unlock paint panels, based on this
        // panel's own frame width.
        mNewRecordScreenStartX = (UITools.ScreenWidth + sprNewRecordFrame.width) / 2.0f + 10f;
        mTRRootNewRecordScreen.localPosition = new Vector3(mNewRecordScreenStartX, 0f, 0f);

        // Result

        Transform trRootMyRank = MwUtil.FindChildRecursive(mTRUIRoot, "RootMyRank");
        Transform trLabelRank = MwUtil.FindChildRecursive(trRootMyRank, "LabelRank");
        mLbRank = trLabelRank.GetComponentsInChildren<UILabel>(true)[0];
        Transform trLabelMission1 = MwUtil.FindChildRecursive(trRootMyRank, "LabelMission1");
        UILabel lbMission1 = trLabelMission1.GetComponentsInChildren<UILabel>(true)[0];
        Transform trLabelMission2 = MwUtil.FindChildRecursive(trRootMyRank, "LabelMission2");
        UILabel lbMission2 = trLabelMission2.GetComponentsInChildren<UILabel>(true)[0];

        Transform trRootMission1 = MwUtil.FindChildRecursive(trRootMyRank, "RootMission1");
        UIWidget wgtRootMission1 = trRootMission1.GetComponentsInChildren<UIWidget>(true)[0];
        Transform trRootMission2 = MwUtil.FindChildRecursive(trRootMyRank, "RootMission2");
        UIWidget wgtRootMission2 = trRootMission2.GetComponentsInChildren<UIWidget>(true)[0];

        Transform trRootFrameMission1 = MwUtil.FindChildRecursive(trRootMyRank, "RootFrameMission1");
        UIWidget wgtRootFrameMission1 = trRootFrameMission1.GetComponentsInChildren<UIWidget>(true)[0];
        Transform trFrameMission1 = MwUtil.FindChildRecursive(trRootFrameMission1, "FrameMission1");
        UISprite sprFrameMission1 = trFrameMission1.GetComponentsInChildren<UISprite>(true)[0];
        Transform trRootFrameMission2 = MwUtil.FindChildRecursive(trRootMyRank, "RootFrameMission2");
        UIWidget wgtRootFrameMission2 = trRootFrameMission2.GetComponentsInChildren<UIWidget>(true)[0];
        Transform trFrameMission2 = MwUtil.FindChildRecursive(trRootFrameMission2, "FrameMission2");
        UISprite sprFrameMission2 = trFrameMission2.GetComponentsInChildren<UISprite>(true)[0];

        // The result detail widgets (reward detail, reward, bonus and their labels) all live under
        // RootMyRank. Moving that root later carries them with it.
        Transform trRootResultDetail = trRootMyRank;
        Transform trRootRewardDetail = MwUtil.FindChildRecursive(trRootResultDetail, "RootRewardDetail");
        UIWidget wgtRewardDetailFrameRoot = MwUtil.FindChildRecursive(trRootRewardDetail, "RootFrame").GetComponentsInChildren<UIWidget>(true)[0];
        UISprite sprRewardDetailFrame = MwUtil.FindChildRecursive(trRootRewardDetail, "Frame").GetComponentsInChildren<UISprite>(true)[0];
        Transform trRewardDetailLabelsRoot = MwUtil.FindChildRecursive(trRootRewardDetail, "RootLabels");
        UIWidget wgtRewardDetailLabelsRoot = trRewardDetailLabelsRoot.GetComponentsInChildren<UIWidget>(true)[0];
        Transform trRewardDetailLabelItem = MwUtil.FindChildRecursive(trRewardDetailLabelsRoot, "LabelRewardDetailItem");
        mLbRewardDetailItem = trRewardDetailLabelItem.GetComponentsInChildren<UILabel>(true)[0];
        Transform trRewardDetailLabelValue = MwUtil.FindChildRecursive(trRewardDetailLabelsRoot, "LabelRewardDetailValue");
        mLbRewardDetailValue = trRewardDetailLabelValue.GetComponentsInChildren<UILabel>(true)[0];

        Transform trRootReward = MwUtil.FindChildRecursive(trRootResultDetail, "RootReward");
        UILabel lbStaticReward = MwUtil.FindChildRecursive(trRootReward, "StaticLabelReward").GetComponentsInChildren<UILabel>(true)[0];
        UISprite sprFlashReward = MwUtil.FindChildRecursive(trRootReward, "FlashReward").GetComponentsInChildren<UISprite>(true)[0];
        UISprite sprMcReward = MwUtil.FindChildRecursive(trRootReward, "SprMC").GetComponentsInChildren<UISprite>(true)[0];

        Transform trRootBonus = MwUtil.FindChildRecursive(trRootResultDetail, "RootBonus");
        UILabel lbStaticBonus = MwUtil.FindChildRecursive(trRootBonus, "StaticLabelBonus").GetComponentsInChildren<UILabel>(true)[0];
        UISprite sprFlashBonus = MwUtil.FindChildRecursive(trRootBonus, "FlashBonus").GetComponentsInChildren<UISprite>(true)[0];
        UISprite sprMcBonus = MwUtil.FindChildRecursive(trRootBonus, "SprMC").GetComponentsInChildren<UISprite>(true)[0];

        Transform trLabelReward = MwUtil.FindChildRecursive(trRootResultDetail, "LabelReward");
        mLbReward = trLabelReward.GetComponentsInChildren<UILabel>(true)[0];
        Transform trLabelBonus = MwUtil.FindChildRecursive(trRootResultDetail, "LabelBonus");
        mLbBonus = trLabelBonus.GetComponentsInChildren<UILabel>(true)[0];

        Transform trRootRankList = MwUtil.FindChildRecursive(mTRUIRoot, "RootRankList");
        Transform trRankListBackground = MwUtil.FindChildRecursive(trRootRankList, "RankListBackground");
        UIWidget wgtRankListBackground = trRankListBackground.GetComponent<UIWidget>();
        // Stored before AddRankItems runs, because each new row reads it.
        mRankItemWidth = wgtRankListBackground.width;

        Transform trRootRankListHeader = MwUtil.FindChildRecursive(mTRUIRoot, "RootHeader");
        UIWidget wgtRootRankListHeader = trRootRankListHeader.GetComponent<UIWidget>();
        // The list header starts invisible. A ValueTo tween fades it in once the rank panel has
        // moved aside.
        wgtRootRankListHeader.alpha = 0f;

        // Fills star slots 0 to 2 from SprStar1..3. The second loop fills slots 3 and 4 from
        // SprStarMission1..2, matching the index layout that the rest of Start uses.
        for (int iStar = 0; iStar < 3; ++iStar)
        {
            Transform trSprStar = MwUtil.FindChildRecursive(trRootMyRank, "SprStar" + (iStar + 1));
            mSprStars[iStar] = trSprStar.GetComponentsInChildren<UISprite>(true)[0];
        }

        for (int iStar = 0; iStar < 2; ++iStar)
        {
            Transform trSprStar = MwUtil.FindChildRecursive(trRootMyRank, "SprStarMission" + (iStar + 1));
            mSprStars[iStar + 3] = trSprStar.GetComponentsInChildren<UISprite>(true)[0];
        }

        // Animation : result list & result items

        yield return new WaitForSeconds(1.0f);
        // Fades in from the white set by FadeScreen.Init, after a one-second pause.
        FadeScreen.FadeIn(0.3f);

        // reward holds the running total across all reward detail items, and curSeason defaults to
        // 1 when no track info is found. Both feed the reward lookups in the item loop.
        int reward = 0;
        int curSeason = 1;
        mLbReward.text = reward.ToString();
        int bonus = 0;

        bool bShowNewRecord = false;
        bool bShowRewardItem = false;
        bool bShowUnlockPaint = false;

        // A non-empty result list uses the data the race left in ResultData. An empty or null list
        // takes the else branch, which writes fixed values into ResultData and builds a fixed
        // eight-entry list.
        if (ResultData.Instance.resultList != null &&
            ResultData.Instance.resultList.Count != 0)
        {
            Debug.Log("--------------ranking-------------------");
            foreach (RankResult result in ResultData.Instance.resultList)
            {
                Debug.Log("driver name " + result.name + " time  " + result.time);
            }
            Debug.Log("----------------------------------------");

            // Rows are built before any star or record logic, so mRankObjs is set in both branches
            // and the reveal loop near the end can use it.
            mRankObjs = AddRankItems(ResultData.Instance.resultList);

            // Spawns the car model named by ResultData at the scene's carPosition marker and
            // copies that marker's pose. It then applies the saved colour number and night mode.
            GameObject posObject = GameObject.Find("carPosition");
            shopGameObject = GameObject.Instantiate(Resources.Load("carShop/" + ResultData.Instance.carShopName), Vector3.zero, Quaternion.identity) as GameObject;
            shopGameObject.transform.position = posObject.transform.position;
            shopGameObject.transform.rotation = posObject.transform.rotation;

            shopGameObject.GetComponent<CarDiffuseColorSetter>().colorNum = ResultData.Instance.carColorNum;
            shopGameObject.GetComponent<CarDiffuseColorSetter>().SetNightMode(true, true);

            TrackInfo ti = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
            if (ti != null)
            {
                // Weapon parts are attached to the shown car only for normal and elimination
                // races.
                if (ti.raceType == TrackInfo.RACE_TYPE.NORMAL || ti.raceType == TrackInfo.RACE_TYPE.ELIMINATION)
                {
                    shopGameObject.GetComponent<ShopModelweaponAttacher>().weaponPartNumList = ResultData.Instance.weaponNumSet;
                }

                lbMission1.text = ti.GetMission1String();
                lbMission2.text = ti.GetMission2String();

                // The track's season drives the star-score and rank reward lookups in the item
                // loop.
                curSeason = ti.season;
            }

            mLbRank.text = ResultData.Instance.myRank.ToString();
            // Rank 0 shows the LB_DNF text and hides all three rank stars. Mission trophies still
            // come from the saved clear info, so missions completed earlier stay marked.
            if (ResultData.Instance.myRank == 0)
            {
                mLbRank.text = Localization.Get("LB_DNF");
                for (int i = 0; i < 3; ++i)
                {
                    NGUITools.SetActive(mSprStars[i].gameObject, false);
                }

                TrackClearInfo tci = SaveData.Instance.GetTrackClearInfo(CommonData.Instance.CurStage);
                if (tci != null)
                {
                    if (tci.achievement1)
                    {
                        mSprStars[3].spriteName = "icon_trophy54";
                    }
                    if (tci.achievement2)
                    {
                        mSprStars[4].spriteName = "icon_trophy54";
                    }
                }
            }
            else
            {
                // For a finished race, the stars come from the saved clear info's rank, not
                // directly from myRank. For example, a saved rank of 2 sets two trophy sprites in
                // slots 0 and 1, and any rank outside 1 to 3 sets none.
                TrackClearInfo tci = SaveData.Instance.GetTrackClearInfo(CommonData.Instance.CurStage);
                if (tci != null)
                {
                    int starCount = 0;
                    switch (tci.rank)
                    {
                        case 1: starCount = 3; break;
                        case 2: starCount = 2; break;
                        case 3: starCount = 1; break;
                        default: starCount = 0; break;
                    }

                    for (int i = 0; i < starCount; ++i)
                    {
                        mSprStars[i].spriteName = "icon_trophy";
                    }

                    if (tci.achievement1)
                    {
                        mSprStars[3].spriteName = "icon_trophy54";
                    }

                    if (tci.achievement2)
                    {
                        mSprStars[4].spriteName = "icon_trophy54";
                    }

                    // Record times are copied only when the saved info flags a new record.
                    // Otherwise the new-record panel is skipped.
                    if (tci.IsNewRecord)
                    {
                        mLastRecord = tci.lastLapTime;
                        mNewRecord = tci.bestLapTime;

                        bShowNewRecord = true;
                    }
                }
            }
        }
        else
        {
            // test value
            ResultData.Instance.myRank = 3;
            // Writes a fixed reward count for each element so the reward detail loop has data to
            // show. The list below gives two entries a time of -1, which AddRankItems shows as the
            // destroyed label.
            ResultData.Instance.rewardMap[ResultData.RewardElement.HIT_COUNT] = 100;
            ResultData.Instance.rewardMap[ResultData.RewardElement.OVERTAKE] = 8;
            ResultData.Instance.rewardMap[ResultData.RewardElement.RAM_ATTACK] = 2;
            ResultData.Instance.rewardMap[ResultData.RewardElement.POWER_RAM_ATTACK] = 2;
            ResultData.Instance.rewardMap[ResultData.RewardElement.KILL_COUNT] = 2;
            ResultData.Instance.obtainedStarScore = 3;
            ResultData.Instance.dailyBonusRate = 0.5f;
            curSeason = 1;

            List<RankResult> list = new List<RankResult>();
            list.Add(new RankResult("CATBERT", 250.0f));
            list.Add(new RankResult("DOGBERT", 255.340f));
            list.Add(new RankResult("DILBERT", 257.055f));
            list.Add(new RankResult("RATBERT", 270.100f));
            list.Add(new RankResult("DRIVER ONE", 278.050f));
            list.Add(new RankResult("DRIVER TWO", 281.330f));
            list.Add(new RankResult("DRIVER THREE", -1));
            list.Add(new RankResult("DRIVER FOUR", -1));

            mRankObjs = AddRankItems(list);

            // Same rank-to-star mapping as the saved-info branch, applied to the fixed rank 3,
            // which gives one star.
            mLbRank.text = ResultData.Instance.myRank.ToString();
            int starCount = 0;
            switch (ResultData.Instance.myRank)
            {
                case 1: starCount = 3; break;
                case 2: starCount = 2; break;
                case 3: starCount = 1; break;
                default: starCount = 0; break;
            }

            for (int i = 0; i < starCount; ++i)
            {
                mSprStars[i].spriteName = "icon_trophy";
            }
            mSprStars[3].spriteName = "icon_trophy54";
            mSprStars[4].spriteName = "icon_trophy54";

            // mLastRecord is 99999 seconds, which ShowNewRecord prints with TimeSpan.ToString
            // because it is over an hour. The new record of 72.123 prints as 01:12.123.
            mLastRecord = 99999f;
            mNewRecord = 72.123f;

            ResultData.Instance.rewardItem = new SItemData(SItemData.PART_TYPE.WEAPON, 300);
            ResultData.Instance.unlockPaint = "#84D328";
            ResultData.Instance.unlockPaintDesc = "DUNG CAR";

            bShowNewRecord = true;
        }

        // The reward item and unlock paint panels are decided here from ResultData, after both
        // branches, so the flags cover either data source.
        if (ResultData.Instance.rewardItem != SItemData.none)
        {
            bShowRewardItem = true;
        }

        if (!string.IsNullOrEmpty(ResultData.Instance.unlockPaint))
        {
            bShowUnlockPaint = true;
        }

        // Everything shown during the intro is set transparent or collapsed here, before the
        // three-second wait, so the tweens after the wait start from invisible.
        mLbRank.alpha = 0f;
        Vector3 tarRootMyRank = trRootMyRank.localPosition;
        // Target for the later slide of the rank panel: a quarter of the screen width to the left,
        // for example -320 for a width of 1280.
        tarRootMyRank.x = UITools.ScreenWidth / -4.0f;

        for (int i = 0; i < 3; ++i)
        {
            mSprStars[i].alpha = 0f;
        }

        // Setting the left anchor's relative value to 1 collapses each mission frame against its
        // right side, so TweenExtendRightToLeft can grow it leftward.
        sprFrameMission1.leftAnchor.relative = 1f;
        sprFrameMission2.leftAnchor.relative = 1f;
        wgtRootFrameMission1.alpha = 0f;
        wgtRootFrameMission2.alpha = 0f;

        wgtRootMission1.alpha = 0f;
        wgtRootMission2.alpha = 0f;

        wgtRewardDetailFrameRoot.alpha = 0f;
        wgtRewardDetailLabelsRoot.alpha = 0f;

        lbStaticReward.alpha = 0f;
        mLbReward.alpha = 0f;
        sprMcReward.alpha = 0f;

        lbStaticBonus.alpha = 0f;
        mLbBonus.alpha = 0f;
        sprMcBonus.alpha = 0f;

        yield return new WaitForSeconds(3.0f);

        // The rank fades in while shrinking from double size. The stars follow with delays of 0.2,
        // 0.3 and 0.4 seconds.
        UITools.TweenAlpha(mLbRank, 0f, 1f, 0.3f, iTween.EaseType.linear, 0f);
        UITools.TweenScale(mLbRank, 2f, 1f, 0.3f, iTween.EaseType.easeOutQuint, 0f);

        for (int i = 0; i < 3; ++i)
        {
            UITools.TweenAlpha(mSprStars[i], 0f, 1f, 0.3f, iTween.EaseType.linear, 0.2f + i * 0.1f);
            UITools.TweenScale(mSprStars[i], 1.5f, 1f, 0.3f, iTween.EaseType.easeOutQuint, 0.2f + i * 0.1f);
        }

        // Mission 1's frame extends and fades at 0.7 s and its text at 0.9 s. Mission 2 repeats
        // this 0.4 s later. All of it ends before the two-second wait below runs out.
        UITools.TweenExtendRightToLeft(sprFrameMission1, 0.3f, iTween.EaseType.linear, 0.7f);
        UITools.TweenAlpha(wgtRootFrameMission1, 0f, 1f, 0.3f, iTween.EaseType.linear, 0.7f);
        UITools.TweenAlpha(wgtRootMission1, 0f, 1f, 0.3f, iTween.EaseType.linear, 0.9f);

        UITools.TweenExtendRightToLeft(sprFrameMission2, 0.3f, iTween.EaseType.linear, 1.1f);
        UITools.TweenAlpha(wgtRootFrameMission2, 0f, 1f, 0.3f, iTween.EaseType.linear, 1.1f);
        UITools.TweenAlpha(wgtRootMission2, 0f, 1f, 0.3f, iTween.EaseType.linear, 1.3f);

        yield return new WaitForSeconds(2.0f);

        UITools.TweenAlpha(lbStaticReward, 0f, 1f, 0.2f, iTween.EaseType.linear, 0f);
        UITools.TweenAlpha(mLbReward, 0f, 1f, 0.2f, iTween.EaseType.linear, 0f);
        UITools.TweenAlpha(sprMcReward, 0f, 1f, 0.2f, iTween.EaseType.easeInQuad, 0f);

        // A DNF (rank 0) skips the whole breakdown, so the reward total stays at 0.
        if (ResultData.Instance.myRank != 0)
        {
            List<string> listItemString = new List<string>();

            listItemString.Add("LB_REWARD_STAR_SCORE");
            // Slot 1 is a placeholder entry. For ranks 1 to 3 the loop replaces its label with
            // LB_POSITION_n, and for other ranks it skips the entry.
            listItemString.Add(string.Empty);

            listItemString.Add("LB_REWARD_HIT");
            listItemString.Add("LB_REWARD_OVERTAKE");
            listItemString.Add("LB_REWARD_RAM_ATTACK");
            listItemString.Add("LB_REWARD_POWER_RAM_ATTACK");
            listItemString.Add("LB_REWARD_KILL");

            // The daily bonus entry is added only for a nonzero rate. It is always last, at index
            // 7, because the list before it always has seven entries.
            if (ResultData.Instance.dailyBonusRate != 0f)
            {
                listItemString.Add("LB_REWARD_DAILY_BONUS");
            }

            string rewardDetailItemStr = string.Empty;
            int rewardFrom = 0;
            int rewardElementIter = 0;

            // Index decides the source of each value: 0 is the star score, 1 the finishing
            // position, 2 to 6 the five reward elements, and 7 the daily bonus. Each shown entry
            // takes about 1.3 s (0.3 in, 0.6 counting, 0.4 out).
            for (int i = 0; i < listItemString.Count; ++i)
            {
                int rewardValue = 0;
                rewardDetailItemStr = Localization.Get(listItemString[i]);

                if (i == 0)
                {
                    rewardValue = ResultData.GetStarScoreReward(ResultData.Instance.obtainedStarScore, curSeason);
                }
                else if (i == 1)
                {
                    // Only podium places earn a rank reward. Other ranks continue without showing
                    // or adding anything.
                    if (ResultData.Instance.myRank >= 1 && ResultData.Instance.myRank <= 3)
                    {
                        rewardDetailItemStr = Localization.Get("LB_POSITION_" + ResultData.Instance.myRank.ToString());
                        rewardValue = ResultData.GetRankReward(ResultData.Instance.myRank, curSeason);
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (2 <= i && i <= 6)
                {
                    // A counter starting at 0 is cast to RewardElement, so label index i pairs
                    // with enum value i - 2. The order of LB_REWARD_HIT..KILL must match the enum
                    // order.
                    int elemCount = ResultData.Instance.rewardMap[(ResultData.RewardElement)rewardElementIter];
                    rewardDetailItemStr += " x" + elemCount.ToString();
                    rewardValue = ResultData.GetRewardByElement((ResultData.RewardElement)rewardElementIter, elemCount);

                    // Incremented before the zero check, so a skipped element still advances the
                    // pairing. Moving it below the continue would shift every later label onto the
                    // wrong element.
                    ++rewardElementIter;

                    // Elements worth nothing are not shown. The star score and daily bonus entries
                    // have no such check and are shown even at 0.
                    if (rewardValue == 0)
                    {
                        continue;
                    }
                }
                else if (i == 7)
                {
                    // The bonus is a percentage of the total gathered so far, because reward
                    // already includes every earlier entry. For example, a total of 1000 at a rate
                    // of 0.5 adds 500, and the label shows the rate as 50 percent.
                    rewardDetailItemStr += " " + string.Format("{0:P0}", ResultData.Instance.dailyBonusRate);
                    rewardValue = (int) (reward * ResultData.Instance.dailyBonusRate);
                }                

                reward += rewardValue;

                mLbRewardDetailItem.text = rewardDetailItemStr;
                mLbRewardDetailValue.text = rewardValue.ToString("N0");

                // Both anchors are reset to 1 and any running tween on the frame is stopped. This
                // way each entry's extend tween starts from a collapsed frame, not from the
                // previous entry's reduce tween.
                sprRewardDetailFrame.leftAnchor.relative = 1f;
                sprRewardDetailFrame.rightAnchor.relative = 1f;
                iTween.Stop(sprRewardDetailFrame.gameObject);
                UITools.TweenExtendRightToLeft(sprRewardDetailFrame, 0.3f, iTween.EaseType.linear);
                UITools.TweenAlpha(wgtRewardDetailFrameRoot, 0f, 1f, 0.3f, iTween.EaseType.linear);
                UITools.TweenAlpha(wgtRewardDetailLabelsRoot, 0f, 1f, 0.3f, iTween.EaseType.linear);

                // The detail row enters from an eighth of the screen to the right (160 for a width
                // of 1280) and later leaves to -160.
                trRootRewardDetail.localPosition = new Vector3(UITools.ScreenWidth / 8.0f, 0f, 0f);
                iTween.MoveTo(trRootRewardDetail.gameObject, iTween.Hash(
                    "position", Vector3.zero,
                    "islocal", true,
                    "time", 0.3f,
                    "easetype", iTween.EaseType.easeOutQuint));

                yield return new WaitForSeconds(0.3f);

                // The entry's value counts down to 0 while the total below counts up by the same
                // amount, over the same 0.5 s.
                iTween.ValueTo(trRootRewardDetail.gameObject, iTween.Hash(
                    "from", rewardValue,
                    "to", 0,
                    "time", 0.5f,
                    "onupdate", (Action<float>)delegate(float x)
                    {
                        mLbRewardDetailValue.text = x.ToString("N0");
                    },
                    "easetype", iTween.EaseType.linear));

                // prevValue is a fresh variable on each pass, captured by the callback. The
                // counting sound plays only when the integer part of the tween value changes, not
                // on every update.
                int prevValue = rewardFrom;
                iTween.ValueTo(trRootReward.gameObject, iTween.Hash(
                    "from", rewardFrom,
                    "to", reward,
                    "time", 0.5f,
                    "onupdate", (Action<float>)delegate(float x)
                    {
                        // For example, going from 0 to 3 plays the counting sound at each whole
                        // number crossed, not on every frame.
                        int eachValue = (int)x;
                        if (prevValue != eachValue)
                        {
                            prevValue = eachValue;

                            MasterAudio.PlaySoundAndForget("ui_counting");
                        }

                        mLbReward.text = x.ToString("N0");
                    },
                    "onstart", (Action<float>)delegate(float x)
                    {
                      // The particles play only for entries that add something, and the completion
                      // callback stops them.
                      if (rewardValueParticle != null && rewardValue > 0) {
                       rewardValueParticle.Play ();
                      }
                    },
                    "oncomplete", (Action<float>)delegate(float x)
                    {
                       if (rewardValueParticle != null && rewardValueParticle.isPlaying) {
                       rewardValueParticle.Stop ();
                     }
                    },
                    "easetype", iTween.EaseType.linear));

                // The next entry's count starts from this entry's end total. rewardFrom can be
                // updated right away because the tween already took its starting value.
                rewardFrom = reward;

                // 0.6 s is longer than both 0.5 s counting tweens, so they finish before the row
                // slides out.
                yield return new WaitForSeconds(0.6f);

                UITools.TweenReduceRightToLeft(sprRewardDetailFrame, 0.3f, iTween.EaseType.linear);
                UITools.TweenAlpha(wgtRewardDetailFrameRoot, 1f, 0f, 0.3f, iTween.EaseType.linear);
                UITools.TweenAlpha(wgtRewardDetailLabelsRoot, 1f, 0f, 0.3f, iTween.EaseType.linear);

                // The row leaves toward the left, then the next pass moves it back to the right
                // before sliding it in again.
                Vector3 outPos = new Vector3(UITools.ScreenWidth / -8f, 0f, 0f);
                iTween.MoveTo(trRootRewardDetail.gameObject, iTween.Hash(
                    "position", outPos,
                    "islocal", true,
                    "time", 0.3f,
                    "easetype", iTween.EaseType.easeOutQuint));

                yield return new WaitForSeconds(0.4f);
            }
        }

        // Moves the reward row up to y 80, clearing space for the bonus row that fades in next.
        iTween.MoveTo(trRootReward.gameObject, iTween.Hash(
                "position", new Vector3(0f,80f,0f),
                "islocal", true,
                "time", 0.3f,
                "easetype", iTween.EaseType.easeOutQuint));

        yield return new WaitForSeconds(0.5f);

        // Double reward sets the bonus equal to the whole reward total. It then calls
        // EndDoubleRewardFor1Time on the save data.
        if(CommonData.Instance.IsDoubleReward)
        {
            bonus = reward;

            SaveData.Instance.EndDoubleRewardFor1Time();
        }

        mLbBonus.text = bonus.ToString("N0");
        UITools.TweenAlpha(lbStaticBonus, 0f, 1f, 0.3f, iTween.EaseType.linear, 0f);
        UITools.TweenAlpha(mLbBonus, 0f, 1f, 0.3f, iTween.EaseType.linear, 0f);
        UITools.TweenAlpha(sprMcBonus, 0f, 1f, 0.3f, iTween.EaseType.easeInQuad, 0f);

        yield return new WaitForSeconds(0.8f);

        // The rank panel slides to the quarter-left target computed before the intro. The list
        // header and rows are revealed only after this move's duration.
        float timeRankMove = 0.5f;
        iTween.MoveTo(trRootMyRank.gameObject, iTween.Hash(
                "position", tarRootMyRank,
                "islocal", true,
                "time", timeRankMove,
                "easetype", iTween.EaseType.easeOutQuint));

        yield return new WaitForSeconds(timeRankMove);

        float timeRankListMove = 1.5f;
        // Fades the list header in over 0.3 s with a ValueTo tween that writes the widget's alpha.
        iTween.ValueTo(trRootRankListHeader.gameObject, iTween.Hash(
                    "from", 0f,
                    "to", 1f,
                    "time", 0.3f,
                    "onupdate", (Action<float>)delegate(float x)
                    {
                        wgtRootRankListHeader.alpha = x;
                    },
					"easetype", iTween.EaseType.linear));

        // Each row is shown 0.1 s after the previous one, so eight rows finish starting 0.7 s
        // after the first.
        for(int iRankObj = 0; iRankObj < mRankObjs.Count; ++iRankObj)
        {
            mRankObjs[iRankObj].GetComponent<UIRankItem>().Show(iRankObj * 0.1f);
        }

        // The three optional panels run one after another. Whichever comes first waits
        // timeRankListMove + 0.2 = 1.7 s for the list to settle, and each later one waits only 0.2
        // s after the previous hide begins. Each panel stays on screen for 3 s.
        if (bShowNewRecord == true)
        {
            yield return new WaitForSeconds(timeRankListMove + 0.2f);

            ShowNewRecord();

            yield return new WaitForSeconds(3f);

            HideNewRecord();
        }

        // The wait depends on whether the new-record panel ran before it.
        if (bShowRewardItem == true)
        {
            if (bShowNewRecord == false)
            {
                yield return new WaitForSeconds(timeRankListMove + 0.2f);
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
            }

            ShowRewardItem();
            MasterAudio.PlaySoundAndForget("ui_unlock");

            yield return new WaitForSeconds(3f);

            HideRewardItem();
        }

        // This is the list-settle wait only when neither earlier panel ran. Otherwise it is the
        // short gap.
        if (bShowUnlockPaint == true)
        {
            if (bShowNewRecord == false && bShowRewardItem == false)
            {
                yield return new WaitForSeconds(timeRankListMove + 0.2f);
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
            }

            ShowUnlockPaint();
            MasterAudio.PlaySoundAndForget("ui_unlock");

            yield return new WaitForSeconds(3f);

            HideUnlockPaint();
        }

        // The command bar, with restart, next and ad buttons, appears only after every animation
        // has been started, so it cannot be pressed mid-sequence.
        yield return new WaitForSeconds(0.5f);

        ShowCommandBar();

        Debug.Log("Exit Start");
    }

    /// <summary>
    /// Formats both record times and slides the panel in from its right start position. Infinity
    /// shows as INFINITY, zero or negative values are printed raw, and times under an hour use
    /// mm:ss.fff.
    /// </summary>
    void ShowNewRecord()
    {
        // For example, 72.123 seconds becomes 01:12.123. A time of an hour or more, such as 3725,
        // falls back to TimeSpan.ToString and shows 01:02:05.
        if (float.IsInfinity(mLastRecord) == true)
        {
            mLbLastRecord.text = "INFINITY";
        }
        else if (mLastRecord <= 0)
        {
            mLbLastRecord.text = mLastRecord.ToString();
        }
        else
        {
            // Minutes are printed from the Minutes component, so the TotalMinutes check is what
            // keeps a time of an hour or more from losing its hours.
            TimeSpan timeSpan = TimeSpan.FromSeconds(mLastRecord);
            if (timeSpan.TotalMinutes < 60.0)
            {
                mLbLastRecord.text = String.Format("{0:D2}:{1:D2}.{2:D3}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
            }
            else
            {
                mLbLastRecord.text = timeSpan.ToString();
            }
        }

        // Same formatting rules as the last record above, applied to the new record.
        if (float.IsInfinity(mNewRecord) == true)
        {
            mLbNewRecord.text = "INFINITY";
        }
        else if (mNewRecord <= 0)
        {
            mLbNewRecord.text = mNewRecord.ToString();
        }
        else
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds(mNewRecord);
            if (timeSpan.TotalMinutes < 60.0)
            {
                mLbNewRecord.text = String.Format("{0:D2}:{1:D2}.{2:D3}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
            }
            else
            {
                mLbNewRecord.text = timeSpan.ToString();
            }
        }

        // Stops any move already running on the panel, so the slide-in does not fight an
        // unfinished one.
        iTween.Stop(mTRRootNewRecordScreen.gameObject);
        float timeMove = 0.5f;
        iTween.MoveTo(mTRRootNewRecordScreen.gameObject, iTween.Hash(
			"position", Vector3.zero,
			"islocal", true,
			"time", timeMove,
			"easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Slides the panel out to the left, mirroring its start X, while keeping its Y and Z.
    /// </summary>
    void HideNewRecord()
    {
        Vector3 tarPos = mTRRootNewRecordScreen.transform.localPosition;
        // For example, a start X of 950 makes the exit target -950.
        tarPos.x = -(mNewRecordScreenStartX);

        iTween.Stop(mTRRootNewRecordScreen.gameObject);
        float timeMove = 0.5f;
        iTween.MoveTo(mTRRootNewRecordScreen.gameObject, iTween.Hash(
			"position", tarPos,
			"islocal", true,
			"time", timeMove,
			"easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Fills the reward panel and slides it in. The panel moves only when content was set, so an
    /// item whose part lookup returns null leaves it off screen.
    /// </summary>
    void ShowRewardItem()
    {
        bool isItemSet = false;

        SItemData item = ResultData.Instance.rewardItem;
        if (item != SItemData.none)
        {
            // A reward of type NONE with a positive index is cash: the index is the amount shown
            // after "MC" and uses the reward_cash image. Anything else is looked up as a part.
            if (item.type == SItemData.PART_TYPE.NONE && item.index > 0)
            {
                mLbRewardTitle.text = Localization.Get("LB_ADDITIONAL_MC_IS_REWARDED");
                mLbRewardItemName.text = "MC " + item.index.ToString();
                mTxRewardItemImage.mainTexture = Resources.Load("GUI/ItemImages/reward_cash", typeof(Texture2D)) as Texture2D;

                isItemSet = true;
            }
            else
            {
                mLbRewardTitle.text = Localization.Get("LB_NEW_ITEM_IS_UNLOCKED");

                // The part's name and image come from the item manager. The image is loaded from
                // GUI/ItemImages by the part's image name.
                BasePartInfo info = ItemManager.Instance.GetItemByIndex(item.type, item.index);
                if (info != null)
                {
                    mLbRewardItemName.text = info.partName;
                    mTxRewardItemImage.mainTexture = Resources.Load("GUI/ItemImages/" + info.imageName, typeof(Texture2D)) as Texture2D;

                    isItemSet = true;
                }
            }
        }

        // HideRewardItem still runs after the 3-second wait even when the panel stayed off screen,
        // and it then slides the panel from the right edge to the left edge.
        if (isItemSet == true)
        {
            iTween.Stop(mTRRootRewardItemScreen.gameObject);
            float timeMove = 0.5f;
            iTween.MoveTo(mTRRootRewardItemScreen.gameObject, iTween.Hash(
			"position", Vector3.zero,
			"islocal", true,
			"time", timeMove,
			"easetype", iTween.EaseType.easeOutQuint));
        }
    }

    /// <summary>
    /// Slides the reward panel out to the mirrored left position.
    /// </summary>
    void HideRewardItem()
    {
        Vector3 tarPos = mTRRootRewardItemScreen.transform.localPosition;
        tarPos.x = -(mRewardItemScreenStartX);

        iTween.Stop(mTRRootRewardItemScreen.gameObject);
        float timeMove = 0.5f;
        iTween.MoveTo(mTRRootRewardItemScreen.gameObject, iTween.Hash(
			"position", tarPos,
			"islocal", true,
			"time", timeMove,
			"easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Shows the unlocked paint either as a solid colour swatch or as a named sprite, then slides
    /// the panel in. unlockPaint must be non-empty, which Start checks before calling.
    /// </summary>
    void ShowUnlockPaint()
    {
        mLbUnlockPaintName.text = ResultData.Instance.unlockPaintDesc;

        string paintLookUp = ResultData.Instance.unlockPaint;
        Color paintColor = Color.white;
        // A leading '#' means six hex digits follow: each two-digit pair is parsed base 16 and
        // divided by 255 for Color. Any other value is used directly as a sprite name with Simple
        // type.
        if (paintLookUp[0] == '#')
        {
            // rgb hex
            string colorHex = paintLookUp.Substring(1);

            string hexRed = colorHex.Substring(0, 2);
            string hexGreen = colorHex.Substring(2, 2);
            string hexBlue = colorHex.Substring(4, 2);

            // Convert.ToInt32 with base 16 throws on non-hex characters, and Substring throws if
            // fewer than six digits follow the '#'.
            int red = Convert.ToInt32(hexRed, 16);
            int green = Convert.ToInt32(hexGreen, 16);
            int blue = Convert.ToInt32(hexBlue, 16);

            // The swatch uses a small white sprite, sliced so it stretches to the widget size, and
            // is tinted with the parsed colour.
            mSprUnlockPaintImage.spriteName = "white4x4";
            mSprUnlockPaintImage.color = new Color(red / 255f, green / 255f, blue / 255f);
            mSprUnlockPaintImage.type = UIBasicSprite.Type.Sliced;
        }
        else
        {
            // texture
            mSprUnlockPaintImage.spriteName = paintLookUp;
            mSprUnlockPaintImage.type = UIBasicSprite.Type.Simple;
        }

        // Stops any running move on the panel before starting the slide-in, as the other Show
        // methods do.
        iTween.Stop(mTRRootUnlockPaintScreen.gameObject);
        float timeMove = 0.5f;
        iTween.MoveTo(mTRRootUnlockPaintScreen.gameObject, iTween.Hash(
			"position", Vector3.zero,
			"islocal", true,
			"time", timeMove,
			"easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Slides the paint panel out to the mirrored left position.
    /// </summary>
    void HideUnlockPaint()
    {
        Vector3 tarPos = mTRRootUnlockPaintScreen.transform.localPosition;
        tarPos.x = -(mUnlockPaintScreenStartX);

        iTween.Stop(mTRRootUnlockPaintScreen.gameObject);
        float timeMove = 0.5f;
        iTween.MoveTo(mTRRootUnlockPaintScreen.gameObject, iTween.Hash(
			"position", tarPos,
			"islocal", true,
			"time", timeMove,
			"easetype", iTween.EaseType.easeOutQuint));
    }

    /// <summary>
    /// Reveals the buttons hidden since Start. It is the last step of the Start sequence.
    /// </summary>
    void ShowCommandBar()
    {
        NGUITools.SetActive(mTRRootCommandBar.gameObject, true);
    }

    /// <summary>
    /// Restarts the current track through the loading scene. Before leaving, it reloads the
    /// double-reward and power-package flags from save data, so a double reward used up on this
    /// screen is not carried into the rerun.
    /// </summary>
    public void OnBtnRestartClicked()
    {
        CommonData.Instance.IsDoubleReward = SaveData.Instance.IsDoubleReward();
        CommonData.Instance.IsPowerPackage = SaveData.Instance.IsPowerPackageBooster();

        FadeScreen.Init(1f, Color.black);

        string existSceneName = string.Empty;
        TrackInfo Stage = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);
        if( Stage != null )
        {
            existSceneName = Stage.sceneName;
        }
        // LevelName is empty when the current stage has no track data.
        CommonData.Instance.LevelName = existSceneName;

        Application.LoadLevel("loadscreen");
    }

    /// <summary>
    /// Shows a paused ad and adds the season's ad reward to cash only if the ad finished. Skipped
    /// or failed results add nothing.
    /// </summary>
    public void OnBtnWatchAdsClicked()
    {
        if (Advertisement.isReady())
        {
            // The button is hidden before the ad is shown, so it cannot start a second ad or a
            // second reward.
            NGUITools.SetActive(mTrBtnWatchAds.gameObject, false);

            ShowOptions options = new ShowOptions();
            // pause asks the ads library to pause the game while the ad plays.
            options.pause = true;
            options.resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                {
                    int reward = ResultData.GetAdReward(SaveData.Instance.CurSeasonIndex);
                    SaveData.Instance.Cash += reward;

                    UIAchievementMessage.Instance.ShowMessage(string.Format(Localization.Get("MSG_OBTAINED_MC"), reward.ToString()));
                }
            };

            // A null placement id shows the default placement.
            Advertisement.Show(null, options);
        }
    }

    /// <summary>
    /// Goes to the car store when save data recommends a car the player's cash can buy. A UID of -1
    /// means no such car, and the player goes to the previous scene instead.
    /// </summary>
    public void OnBtnNextClicked()
    {
        int targetCarUID = SaveData.Instance.GetRecommendedCarUIDByCash();

        // The recommended UID and the cleared tutorial flag are set before the load starts, so the
        // store scene can read them.
        if (targetCarUID != -1)
        {
            CommonData.Instance.RecommendedCarUID = targetCarUID;
            CommonData.Instance.TutorialMode = false;
            LoadCarStoreScene();
        }
        else
        {
            LoadPreviousScene();
        }
    }

    /// <summary>
    /// Polls the async load started by a button. It shows the loading screen once, feeds it
    /// progress, and stops polling when the load is done.
    /// </summary>
    void Update()
    {
        if (mIsLoading)
        {
            // The 0.01 floor only affects the logged percentage. The loading screen receives the
            // raw progress.
            float prg = Mathf.Max(mAsync.progress, 0.01f);

            if (UILoadingScreen.Instance != null)
            {
                // The IsShow check means the screen's content is set once per load, not every
                // frame.
                if (!UILoadingScreen.Instance.IsShow)
                {
                    if (!mIsLoadingGameScene)
                    {
                        UILoadingScreen.Instance.Show(string.Empty, string.Empty);
                    }
                    else
                    {
                        // For a game scene, it shows the track's constraint, race type text, saved
                        // rank and mission states on the race info panel, and falls back to the
                        // plain screen when the stage has no track data.
                        TrackInfo trackInfo = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);

                        if (trackInfo != null)
                        {
                            // car constraint
                            string strConstraint = string.Empty;
                            // A car-class constraint gets "CLASS" appended. A specific-car
                            // constraint uses the string as is, and other constraint types leave
                            // it empty.
                            switch (trackInfo.ConstraintType)
                            {
                                case TrackInfo.CONSTRAINT_TYPE.CAR_CLASS:
                                    strConstraint = trackInfo.GetConstraintString() + "CLASS";
                                    break;
                                case TrackInfo.CONSTRAINT_TYPE.SPECIFIC_CAR:
                                    strConstraint = trackInfo.GetConstraintString();
                                    break;
                            }

                            string raceTypeDesc = string.Empty;
                            switch (trackInfo.raceType)
                            {
                                case TrackInfo.RACE_TYPE.NORMAL:
                                    raceTypeDesc = Localization.Get("LB_DESC_BATTLE");
                                    break;
                                case TrackInfo.RACE_TYPE.SPEED:
                                    raceTypeDesc = Localization.Get("LB_DESC_SPEED");
                                    break;
                                case TrackInfo.RACE_TYPE.ELIMINATION:
                                    raceTypeDesc = Localization.Get("LB_DESC_ELIMINATION");
                                    break;
                            }

                            // result

                            int myRank = 0;
                            // Rank and missions default to 0 and not met when the stage has no
                            // saved clear info.
                            bool achievement1IsMet = false;
                            bool achievement2IsMet = false;

                            TrackClearInfo tci = SaveData.Instance.GetTrackClearInfo(CommonData.Instance.CurStage);

                            if (tci != null)
                            {
                                achievement1IsMet = tci.achievement1;
                                achievement2IsMet = tci.achievement2;
                                myRank = tci.rank;
                            }

                            // Elimination races pass a lap count of 0 instead of the track's lap
                            // count.
                            int totalLapCount = trackInfo.lapCount;
                            if (trackInfo.raceType == TrackInfo.RACE_TYPE.ELIMINATION)
                            {
                                totalLapCount = 0;
                            }

                            // The racer count passed is one more than the track's botCount.
                            UILoadingScreen.Instance.ShowRaceInfo(
                                    trackInfo.name,
                                    strConstraint,
                                    trackInfo.botCount + 1,
                                    totalLapCount,
                                    trackInfo.GetRaceTypeString(),
                                    myRank,
                                    achievement1IsMet,
                                    trackInfo.GetMission1String(),
                                    achievement2IsMet,
                                    trackInfo.GetMission2String(),
                                    raceTypeDesc,
                                    "loading_engine");
                        }
                        else
                        {
                            UILoadingScreen.Instance.Show(string.Empty, string.Empty);
                        }
                    }
                }

                // mIsLoading is cleared only in this branch, so without a loading screen instance,
                // polling and the log line continue on every frame.
                if (mAsync.isDone)
                {
                    UILoadingScreen.Instance.Progress(1.0f);
                    mIsLoading = false;
                }
                else
                {
                    UILoadingScreen.Instance.Progress(mAsync.progress);
                }
            }

            Debug.Log("LOADING..." + (int)(prg * 100f));
        }
    }

    /// <summary>
    /// Instantiates one rank row per result, in list order, numbering them from 1. It marks the
    /// player's row, fills each row's time text, then re-lays out the grid.
    /// </summary>
    private List<GameObject> AddRankItems(List<RankResult> listRanks)
    {
        TrackInfo curTrackInfo = CommonData.Instance.GetTrackData(CommonData.Instance.CurStage);

        int iRank = 1;
        List<GameObject> tableRankItems = new List<GameObject>();

        foreach (RankResult op in listRanks)
        {
            // AddChild parents each row under the grid. The row's drag component is pointed at the
            // list's scroll view so dragging a row scrolls the list.
            GameObject goRankItem = NGUITools.AddChild(mTRRankListTable.gameObject, mPrefabRankItem);
            UIRankItem rankItem = goRankItem.GetComponent<UIRankItem>();
            UIWidget widget = goRankItem.GetComponent<UIWidget>();

            widget.width = mRankItemWidth;
            goRankItem.GetComponentsInChildren<UIDragScrollView>(true)[0].scrollView = mRankListScrollView;

            // The player's row is the one matching myRank. For a DNF (rank 0) it is the last row,
            // for example row 8 of an 8-entry list.
            if (ResultData.Instance.myRank == iRank || (ResultData.Instance.myRank == 0 && iRank == listRanks.Count))
            {
                rankItem.SetPlayer();
            }
            rankItem.SetRank(iRank);
            rankItem.SetName(op.name);

            // The destroyed label is the default. It stays for entries whose time is infinite,
            // zero or negative, such as -1.
            string timeStr = Localization.Get("LB_RESULT_LAP_DESTROYED");
            bool isMadeLabelByElimination = false;

            // Elimination and last-man-standing races show winner for row 1 and loser for every
            // other row, whatever the time.
            if (curTrackInfo != null)
            {
                if (curTrackInfo.raceType == TrackInfo.RACE_TYPE.ELIMINATION ||
                    curTrackInfo.raceType == TrackInfo.RACE_TYPE.LAST_MAN_STANDING)
                {
                    isMadeLabelByElimination = true;
                    if (iRank == 1)
                    {
                        timeStr = Localization.Get("LB_RESULT_LAP_WINNER");
                    }
                    else
                    {
                        timeStr = Localization.Get("LB_RESULT_LAP_LOSER");
                    }
                }
            }

            if (isMadeLabelByElimination == false)
            {
                // Finite positive times under 3600 s are shown as mm:ss.fff; for example, 255.34
                // becomes 04:15.340. Longer times show "OVER 1 HOUR".
                if (!float.IsInfinity(op.time) && op.time > 0)
                {
                    if (op.time < 3600.0f)
                    {
                        //mm:ss.ms
                        TimeSpan timeSpan = TimeSpan.FromSeconds(op.time);
                        timeStr = String.Format("{0:D2}:{1:D2}.{2:D3}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
                    }
                    else
                    {
                        timeStr = "OVER 1 HOUR";
                    }
                }
            }
            rankItem.SetTime(timeStr);

            // Every row gets depth 1, then is collected in order for the staggered reveal in
            // Start.
            goRankItem.GetComponent<UIWidget>().depth = 1;
            tableRankItems.Add(goRankItem);

            ++iRank;
        }

        // Resetting the scroll view and repositioning the grid after all rows are added lays the
        // new children out and starts the list at its beginning.
        mRankListScrollView.ResetPosition();
        mRankListGrid.Reposition();

        return tableRankItems;
    }

    /// <summary>
    /// Switches music to the UI playlist and starts loading the car store asynchronously. Update
    /// picks the load up through mIsLoading.
    /// </summary>
    void LoadCarStoreScene()
    {
        FadeScreen.Init(1f, Color.black);

        mIsLoading = true;

        MasterAudio.ChangePlaylistByName("UI", true);
        // mIsLoading is set before mAsync is assigned. Both happen within this call, so Update
        // never sees the flag without a load.
        mAsync = Application.LoadLevelAsync("carstore");

        // A full collection is requested while the next scene loads in the background.
        System.GC.Collect();
    }

    /// <summary>
    /// Returns to map select, or to the main scene when in tutorial mode.
    /// </summary>
    void LoadPreviousScene()
    {
        FadeScreen.Init(1f, Color.black);

        mIsLoading = true;

        // Leaving tutorial mode through this path also clears the tutorial flag before loading
        // main.
        if (!CommonData.Instance.TutorialMode)
        {
            mAsync = Application.LoadLevelAsync("mapselect");
        }
        else
        {
            CommonData.Instance.TutorialMode = false;
            mAsync = Application.LoadLevelAsync("main");
        }

        System.GC.Collect();
    }
}
