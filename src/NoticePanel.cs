/*
 * Shows the login notice that LoginProxy stored from the server-list reply. UpdateNoticePanel
 * copies it into the label, and the close button sends HIDE_LOGIN_NOTICE instead of recycling the
 * panel itself.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class NoticePanel : Panel
{
    public UIButton btnClose;
    public UILabel txtContent;

    /// <summary>
    /// Looked up from the facade on every access.
    /// </summary>
    public LoginProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
    }

    private void _OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_LOGIN_NOTICE");
    }

    public void UpdateNoticePanel()
    {
        txtContent.text = proxy.notice;
    }
}
