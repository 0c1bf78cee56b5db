/*
 * Animates the circle pieces of a vehicle target marker. Awake stores each child's BuildCircleMesh
 * and its starting end angle, and SetRatio widens every piece from that base as the ratio rises,
 * turning all children red at exactly 1.
 */
using UnityEngine;
using System.Collections.Generic;

//차량의 타겟UI에 나타나는 원 애님메이션
public class CircleTargetAnimator : MonoBehaviour {

    private float ratio;
    Color32 normalColor;

	float addEndPoint = 80f;

    private List<CircleAnimData> animList = new List<CircleAnimData>();
    void Awake()
    {
        ratio = 0f;
        normalColor = new Color32(198, 255, 255, 255);
        
        foreach(Transform child in transform)
        {
            BuildCircleMesh child_bcm = child.GetComponent<BuildCircleMesh>();
            CircleAnimData data = new CircleAnimData();
            data.buildCircleMesh = child_bcm;
            data.end = child_bcm.endAngle;
            animList.Add(data);
        }
    }

    void OnEnable()
    {
        foreach (Transform child in transform)
        {
            child.renderer.material.SetColor("_Color", normalColor);
        }
    }

    public void SetRatio(float v)
    {
        ratio = v;

        if (ratio == 1f)
        {
            foreach (Transform child in transform)
            {
                child.renderer.material.SetColor("_Color", Color.red);
            }
        }

		float addValue = MwUtil.RemapVal(ratio, 0f, 1f, 0f, addEndPoint);
		foreach(CircleAnimData info in animList)
		{
			// Adds to the stored base rather than the current angle, so repeated calls do not pile
			// up. A lower ratio shrinks the arc again but leaves the red colour in place until
			// OnEnable.
			info.buildCircleMesh.endAngle = info.end + addValue;
		}
    }
     // Update is called once per frame
    void Update()
    {
    }
}
