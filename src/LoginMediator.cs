/*
 * Shows and hides the login screen's panels in answer to LoginNotes notifications, using pooled UI
 * objects placed on the scene's 2D UI layer. The entry view is fetched on registration and
 * recycled on removal. Each other panel is fetched on its SHOW note and recycled on its HIDE note,
 * and a field holds it while it is visible. Showing the server list or the notice hides the entry
 * view's logo by sending a note that this mediator also handles, and hiding them shows the logo
 * again.
 */
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Object = UnityEngine.Object;

public class LoginMediator : Mediator
{
    /// <summary>
    /// Key under which the facade registers this mediator; LoginModule removes it by this name.
    /// </summary>
    public static string NAME = "LoginMediator";
    private EnterView _UI;
    private LoadingAssetsPanel _loadAssetPanel;
    private NoticePanel _noticePanel;
    private PsdSendPanel _psdSendPanel;
    private ServerSelectPanel _selectpanel;
    /// <summary>
    /// Shared by the GameCenter and Facebook alerts, so at most one of the two is held.
    /// </summary>
    private GameObject _alertConnectGameCenter;

    public LoginMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        // Logo and server notes check _UI for null, so they do nothing before this runs.
        _UI = Pool.Get("GUI_Entry", Scene.Instance.uiLayer2D).GetComponent<EnterView>();
    }

    public override void OnRemove()
    {
        // Returns the pooled entry view and drops the reference, so later logo and server notes
        // skip it.
        Pool.Recycle(_UI.gameObject);
        _UI = null;
        _noticePanel = null;
    }

    public override IList<string> ListNotificationInterests()
    {
        // A new list is built on each call; the facade uses these names to route notes to
        // HandleNotification.
        var interestList = new List<string>();
        interestList.Add(LoginNotes.SHOW_SELECT_PANEL);
        interestList.Add(LoginNotes.HIDE_SELECT_PANEL);
        interestList.Add(LoginNotes.UPDATE_SERVER);
        interestList.Add(LoginNotes.SHOW_LOGIN_NOTICE);
        interestList.Add(LoginNotes.SHOW_LOGIN_NOTICE);
        interestList.Add(LoginNotes.HIDE_LOGIN_NOTICE);
        interestList.Add(LoginNotes.SHOW_LOGIN_LOGO);
        interestList.Add(LoginNotes.HIDE_LOGIN_LOGO);
        interestList.Add(LoginNotes.SHOW_LOGIN_ASSET_PANEL);
        interestList.Add(LoginNotes.HIDE_LOGIN_ASSET_PANEL);
        interestList.Add(LoginNotes.SHOW_CONNECT_GAMECENTER);
        interestList.Add(LoginNotes.HIDE_CONNECT_GAMECENTER);
        interestList.Add(LoginNotes.SHOW_CONNECT_FACEBOOK);
        interestList.Add(LoginNotes.HIDE_CONNECT_FACEBOOK);
        return interestList;
    }

    public override void HandleNotification(INotification notification)
    {
        // Each SHOW case fetches its panel only when its field is null, so a repeated SHOW is
        // ignored. Each HIDE case recycles the panel and nulls the field, so a HIDE with nothing
        // shown is ignored.
        switch (notification.Name)
        {
            case LoginNotes.UPDATE_SERVER:
                if (_UI != null)
                {
                    _UI.UpdateServer();
                }
                break;
            case LoginNotes.SHOW_SELECT_PANEL:
                if (_selectpanel == null)
                {
                    var panel = Pool.Get("GUI_SelectServer", Scene.Instance.uiLayer2D);
                    _selectpanel = panel.GetComponent<ServerSelectPanel>();
                    // The logo note goes through the facade and comes back into this method's
                    // HIDE_LOGIN_LOGO case.
                    SendNotification(LoginNotes.HIDE_LOGIN_LOGO);
                }
                break;
            case LoginNotes.HIDE_SELECT_PANEL:
                if (_selectpanel != null)
                {
                    Pool.Recycle(_selectpanel.gameObject);
                    _selectpanel = null;
                    SendNotification(LoginNotes.SHOW_LOGIN_LOGO);
                }
                break;
            case LoginNotes.SHOW_LOGIN_NOTICE:
                if (_noticePanel == null)
                {
                    _noticePanel = Pool.Get("GUI_NoticePanel", Scene.Instance.uiLayer2D).GetComponent<NoticePanel>();
                    // The notice content is filled as soon as the panel is fetched from the pool.
                    _noticePanel.UpdateNoticePanel();
                    SendNotification(LoginNotes.HIDE_LOGIN_LOGO);
                }
                break;
            case LoginNotes.HIDE_LOGIN_NOTICE:
                if (_noticePanel != null)
                {
                    Pool.Recycle(_noticePanel.gameObject);
                    _noticePanel = null;
                    SendNotification(LoginNotes.SHOW_LOGIN_LOGO);
                }
                break;
            case LoginNotes.SHOW_LOGIN_LOGO:
                if (_UI != null)
                {
                    // The logo is toggled with SetActive rather than recycled, since it belongs to
                    // the entry view.
                    _UI.GoLogo.SetActive(true);
                }
                break;
            case LoginNotes.HIDE_LOGIN_LOGO:
                if (_UI != null)
                {
                    _UI.GoLogo.SetActive(false);
                }
                break;
            case LoginNotes.SHOW_LOGIN_ASSET_PANEL:
                if (_loadAssetPanel == null)
                {
                    _loadAssetPanel = Pool.Get("GUI_Load", Scene.Instance.uiLayer2D).GetComponent<LoadingAssetsPanel>();
                }
                break;
            case LoginNotes.HIDE_LOGIN_ASSET_PANEL:
                if (_loadAssetPanel != null)
                {
                    Pool.Recycle(_loadAssetPanel.gameObject);
                    _loadAssetPanel = null;
                }
                break;
            case LoginNotes.SHOW_CONNECT_GAMECENTER:
                // If the Facebook alert is already up, this note does nothing, since both alerts
                // share this field.
                if (_alertConnectGameCenter == null)
                {
                    _alertConnectGameCenter = Pool.Get("GUI_Alert_NoBtn", Scene.Instance.uiLayer2D);
                    // The alert text is looked up from OTManager by key.
                    _alertConnectGameCenter.GetComponent<Alert>().content =
                        OTManager.Get("hint_connect_gameCenter");
                }
                break;
            case LoginNotes.HIDE_CONNECT_GAMECENTER:
                if (_alertConnectGameCenter != null)
                {
                    // Recycles whichever alert is held, GameCenter or Facebook.
                    Pool.Recycle(_alertConnectGameCenter);
                    _alertConnectGameCenter = null;
                }
                break;
            case LoginNotes.SHOW_CONNECT_FACEBOOK:
                if (_alertConnectGameCenter == null)
                {
                    _alertConnectGameCenter = Pool.Get("GUI_Alert_NoBtn", Scene.Instance.uiLayer2D);
                    _alertConnectGameCenter.GetComponent<Alert>().content =
                        OTManager.Get("hint_connect_facebook");
                }
                break;
            case LoginNotes.HIDE_CONNECT_FACEBOOK:
                if (_alertConnectGameCenter != null)
                {
                    // Works like the GameCenter hide, so either hide note removes the shared
                    // alert.
                    Pool.Recycle(_alertConnectGameCenter);
                    _alertConnectGameCenter = null;
                }
                break;
        }
    }
}
