/*
 * Opens and closes the activity panel in answer to the show and hide notifications. Show fetches
 * the panel from the pool only when no panel reference is cached. Hide asks the cached panel to
 * close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;

public class NewActivityMediator : Mediator 
{
    public static new string NAME = "NewActivityMediator";

    public NewActivityMediator() : base(NAME) { }

    #region 重写PureMVC.Patterns.Mediator

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override IList<string> ListNotificationInterests()
    {
        // Only these two notifications reach HandleNotification, so its default case is not
        // reached through this list.
        IList<string> notificationList = new List<string>();
        notificationList.Add(NewActivityNotes.SHOW_NEW_ACTIVITY_PANEL);
        notificationList.Add(NewActivityNotes.HIDE_NEW_ACTIVITY_PANEL);
        return notificationList;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NewActivityNotes.SHOW_NEW_ACTIVITY_PANEL:
                _ShowNewActivityPanel();
                break;

            case NewActivityNotes.HIDE_NEW_ACTIVITY_PANEL:
                _HideNewActivityPanel();
                break;

            default:
                break;
        };
    }

    #endregion

    private NewActivityPanel _newActivityPanel;
    private void _ShowNewActivityPanel()
    {
        // While a reference is cached, later show notifications create no second panel.
        if (null == _newActivityPanel)
        {
            _newActivityPanel = Pool.Get(ResConfig.NEW_ACTIVITY_PANEL, Scene.Instance.uiLayer2D).GetComponent<NewActivityPanel>();
        }
    }

    private void _HideNewActivityPanel()
    {
        if (null != _newActivityPanel)
        {
            // The cached reference is kept after closing.
            _newActivityPanel.ToClosePanel();
        }
    }
}
