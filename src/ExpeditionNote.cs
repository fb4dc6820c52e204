/*
 * Notification names for the expedition feature, held as string constants whose values match their
 * identifiers. The mediator listens to the show, hide, update and position names, the module maps
 * the data and battle names to commands, and the proxy sends update and show names after server
 * replies. PureMVC matches notifications by string, so two constants with the same value would act
 * as one.
 */
using UnityEngine;

public class ExpeditionNote 
{
    //显示,隐藏远征主界面
    public const string SHOW_EXPEDITION_PANEL = "SHOW_EXPEDITION_PANEL";
    public const string HIDE_EXPEDITION_PANEL = "HIDE_EXPEDITION_PANEL";
    /// <summary>
    /// The proxy sends this after a full data reply or a partial update; the mediator refreshes the
    /// main panel only if it is open.
    /// </summary>
    public const string UPDATE_EXPEDITION_PANEL = "UPDATE_EXPEDITION_PANEL";
    //显示,隐藏远征奖励说明界面
    public const string SHOW_EXPEDTION_REWARD_RULE_PANEL = "SHOW_EXPEDTION_REWARD_RULE_PANEL";
    public const string HIDE_EXPEDTION_REWARD_RELE_PANEL = "HIDE_EXPEDTION_REWARD_RELE_PANEL";

    public const string SHOW_EXPEDITION_REWARD_PANEL = "SHOW_EXPEDITION_REWARD_PANEL";
    public const string HIDE_EXPEDITION_REWARD_PANEL = "HIDE_EXPEDITION_REWARD_PANEL";

    public const string SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL = "SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL";
    public const string HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL = "HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL";

    public const string SHOW_GET_EXPEDITION_REWARD_PANEL = "SHOW_GET_EXPEDITION_REWARD_PANEL";
    public const string HIDE_GET_EXPEDITION_REWARD_PANEL = "HIDE_GET_EXPEDITION_REWARD_PANEL";

    public const string SHOW_RESET_EXPEDITION_AFFIRM_PANEL = "SHOW_RESET_EXPEDITION_AFFIRM_PANEL";
    public const string HIDE_RESET_EXPEDITION_AFFIRM_PANEL = "HIDE_RESET_EXPEDITION_AFFIRM_PANEL";

    /// <summary>
    /// Mapped to ExpeditionCmd by ExpeditionModule.
    /// </summary>
    public const string GET_EXPEDITION_DATA = "GET_EXPEDITION_DATA";

    public const string GET_EXPEDITION_HERODATA = "GET_EXPEDITION_HERODATA";

    public const string CHECK_EXPEDITION_HERODATA = "CHECK_EXPEDITION_HERODATA";

    /// <summary>
    /// The mediator's reset alert sends this value as a literal string, so changing it here breaks
    /// that path.
    /// </summary>
    public const string RESET_EXPEDITION_DATA = "RESET_EXPEDITION_DATA";
    //远征战斗
    public const string EXPEDITIONFIGHT = "EXPEDITIONFIGHT";
    //远征战斗结算
    public const string GET_EXPEDITION_RESULT = "GET_EXPEDITION_RESULT";
    //获取远征奖励
    public const string GET_EXPEDITION_REWARD = "GET_EXPEDITION_REWARD";
    //保存面板位置
    public const string SAVE_EXPEDITIONPANEL_POS = "SAVE_EXPEDITIONPANEL_POS";

    /// <summary>
    /// Mapped to EnterExpeditionFightCmd rather than ExpeditionCmd.
    /// </summary>
    public const string ENGER_EXPEDITION_DOTA = "ENGER_EXPEDITION_DOTA";

    /// <summary>
    /// The proxy sends this after a successful reset, and the mediator then places the main panel
    /// again.
    /// </summary>
    public const string RESET_EXPEDITIONPANEL_POS = "RESET_EXPEDITIONPANEL_POS";

}
