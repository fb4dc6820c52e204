/// <summary>
/// Holds the notification names shared by PVPMediator, PVPModule and the arena commands.
/// Notifications are matched by string value, not by constant name, and some of the two differ:
/// PVP_RECHARGE is "PVP_TIME_RECHARGE", ENTER_PVP_DOTA is "ENGER_PVP_DOTA" and
/// UPADAE_PVP_PANEL_INFO is "UPADAE_PVP_PANEL". Each value must stay unique, or one notification
/// would reach handlers meant for another. The SHOW, HIDE and UPDATE names drive PVPMediator's
/// panels, and the request names are bound to commands in PVPModule.
/// </summary>
public class PVPNote
{
    public const string SHOW_PVP_PANEL = "SHOW_PVP_PANEL";
    public const string HIDE_PVP_PANEL = "HIDE_PVP_PANEL";
    public const string UPDATE_PVP_PANEL = "UPDATE_PVP_PANEL";
    //竞技场——排行榜界面
    public const string SHOW_PVP_RANK_PANEL = "SHOW_PVP_RANK_PANEL";
    public const string HIDE_PVP_RANK_PANEL = "HIDE_PVP_RANK_PANEL";
    public const string UPDATE_PVP_RANK_PANEL = "UPDATE_PVP_RANK_PANEL";

    //竞技场——奖励界面
    public const string SHOW_PVP_REWARD_PANEL = "SHOW_PVP_REWARD_PANEL";
    public const string HIDE_PVP_REWARD_PANEL = "HIDE_PVP_REWARD_PANEL";
    public const string UPDATE_PVP_REWARD_PANEL = "UPDATE_PVP_REWARD_PANEL";


    //竞技场
    public const string GET_PVP_PANEL_INFO = "GET_PVP_PANEL_INFO";          //获取竞技场界面信息

    public const string UPADAE_PVP_PANEL_INFO = "UPADAE_PVP_PANEL";         //更新竞技场界面信息
    public const string UPDATE_PVP_TIMES = "UPDATE_PVP_TIMES";                //更新竞技场挑战

    //竞技场——玩家详情
    public const string SHOW_PVP_PLAYERINFO_PANEL = "SHOW_PVP_PLAYERINFO_PANEL";
    public const string HIDE_PVP_PLAYERINFO_PANEL = "HIDE_PVP_PLAYERINFO_PANEL";
    public const string UPDATE_PVP_PLAYERINFO_PANEL = "UPDATE_PVP_PLAYERINFO_PANEL";

    //竞技场——战斗记录面板
    public const string GET_PVP_RECORD_PANEL_INFO = "GET_PVP_RECORD_PANEL_INFO";          //获取竞技场战斗记录信息
    public const string REQUEST_PVP_RECORD = "REQUEST_PVP_RECORD";  //获取竞技场战斗录像
    public const string REPLAY_PVP_RECORD = "REPLAY_PVP_RECORD";  //竞技场战录像回放
    public const string Get_PLAYER_PET_INFO = "Get_PLAYER_PET_INFO"; //获取玩家的宠物信息
    public const string SHOW_PVP_FIGHT_RECORD_PANEL = "SHOW_PVP_FIGHT_RECORD_PANEL";
    public const string HIDE_PVP_FIGHT_RECORD_PANEL = "HIDE_PVP_FIGHT_RECORD_PANEL";
    public const string UPDATE_PVP_FIGHT_RECORD_PANEL = "UPDATE_PVP_FIGHT_RECORD_PANEL";

    public const string CHECK_CHALLENGE_TIME = "CHECK_CHALLENGE_TIME";


    //PVP次数提示面板相关
    public const string SHOW_PVP_NOTICE_PANEL = "SHOW_PVP_NOTICE_PANEL";
    public const string HIDE_PVP_NOTICE_PANEL = "HIDE_PVP_NOTICE_PANEL";
    public const string SHOW_PVP_BUY_NOTICE = "SHOW_PVP_BUY_NOTICE";


    public const string PVP_RECHARGE = "PVP_TIME_RECHARGE";//PVP购买挑战次数
    public const string CHALLENGE_PLAYER = "CHALLENGE_PLAYER";//开始PVP 挑战玩家
    public const string ENTER_PVP_DOTA = "ENGER_PVP_DOTA";//进入PVP战斗
    public const string RESET_PVP_DATA = "RESET_PVP_DATA";//重置PVP数据


    public const string SHARE_PVP_RECORD = "SHARE_PVP_RECORD";

    public const string MAX_RANK_PANEL = "MAX_RANK_PANEL";
}
