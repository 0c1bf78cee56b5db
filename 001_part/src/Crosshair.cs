/*
 * Places a crosshair's child parts at their Awake-time local positions multiplied by a size
 * factor. When enabled with a positive size, it starts five times larger and eases down to size.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Crosshair : MonoBehaviour
{
    public float size = 0f;
    private GameObject _go;
    private Transform _tr;
    private List<Vector3> _originlocalPosList = new List<Vector3>();

    void Awake()
    {
        _go = gameObject;
        _tr = transform;

        for(int i = 0; i < _tr.childCount; i++)
        {
            Transform childrenTr = _tr.GetChild(i);
            _originlocalPosList.Add(childrenTr.localPosition);
        }
        transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z);

        if (size != 0f)
            ChangeSize(size);
    }

    void OnEnable()
    {
        if (size > 0f) 
        {
            StartCoroutine("SmallerEffect");
        }
    }

    void OnDisable()
    {
        if (size > 0f)
        {
            StopCoroutine("SmallerEffect");
        }
    }

    IEnumerator SmallerEffect()
    {
        float startSize = size * 5f;

        while (true)
        {
            if (startSize == size)
                break;

            ChangeSize(startSize);

            // Each frame closes 2.3 × deltaTime of the gap: size 1 at 30 fps goes 5, then about
            // 4.69, then about 4.41.
            startSize = Mathf.Lerp(startSize, size, 2.3f * Time.deltaTime);

            yield return null;
        }
    }

    public void SetActive(bool value)
    {
        _go.SetActive(value);
    }
	
	public void ChangeSize(float size)
	{
        for(int i = 0; i < _tr.childCount; i++)
        {
            Transform childrenTr = _tr.GetChild(i);

            // Scales the stored originals, so sizes never compound. The list is matched to
            // children by index, so children must keep their Awake-time count and order.
            childrenTr.localPosition = _originlocalPosList[i] * size;
        }
	}

	// Update is called once per frame
	void Update()
    {

	}
}
