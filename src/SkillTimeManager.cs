/*
 * Tracks the player's skill points and the countdown to the next one, working forward from a
 * server snapshot. Init registers two listeners: a successful 64009 reply sends a 64012 request,
 * and the 64012 reply stores the snapshot, buy count and local receipt time. GetTime then works
 * out current values from that snapshot using the VIP level's refill interval.
 */
using System;
using NetProtocol;
using JZWLEngine.Managers;
public class SkillTimeManager
{
    public DateTime dt;
    public int skillPoint;
    public int BuyTimes;
    public Update_timeDown skill = new Update_timeDown();
    public SkillTimeManager()
    {
        if (SkillTimeManager._instance != null)
        {
            JZLog.Log("Please use instance to get SkillTimeManager");
        }
    }

    /// <summary>
    /// The static initializer builds this instance, so any later constructor call logs a warning
    /// but still creates a separate object.
    /// </summary>
    private static SkillTimeManager _instance = new SkillTimeManager();
    public static SkillTimeManager instance
    {
        get { return SkillTimeManager._instance; }
    }

    public void Init()
    {
        ProtocolManager.AddListener<JZWLEngine.Net.Protocol.PtAction<Update_timeDown>>(64012, _OnUpdateTime);
        ProtocolManager.AddListener<JZWLEngine.Net.Protocol.PtAction>(64009, _UpdateSkill);
    }

    void _UpdateSkill(int errCode)
    {
        if (errCode == 0)
        {
            ProtocolManager.instance.SendMessage(64012, (object)null);
        }
    }

    private void _OnUpdateTime(int errCode, Update_timeDown down= null)
    {
        if (errCode == 0)
        {
            JZLog.Log("---------------------------------------------------------------------- Update skill time ");
            skill = down;
            BuyTimes = down.buyTimes;
            // dt records when this snapshot arrived, and GetDiffTime measures elapsed seconds from
            // it.
            dt = TimeManager.instance.GetNowTime();
        }
    }
    //服务器返回的秒与本地时间的差值
    public int GetDiffTime()
    {
        //时间间隔                  //当前时间
        return (int)(TimeManager.instance.GetNowTime() - dt).TotalSeconds;
    }
    public int GetTime()
    {
        //获取时间间隔 从而判断现在的技能点这样写是因为防止切后台的时候出现错误可能还会计算错误
        skillPoint = GetDiffTime() / TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].skill_time_interval + skill.point;

        // Seconds left until the next point. Example: interval 300, skill.time 100, point 2, 250 s
        // elapsed gives time -150, so skillPoint becomes 3 and 150 is returned.
        int time = skill.time - GetDiffTime() % TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].skill_time_interval;
        //第一种情况当前技能点加一的等待时间比计算的时间间隔小来增加技能点
        if (time < 0)
        {
            skillPoint++;

            if (skillPoint > TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_skill_pots)
            {
                skillPoint = TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_skill_pots;
            }
            return TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].skill_time_interval - UnityEngine.Mathf.Abs(time);
        }
        //第二种情况递增技能点
        else
        {
            if (skillPoint > TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_skill_pots)
            {
                skillPoint = TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_skill_pots;
            }
            return time;
        }
    }
}
