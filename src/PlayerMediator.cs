/*
 * Opens and closes the player detail panel and the icon, name and name-payment panels in response
 * to PlayerNote notifications. It keeps one reference per panel: a show note creates the panel
 * from the pool only when its field is null, and a hide note closes the panel and clears the
 * field. It also refreshes the detail panel when GuildManager reports a change to the player's own
 * guild info.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using JZWLEngine.Managers;
using JZWLEngine;

public class PlayerMediator : Mediator
{
    public static string NAME = "PlayerMediator";

    //玩家详细属性面板
    private PlayerPanel _playerPanel = null;

    //玩家头像修改面板
    private PlayerMotifyIconPanel _playerMotifyIconPanel = null;

    //玩家名称修改面板
    private PlayerMotifyNamePanel _playerMotifyNamePanel = null;

    //玩家名称价格支付面板
    private PlayerMotifyNameChargePanel _playerMotifyNameChargePanel = null;

    public override void OnRegister()
    {
        // Refreshes the detail panel when the player's guild info changes; see
        // OnUpdatePlayerPanel.
        EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.GUILD_UPDATE_ONESELF_INFO, OnUpdatePlayerPanel, false);
    }

    private void OnUpdatePlayerPanel(params object[] args)
    {
        // Refreshes only when the player is in a guild and the detail panel is open.
        if (GuildManager.instance.isHaveGuild && _playerPanel != null)
        {
            _playerPanel.UpdatePlayerPanel();
        }
    }

    public PlayerMediator()
        : base(NAME)
    {

    }

    public override void OnRemove()
    {
        // Only clears the references and does not close any panel that is still open.
        _playerPanel = null;
        _playerMotifyIconPanel = null;
        _playerMotifyNamePanel = null;
        _playerMotifyNameChargePanel = null;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notes = new List<string>();

        notes.Add(PlayerNote.SHOW_PLAYER_PANEL);
        notes.Add(PlayerNote.HIDE_PLAYER_PANEL);

        notes.Add(PlayerNote.UPDATE_PLAYER_PANEL);

        notes.Add(PlayerNote.SHOW_MOTIFY_PLAYERICON_PANEL);
        notes.Add(PlayerNote.HIDE_MOTIFY_PLAYERICON_PANEL);

        // The two MOTIFY notes match no case in HandleNotification; PlayerCmd, registered by
        // PlayerModule, does the work for them.
        notes.Add(PlayerNote.MOTIFY_PLAYERNAME);
        notes.Add(PlayerNote.MOTIFY_PLAYERICON);

        notes.Add(PlayerNote.SHOW_MOTIFY_PLAYERNAME_PANEL);
        notes.Add(PlayerNote.HIDE_MOTIFY_PLAYERNAME_PANEL);

        notes.Add(PlayerNote.SHOW_MOTIFY_PLAYERNAME_CHARGE_PANEL);
        notes.Add(PlayerNote.HIDE_MOTIFY_PLAYERNAME_CHARGE_PANEL);


        return notes;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            //显示玩家属性面板
            case PlayerNote.SHOW_PLAYER_PANEL:
                // The null check keeps repeated show notes from creating a second panel; the first
                // show also fills the panel at once.
                if (_playerPanel == null)
                {
                    _playerPanel = Pool.Get("GUI_PlayerPanel", Scene.Instance.uiLayer2D).GetComponent<PlayerPanel>();
                    _playerPanel.UpdatePlayerPanel();
                }
                break;
            //隐藏玩家属性面板
            case PlayerNote.HIDE_PLAYER_PANEL:
                if (_playerPanel != null)
                {
                    // The field is cleared after closing, so the next show note creates a fresh
                    // panel from the pool.
                    _playerPanel.ToClosePanel();
                    _playerPanel = null;
                }
                break;
            //更新玩家属性面板
            case PlayerNote.UPDATE_PLAYER_PANEL:
                // Ignored while the panel is closed, so proxy updates cost nothing when no panel
                // is shown.
                if (_playerPanel != null)
                {
                    _playerPanel.UpdatePlayerPanel();
                }
                break;
            //显示玩家修改头像面板
            case PlayerNote.SHOW_MOTIFY_PLAYERICON_PANEL:
                if (_playerMotifyIconPanel == null)
                {
                    _playerMotifyIconPanel = Pool.Get("GUI_PlayerMotifyIconPanel", Scene.Instance.uiLayer2D).GetComponent<PlayerMotifyIconPanel>();
                }
                break;
            //隐藏玩家修改头像面板
            case PlayerNote.HIDE_MOTIFY_PLAYERICON_PANEL:
                if (_playerMotifyIconPanel != null)
                {
                    _playerMotifyIconPanel.ToClosePanel();
                    _playerMotifyIconPanel = null;
                }
                break;
            //显示玩家修改昵称面板
            case PlayerNote.SHOW_MOTIFY_PLAYERNAME_PANEL:
                if (_playerMotifyNamePanel == null)
                {
                    _playerMotifyNamePanel = Pool.Get("GUI_PlayerMotifyNamePanel", Scene.Instance.uiLayer2D).GetComponent<PlayerMotifyNamePanel>();
                }
                break;
            //隐藏玩家修改昵称面板
            case PlayerNote.HIDE_MOTIFY_PLAYERNAME_PANEL:
                if (_playerMotifyNamePanel != null)
                {
                    _playerMotifyNamePanel.ToClosePanel();
                    _playerMotifyNamePanel = null;
                }
                break;
            //显示玩家修改昵称钻石支付面板
            case PlayerNote.SHOW_MOTIFY_PLAYERNAME_CHARGE_PANEL:
                if (_playerMotifyNameChargePanel == null)
                {
                    _playerMotifyNameChargePanel = Pool.Get("GUI_PlayerMotifyNameChargePanel", Scene.Instance.uiLayer2D).GetComponent<PlayerMotifyNameChargePanel>();
                }
                break;
            //隐藏玩家修改昵称钻石支付面板
            case PlayerNote.HIDE_MOTIFY_PLAYERNAME_CHARGE_PANEL:
                if (_playerMotifyNameChargePanel != null)
                {
                    _playerMotifyNameChargePanel.ToClosePanel();
                    _playerMotifyNameChargePanel = null;
                }
                break;
            default:
                break;
        }
    }
}
