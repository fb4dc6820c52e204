using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using JZWLEngine.Managers;

/// <summary>
/// The guild's member list or, for officers, its applier list ("GUI_GuildMemberListPanel"). The
/// opener hides itself while this is shown; closing shows the parent main view again and clears
/// its reference, so the next open takes a fresh panel.
/// </summary>
public class GuildMemberPanel : Panel
{
    public UILabel title;
    public UIButton closeBtn;
    public UIButton refuseAllBtn;
    public Phalanx content;

    private bool _isApplierList = false;

    private GuildMainView _parent;

    public GuildMainView parent
    {
        get { return _parent; }
        set { _parent = value; }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(refuseAllBtn).onClick += _OnClickRefuseAll;
        // Both lists are listened for; each handler only acts while its list is the one shown.
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", _OnUpdateMembers);
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_APPLIED_MEMEBER_DATA", _OnUpdateAppliers);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(refuseAllBtn).onClick -= _OnClickRefuseAll;
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", _OnUpdateMembers);
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_APPLIED_MEMEBER_DATA", _OnUpdateAppliers);
        if (_parent != null)
        {
            _parent.gameObject.SetActive(true);
            _parent.guildMemberPanel = null;
            _parent = null;
        }
    }

    #region 列表
    /// <summary>
    /// Shows the members held by GuildManager at once and asks the server for a fresh list.
    /// </summary>
    public void UpdateGuildMemberList()
    {
        _isApplierList = false;
        title.text = OTManager.Get("guild_member_list");
        refuseAllBtn.gameObject.SetActive(false);
        _ShowMembers();
        Facade.Instance.SendNotification("GUILD_MEMEBERS", GuildManager.instance.oneselfData.guildId);
    }

    /// <summary>
    /// Empties the list and asks for the appliers; they are shown when APPLIED_MEMBER_DATA comes
    /// back as the GUILD_APPLIED_MEMEBER_DATA event.
    /// </summary>
    public void UpdateGuildApplierList()
    {
        _isApplierList = true;
        title.text = OTManager.Get("guild_applier_list");
        refuseAllBtn.gameObject.SetActive(true);
        content.Reset(0, 1, 0);
        Facade.Instance.SendNotification("GET_APPLIED_MEMBER");
    }

    void _OnUpdateMembers(params object[] args)
    {
        if (!_isApplierList)
        {
            _ShowMembers();
        }
    }

    /// <summary>
    /// args[0] is a list of rows { id, name, level, power }, as GuildProxy builds them.
    /// </summary>
    void _OnUpdateAppliers(params object[] args)
    {
        if (!_isApplierList)
        {
            return;
        }
        List<object[]> rows = args[0] as List<object[]>;
        content.Reset(rows.Count, 1, rows.Count);
        for (int i = 0; i < content.items.Count; i++)
        {
            object[] row = rows[i];
            Get_guild_memberDown applier = new Get_guild_memberDown
            {
                player_id = (long)row[0],
                player_name = (string)row[1],
                player_lv = (int)row[2],
                player_power = (int)row[3]
            };
            content.Get<GuildMemberItem>(i).MemberInfo(applier, (int)GuildManager.GuildMemberInfoType.GUILD_APPLIER);
        }
    }

    /// <summary>
    /// Rows of GuildManager.MemberData: 0 office, 1 id, 2 name, 3 level, 4 power, 5 icon, 6 vip.
    /// </summary>
    void _ShowMembers()
    {
        List<object[]> rows = GuildManager.instance.MemberData;
        content.Reset(rows.Count, 1, rows.Count);
        for (int i = 0; i < content.items.Count; i++)
        {
            object[] row = rows[i];
            Get_guild_memberDown member = new Get_guild_memberDown
            {
                office = (byte)row[0],
                player_id = (long)row[1],
                player_name = (string)row[2],
                player_lv = (int)row[3],
                player_power = (int)row[4],
                player_icon = (int)row[5],
                player_vip = (int)row[6]
            };
            content.Get<GuildMemberItem>(i).MemberInfo(member, (int)GuildManager.GuildMemberInfoType.GUILD_MEMBER);
        }
    }
    #endregion

    #region 按钮
    void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    /// <summary>
    /// Refuses every applier after a confirm (id 0 sends an empty id list), then asks for the
    /// appliers again.
    /// </summary>
    void _OnClickRefuseAll(GameObject go)
    {
        Audio.PlayClickOk();
        GameObject alertGui = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
        alertGui.GetComponent<Alert>().SetAlertInfo(OTManager.Get("guild_if_refuse_all_appliers"), () =>
        {
            Facade.Instance.SendNotification("REFUSAL_GUILD_MEMBER", 0L);
            Facade.Instance.SendNotification("GET_APPLIED_MEMBER");
        }, null);
    }
    #endregion
}
