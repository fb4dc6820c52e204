/*
 * Groups TurnChapter entries under a DotaType, a name and per-day descriptions. Each serializable
 * TurnChapter holds its open days, activity type, level limit and list of turns.
 */
using UnityEngine;

using System.Collections.Generic;

public class TurnChapters : ScriptableObject
{
    public DotaType type;
    public string name;
    public List<string> dayDes = new List<string>();
    public List<TurnChapter> chapters;
}

[System.Serializable]
public class TurnChapter
{
    // 在什么时间段开启
    [SerializeField]
    public List<Week> openDay;

    public ActivityType activityType;
    public string name;

    public int levelLimit;
    public List<Turn> turns;
}
