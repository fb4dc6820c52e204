/*
 * Runs the arena (PVP) screens in response to notifications. HandleNotification maps each show,
 * hide or update name onto one panel: a show creates the panel from Pool under the 2D UI layer, a
 * hide calls ToClosePanel and drops the reference, and an update is ignored while the panel is
 * closed. Each panel field doubles as the open or closed state, so a repeated show does not create
 * a second copy. Opening the main PVP panel first hides the other open fixed-depth panels, and
 * closing it restores them. Leaving a PVP fight asks PVPProxy for arena data again and reopens the
 * arena screens.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using JZWLEngine.Logic;
using PureMVC.Patterns;
using NetProtocol;
class PVPMediator : Mediator
{
    /// <summary>
    /// Registration key, which PVPModule also uses to remove this mediator; new hides the base
    /// class NAME.
    /// </summary>
    public static new string NAME = "PVPMediator";
    public PVPMediator() : base(NAME)
    { }
    /// <summary>
    /// Each panel field is null while that panel is closed; the SHOW and HIDE cases test and reset
    /// it, so it must be cleared whenever its panel closes.
    /// </summary>
    PVPPanel _pvpPanel;
    PVPRankPanel _pvpRankPanel;
    PVPRewardPanel _pvpRewardPanel;
    PVPPlayerInfoPanel _pvpPlayerInfoPanel;
    PVPNoticePanel _pvpNoticePanel;
    PVPFightRecordPanel _pvpFightRecordPanel;

    /// <summary>
    /// Panels that were active when the PVP panel was created; they are hidden then and reactivated
    /// when it closes, and the field is null outside that span.
    /// </summary>
    List<Panel> _enterShownPanels;
    public override void OnRegister()
    {
        base.OnRegister();
    }
    /// <summary>
    /// Clears every panel reference so that a later registration starts from the null state the
    /// SHOW cases test; no panel is closed here.
    /// </summary>
    public override void OnRemove()
    {
        _pvpPanel = null;
        _pvpRankPanel = null;
        _pvpRewardPanel = null;
        _pvpPlayerInfoPanel = null;
        _pvpNoticePanel = null;
        _pvpFightRecordPanel=null;
    }

    /// <summary>
    /// HandleNotification receives only the names returned here. Matching uses the constants'
    /// string values, so UPADAE_PVP_PANEL_INFO ("UPADAE_PVP_PANEL") is a different notification
    /// from UPDATE_PVP_PANEL, which goes to PVPCmd.
    /// </summary>
    public override System.Collections.Generic.IList<string> ListNotificationInterests()
    {
        var result = new List<string>();
        result.Add(PVPNote.SHOW_PVP_PANEL);
        result.Add(PVPNote.HIDE_PVP_PANEL);
        result.Add(PVPNote.UPADAE_PVP_PANEL_INFO);
        result.Add(PVPNote.UPDATE_PVP_TIMES);


        result.Add(PVPNote.SHOW_PVP_RANK_PANEL);
        result.Add(PVPNote.HIDE_PVP_RANK_PANEL);
        result.Add(PVPNote.UPDATE_PVP_RANK_PANEL);

        result.Add(PVPNote.SHOW_PVP_REWARD_PANEL);
        result.Add(PVPNote.HIDE_PVP_REWARD_PANEL);
        result.Add(PVPNote.UPDATE_PVP_REWARD_PANEL);

        result.Add(PVPNote.SHOW_PVP_PLAYERINFO_PANEL);
        result.Add(PVPNote.HIDE_PVP_PLAYERINFO_PANEL);
        result.Add(PVPNote.UPDATE_PVP_PLAYERINFO_PANEL);

        result.Add(PVPNote.SHOW_PVP_FIGHT_RECORD_PANEL);
        result.Add(PVPNote.HIDE_PVP_FIGHT_RECORD_PANEL);
        result.Add(PVPNote.UPDATE_PVP_FIGHT_RECORD_PANEL);

        result.Add(PVPNote.SHOW_PVP_NOTICE_PANEL);
        result.Add(PVPNote.HIDE_PVP_NOTICE_PANEL);

        result.Add(PVPNote.SHOW_PVP_BUY_NOTICE);


        result.Add(AdvoNodeConst.EXTERNAL_EXIT_DOTA);
        result.Add(PVPNote.MAX_RANK_PANEL);

        result.Add(PVPNote.Get_PLAYER_PET_INFO);

        return result;

    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            //竞技场
            case PVPNote.SHOW_PVP_PANEL:
                // Fetching and hiding other panels happen only on the first show; a repeated SHOW
                // while the panel is open just reactivates it and keeps the earlier snapshot.
                if (_pvpPanel == null)
                {
                    // The snapshot is taken before the PVP panel is fetched, so it holds only
                    // panels that were open beforehand.
                    _HideEnterPanels();
                    var go = Pool.Get("GUI_PVPPanel", Scene.Instance.uiLayer2D);
                    _pvpPanel = go.GetComponent<PVPPanel>();
                }
                _pvpPanel.gameObject.SetActive(true);
                break;
            case PVPNote.HIDE_PVP_PANEL:
                if (_pvpPanel != null)
                {
                    _pvpPanel.ToClosePanel();
                    _pvpPanel = null;
                    // The restore runs only when a panel existed, which pairs it with the snapshot
                    // taken when that panel was created.
                    _ShowEnterPanels();
                }
                break;
            case PVPNote.SHOW_PVP_RANK_PANEL:
                if (_pvpRankPanel == null)
                {

                    var go = Pool.Get("GUI_PVPRankPanel", Scene.Instance.uiLayer2D);
                    _pvpRankPanel = go.GetComponent<PVPRankPanel>();
                }
                break;
            case PVPNote.HIDE_PVP_RANK_PANEL:
                if (_pvpRankPanel != null)
                {
                    _pvpRankPanel.ToClosePanel();
                    _pvpRankPanel = null;
                }
                break;
            case PVPNote.UPDATE_PVP_RANK_PANEL:
                // Nothing is queued, so a closed panel does not see updates sent before it opened.
                if (_pvpRankPanel != null)
                {
                    _pvpRankPanel.UpdateRankPanel();
                }
                break;
            case PVPNote.UPADAE_PVP_PANEL_INFO:
                if (_pvpPanel != null)
                {
                    _pvpPanel.UpdatePVPPanelInfo();
                }
                break;
            case PVPNote.UPDATE_PVP_TIMES:
                if (_pvpPanel != null)
                {
                    _pvpPanel.UpdatePVPTimes();
                }
                break;
            case PVPNote.SHOW_PVP_REWARD_PANEL:
                if (_pvpRewardPanel == null)
                {
                    var go = Pool.Get("GUI_PVPRewardPanel", Scene.Instance.uiLayer2D);
                    _pvpRewardPanel = go.GetComponent<PVPRewardPanel>();
                }
                break;
            case PVPNote.HIDE_PVP_REWARD_PANEL:
                if (_pvpRewardPanel != null)
                {
                    _pvpRewardPanel.ToClosePanel();
                    _pvpRewardPanel = null;
                }
                break;

            case PVPNote.UPDATE_PVP_REWARD_PANEL:
                if (_pvpRewardPanel != null)
                {
                    _pvpRewardPanel.UpdatePVPReward();
                }
                break;

            case PVPNote.SHOW_PVP_PLAYERINFO_PANEL:
                if (_pvpPlayerInfoPanel == null)
                {
                    var go = Pool.Get("GUI_PVPPlayerInfoPanel", Scene.Instance.uiLayer2D);
                    _pvpPlayerInfoPanel = go.GetComponent<PVPPlayerInfoPanel>();
                    // The body is cast with as, so a body that is not a Player_list passes null.
                    // Data is applied only on creation, so a second SHOW while the panel is open
                    // keeps the earlier player.
                    _pvpPlayerInfoPanel.UpdatePlayerInfoPanel(notification.Body as Player_list);
                }
                break;
            case PVPNote.HIDE_PVP_PLAYERINFO_PANEL:
                if (_pvpPlayerInfoPanel != null)
                {
                    _pvpPlayerInfoPanel.ToClosePanel();
                    _pvpPlayerInfoPanel = null;
                }
                break;
            case PVPNote.UPDATE_PVP_PLAYERINFO_PANEL:
                if (_pvpPlayerInfoPanel != null)
                {
                }
                break;
            case PVPNote.SHOW_PVP_NOTICE_PANEL:
                if (_pvpNoticePanel == null)
                {
                    var go = Pool.Get("GUI_PVPNoticePanel", Scene.Instance.uiLayer2D);
                    _pvpNoticePanel = go.GetComponent<PVPNoticePanel>();
                }
                break;
            case PVPNote.HIDE_PVP_NOTICE_PANEL:
                if (_pvpNoticePanel != null)
                {
                    _pvpNoticePanel.ToClosePanel();
                    _pvpNoticePanel = null;
                }
                break;
            // No reference is kept, so every SHOW_PVP_BUY_NOTICE fetches another instance, and
            // this mediator never closes it.
            case PVPNote.SHOW_PVP_BUY_NOTICE:
                {
                    var go = Pool.Get("GUI_PVPBuyNotice", Scene.Instance.uiLayer2D);
                    var pvpLeftTimesTip = go.GetComponent<PVPBuyNoticePanel>();
                    pvpLeftTimesTip.ShowNotice(1);
                }
                break;
            case "EXTERNAL_ENTER_DOTA_SUCCESS":
                if (_pvpPanel != null)
                {
                    Pool.Recycle(_pvpPanel.gameObject);

                }
                break;
            //竞技场战斗记录
            case PVPNote.SHOW_PVP_FIGHT_RECORD_PANEL:
                if (_pvpFightRecordPanel == null)
                {
                    var go = Pool.Get("GUI_PVPFightRecordPanel", Scene.Instance.uiLayer2D);
                    _pvpFightRecordPanel = go.GetComponent<PVPFightRecordPanel>();
                }
                break;
            case PVPNote.HIDE_PVP_FIGHT_RECORD_PANEL:
                if (_pvpFightRecordPanel != null)
                {
                    _pvpFightRecordPanel.ToClosePanel();
                    _pvpFightRecordPanel = null;
                }
                break;
            case PVPNote.UPDATE_PVP_FIGHT_RECORD_PANEL:
                if (_pvpFightRecordPanel != null)
                {
                    _pvpFightRecordPanel.UpdatePVPFightRecordPanel();
                }
                break;

            case AdvoNodeConst.EXTERNAL_EXIT_DOTA:
                // The body must be an object[] whose first element is the fight data; see
                // ExitPVPDota.
                ExitPVPDota(notification.Body as object[]);
                break;
            case PVPNote.MAX_RANK_PANEL:
                // Fetched without keeping a reference, so this mediator has no matching hide case.
                Pool.Get("GUI_RankPanel", Scene.Instance.uiLayer2D);
                break;
            case PVPNote.Get_PLAYER_PET_INFO:
                {
                    // The pet info refresh applies only to an open player info panel.
                    if (_pvpPlayerInfoPanel != null)
                        _pvpPlayerInfoPanel.UpdatePlayerPetInfo();
                }
                break;
        }
    }

    void _HideEnterPanels()
    {
        // activeSelf tests each panel's own flag, not its parents'.
        _enterShownPanels = Panel.allPanelsWithFixDepth
            .FindAll(p => p.gameObject.activeSelf);
        // justHide is set on every panel before any is deactivated, so the flag is already in
        // place when each one is deactivated.
        _enterShownPanels.ForEach(p => p.justHide = true);
        _enterShownPanels.ForEach(p => p.gameObject.SetActive(false));
    }

    void _ShowEnterPanels()
    {
        // Reactivation happens while justHide is still true, and the flag is cleared only
        // afterward, mirroring the hide order; null entries are skipped.
        _enterShownPanels.ForEach(p => { if (p != null) p.gameObject.SetActive(true); });
        _enterShownPanels.ForEach(p => { if (p != null) p.justHide = false; });
        // Cleared so that a later restore does not reuse a stale list.
        _enterShownPanels = null;
    }
    /// <summary>
    /// Only fights of DotaType.PVP are handled, and other exits do nothing. Arena data is requested
    /// again, the PVP panel is reopened and the camera returns to the town. After that, a replay
    /// (replayData set) reopens the fight record panel, while a live fight shows the top-rank panel
    /// once if PVPProxy flagged it.
    /// </summary>
    private void ExitPVPDota(object[] data)
    {
        MutualDotaData dotaData = data[0] as MutualDotaData;
        if (dotaData.type == DotaType.PVP)
        {
            var proxy = Facade.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
            proxy.GetPVPInfo();

            SendNotification(PVPNote.SHOW_PVP_PANEL);
            CameraControl.instance.Change(CameraData.Type.Town);
            if (dotaData.replayData != null)
            {
                SendNotification(PVPNote.SHOW_PVP_FIGHT_RECORD_PANEL);
            }
            else
            {
                if (proxy.isMaxRank)
                {
                    SendNotification(PVPNote.MAX_RANK_PANEL);
                    // Reset so that the top-rank panel is not shown again on the next exit.
                    proxy.isMaxRank = false;
                }
                JZLog.Log("proxy.isFirstWin" + proxy.isFirstWin);
            }
        }
    }
}
