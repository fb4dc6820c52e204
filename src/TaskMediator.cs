/*
 * Shows, refreshes and hides the task list panel in response to task notifications. The panel is
 * taken from the pool on the first SHOW and kept until HIDE recycles it and clears the reference,
 * so the next SHOW fetches a new one.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;

using float32 = System.Single;
using float64 = System.Double;
using int16 = System.Int16;
using int32 = System.Int32;
using int64 = System.Int64;
using String = System.String;
using System.Collections.Generic;

public class TaskMediator : Mediator
{
    /// <summary>
    /// The new NAME is the key that TaskModule uses to remove this mediator.
    /// </summary>
    public static new string NAME = "TaskMediator";

    private TaskPanel _taskPanel;
    /// <summary>
    /// Category from the last SHOW, reused so that UPDATE_TASK refreshes the same list.
    /// </summary>
    private int type;

    public TaskMediator()
        : base(NAME)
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
        List<string> notificationInterests = new List<string>();

        notificationInterests.Add(TaskNotes.SHOW_TASK_PANEL);
        notificationInterests.Add(TaskNotes.HIDE_TASK_PANEL);
        notificationInterests.Add(TaskNotes.UPDATE_TASK);

        return notificationInterests;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case TaskNotes.SHOW_TASK_PANEL:
                if (_taskPanel == null)
                {
                    JZLog.Log("=======>进入活动任务");
                    GameObject guitask = Pool.Get("GUI_TaskPanel", Scene.Instance.uiLayer2D);
                    _taskPanel = guitask.GetComponent<TaskPanel>();
                }
                // The body must be a boxed int; a SHOW while the panel is open switches it to the
                // new category.
                this.type = (int)notification.Body;
                _taskPanel.UpdateTask(type);
                break;
            case TaskNotes.HIDE_TASK_PANEL:
                if (_taskPanel != null)
                {
                    Pool.Recycle(_taskPanel.gameObject);
                    _taskPanel = null;
                }
                break;
            // Updates that arrive while no panel is open are dropped.
            case TaskNotes.UPDATE_TASK:
                if (_taskPanel != null)
                {
                    _taskPanel.UpdateTask(type);
                }
                break;
        }
    }
}
