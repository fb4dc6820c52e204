/*
 * Lists the tasks of one category that are not yet read and can be jumped to, with higher status
 * first. _Init pushes a town UI state that _Dispose pops, so the two must stay paired. Closing
 * sends HIDE_TASK_PANEL so that the mediator recycles the panel.
 */
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class TaskPanel : Panel 
{
    public Phalanx phalanx;
    public UIButton CancelBtn;
    public UILabel titil;
    public UIScrollView scrollView;
    protected override void _Init()
	{
        Pool.GetComponent<UIEventListener>(CancelBtn).onClick += _OnClickClosebtn;
        scrollView.ResetPosition();

        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
    }
    #region 一键领取
    public void OnClickAllGet(GameObject go)
    { 
        // TaskManager.updateTask is indexed by row, so it must have at least as many entries as
        // there are rows.
        for (int i = 0; i < phalanx.items.Count; i++) 
        {
            Facade.Instance.SendNotification(TaskNotes.GET_ALL_TASK, TaskManager.instance.updateTask[i].id);
        }
    }
    #endregion

    public void UpdateTask(int type)
    {
        // Type 1 uses the daily activity title; any other type uses the general task title.
        titil.text = type == 1 ? OTManager.Get("task_daily_activity") : OTManager.Get("task_task");

        List<Update_achievementDown> tasks = TaskManager.instance.
            GetTaskByType(type).FindAll(e => e.status != Taskitems.STATUS_READ);
        List<Update_achievementDown> canGotoTask = tasks.FindAll(e => TaskManager.instance.CanGoto(e));
        phalanx.Reset(canGotoTask.Count, 1, canGotoTask.Count);
        canGotoTask.Sort((a, b) => _CompareTo(a, b));

        for (int i = 0; i < canGotoTask.Count; i++)
        {
            if (canGotoTask[i].status != Taskitems.STATUS_READ)
                phalanx.items[i].GetComponent<Taskitems>().UpdateTask(canGotoTask[i]);
        }
    }

    /// <summary>
    /// Sorts by higher status first, then by ascending id. For example, (status 2, id 5), (1, 3)
    /// and (2, 2) sort as id 2, id 5, id 3.
    /// </summary>
    private int _CompareTo(Update_achievementDown a, Update_achievementDown b)
    {
        if (a.status == b.status) return a.id.CompareTo(b.id);
        return -a.status.CompareTo(b.status);
    }

    private void _OnClickClosebtn(GameObject go)
    {
        Facade.Instance.SendNotification(TaskNotes.HIDE_TASK_PANEL);
        Audio.PlayClickClose();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(CancelBtn).onClick -= _OnClickClosebtn;

        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
    }
}
