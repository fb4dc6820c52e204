/*
 * Keeps the client's list of running activities in step with the server and tells listeners when
 * it changes. Init creates the list and routes protocol 35001 to a handler that rebuilds the whole
 * list, and 35002 to one that merges changed records into it. Both handlers copy each server
 * record into a GoingActivity stamped with the time the message arrived, sort the list by id and
 * dispatch EVENT_UPDATE_NEW_ACTIVITY. GetActivity reads that shared list and GetActivityCfg looks
 * up static activity data in the template table, so Init has to run before either is used.
 */
using System;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using System.Collections.Generic;
using UnityEngine;


public class NewActivityManager
{
    public const string EVENT_UPDATE_NEW_ACTIVITY = "EVENT_UPDATE_NEW_ACTIVITY";

    /// <summary>
    /// The static field below runs this constructor once while _instance is still null; any later
    /// direct construction throws, so the shared object is reached through instance.
    /// </summary>
    public NewActivityManager()
    {
        if (_instance != null)
        {
            throw new UnityException("Error: Please use instance to get NewActivityManger.");
        }
    }

    private static NewActivityManager _instance = new NewActivityManager();
    /// <summary>
    /// Kept in ascending id order after each handler runs; null until Init creates it.
    /// </summary>
    private List<GoingActivity> _activityList;

    //活动满足状态
    private enum ActivityStatus
    {
        INIT = 0,           //活动暂不满足
        PRE_TRIGGER = 1,    //前置活动已经完成，可以触发活动
        GOING = 2,          //活动正在进行中,积分等奖励可领取
        ALL_CONTENT_FINISHED = 3,  //积分等一般奖励已经完成，但是还有等到活动结束才能领取的奖励(排行奖励)
        /// <summary>
        /// FINISHED is the one value the handlers compare against: an incremental update with this
        /// status removes the activity instead of storing it.
        /// </summary>
        FINISHED = 4,       //活动已经完成
    }


    public class GoingActivity
    {
        public int id;                          //活动id
        public byte status;                     //活动状态
        public int progress;                   //活动进度
        public int leftSeconds;               //剩余时间(秒)
        public List<int> pickedRewards;       //已获得的奖励
        /// <summary>
        /// Filled with TimeManager.GetTimeInterval(0) when the message was handled; every entry
        /// built from one message gets the same value.
        /// </summary>
        public int receivedSeconds;            //获得数据的时间(活动可能实时改变)
    }

    public List<GoingActivity> activityList
    {
        get { return _activityList; }
        set { _activityList = value; }
    }

    public static NewActivityManager instance
    {
        get { return _instance; }
    }

    public void Init()
    {
        activityList = new List<GoingActivity>();

        ProtocolManager.AddListener<PtAction<UpdateActivityDown[]>>(35001, _OnActivityListDown);
        ProtocolManager.AddListener<PtAction<UpdateActivityDown[]>>(35002, _OnUpdateActivityDown);

        _InitTpl();
    }

    public Activity GetActivityCfg(int id)
    {
        // Scans the template array for the first entry whose activityId matches; Array.Find yields
        // the type's default value, null for a reference type, when none does.
        return Array.Find(TPLManager.instance.newActivityTplItems, m => m.activityId == id);
    }

    public GoingActivity GetActivity(int id)
    {
        // Returns null when no record with that id has arrived, or when a 35002 update with status
        // FINISHED removed it.
        return activityList.Find(e => e.id == id);
    }

    private void _InitTpl()
    {

    }

    private void _OnActivityListDown(int errCode, UpdateActivityDown[] downs)
    {
        if (errCode == 0)
        {
            // A full list replaces everything held before, and entries of every status are kept
            // here, FINISHED included.
            activityList.Clear();
            // Read once so all entries from this message share the same receivedSeconds.
            int recvedSec = (int)TimeManager.instance.GetTimeInterval(0);
            foreach (UpdateActivityDown down in downs)
            {
                // Reward ids go into a fresh list, so the stored activity does not share the
                // message's collection.
                List<int> pickedRewards = new List<int>();
                foreach (int id in down.pickedRewards)
                {
                    pickedRewards.Add(id);
                }
                activityList.Add(new GoingActivity()
                {
                    id = down.id,
                    leftSeconds = down.leftSeconds,
                    pickedRewards = pickedRewards,
                    progress = down.progress,
                    status = down.status,
                    receivedSeconds = recvedSec
                });
            }
            
            activityList.Sort((e1, e2) => e1.id.CompareTo(e2.id));
            // Fires only on success; with a non-zero errCode the list is left untouched and no
            // event is sent.
            EventManager.instance.DispatchEvent(instance, EVENT_UPDATE_NEW_ACTIVITY);
        }
    }

    private void _OnUpdateActivityDown(int errcode, UpdateActivityDown[] downs)
    {
        if (errcode == 0)
        {
            int recvedSec = (int)TimeManager.instance.GetTimeInterval(0);
            foreach (UpdateActivityDown down in downs)
            {
                // An existing id is removed and rebuilt from the new record, or just removed if
                // its status is FINISHED (4); an unknown id is added unless FINISHED. Example:
                // list ids 3 and 7, update carries id 7 with status 4 and id 5 with status 2, so 7
                // is dropped, 5 added, and after sorting the list is 3, 5.
                if (activityList.Exists(m => m.id == down.id))
                {
                    activityList.RemoveAll(m => m.id == down.id);
                    if (down.status != (byte)ActivityStatus.FINISHED)
                    {
                        List<int> pickedRewards = new List<int>();
                        foreach (int id in down.pickedRewards)
                        {
                            pickedRewards.Add(id);
                        }
                        activityList.Add(new GoingActivity()
                        {
                            id = down.id,
                            leftSeconds = down.leftSeconds,
                            pickedRewards = pickedRewards,
                            progress = down.progress,
                            status = down.status,
                            receivedSeconds = recvedSec
                        });
                    }
                }
                else if (down.status != (byte)ActivityStatus.FINISHED)
                {
                    List<int> pickedRewards = new List<int>();
                    foreach (int id in down.pickedRewards)
                    {
                        pickedRewards.Add(id);
                    }
                    activityList.Add(new GoingActivity()
                    {
                        id = down.id,
                        leftSeconds = down.leftSeconds,
                        pickedRewards = pickedRewards,
                        progress = down.progress,
                        status = down.status,
                        receivedSeconds = recvedSec
                    });
                }
            }

            activityList.Sort((e1, e2) => e1.id.CompareTo(e2.id));
            EventManager.instance.DispatchEvent(instance, EVENT_UPDATE_NEW_ACTIVITY);
        }
    }
}
