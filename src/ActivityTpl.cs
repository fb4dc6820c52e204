using UnityEngine;

/// <summary>
/// The new activities and their reward tiers.
/// </summary>
public class ActivityTpl : ScriptableObject
{
    public Activity[] tpls;
}

[System.Serializable]
public class Activity
{
    public int activityId;
    public string activityName;
    public string activityDesc;
    public string conditionDesc;
    public string progressDesc;         //{0}为当前进度
    /// <summary>
    /// 3 numbers give a date, 4 a time counted from the server's opening.
    /// </summary>
    public int[] startTime;
    public int[] endTime;
    public int rewardsType;             //1,4,6可领取
    public string rewardsDesc;          //{0}为档位进度
    public Rewards[] rewards;

    [System.Serializable]
    public class Rewards
    {
        public int progress;
        public GoodsSpec[] items;
    }
}
