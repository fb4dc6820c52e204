using UnityEngine;
using PureMVC.Interfaces;

/// <summary>
/// Note names shared by the task screen; each constant equals its own name, so string literals sent
/// elsewhere still match.
/// </summary>
public class TaskNotes
{
    /// <summary>
    /// 显示任务界面
    /// </summary>
    public const string SHOW_TASK_PANEL = "SHOW_TASK_PANEL";
    /// <summary>
    /// 隐藏任务界面
    /// </summary>
    public const string HIDE_TASK_PANEL = "HIDE_TASK_PANEL";
    /// <summary>
    /// 显示行动界面
    /// </summary>
    public const string SHOW_ACTION_PANEL = "SHOW_ACTION_PANEL";
    /// <summary>
    /// 隐藏行动界面
    /// </summary>
    public const string HIDE_ACTION_PANEL = "HIDE_ACTION_PANEL";
    /// <summary>
    /// 更新任务
    /// </summary>
    public const string UPDATE_TASK = "UPDATE_TASK";
    /// <summary>
    /// 领取任务
    /// </summary>
    public const string GET_TASK = "GET_TASK";
    /// <summary>
    /// 领取所有任务
    /// </summary>
    public const string GET_ALL_TASK = "GET_ALL_TASK";
    /// <summary>
    /// 获取当前可领取任务的总和
    /// </summary>
    public const string GET_SUM = "GET_SUM";
    /// <summary>
    /// 跳转战斗界面
    /// </summary>
    public const string TASK_GOTO = "TASK_GOTO";
    /// <summary>
    /// 跳转PVE战斗界面
    /// </summary>
    public const string TASK_GOTO_PVE = "TASK_GOTO_PVE";
    /// <summary>
    /// 隐藏任务目标界面
    /// </summary>
    public const string TASK_HIDE_TARGET_PANEL = "TASK_HIDE_TARGET_PANEL";
}
