/*
 * Shows a popup with a message and a grid of item/count entries, two per row, and stretches its
 * frame to fit. Awake records the starting layout before any SetAlertInfo call. SetAlertInfo
 * stores the callbacks and lays out the items. The OK button runs the OK callback, plays a sound
 * and closes the panel. _Init subscribes the click and _Dispose removes it.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using System.Collections.Generic;
using System;
using JZWLEngine.Managers;

public class AlertPanel : Panel
{
    public PhalanxTeam content;
    public UIButton OkBtn;
    public UILabel showingMessage;
    public UISprite backgroundSprite;
    public UISprite borderSprite;
    public UISprite midBackgroundSprite;
    public Vector3 contentMiddlePosition;
    public GameObject goUpper;
    public GameObject goMiddle;
    public GameObject goLower;

    /// <summary>
    /// Either callback may be null, in which case a click only plays the sound and closes.
    /// </summary>
    private Action _okHandler;
    private Action _cancelHandler;
    /// <summary>
    /// Every arrangement is computed from these values recorded in Awake, not from the current
    /// sizes, so showing fewer items after more shrinks the frame back instead of growing it
    /// cumulatively.
    /// </summary>
    private int _oldMidBackgroundHeight;
    private int _oldBackgroundSpriteHeight;
    private Vector3 _oldMidGameObjectVector3;
    private Vector3 _oldUpperGameObjectVector3;
    private Vector3 _oldLowerGameObjectVector3;
    private Vector3 _defaultContentMiddlePosition;

    protected void Awake()
    {
        base.Awake();
        _initPosition();        
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(OkBtn).onClick += _OnClickOkBtn;
    }

    public void SetAlertInfo(string alertMessage, List<KeyValuePair<int, int>> itemList, Action okHandler = null, Action cancelHandler = null)
    {
        _okHandler = okHandler;
        _cancelHandler = cancelHandler;
        showingMessage.text = alertMessage;
        _ArrangeItems(itemList);
    }

    void _ArrangeItems(List<KeyValuePair<int, int>> itemList)
    {
        // Each grid cell reads itemList at its own index, so itemList must be non-null and at
        // least as long as the grid's item list.
        content.Reset(itemList.Count, 2, itemList.Count);
        content.ResetPosition();

        for (int i = 0; i < content.items.Count; i++)
            content.items[i].GetComponent<ItemAndNum>().UpdateContent(itemList[i]);

        // A single entry moves to contentMiddlePosition; any other count, including zero, uses the
        // position recorded in Awake.
        if (itemList.Count == 1)
        {
            content.transform.localPosition = contentMiddlePosition;
        }
        else
        {
            content.transform.localPosition = _defaultContentMiddlePosition;
        }

        // Extra height is (rows - 1) times the row spacing, at two items per row, clamped at zero.
        // Example: 5 items with spacing.y 100 give ceil(2.5) = 3 rows and 200 extra; 0 to 2 items
        // give 0.
        float heightIncreased = Mathf.Max(0, (Mathf.Ceil((float)itemList.Count / 2) - 1) * content.spacing.y);
        midBackgroundSprite.height = (int)(_oldMidBackgroundHeight + heightIncreased);
        // Half the extra height moves the middle and upper groups up and the lower group down, so
        // the frame grows evenly about its centre; that is 100 each way in the example above.
        goMiddle.transform.localPosition = new Vector3(_oldMidGameObjectVector3.x, _oldMidGameObjectVector3.y + heightIncreased / 2, _oldMidGameObjectVector3.z);
        backgroundSprite.height = (int)(_oldBackgroundSpriteHeight + heightIncreased);
        borderSprite.height = backgroundSprite.height;
        goUpper.transform.localPosition = new Vector3(_oldUpperGameObjectVector3.x, _oldUpperGameObjectVector3.y + heightIncreased / 2, _oldUpperGameObjectVector3.z);
        goLower.transform.localPosition = new Vector3(_oldLowerGameObjectVector3.x, _oldLowerGameObjectVector3.y - heightIncreased / 2, _oldLowerGameObjectVector3.z);
    }

    private void _initPosition()
    {
        _oldMidBackgroundHeight = midBackgroundSprite.height;
        _oldBackgroundSpriteHeight = backgroundSprite.height;
        _oldMidGameObjectVector3 = goMiddle.transform.localPosition;
        _oldUpperGameObjectVector3 = goUpper.transform.localPosition;
        _oldLowerGameObjectVector3 = goLower.transform.localPosition;
        _defaultContentMiddlePosition = content.transform.localPosition;
    }

    private void _OnClickCancelBtn(GameObject go)
    {
        if (_cancelHandler != null)
            _cancelHandler();
        Audio.PlayClickCancle();
        _Hide();
    }

    public void OnClickOkBtn()
    {
        _OnClickOkBtn(gameObject);
    }

    /// <summary>
    /// The callback runs before the panel is closed.
    /// </summary>
    private void _OnClickOkBtn(GameObject go)
    {
        if (_okHandler != null)
            _okHandler();
        Audio.PlayClickOk();
        _Hide();
    }

    private void _Hide()
    {
        ToClosePanel();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(OkBtn).onClick -= _OnClickOkBtn;
    }
}
