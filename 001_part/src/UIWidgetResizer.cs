using UnityEngine;

/// <summary>
/// Allows you to resize a widget following the base resolution a the current resolution aspect ratio.
/// In most cases the widget container will resize fine, but other widgets that are children may not.
/// NGUI anchoring system does not support scaling of edges as it only stretches and keeps the border sizes.
/// This script allows you to scale a widget, in addition to keeping the aspect ratio.</summary>
[AddComponentMenu("NGUI/Extensions/Widget Resizer by Aspect Ratio")]
public class UIWidgetResizer : MonoBehaviour
{
    /// <summary>
    /// Ratios this close to the base count as equal and leave the widget unscaled; 16:9 is about
    /// 1.778.
    /// </summary>
    private const float ratioTolerance = 0.03f;     // recommened to use 0.01f

    // Base resolution to apply widget scale
    public float baseScreenWidth = 1920;
    public float baseScreenHeight = 1080f;

    // Aspect ratio objects
    private float mBaseAspectRatio = 1f;

    // keep the original size
    private float mOrgWidth = 1f;
    private float mOrgHeight = 1f;

    // resized size
    private float mResWidth = 1f;
    private float mResHeight = 1f;

    public float CalculatedScale
    {
        get;
        private set;
    }


    private void Awake()
    {
        CalculatedScale = 1f;

        // calculate base resolution aspect ration
        mBaseAspectRatio = baseScreenWidth / baseScreenHeight;

        UIWidget widget = this.GetComponent<UIWidget>();
        if (widget != null)
        {
            // keep the original size
            mOrgWidth = widget.width;
            mOrgHeight = widget.height;

            // get screen aspect ratio
            float aspX = Screen.width;
            float aspY = Screen.height;
            float ratio = aspX / aspY;

            // resize if it's not the same as the base ratio
            if (Mathf.Abs(ratio - mBaseAspectRatio) > ratioTolerance)
            {
                // find the ratio that should fit the width 
                float widgetScale = (ratio / mBaseAspectRatio);
                CalculatedScale = widgetScale;

                // apply the scale and keep the original size
                mResWidth = mOrgWidth * widgetScale;
                mResHeight = mOrgHeight * widgetScale;
                // Truncated toward zero, so fractional pixels are dropped.
                widget.width = (int)mResWidth;
                widget.height = (int)mResHeight;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
