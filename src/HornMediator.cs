/*
 * Relays horn notices to a horn panel held in a static field. The mediator subscribes to two note
 * names but only acts on SYSTEM_NOTICE, which tells the panel to show the newest saved message.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using JZWLEngine.Managers;
using JZWLEngine;


public class HornMediator : Mediator
{
    public static string NAME = "HornMediator";
    /// <summary>
    /// Static, so it is shared by every mediator instance. Notifications are skipped while it is
    /// null.
    /// </summary>
    public static HornPanel _hornPanel;
    private static Dictionary<string, int> aci;
    public HornMediator()
        : base(HornMediator.NAME)
    {

    }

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
        List<string> list = new List<string>();
        list.Add(HornNotes.SYSTEM_NOTICE);
        list.Add(HornNotes.SHOW_HORN_PANEL);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        HornProxy hornData = Facade.RetrieveProxy(HornProxy.NAME) as HornProxy;
        switch (notification.Name)
        {
            case HornNotes.SYSTEM_NOTICE:
                if (_hornPanel != null)
                {
                    // Points the panel at the last entry in the proxy's saved list, which is the
                    // most recent notice.
                    _hornPanel.UpdateIndex(hornData.txtSave.Count - 1);
                }
                break;

            default:
                break;
        }
    }
}
