/*
 * Animates a shine band sweeping across this widget, with an optional flash. Each frame,
 * glassTexture's left and right anchors are moved along this widget's width, and its UV rect is
 * trimmed so the visible part keeps its proportions. flashSprite's alpha rises and falls in a
 * window near the end of the sweep. In loop mode the sweep restarts every idleTime seconds;
 * otherwise it runs once per DoIt call and then stops.
 */
using UnityEngine;

[AddComponentMenu("UI Scripts/Glass Effect")]
public class UIGlassEffect : MonoBehaviour
{
    public float textureWidth = 100f;       // 밝은 텍스쳐 폭은 항상 여기에 적어줘라.
    public float slideTime = 0.3f;          // 슬라이드 전체 시간
    public float idleTime = 5.0f;           // 휴식 시간
    public float flashTime = 0.3f;          // accent 이 나오는 시간
    public bool isLoop = true;

    public UITexture glassTexture = null;
    public UISprite flashSprite = null;


    private UIWidget baseWidget = null;
    private float width = 0.0f;
    /// <summary>
    /// Pixel offsets of the band's left and right edges from this widget's left edge, both capped
    /// at the widget width.
    /// </summary>
    private float leftAnchor = 0.0f;
    private float rightAnchor = 0.0f;
    /// <summary>
    /// Distance the band's leading (right) edge has travelled since the sweep started.
    /// </summary>
    private float slidePos = 0.0f;

    private float accumTime = 0.0f;

    private bool mIsWorking = true;


    // Use this for initialization
    void Start()
    {
        baseWidget = GetComponent<UIWidget>();

        if (glassTexture != null)
        {
            NGUITools.SetActive(glassTexture.gameObject, true);
            // All anchors target this widget. Left and right are relative to its left edge, so the
            // absolute offsets set in Update decide the band's span; top and bottom take the full
            // height.
            glassTexture.leftAnchor.target = this.transform;
            glassTexture.rightAnchor.target = this.transform;
            glassTexture.topAnchor.target = this.transform;
            glassTexture.bottomAnchor.target = this.transform;
            glassTexture.leftAnchor.relative = 0;
            glassTexture.rightAnchor.relative = 0;
            glassTexture.topAnchor.relative = 1;
            glassTexture.bottomAnchor.relative = 0;
        }


        if (flashSprite != null)
        {
            NGUITools.SetActive(flashSprite.gameObject, true);
            flashSprite.alpha = 0.0f;
        }

        // A one-shot effect stays idle until DoIt is called.
        if (isLoop == false)
        {
            mIsWorking = false;
        }
    }


    public void DoIt(bool force = false)
    {
        // Ignored while looping or while a sweep is running, unless force is set; otherwise it
        // resets the sweep state and starts again.
        if (isLoop == true || mIsWorking == true)
        {
            if (force == false)
                return;
        }

        accumTime = 0.0f;
        leftAnchor = 0.0f;
        rightAnchor = 0.0f;
        slidePos = 0.0f;
        mIsWorking = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (mIsWorking == false)
            return;

        if (glassTexture != null)
        {
            accumTime += Time.deltaTime;

            if (isLoop == true)
            {
                if (accumTime > idleTime)
                {
                    accumTime = 0.0f;
                    leftAnchor = 0.0f;
                    rightAnchor = 0.0f;
                    slidePos = 0.0f;
                }
            }
            else
            {
                // A one-shot sweep ends when the flash window ends, at slideTime*0.7 + flashTime,
                // i.e. 0.21 + 0.3 = 0.51 s with the defaults; the band keeps its last anchors.
                float actionStartTime = slideTime * 0.7f;
                if (accumTime > actionStartTime + flashTime)
                {
                    mIsWorking = false;
                    return;
                }
            }

            width = baseWidget.width;

            // The band travels textureWidth + width pixels in slideTime seconds. With width 200,
            // textureWidth 100 and slideTime 0.3, that is 1000 px/s; the right edge reaches 200 at
            // 0.2 s, and the left edge starts moving at 0.1 s and reaches 200 at 0.3 s.
            float mv = Time.deltaTime * (textureWidth + width) / slideTime;
            slidePos += mv;

            rightAnchor = slidePos;
            if (slidePos >= textureWidth)
            {
                leftAnchor += mv;
            }

            if (leftAnchor >= width)
            {
                leftAnchor = width;
            }

            if (rightAnchor >= width)
            {
                rightAnchor = width;
            }

            glassTexture.leftAnchor.absolute = (int)leftAnchor;
            glassTexture.rightAnchor.absolute = (int)rightAnchor;

            // UV width is the visible pixel width over textureWidth, so the texture is not
            // stretched. While the left edge is still at 0 the right end of the texture shows
            // (e.g. 40 px gives width 0.4, x 0.6); after that the left end shows.
            Rect rt = glassTexture.uvRect;
            rt.width = glassTexture.width / textureWidth;
            rt.x = leftAnchor > 0.0f ? 0.0f : 1.0f - rt.width;
            glassTexture.uvRect = rt;

            if (flashSprite != null)
            {
                // Flash 효과
                float actionStartTime = slideTime * 0.7f;

                // The flash alpha rises from 0 to 0.8 over the first half of flashTime and falls
                // back over the second half; with the defaults it peaks at 0.36 s.
                if (accumTime > actionStartTime && accumTime <= actionStartTime + flashTime)
                {
                    if (accumTime < actionStartTime + flashTime * 0.5f)
                    {
                        flashSprite.alpha = MwUtil.RemapVal(accumTime, actionStartTime, actionStartTime + flashTime * 0.5f, 0.0f, 0.8f);
                    }
                    else
                    {
                        flashSprite.alpha = MwUtil.RemapVal(accumTime, actionStartTime + flashTime * 0.5f, actionStartTime + flashTime, 0.8f, 0.0f);
                    }
                }
                else
                {
                    flashSprite.alpha = 0.0f;
                }
            }
        }
    }
}
