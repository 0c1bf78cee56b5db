/*
 * Each frame places this object at x equal to the width of leftObj's first widget and at leftObj's
 * local y, with z zero.
 */
using UnityEngine;

public class TestPosX : MonoBehaviour
{
	public GameObject leftObj = null;

	void Start()
	{
	
	}
	
	void Update()
	{
		if(leftObj)
		{
			UIWidget[] widget = leftObj.GetComponentsInChildren<UIWidget>(true);
			if(widget.Length > 0)
			{
				Vector3 trPos = Vector3.zero;
				trPos.x = widget[0].width;
				trPos.y = leftObj.transform.localPosition.y;

				transform.localPosition = trPos;
			}
		}
	}
}
