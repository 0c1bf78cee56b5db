/*
 * Drives one track entry in a track list. Awake looks up named children once and keeps them in
 * fields. SetTrackInfo then fills the name, preview sprite and race-type colour, letter and label,
 * and stores any constraint text for the Show/Hide constraint methods. Star progress takes two
 * steps: SetObtainedStars saves the previous and current counts and shows the stars already held,
 * then StartObtainedStarsAnimation animates only the newly won ones from those saved counts.
 * SetNew and SetLocked hide both score bars when turned on.
 */
using System;
using UnityEngine;

public class UITrackItem : MonoBehaviour
{
    // sibling scripts 
    UILabel         lbName;
    UISprite        sprPreview;

    // sibling game objects - Nolmal Score
    Transform       trRootProgress;
    Transform       trProgStarScore;
    /// <summary>
    /// Four star slots cover counts 0 to 4; a count of 5 is shown by the single complete star under
    /// RootComplete instead.
    /// </summary>
    Transform[]     trArrStars                      = new Transform[4];
    Transform[]     trArrWhiteStars                 = new Transform[4];

    // sibling game objects - Race Type
    UISprite        sprRaceTypeHeadBar;
    UILabel         lbRaceTypeHeadLetter;
    UILabel         lbRaceType;

    // sibling game objects - Complete Score
    Transform       trRootComplete;
    Transform       trCompleteStar;
    Transform       trCompleteStarWhite;

    // sibling game objects - New
    Transform       trRootNew;

    // sibling game objects - Lock
    Transform       trRootLocked;
    Transform       trRootNecessaryStars;
    UILabel         lbNecessaryStars;

    // sibling game objects - Race Constraint
    Transform       trRootConstraintClass;
    UILabel         lbConstraintClass;
    Transform       trRootConstraintSpecificCar;
    UILabel         lbConstraintSpecificCar;

    // sibling game objecst - Bottom Bar
    Transform       trBarBottom;
    
    // data for obtained stars animation, "complete track" cannot be predicted
    int             prevStarCount = 0;
    /// <summary>
    /// Written by SetObtainedStars and read later by StartObtainedStarsAnimation, so that call must
    /// come first.
    /// </summary>
    int             curStarCount  = 0;

    /// <summary>
    /// An empty string means no constraint of that kind; ShowConstraintClass and
    /// ShowConstraintSpecificCar use that emptiness as their on/off flag.
    /// </summary>
    string          strConstraintClass = string.Empty;
    string          strConstraintCar   = string.Empty;

    public  string  Name
    {
        get
        {
            // Empty when the item has no LabelName child.
            if(lbName != null)
            {
                return lbName.text;
            }
            return string.Empty;
        }
    }

    public  string  PreviewName
    {
        get
        {
            if (sprPreview != null)
            {
                return sprPreview.spriteName;
            }
            return string.Empty;
        }
    }

    
    void Awake()
    {
        Transform trTarget = MwUtil.FindChildRecursive(transform, "LabelName");
        // The name, preview and race-type children are optional and null-checked here and in the
        // setters; the progress and complete roots below must exist because they are used
        // directly.
        if (trTarget != null)       lbName = trTarget.GetComponent<UILabel>();

        trTarget = MwUtil.FindChildRecursive(transform, "TrackImage");
        if (trTarget != null)       sprPreview = trTarget.GetComponent<UISprite>();

        trTarget = MwUtil.FindChildRecursive(transform, "BarRaceTypeHead");
        if (trTarget != null)       sprRaceTypeHeadBar  = trTarget.GetComponent<UISprite>();
        trTarget = MwUtil.FindChildRecursive(transform, "LabelRaceTypeHead");
        if (trTarget != null)       lbRaceTypeHeadLetter = trTarget.GetComponent<UILabel>();
        trTarget = MwUtil.FindChildRecursive(transform, "LabelRaceType");
        if (trTarget != null)       lbRaceType = trTarget.GetComponent<UILabel>();

        trRootProgress = MwUtil.FindChildRecursive(transform, "RootProgress");
        trProgStarScore = MwUtil.FindChildRecursive(trRootProgress, "ProgressStar");
        for (int i =0; i < 4; i++)
        {
            trArrStars[i] = MwUtil.FindChildRecursive(trRootProgress, "Star" + (i + 1).ToString());
            // All earned stars start hidden; SetObtainedStars and the animation turn them on.
            NGUITools.SetActive(trArrStars[i].gameObject, false);
            trArrWhiteStars[i] = MwUtil.FindChildRecursive(trRootProgress, "StarWhite" + (i + 1).ToString());
        }

        // The progress stars are scaled by the same factor UIWidgetResizer applied to the widget
        // size, so they keep pace with a resized item; at scale 1 nothing changes.
        float scale = GetComponent<UIWidgetResizer>().CalculatedScale;
        if (scale != 1.0f)
        {
            trProgStarScore.localScale = (Vector3)new Vector2(scale, scale);
        }

        trRootComplete = MwUtil.FindChildRecursive(transform, "RootComplete");
        trCompleteStar = MwUtil.FindChildRecursive(trRootComplete, "Star");
        NGUITools.SetActive(trCompleteStar.gameObject, false);
        trCompleteStarWhite = MwUtil.FindChildRecursive(trRootComplete, "StarWhite");

        trRootNew = MwUtil.FindChildRecursive(transform, "RootNew");

        trRootLocked = MwUtil.FindChildRecursive(transform, "RootLocked");
        trRootNecessaryStars = MwUtil.FindChildRecursive(transform, "RootNecessaryStars");
        if (trRootNecessaryStars != null)
        {
            // Takes the first UILabel found under this root, and the necessary-stars message is
            // written to that label.
            lbNecessaryStars = trRootNecessaryStars.GetComponentsInChildren<UILabel>()[0];
        }

        trRootConstraintClass = MwUtil.FindChildRecursive(transform, "RootConstraintClass");
        if (trRootConstraintClass != null)
        {
            lbConstraintClass = MwUtil.FindChildRecursive(trRootConstraintClass, "LabelClass").GetComponent<UILabel>();
        }
        trRootConstraintSpecificCar = MwUtil.FindChildRecursive(transform, "RootConstraintSpecificCar");
        if (trRootConstraintSpecificCar != null)
        {
            lbConstraintSpecificCar = MwUtil.FindChildRecursive(trRootConstraintSpecificCar, "LabelCar").GetComponent<UILabel>();
        }

        trBarBottom = MwUtil.FindChildRecursive(transform, "BarBottom");
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy()
    {
        // Drops the preview sprite's atlas reference when the item is destroyed.
        sprPreview.atlas = null;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Null when there is no TrackImage child.
    /// </summary>
    public UIAtlas GetPreviewImageAtlas()
    {
        if (sprPreview != null)
        {
            return sprPreview.atlas;
        }

        return null;
    }

    // used to set invenory track items
    public void SetTrackInfo(TrackInfo info)
    {
        if (lbName != null)
        {
            lbName.text = info.name;
        }

        if (sprPreview != null)
        {
            sprPreview.spriteName = info.previewImageName;
        }

        // The colour hex is split into three two-digit parts and parsed in base 16. For example,
        // "FF8000" gives 255, 128 and 0, which after division by 255 becomes about (1, 0.5, 0).
        if (sprRaceTypeHeadBar != null)
        {
            string raceColor = GetRaceTypeColorString(info.raceType);

            string r = raceColor.Substring(0, 2);
            string g = raceColor.Substring(2, 2);
            string b = raceColor.Substring(4, 2);

            int red = Convert.ToInt32(r, 16);
            int green = Convert.ToInt32(g, 16);
            int blue = Convert.ToInt32(b, 16);

            sprRaceTypeHeadBar.color = new Color((float)red / 255.0f,
                                                    (float)green / 255.0f,
                                                    (float)blue / 255.0f);
        }

        if (lbRaceTypeHeadLetter != null)
        {
            lbRaceTypeHeadLetter.text = GetRaceTypeInitialString(info.raceType);
        }

        if (lbRaceType != null)
        {
            // The same hex in square brackets is an NGUI colour tag, so the race-type text is
            // drawn in the race colour.
            lbRaceType.text = "[" + GetRaceTypeColorString(info.raceType) + "]" + info.GetRaceTypeString();
        }

        // ConstraintType holds one kind, so at most one of the two strings is non-empty after
        // this; the other is reset to empty, which clears what an earlier call stored.
        bool issetConstClass = (info.ConstraintType == TrackInfo.CONSTRAINT_TYPE.CAR_CLASS);  // 최소랭크
        strConstraintClass = issetConstClass ? info.GetConstraintString(string.Empty) : string.Empty;
        bool issetConstCar = (info.ConstraintType == TrackInfo.CONSTRAINT_TYPE.SPECIFIC_CAR);   // 특정기체
        strConstraintCar = issetConstCar ? info.GetConstraintString(string.Empty) : string.Empty;
    }

    // used to set complete and locked tracks
    public void SetObtainedStars(int prevCount, int curCount)
    {
        prevStarCount   = prevCount;
        curStarCount    = curCount;

        // The counts are stored before this check. Counts outside 0 to 5, or a current count below
        // the previous one, leave every bar and star unchanged.
        if (prevStarCount < 0 || prevStarCount > 5 || curStarCount < 0 || curStarCount > 5 || curStarCount < prevStarCount)
            return;

        // Five stars means complete, so the complete bar replaces the star bar. Its star shows at
        // once only if the track was already complete before; otherwise it stays hidden for the
        // animation.
        if (curStarCount == 5)
        {
            ShowCompleteBar(true);
            ShowStarsBar(false);

            if (prevStarCount == curStarCount)
            {
                NGUITools.SetActive(trCompleteStar.gameObject, true);
            }
        }
        else
        {
            ShowCompleteBar(false);
            ShowStarsBar(true);

            // Only stars held before are lit. For prev 1 and cur 3, just Star1 turns on here, and
            // Star2 and Star3 wait for the animation.
            for (int i = 0; i < prevStarCount; i++)
            {
                NGUITools.SetActive(trArrStars[i].gameObject, true);
            }
        }
    }

    public void StartObtainedStarsAnimation(float time, float gap)
    {
        // Nothing animates unless the count went up. Each new star starts large and transparent,
        // then shrinks to size 1 while fading in over time; after that its white copy grows to 3
        // and fades out over 0.3 seconds. Delays use the star index: with prev 1, cur 3, time 0.5
        // and gap 0.2, index 1 starts at 0.2 with its white copy at 0.7, and index 2 starts at 0.4
        // with its white copy at 0.9.
        if (prevStarCount < curStarCount)
        {
            if (curStarCount == 5)
            {
                NGUITools.SetActive(trCompleteStar.gameObject, true);
                // The complete star runs the same shrink and fade from 10 times its size with no
                // delay, and its white copy starts once that ends.
                trCompleteStar.localScale = new Vector3(10.0f, 10.0f, 1.0f);
                UISprite sprCompleteStar = trCompleteStar.GetComponent<UISprite>();
                sprCompleteStar.alpha = 0.0f;

                iTween.ScaleTo(sprCompleteStar.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", time, "easetype", iTween.EaseType.easeInQuart));
                UITools.TweenAlpha(sprCompleteStar, 0.0f, 1.0f, time, iTween.EaseType.easeInQuart, 0.0f);

                UISprite sprCompleteStarWhite = trCompleteStarWhite.GetComponent<UISprite>();
                iTween.ScaleTo(sprCompleteStarWhite.gameObject, iTween.Hash("x", 3.0f, "y", 3.0f, "time", 0.3f, "delay", time, "easetype", iTween.EaseType.linear));
                UITools.TweenAlpha(sprCompleteStarWhite, 1.0f, 0.0f, 0.3f, iTween.EaseType.linear, time);
            }
            else
            {
                for (int i = prevStarCount; i < curStarCount; i++)
                {
                    NGUITools.SetActive(trArrStars[i].gameObject, true);
                    trArrStars[i].localScale = new Vector3(20.0f, 20.0f, 1.0f);
                    UISprite sprStar = trArrStars[i].GetComponent<UISprite>();
                    sprStar.alpha = 0.0f;

                    iTween.ScaleTo(sprStar.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", time, "delay", i * gap, "easetype", iTween.EaseType.easeInQuart));
                    UITools.TweenAlpha(sprStar, 0.0f, 1.0f, time, iTween.EaseType.easeInQuart, i * gap);

                    UISprite sprStarWhite = trArrWhiteStars[i].GetComponent<UISprite>();
                    iTween.ScaleTo(sprStarWhite.gameObject, iTween.Hash("x", 3.0f, "y", 3.0f, "time", 0.3f, "delay", i * gap + time, "easetype", iTween.EaseType.linear));
                    UITools.TweenAlpha(sprStarWhite, 1.0f, 0.0f, 0.3f, iTween.EaseType.linear, i * gap + time);
                }
            }
        }
    }

    public void ShowStarsBar(bool isShow)
    {
        NGUITools.SetActive(trRootProgress.gameObject, isShow);
    }

    public void ShowCompleteBar(bool isShow)
    {
        NGUITools.SetActive(trRootComplete.gameObject, isShow);
    }

    public void SetNew(bool isNew)
    {
        if (trRootNew != null)
        {
            NGUITools.SetActive(trRootNew.gameObject, isNew);
        }

        // Turning new on hides both score bars. Turning it off does not bring them back, so a
        // later SetObtainedStars or Show call is needed.
        if (isNew == true)
        {
            ShowCompleteBar(false);
            ShowStarsBar(false);
        }
    }

    public void SetLocked(bool isLocked)
    {
        if (trRootLocked != null)
        {
            NGUITools.SetActive(trRootLocked.gameObject, isLocked);
        }

        // Works like SetNew: locking hides both bars, and unlocking leaves them hidden.
        if (isLocked == true)
        {
            ShowCompleteBar(false);
            ShowStarsBar(false);
        }
    }

    public void ShowNecessaryStars(bool isShow, string message = "")
    {
        if (trRootNecessaryStars != null)
        {
            NGUITools.SetActive(trRootNecessaryStars.gameObject, isShow);
            // The message is only written when showing, so hiding keeps the last text.
            if (lbNecessaryStars != null && isShow == true)
            {
                lbNecessaryStars.text = message;
            }
        }
    }

    public bool ShowConstraintClass()
    {
        // Returns whether SetTrackInfo stored a class constraint, and shows or hides the root to
        // match; the label text is set even when it is empty.
        bool isSet = (strConstraintClass != string.Empty);

        if (trRootConstraintClass != null)
        {
            NGUITools.SetActive(trRootConstraintClass.gameObject, isSet, false);
            if (lbConstraintClass != null)
            {
                lbConstraintClass.text = strConstraintClass;
            }
        }

        return isSet;
    }

    public void HideConstraintClass()
    {
        NGUITools.SetActive(trRootConstraintClass.gameObject, false, false);
    }

    public bool ShowConstraintSpecificCar()
    {
        // Works like ShowConstraintClass, using the specific-car constraint string.
        bool isSet = (strConstraintCar != string.Empty);

        if (trRootConstraintSpecificCar != null)
        {
            NGUITools.SetActive(trRootConstraintSpecificCar.gameObject, isSet, false);
            if (lbConstraintSpecificCar != null)
            {
                lbConstraintSpecificCar.text = strConstraintCar;
            }
        }

        return isSet;
    }
    
    public void HideConstraintSpecificCar()
    {
        NGUITools.SetActive(trRootConstraintSpecificCar.gameObject, false, false);
    }

    public void ShowBarBottom(bool isShow)
    {
        if (trBarBottom != null)
        {
            NGUITools.SetActive(trBarBottom.gameObject, isShow);
        }
    }

    /// <summary>
    /// Gives the one-letter mark shown in the race-type head.
    /// </summary>
    public static string GetRaceTypeInitialString(TrackInfo.RACE_TYPE raceType)
    {
        string returnValue = string.Empty;

        switch (raceType)
        {
            case TrackInfo.RACE_TYPE.ELIMINATION:
                {
                    returnValue = "E";
                }
                break;

            case TrackInfo.RACE_TYPE.SPEED:
                {
                    returnValue = "S";
                }
                break;

            case TrackInfo.RACE_TYPE.LAST_MAN_STANDING:
                {
                    returnValue = "L";
                }
                break;

            // NORMAL falls through to default, so any unlisted race type gets the same letter and
            // colour.
            case TrackInfo.RACE_TYPE.NORMAL:
            default:
                {
                    returnValue = "B";
                }
                break;
        }

        return returnValue;
    }

    /// <summary>
    /// Returns six hex digits with no prefix. SetTrackInfo cuts this string into fixed two-digit
    /// pieces, so any new entry must keep that form.
    /// </summary>
    public static string GetRaceTypeColorString(TrackInfo.RACE_TYPE raceType)
    {
        string returnValue = string.Empty;

        switch (raceType)
        {
            case TrackInfo.RACE_TYPE.ELIMINATION:
                {
                    returnValue = "4B0082";
                }
                break;

            case TrackInfo.RACE_TYPE.SPEED:
                {
                    returnValue = "006400";
                }
                break;

            case TrackInfo.RACE_TYPE.LAST_MAN_STANDING:
                {
                    returnValue = "000080";
                }
                break;

            case TrackInfo.RACE_TYPE.NORMAL:
            default:
                {
                    returnValue = "B22222";
                }
                break;
        }

        return returnValue;
    }
}
