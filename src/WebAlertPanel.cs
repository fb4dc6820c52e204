/*
 * Pooled popup that drifts upward once it is initialised and then recycles itself. SetAlertInfo
 * stores the optional handlers and lays out item and count pairs in the content grid, placing a
 * lone item at a separate inspector-set position.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class WebAlertPanel : Panel
{
	public PhalanxTeam content;
    public Vector3 contentMiddlePosition;
    public GameObject goUpper;
    public GameObject goMiddle;
    public GameObject goLower;

    private Action _okHandler;
    private Action _cancelHandler;
    private Vector3 _defaultContentMiddlePosition;

    private float _time;
    public float speed = 200f;
    public float uptime = 1f;

	protected new void Awake ()
	{
		base.Awake ();
	}

	protected override void _Init ()
	{
        StartCoroutine(_MoveUp());
	}

    private IEnumerator _MoveUp()
    {
        // The check runs before _time grows, so the loop ends on the first frame _time exceeds
        // uptime; with the defaults of 200 and 1, the panel rises about 200 units.
        while (_time <= uptime)
        {
            _time += Time.deltaTime;
            yield return null;
            // Movement happens after the yield, so each step uses the next frame's delta time.
            transform.localPosition += speed * Vector3.up * Time.deltaTime;
        }

        Pool.Recycle(gameObject);
    }

	public void SetAlertInfo (string alertMessage, List<KeyValuePair<int, int>> itemList, Action okHandler = null, Action cancelHandler = null)
	{
        _okHandler = okHandler;
        _cancelHandler = cancelHandler;

        // arrange items
        _ArrangeItems(itemList);
	}

    private void _ArrangeItems(List<KeyValuePair<int, int>> itemList)
    {
        content.Reset(itemList.Count, 2, itemList.Count);
        content.ResetPosition();
        // The loop indexes itemList by content.items, so Reset must produce no more items than
        // itemList holds.
        for (int i = 0; i < content.items.Count; i++)
        {
            content.items[i].GetComponent<ItemAndNum>().UpdateContent(itemList[i]);
        }

        // A single item is moved to contentMiddlePosition; two or more use
        // _defaultContentMiddlePosition.
        if (itemList.Count == 1)
        {
            content.transform.localPosition = contentMiddlePosition;
        }
        else
        {
            content.transform.localPosition = _defaultContentMiddlePosition;
        }

        float offset = Mathf.Max(0f,(Mathf.Ceil(itemList.Count/2f) - 1) * content.spacing.y);
    }
}
