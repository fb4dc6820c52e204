/*
 * Shows a two-page book view for the book proxy's current page. _Init subscribes six button
 * listeners, hides the Normal and Elite buttons, builds both halves and starts a coroutine that
 * moves the hit objects onto the "Page" layer. UpdatePage rebuilds the left half with suffix "_A"
 * and the right half with "_B", and sets the Normal/Elite visibility from the page; the Elite and
 * Ordinary variants rebuild only the right half. The button handlers either send quit
 * notifications through the PureMVC facade or ask the proxy to change page or copy. _Dispose
 * removes the same six listeners and recycles both built pages.
 */
using UnityEngine;
using System.Collections;

public class BookPanel : Panel
{
    public UIButton btnClose;
    public GameObject leftHit;
    public GameObject rightHit;
    public Transform conLeftPage;
    public Transform conRightPage;
    /// <summary>
    /// Currently built left half; it is recycled before each rebuild and in _Dispose, so the
    /// container holds at most one page built by this panel.
    /// </summary>
    GameObject _leftPage;
    GameObject _rightPage;

    public UIButton btnReturn;

    public GameObject goNext;
    public GameObject goBack;

    public GameObject goNormal;
    public GameObject goELite;
    TownUI townUI;
    public int level;
    /// <summary>
    /// Looked up from the facade on every access rather than cached, so it always reflects the
    /// registered BookProxy.
    /// </summary>
    public BookProxy proxy
    {
        get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy; }
    }
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnReturn).onClick += _OnClickBtnReturn;
        Pool.GetComponent<UIEventListener>(goNext).onClick += _OnClickNext;
        Pool.GetComponent<UIEventListener>(goBack).onClick += _OnClickBack;
        Pool.GetComponent<UIEventListener>(goNormal).onClick += _OnClickNormal;
        Pool.GetComponent<UIEventListener>(goELite).onClick += _OnClickElite;
        goNormal.SetActive(false);
        goELite.SetActive(false);
        UpdatePage();
        StartCoroutine(ResetLayer());
    }

    protected void OnEnable()
    {
        // When the panel was only hidden, the layer reset runs again before control passes to the
        // base OnEnable.
        if (justHide)
        {
            StartCoroutine(ResetLayer());
        }
        base.OnEnable();
    }

    /// <summary>
    /// 设置困难和精英按钮的显示状态
    /// </summary>
    void SetNormalAndEliteBtnState()
    {
        ///判断类型 如果是章节
        if (proxy.page.itemType == Config.BookItemType.Chapters)
        {
            ///判断章节类型，如果是活动章节 就两个按钮都隐藏掉
            if ((proxy.page as Config.BookChapters).type == DotaType.Activity)
            {
                goNormal.SetActive(false);
                goELite.SetActive(false);
            }
            ///如果是普通章节 两个按钮都显示出来
            else if ((proxy.page as Config.BookChapters).type == DotaType.Normal || (proxy.page as Config.BookChapters).type == DotaType.Elite)
            {
                goNormal.SetActive(true);
                goELite.SetActive(true);
            }
        }
        if (proxy.page.itemType == Config.BookItemType.Turn)
        {
            ///判断章节类型，如果是活动章节 就两个按钮都隐藏掉
            if ((proxy.page as Config.BookTurn).type == DotaType.Activity)
            {
                goNormal.SetActive(false);
                goELite.SetActive(false);
            }
            ///如果是普通章节 两个按钮都显示出来
            else if ((proxy.page as Config.BookTurn).type == DotaType.Normal || (proxy.page as Config.BookTurn).type == DotaType.Elite)
            {
                goNormal.SetActive(true);
                goELite.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Shared by the close and return buttons; the second notification carries GotoCmd.Type.Turn as
    /// its body.
    /// </summary>
    void _SendQuitNotification()
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("BOOK_QUIT");
        PureMVC.Patterns.Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Turn);
    }

    void _OnClickBtnReturn(GameObject go)
    {
        Audio.PlayClickReturn();
        Config.BookItem item = this.proxy.page;

        // Home always quits, None and End do nothing, and Chapters and Turn depend on the proxy's
        // type as below.
        switch (item.itemType)
        {
            case Config.BookItemType.None:
                break;
            case Config.BookItemType.Home:
                {
                    _SendQuitNotification();
                }
                break;
            case Config.BookItemType.End:
                break;
            case Config.BookItemType.Chapters:
                {
                    // For these proxy types, returning from a chapter page leaves the book instead
                    // of paging back.
                    if (proxy.type == DotaType.Elite || proxy.type == DotaType.Normal || proxy.type == DotaType.Replay || proxy.type == DotaType.None)
                    {
                        _SendQuitNotification();
                    }
                    else
                    {
                        // Other proxy types step back one page, and leave the book only when there
                        // is no previous page.
                        if (proxy.GetPrePage() == null)
                        {
                            _SendQuitNotification();
                        }
                        else
                        {
                            proxy.PagePre();
                        }
                    }
                }
                
                break;
            case Config.BookItemType.Turn:
                {
                    // A Replay turn quits; any other turn goes back to the copy of the turn's own
                    // type.
                    if(proxy.type == DotaType.Replay)
                    {
                        _SendQuitNotification();
                    }
                    else
                    {
                        proxy.GotoCopy((item as Config.BookTurn).type, true);
                    }
                }
                break;
            default:
                break;
        }
    }

    IEnumerator ResetLayer()
    {
        // Waiting until the end of the frame lets the layer change happen after the frame's own
        // setup work on these objects.
        yield return new WaitForEndOfFrame();
        leftHit.layer = LayerMask.NameToLayer("Page");
        rightHit.layer = LayerMask.NameToLayer("Page");
    }

    void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickClose();
        _SendQuitNotification();
    }

    void _OnClickBack(GameObject go)
    {
    }

    void _OnClickNext(GameObject go)
    {
    }

    void _OnClickElite(GameObject go)
    {
        Audio.PlayClickOk();
        // Clicking Elite while already on an Elite chapter page does nothing; on a Turn page it
        // always calls GotoCopy.
        if (proxy.page.itemType == Config.BookItemType.Chapters && (proxy.page as Config.BookChapters).type == DotaType.Elite)
        {
            return;
        }

        proxy.GotoCopy(DotaType.Elite, true);
    }

    void _OnClickNormal(GameObject go)
    {
        Audio.PlayClickOk();
        if (proxy.page.itemType == Config.BookItemType.Chapters && (proxy.page as Config.BookChapters).type == DotaType.Normal)
        {
            return;
        }

        proxy.GotoCopy(DotaType.Normal, true);
    }

    public void UpdatePage()
    {
        Config.BookItem page = proxy.page;
        // A null page leaves everything as it is, including the previously built halves and the
        // button states.
        if (page != null)
        {
            SetNormalAndEliteBtnState();
            // The old halves are recycled before the new ones are built, so each container holds
            // one page built by this panel.
            Pool.Recycle(_leftPage);
            Pool.Recycle(_rightPage);
            _leftPage = BookBuilder.BuildPage(page, "_A", conLeftPage);
            _rightPage = BookBuilder.BuildPage(page, "_B", conRightPage);
        }
    }

    public void UpdatePageElite()
    {
        Config.BookItem page = proxy.page;
        if (page != null)
        {
            // Only the right half is rebuilt; the previous right page is recycled first.
            Pool.Recycle(_rightPage);
            _rightPage = BookBuilder.BuildPage(page, "_B", conRightPage);
        }
    }

    internal void UpdatePageOrdinary()
    {
        Config.BookItem page = proxy.page;
        if (page != null)
        {
            // Same as UpdatePageElite: the left half is kept and only the right half is recycled
            // and rebuilt.
            Pool.Recycle(_rightPage);
            _rightPage = BookBuilder.BuildPage(page, "_B", conRightPage);
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnReturn).onClick -= _OnClickBtnReturn;
        Pool.GetComponent<UIEventListener>(goNext).onClick -= _OnClickNext;
        Pool.GetComponent<UIEventListener>(goBack).onClick -= _OnClickBack;
        Pool.GetComponent<UIEventListener>(goNormal).onClick -= _OnClickNormal;
        Pool.GetComponent<UIEventListener>(goELite).onClick -= _OnClickElite;

        // Releases the pooled pages this panel built, matching the recycling done on each rebuild.
        Pool.Recycle(_leftPage);
        Pool.Recycle(_rightPage);
    }
}
