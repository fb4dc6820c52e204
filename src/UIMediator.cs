/*
 * Turns UI notifications into pooled popups on the 2D UI layer: an offline alert that reconnects
 * the socket once closed, the password-send panel, and a general alert carrying a message.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using JZWLEngine.Managers;

public class UIMediator : Mediator
{
    public new static string NAME = "UIMediator";

    public UIMediator ()
        : base (NAME)
    {
        
    }

    public override IList<string> ListNotificationInterests ()
    {
        List<string> lst = new List<string> ();
        lst.Add (UINotes.SHOW_OFFLINE);
        lst.Add (UINotes.SHOW_PSD_SEND);
        lst.Add (UINotes.SHOW_ALERT);
        return lst;
    }

    public override void HandleNotification (INotification notification)
    {
        switch (notification.Name)
        {
            case UINotes.SHOW_OFFLINE:
            {
                var item = Pool.Get ("GUI_Alert", Scene.Instance.uiLayer2D);
                item.GetComponent<Alert> ().content = OTManager.Get ("net_offline");
                // The reconnect runs only when the user closes the alert, not when it appears.
                item.GetComponent<Alert> ().RegisterOnClose (() => { SocketManager.instance.Reconnect (); });
                break;
            }
            case UINotes.SHOW_PSD_SEND:
            {
                // The panel closes itself through its own OK button, so no reference is kept here.
                Pool.Get("GUI_PsdSend", Scene.Instance.uiLayer2D);
                break;
            }
            case UINotes.SHOW_ALERT:
            {
                var item = Pool.Get ("GUI_Alert", Scene.Instance.uiLayer2D);
                // A body that is not a string gives the alert null content.
                item.GetComponent<Alert> ().content = notification.Body as string;
                break;
            }
        }

    }
}
