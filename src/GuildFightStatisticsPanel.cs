/*
 * Lists guild battle reports, newest first. Opening the panel requests FIGHT_STATISTICS, and
 * GuildFightPanel forwards the returned array to UpdateContent. The parent's buff effects stay
 * hidden while the panel is open; _Dispose restores them and clears both back references.
 */
using System;
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 公会战战斗快报
/// </summary>
public class GuildFightStatisticsPanel : Panel
{
    public UIButton closeBtn;
    public PhalanxBox content;
    private GuildFightPanel _parent;

    public GuildFightPanel parent
    {
        // Assigning a parent immediately hides that panel's buff effects.
        set
        {
            _parent = value;
            _parent.DeActivateBuffEffects();
        }
        get
        {
            return _parent;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += OnClosePanel;

        Facade.Instance.SendNotification("FIGHT_STATISTICS");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= OnClosePanel;

        // Restoring the effects and nulling the parent's statisticPanel lets the parent resume
        // buff updates and stop forwarding data here.
        if (_parent != null)
        {
            _parent.ActivateBuffEffects();
            _parent.statisticPanel = null;
            _parent = null;
        }
    }

    /// <summary>
    /// 填充一次数据
    /// </summary>
    /// <param name="data"></param>
    public void UpdateContent(Guild_fight_statistics[] data)
    {
        //按照 战报时间 倒序排序
        Array.Sort(data, new Comparison<Guild_fight_statistics>((a, b) => { return (-a.video_time_stamp).CompareTo(-b.video_time_stamp); }));
        // The reports have been sorted by descending timestamp by negating both values; for
        // example, 100, 300, 200 become 300, 200, 100. One row is then filled per report, in that
        // order.
        content.Reset(data.Length, 1, data.Length + 1);
        for (int i = 0; i < data.Length; i++)
        {
            GuildFightStatisticsItem item = content.Get(i).GetComponent<GuildFightStatisticsItem>();
            item.ItemData(data[i]);
        }
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    private void OnClosePanel(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }
}
