/*
 * Holds task state shared with the task rows and sends claim requests. A row fills name and
 * awardList before sending GET_TASK. The reply to protocol 31002 then shows either a reward popup
 * built from those values or a failure alert, and clears name. TaskManager's UPDATE_TASK event is
 * passed on as the UPDATE_TASK notification, which refreshes an open panel.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;

public class TaskProxy : Proxy
{
    public static new string NAME = "TaskProxy";

    public List<KeyValuePair<int, int>> awardList = null;

    public GotoCmd.Type startType;
    public int isStart;
    /// <summary>
    /// Empty means no claim is waiting for a reply; Taskitems starts no new claim while it is set.
    /// </summary>
    public string name = string.Empty;

    public TaskProxy()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        ProtocolManager.instance.AddProtocolListent<PtAction<Ling_achievementDown>>(31002, _OnGetTaskComplete);
        EventManager.AddListener<Action>(TaskManager.instance, "UPDATE_TASK", _OnUpdateTask);
    }

    private void _OnUpdateTask()
    {
        SendNotification(TaskNotes.UPDATE_TASK);
    }

    private void _OnGetTaskComplete(int errCode, Ling_achievementDown down)
    {
        // Success is decided by the result byte alone.
        byte result = down.result;
        if (result == 0)          //  0成功
        {
            GameObject obj = Pool.Get("GUI_AlertPanel", Scene.Instance.uiLayer2D);
            obj.GetComponent<AlertPanel>().SetAlertInfo(OTManager.Get("finish") + name, awardList, null);
        }
        else
            SendNotification("SHOW_ALERT", OTManager.Get("task_not_finish"));//领取失败
        // Cleared after either outcome so that the next claim can be sent.
        name = string.Empty;
    }

    public void SetIsStart()
    {
        isStart = 0;
    }

    /// <summary>
    /// 领取任务（传递的是数组的任务ID，只领取用户数据中包含的任务）
    /// </summary>
    public void GetTask(int[] aid)
    {
        ProtocolManager.Send(31002, new Ling_achievementUp
        {
            id = aid,
        });
    }

    /// <summary>
    /// 获取当前类型任务
    /// </summary>
    public List<Tasklist> GetTask(int type)
    {
        // The template list is copied before filtering, so the returned list can change without
        // affecting TPLManager's list.
        return new List<Tasklist>(TPLManager.instance.taskTplItems).FindAll(e => e.type == type);
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent<PtAction<Ling_achievementDown>>(31002, _OnGetTaskComplete);
        EventManager.instance.RemoveEventListener<Action>(TaskManager.instance, "UPDATE_TASK", _OnUpdateTask);
    }
}
