/*
 * Drives the guild screens. On registration it hides every visible fixed-depth panel, subscribes
 * to the player's own guild info event, and opens either the guild main view or the enter panel,
 * depending on whether the player has a guild. Facade notifications are then routed to whichever
 * of those two views is held, or re-dispatched through EventManager. The two view fields are the
 * shared state: each is non-null only while its pooled object is out, and the show and hide
 * helpers keep that pairing. On removal the listener is dropped and the panels hidden at
 * registration are reactivated.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;


/// <summary>
/// 公会模块Mediator
/// </summary>
public class GuildMediator : Mediator
{
    // 公会主界面
    private GuildMainView guildMainView;

    // 公会进入界面
    private GuildEnterPanel guildEnterPanel;

    public static string NAME = "GuildMediator";

    public GuildMediator() : base(NAME)
    {

    }

    public override void OnRegister()
    {
        // The snapshot is taken before any guild view is created, which keeps guild views out of
        // the list that OnRemove reactivates.
        _HideEnterPanels();
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_ONESELF_INFO", OnUpdateOneselfInfo);
        _ShowGuildEntry();
    }

    /// <summary>
    /// Filled by _HideEnterPanels and consumed, then cleared, by _ShowEnterPanels, so the two must
    /// run in that order, as OnRegister and OnRemove do.
    /// </summary>
    private List<Panel> _enterShownPanels;
    private void _HideEnterPanels()
    {
        // Null entries and panels that are already inactive are skipped, so only panels the player
        // could see are restored later.
        _enterShownPanels = Panel.allPanelsWithFixDepth.FindAll(p => p != null && p.gameObject.activeSelf);
        _enterShownPanels.ForEach(p => p.justHide = true);
        _enterShownPanels.ForEach(p => p.gameObject.SetActive(false));
    }

    private void _ShowEnterPanels()
    {
        foreach (Panel p in _enterShownPanels)
        {
            // A captured panel may have been destroyed while the guild UI was open, and Unity's
            // overloaded null check catches that.
            if (p != null)
            {
                p.gameObject.SetActive(true);
                // justHide is cleared after reactivation, which reverses the order used when
                // hiding.
                p.justHide = false;
            }
        }
        _enterShownPanels = null;
    }

    public override void OnRemove()
    {
        // Uses the same target, event name and handler as the AddEventListener call in OnRegister.
        EventManager.instance.RemoveEventListener(GuildManager.instance,"GUILD_UPDATE_ONESELF_INFO", OnUpdateOneselfInfo);
        _ShowEnterPanels();
    }

    
    // 根据玩家是否有公会 有：展示公会主界面 无：展示公会创建界面
    private void OnUpdateOneselfInfo(params object[] args)
    {
        // Hides the view that is no longer needed before showing the other. Each show helper
        // creates its view only when the field is null, so repeated updates with an unchanged
        // membership create no duplicates.
        if (GuildManager.instance.IsHaveGuild)
        {
            _HideGuildCreatePanel();
            _ShowGuildMainView(); 
        }
        else
        {
            _HideMainView();
            _ShowGuildCreatePanel();
        }
    }

    // 进入公会
    private void _ShowGuildEntry()
    {
        // Unlike OnUpdateOneselfInfo, nothing is hidden here, so a view that is already showing
        // stays open.
        if (GuildManager.instance.isHaveGuild)
        {
            _ShowGuildMainView();
        }
        else
        {
            _ShowGuildCreatePanel();
        }
    }

    // 展现公会主界面
    private void _ShowGuildMainView()
    {
        if (guildMainView == null)
        {
            // The view is fetched from the pool onto uiLayer2D only when none is held, so calling
            // twice leaves a single instance.
            GameObject go = Pool.Get("GUI_GuildMainView", Scene.Instance.uiLayer2D);
            guildMainView = go.GetComponent<GuildMainView>();
        }
    }

    // 展现公会创建界面
    private void _ShowGuildCreatePanel()
    {
        if (guildEnterPanel == null)
        {
            GameObject go = Pool.Get("GUI_GuildEnterPanel", Scene.Instance.uiLayer2D);
            guildEnterPanel = go.GetComponent<GuildEnterPanel>();
        }
    }

    // 隐藏公会创建界面
    private void _HideGuildCreatePanel()
    {
        if (guildEnterPanel != null)
        {
            // Recycling returns the object to the pool, and clearing the field makes the next show
            // fetch an instance again.
            Pool.Recycle(guildEnterPanel.gameObject);
            guildEnterPanel = null;
        }
    }

    // 当关闭EnterPanel
    private void OnCloseEnterPanel(GameObject go)
    {
        ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
    }

    // 公会内部玩家信息
    private void _ShowGuildMemberInfo(NetProtocol.Guild_player_infoDown down)
    {
        // This panel is not kept in a field, so every call fetches a new pooled object, and
        // _HideMainView does not close it.
        GameObject go = Pool.Get("GUI_GuildMemberInfo", Scene.Instance.uiLayer2D);
        go.GetComponent<GuildMemberInfoPanel>().UpdateContent(down);
    }

    // 隐藏公会主界面
    private void _HideMainView()
    {
        if (guildMainView != null)
        {
            // The field is cleared only after HideAll, the HIDE_SHOP notification and ToClosePanel
            // have run; later notifications then skip the view.
            guildMainView.HideAll();
            this.SendNotification("HIDE_SHOP");
            guildMainView.ToClosePanel();
            guildMainView = null;
        }
    }

    // 更新公会战力
    private void _UpdateGuildPower()
    {
        // Power updates that arrive while no main view is open are dropped.
        if (guildMainView != null)
        {
            guildMainView.UpdatePower();
        }
    }

    // 公会战结束
    private void _AfterGuildFight()
    {
        // HIDE_GUILD_MAIN_VIEW_WHEN_FIGHT nulled the main view before the fight, so this call
        // recreates the correct view.
        _ShowGuildEntry();
    }

    private void _ShowGuildFightPanel()
    {
        if (guildMainView != null)
        {
            guildMainView.ShowGuildFightPanel();
        }
    }

    /// <summary>
    /// PureMVC delivers to HandleNotification only the names returned here, so a new case in the
    /// switch needs its name added too. The two literal DOTA names are shared with code outside the
    /// guild module.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> notes = new List<string>();
        notes.Add(GuildNotes.SHOW_ALL_GUILD_LIST);  //显示所有的公会
        notes.Add(GuildNotes.JOIN_GUILD_SUCCESS);                // 申请加入公会成功
        notes.Add(GuildNotes.JOIN_GUILD_FAILED);                // 申请加入公会失败
        notes.Add(GuildNotes.CANEL_JOIN_GUILD_SUCCESS);        // 取消加入公会成功
        notes.Add(GuildNotes.APPLIED_GUILDS_DATA);                //返回别人申请的暂时在公会内的玩家
        notes.Add(GuildNotes.APPLIED_MEMBER_DATA);                //返回可以邀请加入的玩家
        notes.Add(GuildNotes.QUIT_GUILD_SUCCESS);                //退出公会成功
        notes.Add(GuildNotes.GUILD_FIGHT_INFO_DATA);            // 返回公会战信息
        notes.Add("EXTERNAL_ENTER_DOTA_SUCCESS");        // 进入DOTA成功
        notes.Add(GuildNotes.GUILD_RANK_DATA);                   // 返回公会排行
        notes.Add(GuildNotes.GUILD_PLAYER_RANK_DATA);           // 返回公会内部排行
        notes.Add(GuildNotes.FIGHT_STATISTICS_DATA);            // 返回战况
        notes.Add(GuildNotes.HIDE_GUILD_MAIN_VIEW);             // 隐藏公会主界面
        notes.Add(GuildNotes.HIDE_GUILD_MAIN_VIEW_WHEN_FIGHT);  // 战斗开始后隐藏公会主界面
        notes.Add(GuildNotes.UPDATE_GUILD_POWER);               // 更新强者力量
        notes.Add(GuildNotes.GEI_GUILD_PLAYER_INFO);            // 工会内部玩家信息返回
        notes.Add(GuildNotes.BE_REMOVED_FROM_GUILD);            // 被公会管理请出
        notes.Add("EXTERNAL_EXIT_DOTA");                           // 退出DOTA
        return notes;
    }

    public override void HandleNotification(INotification notification)
    {

        switch (notification.Name)
        {
			case GuildNotes.SHOW_ALL_GUILD_LIST:
                //展现工会列表界面
               if( null != guildEnterPanel)
               {
                    // Body is cast with as, so a body of another type reaches InitGuildList as
                    // null.
                    guildEnterPanel.InitGuildList(notification.Body as List<NetProtocol.Search_guildDown>);    
                }
			break;
             case GuildNotes.JOIN_GUILD_SUCCESS:
                if(null!= guildEnterPanel)
                {
                    guildEnterPanel.JoinComplete();
                }
                break;
             case GuildNotes.JOIN_GUILD_FAILED:
                if(null!= guildEnterPanel)
                {
                    guildEnterPanel.JoinFailed();
                }
                break;
            case GuildNotes.CANEL_JOIN_GUILD_SUCCESS:
                if(null != guildEnterPanel)
                {
                    guildEnterPanel.CancelJoinComplete();
                }
                break;
            case GuildNotes.GEI_GUILD_PLAYER_INFO:
                _ShowGuildMemberInfo(notification.Body as NetProtocol.Guild_player_infoDown);
                break;
            case GuildNotes.APPLIED_GUILDS_DATA:
                if(null != guildEnterPanel)
                {
                    guildEnterPanel.ApplayingGuild(notification.Body as List<long>);
                }
                break;
            case GuildNotes.APPLIED_MEMBER_DATA:
                // Re-dispatched on GuildManager.instance, the same target that OnRegister listens
                // on.
                EventManager.instance.DispatchEvent(GuildManager.instance ,"GUILD_APPLIED_MEMEBER_DATA", notification.Body as List<object[]>);
                break;
            case GuildNotes.QUIT_GUILD_SUCCESS:
            // Quitting and being removed share one path: the main view closes, then the module
            // itself is removed.
            case GuildNotes.BE_REMOVED_FROM_GUILD:
                _HideMainView();
                ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
                break;
            case GuildNotes.GUILD_FIGHT_INFO_DATA:
                if (null != guildMainView)
                {
                    // Fight info is shown only while the main view is open.
                    guildMainView.ShowGuildFightPanel();
                    guildMainView.UpgradeGuildFight(notification.Body as NetProtocol.Guild_fight_infoDown);
                }
                
                break;
            case "EXTERNAL_ENTER_DOTA_SUCCESS":
                // GUILD_FIGHT_REWARD is mapped to GuildFightRewardCmd in GuildModule.
                SendNotification(GuildNotes.GUILD_FIGHT_REWARD);
                break;
            case GuildNotes.GUILD_RANK_DATA:
                // Unlike the applied member data, this event is dispatched with
                // EventManager.instance as its target.
                EventManager.instance.DispatchEvent(EventManager.instance, "GUILD_RANK",notification.Body as NetProtocol.Guild_rankDown[]);
                break;
            case GuildNotes.GUILD_PLAYER_RANK_DATA:
                JZLog.Log("Received GuildPlayerRankData");
                // The rank panel is found by type among all panels; if none is open, the data is
                // dropped.
                GuildPlayerRankPanel panel = Panel.allPanels.Find(p => p is GuildPlayerRankPanel) as GuildPlayerRankPanel;
                if (panel != null)
                {
                    panel.ShowRank(notification.Body as NetProtocol.Guild_player_rankDown[]);
                }
                break;
            case GuildNotes.FIGHT_STATISTICS_DATA:
                guildMainView.UpdateFightStatisticsContent(notification.Body as NetProtocol.Guild_fight_statistics[]);
                break;
            case GuildNotes.HIDE_GUILD_MAIN_VIEW:
                _HideMainView();
                ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
                // Besides closing the module, this tells the task system to hide its target panel
                // for GotoCmd.Type.Guild.
                SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Guild);
                break;
            case GuildNotes.HIDE_GUILD_MAIN_VIEW_WHEN_FIGHT:
                // The module stays registered here, unlike HIDE_GUILD_MAIN_VIEW, so this mediator
                // is still present to handle EXTERNAL_EXIT_DOTA after the fight.
                GuildProxy.isWaitingForFightInfo = true;
                _HideMainView();
                break;
            case GuildNotes.UPDATE_GUILD_POWER:
                _UpdateGuildPower();
                break;
            case "EXTERNAL_EXIT_DOTA":
                // Body is expected to be an object[] with MutualDotaData at index 0. Only a
                // GuildDota exit re-enters the guild, requests fight info and switches the camera
                // to Town.
                object[] datas = notification.Body as object[];
                MutualDotaData dotaData = datas[0] as MutualDotaData;
                if( dotaData.type == DotaType.GuildDota )
                {
                    _AfterGuildFight();
                    SendNotification(GuildNotes.GUILD_FIGHT_INFO);
                    CameraControl.instance.Change(CameraData.Type.Town);
                }
                
                break;
        }
    }

}
