/*
 * Opens and closes the expedition panels in answer to notifications. Each panel kind has one
 * reference. A show builds the panel from Pool only while that reference is null, so repeated
 * shows are ignored, and some panels are filled straight away. A hide calls ToClosePanel and
 * clears the reference, so the next show builds a fresh panel. It also reopens the main panel with
 * the town camera when an expedition battle exits, and puts up a confirm alert before a reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using NetProtocol;
public class ExpeditionMediator : Mediator
{
    /// <summary>
    /// Registry key. ExpeditionModule passes it to RemoveMediator, so it must match the name given
    /// to the base constructor.
    /// </summary>
    public static new string NAME = "ExpeditionMediator";
    public ExpeditionPanel _expeditionPanel;
    public ExpeditionRewardRulePanel _expeditionRewardRulePanel;
    public ExpeditionRewardPanel _expeditionRewardPanel;
    public ExpeditionOtherHeroTeamPanel _expeditionOtherHeroTeamPanel;
    public ExpeditionGetRewardPanel _expeditionGetRewardPanel;
    public ExpeditionResetPanel _expeditionResetPanel;

    public ExpeditionMediator() : base(NAME)
    {

    }
    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// Clears the main, rule, reward and other-team references without calling ToClosePanel on
    /// them; the get-reward and reset references keep their values.
    /// </summary>
    public override void OnRemove()
    {
        _expeditionPanel = null;
        _expeditionRewardRulePanel = null;
        _expeditionRewardPanel = null;
        _expeditionOtherHeroTeamPanel = null;
    }
    /// <summary>
    /// PureMVC delivers to HandleNotification only the names in this list, so a new case in the
    /// switch also needs its name added here.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> _ListNotification = new List<string>();
        _ListNotification.Add(ExpeditionNote.SHOW_EXPEDITION_PANEL);
        _ListNotification.Add(ExpeditionNote.HIDE_EXPEDITION_PANEL);
        _ListNotification.Add(ExpeditionNote.UPDATE_EXPEDITION_PANEL);
        _ListNotification.Add(ExpeditionNote.SHOW_EXPEDTION_REWARD_RULE_PANEL);
        _ListNotification.Add(ExpeditionNote.HIDE_EXPEDTION_REWARD_RELE_PANEL);
        _ListNotification.Add(ExpeditionNote.SHOW_EXPEDITION_REWARD_PANEL);
        _ListNotification.Add(ExpeditionNote.HIDE_EXPEDITION_REWARD_PANEL);
        _ListNotification.Add(ExpeditionNote.SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL);
        _ListNotification.Add(ExpeditionNote.HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL);
        _ListNotification.Add(ExpeditionNote.SHOW_GET_EXPEDITION_REWARD_PANEL);
        _ListNotification.Add(ExpeditionNote.HIDE_GET_EXPEDITION_REWARD_PANEL);
        _ListNotification.Add(ExpeditionNote.SHOW_RESET_EXPEDITION_AFFIRM_PANEL);
        _ListNotification.Add(ExpeditionNote.HIDE_RESET_EXPEDITION_AFFIRM_PANEL);
        _ListNotification.Add(ExpeditionNote.RESET_EXPEDITIONPANEL_POS);
        // A literal with no ExpeditionNote constant; the sender must use exactly this text.
        _ListNotification.Add("EXTERNAL_EXIT_DOTA");
        return _ListNotification;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case ExpeditionNote.SHOW_EXPEDITION_PANEL:
                if (_expeditionPanel == null)
                {
                   // The main panel is not filled here; its content comes through
                   // UPDATE_EXPEDITION_PANEL, which the proxy sends after each data reply.
                   _expeditionPanel = Pool.Get("GUI_ExpeditionPanel", Scene.Instance.uiLayer2D, null).GetComponent<ExpeditionPanel>();
                }
                break;
            case ExpeditionNote.HIDE_EXPEDITION_PANEL:
                if (_expeditionPanel != null)
                {
                    // The reference is cleared after closing so that a later show creates a new
                    // panel instead of reusing a closed one.
                    _expeditionPanel.ToClosePanel();
                    _expeditionPanel = null;
                }
                break;
            case ExpeditionNote.UPDATE_EXPEDITION_PANEL:
                if (_expeditionPanel != null)
                {
                    _expeditionPanel.UpdateExpeditionPanel();
                }
                break;
            case ExpeditionNote.SHOW_EXPEDTION_REWARD_RULE_PANEL:
                if (_expeditionRewardRulePanel == null)
                {
                    _expeditionRewardRulePanel = Pool.Get("GUI_ExpeditionRewardRulePanel", Scene.Instance.uiLayer2D, null).GetComponent<ExpeditionRewardRulePanel>();
                }
                break;
            case ExpeditionNote.HIDE_EXPEDTION_REWARD_RELE_PANEL:
                if (_expeditionRewardRulePanel != null)
                {
                    _expeditionRewardRulePanel.ToClosePanel();
                    _expeditionRewardRulePanel = null;
                }
                break;
            case ExpeditionNote.SHOW_EXPEDITION_REWARD_PANEL:
                if (_expeditionRewardPanel == null)
                {
                    _expeditionRewardPanel = Pool.Get("GUI_ExpeditionRewardPanel", Scene.Instance.uiLayer2D, null).GetComponent<ExpeditionRewardPanel>();
                    // The reward panel is filled as soon as it is created, from state already held
                    // elsewhere.
                    _expeditionRewardPanel.UpdateExpeditionRewardPanel();
                }
                break;
            case ExpeditionNote.HIDE_EXPEDITION_REWARD_PANEL:
                if (_expeditionRewardPanel != null)
                {
                    _expeditionRewardPanel.ToClosePanel();
                    _expeditionRewardPanel = null;
                }
                break;
            case ExpeditionNote.SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL:
                if (_expeditionOtherHeroTeamPanel==null)
                {
                    _expeditionOtherHeroTeamPanel = Pool.Get("GUI_ExpeditionOtherTeamPanel", Scene.Instance.uiLayer2D, null).GetComponent<ExpeditionOtherHeroTeamPanel>();
                    _expeditionOtherHeroTeamPanel.UpdateExpeditionOtherHeroTeamPanel();
                }
                break;
            case ExpeditionNote.HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL:
               if (_expeditionOtherHeroTeamPanel != null)
                {
                    _expeditionOtherHeroTeamPanel.ToClosePanel();
                    _expeditionOtherHeroTeamPanel = null;
                }
                break;
            case "EXTERNAL_EXIT_DOTA":
                // The body must be an object array whose first element is a MutualDotaData; exits
                // of any other type are ignored.
                object[] args = notification.Body as object[];
                MutualDotaData dotaData = args[0] as MutualDotaData;
                if (dotaData.type == DotaType.Expedition)
                {
                    // Goes back through this same switch, so no second main panel is built if one
                    // is still open.
                    Facade.SendNotification(ExpeditionNote.SHOW_EXPEDITION_PANEL);
                    CameraControl.instance.Change(CameraData.Type.Town);
                }
               break;
            case ExpeditionNote.SHOW_GET_EXPEDITION_REWARD_PANEL:
                if (_expeditionGetRewardPanel == null)
                {
                    _expeditionGetRewardPanel = Pool.Get("GUI_ExpeditionGetRewardPanel", Scene.Instance.uiLayer2D, null).GetComponent<ExpeditionGetRewardPanel>();
                    // Reads proxy.getExpeditionRewardDown, which the proxy stores and sorts before
                    // it sends this notification.
                    _expeditionGetRewardPanel.UpdateExpeditionGetRewardPanel();
                }
                    break;
            case ExpeditionNote.HIDE_GET_EXPEDITION_REWARD_PANEL:
                if (_expeditionGetRewardPanel != null)
                {
                    _expeditionGetRewardPanel.ToClosePanel();
                    _expeditionGetRewardPanel = null;
                }
                break;
            case ExpeditionNote.SHOW_RESET_EXPEDITION_AFFIRM_PANEL:
            // The confirmation is a pooled generic Alert with localized text and is not stored in
            // _expeditionResetPanel. Confirming sends "RESET_EXPEDITION_DATA", the same value as
            // ExpeditionNote.RESET_EXPEDITION_DATA, which the module maps to ExpeditionCmd.
            Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D, null).GetComponent<Alert>().SetAlertInfo(                
                OTManager.Get("Expedition_reset_expedition"), delegate()
            {
                SendNotification("RESET_EXPEDITION_DATA");
            },null);
                break;
            case ExpeditionNote.HIDE_RESET_EXPEDITION_AFFIRM_PANEL:
               // This class never assigns _expeditionResetPanel, so this branch acts only if the
               // public field was set from outside.
               if (_expeditionResetPanel != null)
                {
                    _expeditionResetPanel.ToClosePanel();
                    _expeditionResetPanel = null;
                }
                break;
            case ExpeditionNote.RESET_EXPEDITIONPANEL_POS:
                if (_expeditionPanel != null)
                {
                    // Follows a successful reset: the proxy has already zeroed its stored panel
                    // position, and the open main panel is now placed again.
                    _expeditionPanel.ResetPanelPosition();
                }
                break;
        }
    }
}
