/*
 * PureMVC mediator that opens, refreshes and closes the three activity panels: the battle list,
 * the chapter details and the level panel. A SHOW note takes a panel from Pool into the 2D UI
 * layer only while its field is null, so repeated SHOW notes do not stack copies. A HIDE note
 * closes the panel and clears the field, so the next SHOW fetches a fresh one. It also watches the
 * battle-exit note and, after an activity battle, returns the camera to town and reopens the
 * battle panel.
 */
using UnityEngine;
using System.Collections;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using NetProtocol;

public class ActivityMediator : Mediator
{
    /// <summary>
    /// Registration key that ActivityModule uses to add and remove this mediator.
    /// </summary>
    public static string NAME = "Mediator";

    /// <summary>
    /// Each panel field is non-null exactly while that panel is open, and UPDATE notes for a panel
    /// are ignored while its field is null.
    /// </summary>
    private ActivityBattlePanel _activityBattlePanel;
    private ActivityDetailsPanel _activityDetailsPanel;
    private ActivityLevelPanel _activityLevelPanel;

    public ActivityMediator()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        
    }
    public override void OnRemove()
    {
        
    }


    /// <summary>
    /// Only names returned here reach HandleNotification. SHOW_ACTIVITY_LEVEL_NOTICE has no case
    /// below, so it falls through to default.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(ActivityNotes.SHOW_ACTIVITY_BATTLE_PANEL);
        list.Add(ActivityNotes.HIDE_ACTIVITY_BATTLE_PANEL);
        list.Add(ActivityNotes.UPDATE_ACTIVITY_BATTLE_PANEL);

        list.Add(ActivityNotes.SHOW_ACTIVITY_LEVEL_NOTICE);

        list.Add(ActivityNotes.SHOW_ACTIVITY_DETAILS_PANEL);
        list.Add(ActivityNotes.HIDE_ACTIVITY_DETAILS_PANEL);
        list.Add(ActivityNotes.UPDATE_ACTIVITY_DETAILS_PANEL);

        list.Add(ActivityNotes.SHOW_ACTIVITY_LEVEL_PANEL);
        list.Add(ActivityNotes.HIDE_ACTIVITY_LEVEL_PANEL);
        list.Add(ActivityNotes.UPDATE_ACTIVITY_LEVEL_PANEL);
        list.Add("EXTERNAL_EXIT_DOTA");

        list.Add(ActivityNotes.UPDATE_ACTIVITY_TIME);
        
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case ActivityNotes.SHOW_ACTIVITY_BATTLE_PANEL:
                if (_activityBattlePanel == null)
                {
                    _activityBattlePanel = Pool.Get("GUI_ActivityBattlePanel", Scene.Instance.uiLayer2D).GetComponent<ActivityBattlePanel>();
                    _activityBattlePanel.UpdateActivityBattlePanel();
                }
                break;
            case ActivityNotes.HIDE_ACTIVITY_BATTLE_PANEL:
                if (_activityBattlePanel != null)
                {
                    _activityBattlePanel.ToClosePanel();
                    _activityBattlePanel = null;
                }
                break;
            case ActivityNotes.UPDATE_ACTIVITY_BATTLE_PANEL:
                if (_activityBattlePanel != null)
                {
                    _activityBattlePanel.UpdateActivityBattlePanel();
                }
                break;
            case ActivityNotes.SHOW_ACTIVITY_DETAILS_PANEL:
                if (_activityDetailsPanel == null)
                {
                    _activityDetailsPanel = Pool.Get("GUI_ActivityDetailsPanel", Scene.Instance.uiLayer2D).GetComponent<ActivityDetailsPanel>();
                    // The body is the BookChapter sent by ActivityBattleItem; the as-cast gives
                    // null for any other type.
                    _activityDetailsPanel.UpdateActivityDetailsPanel(notification.Body as Config.BookChapter);
                }
                break;
            case ActivityNotes.HIDE_ACTIVITY_DETAILS_PANEL:
                if (_activityDetailsPanel != null)
                {
                    _activityDetailsPanel.ToClosePanel();
                    _activityDetailsPanel = null;
                }
                break;
            case ActivityNotes.UPDATE_ACTIVITY_DETAILS_PANEL:
                if (_activityDetailsPanel != null)
                {
                    _activityDetailsPanel.UpdateActivityDetailsPanel(notification.Body as Config.BookChapter);
                }
                break;
            case ActivityNotes.SHOW_ACTIVITY_LEVEL_PANEL:
                if (_activityLevelPanel == null)
                {
                    _activityLevelPanel = Pool.Get("GUI_ActivityLevelPanel", Scene.Instance.uiLayer2D).GetComponent<ActivityLevelPanel>();
                    // The body is cast to BookTurn for the level panel.
                    _activityLevelPanel.UpdateLevelPanel(notification.Body as Config.BookTurn);
                }
                break;
            case ActivityNotes.HIDE_ACTIVITY_LEVEL_PANEL:
                if (_activityLevelPanel != null)
                {
                    _activityLevelPanel.ToClosePanel();
                    _activityLevelPanel = null;
                }
                break;
            case ActivityNotes.UPDATE_ACTIVITY_LEVEL_PANEL:
                if (_activityLevelPanel != null)
                {

                }
                break;
            case "EXTERNAL_EXIT_DOTA":
                // The exit note's body is an object array whose first element is the
                // MutualDotaData of the battle just left. Battles of any other type are ignored
                // here.
                var args = notification.Body as object[];
                var data = args[0] as MutualDotaData;
                if (data.type == DotaType.Activity)
                {
                    CameraControl.instance.Change(CameraData.Type.Town);
                    // This note goes back through the facade into this same method, so the battle
                    // panel opens only if it is not already open.
                    SendNotification(ActivityNotes.SHOW_ACTIVITY_BATTLE_PANEL);
                }
                break;
            case ActivityNotes.UPDATE_ACTIVITY_TIME:
                if (_activityDetailsPanel != null)
                {
                    // ActivityProxy relays this note when BookManager reports updated activity
                    // time data, and only an open details panel refreshes its cooldown.
                    _activityDetailsPanel.UpdateActivityCdTime();
                }
                break;
            default:
                break;
        }    
    }
}
