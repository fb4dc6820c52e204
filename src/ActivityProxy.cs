/*
 * PureMVC proxy for activity data. It parses reward strings from the activity reward template into
 * integer lists, caching each string by name. It also sends the request for an activity's level
 * data and forwards BookManager's activity-time event as UPDATE_ACTIVITY_TIME. The cache is
 * created in OnRegister and replaced whenever the reward template updates, so later lookups read
 * fresh rows.
 */
using UnityEngine;
using System.Collections.Generic;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using JZWLEngine.Net.Protocol;

public class ActivityProxy : Proxy
{
    public static string NAME = "ActivityProxy";

    private Dictionary<string , string> _activityDic;

    public ActivityProxy()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        _activityDic = new Dictionary<string,string>();
        EventManager.AddListener(BookManager.instance, ActivityNotes.UPDATE_ACTIVITY_TIME_DATA, _OnUpdateActivityChapter);
        TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.activityRewardTplItems.ToString(), UpdateActivityRewardTpl);
    }

    private void UpdateActivityRewardTpl()
    {
        // Replacing the dictionary drops every cached reward string, so each name is read again
        // from the updated template.
        _activityDic = new Dictionary<string, string>();
    }

    public List<int> GetActivityReward(string name)
    {
        if (!(_activityDic.ContainsKey(name)))
        {
            // name must match a row in the reward template. The row's reward string is stored on
            // the first lookup for that name.
            _activityDic.Add(name, System.Array.Find(TPLManager.instance.activityRewardTplItems, item => item.name == name).reward);
        }
        // The stored reward is a bracketed comma list: "[101,5]" trims to "101,5" and parses to
        // {101, 5}. int.Parse throws if any piece is not a number.
        var rewardList = new List<string>(_activityDic[name].Trim(new char[] { '[', ']' }).Split(','));
        var result = rewardList.ConvertAll<int>(item => int.Parse(item));
        return result;
    }
    #region 屏蔽方法
    public override void OnRemove()
    {
        EventManager.RemoveListener(BookManager.instance, ActivityNotes.UPDATE_ACTIVITY_TIME_DATA, _OnUpdateActivityChapter);
        base.OnRemove();
    }
    #endregion

    /// <summary>
    /// 上传获取活动关卡接口
    /// </summary>
    public void SendToGetActivityLevelData(byte type)
    {
        // The request is sent on protocol id 27000, with the activity type as type_id.
        ProtocolManager.Send(27000, new Get_copy_active_dataUp() { type_id = type });
    }


    private void _OnUpdateActivityChapter(params object[] args)
    {
        SendNotification(ActivityNotes.UPDATE_ACTIVITY_TIME);
    }


}
