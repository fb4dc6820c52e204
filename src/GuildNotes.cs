/*
 * Defines the string notification names of the guild module. Request names such as
 * GET_ALL_GUILD_LIST are mapped to command classes in GuildModule, while result names such as
 * SHOW_ALL_GUILD_LIST or QUIT_GUILD_SUCCESS are in GuildMediator's interests. Every value equals
 * its constant's name, so a constant and the same literal string compare equal.
 */
using UnityEngine;
using JZWLEngine;
using NetProtocol;


/// <summary>
/// All members are const, which GuildMediator needs because it uses them as switch case labels.
/// </summary>
public class GuildNotes
{
	//Guild_search
	public const string GET_ALL_GUILD_LIST = "GET_ALL_GUILD_LIST"; // 搜素公会通知
	/// <summary>
	/// Result of GET_ALL_GUILD_LIST; its body is a List of Search_guildDown that goes to the enter
	/// panel.
	/// </summary>
	public const string SHOW_ALL_GUILD_LIST = "SHOW_ALL_GUILD_LIST"; // 显示所有公会数据
	// 公会排行
	public const string GUILD_RANK = "GUILD_RANK"; 
	/// <summary>
	/// Its body is a Guild_rankDown array, which the mediator re-dispatches as the EventManager
	/// event "GUILD_RANK". That event has the same text as GUILD_RANK but is not a facade
	/// notification.
	/// </summary>
	public const string GUILD_RANK_DATA = "GUILD_RANK_DATA"; 
	// 获取公会信息
	public const string GET_GUILD_INFO = "GET_GUILD_INFO"; 
	// 公会成员
	public const string GUILD_MEMEBERS = "GUILD_MEMEBERS"; 
	/// <summary>
	/// Its body is a List of long handed to the enter panel's ApplayingGuild.
	/// </summary>
	public const string APPLIED_GUILDS_DATA = "APPLIED_GUILDS_DATA"; 
	public const string APPLIED_MEMBER_DATA = "APPLIED_MEMBER_DATA"; //返回可以邀请的玩家
	public const string GUILD_ONESELF_INFO = "GUILD_ONESELF_INFO"; // 获取某玩家公会信息
	public const string GUILD_PLAYER_RANK = "GUILD_PLAYER_RANK";	//获取会员贡献排名
	public const string GUILD_PLAYER_RANK_DATA = "GUILD_PLAYER_RANK_DATA"; // 公会玩家个人贡献排名

	/// <summary>
	/// The mediator handles this exactly as it handles QUIT_GUILD_SUCCESS.
	/// </summary>
	public const string BE_REMOVED_FROM_GUILD = "BE_REMOVED_FROM_GUILD";	//被公会会长踢出
	//Guild_apply
	public const string GUILD_PLAYER_INFO = "GUILD_PLAYER_INFO"; //获取公会玩家信息

	public const string JOIN_GUILD = "JOIN_GUILD";            // 加入公会
	public const string JOIN_GUILD_SUCCESS = "JOIN_GUILD_SUCCESS";            // 加入公会成功
	public const string JOIN_GUILD_FAILED = "JOIN_GUILD_FAILED";            // 加入公会失败
	public const string CANEL_JOIN_GUILD = "CANEL_JOIN_GUILD"; // 取消加入公会
	public const string CANEL_JOIN_GUILD_SUCCESS = "CANEL_JOIN_GUILD_SUCCESS"; // 取消加入公会

	//Guild_chairman
	public const string CREAT_GUILD = "CREAT_GUILD";            // 创建公会
	public const string QUIT_GUILD = "QUIT_GUILD"; // 退出公会
	public const string QUIT_GUILD_SUCCESS = "QUIT_GUILD_SUCCESS"; // 退出公会
	public const string TRANSFER_GUILD = "TRANSFER_GUILD"; // 禅让会长
	public const string DELETE_GUILD_MEMBERS = "DELETE_GUILD_MEMBERS"; // 踢出公会成员
	public const string ADD_GUILD_MEMBERS = "ADD_GUILD_MEMBERS";            // 添加公会成员
	public const string SET_GUILD_MANAGER = "SET_GUILD_MANAGER";            // 设为管理员
	public const string CANCEL_GUILD_MANAGER = "CANCEL_GUILD_MANAGER";            // 取消设置管理员

	public const string GET_APPLIED_MEMBER = "GET_APPLIED_MEMBER";            // 查询可添加为工会成员的玩家
	public const string REFUSAL_GUILD_MEMBER = "REFUSAL_GUILD_MEMBER";            // 拒绝玩家申请
	public const string GEI_GUILD_PLAYER_INFO = "GEI_GUILD_PLAYER_INFO";            // 检查玩家信息返回

	//Guild_fight
	public const string GUILD_FIGHT_INFO = "GUILD_FIGHT_INFO";            // 询问公会战相关信息
	/// <summary>
	/// Its body is a Guild_fight_infoDown, used only while the main view is open.
	/// </summary>
	public const string GUILD_FIGHT_INFO_DATA = "GUILD_FIGHT_INFO_DATA";          // 是否显示公会战进入界面
	public const string GUILD_FIGHT_OFFENIVE = "GUILD_FIGHT_OFFENIVE";            // 出击
    /// <summary>
    /// Sent by GuildMediator when EXTERNAL_ENTER_DOTA_SUCCESS arrives.
    /// </summary>
    public const string GUILD_FIGHT_REWARD = "GUILD_FIGHT_REWARD";              // 掠夺
	public const string FIGHT_STATISTICS = "FIGHT_STATISTICS";                  // 战况
	public const string FIGHT_STATISTICS_DATA = "FIGHT_STATISTICS_DATA"; 

	public const string GET_GUILD_FIGHT_VIDEO = "GET_GUILD_FIGHT_VIDEO";				//获取公会战回放
	public const string PUBLIC_NOTICE = "PUBLIC_NOTICE";
	public const string HIDE_GUILD_MAIN_VIEW = "HIDE_GUILD_MAIN_VIEW";
	/// <summary>
	/// This one only hides the main view and sets GuildProxy.isWaitingForFightInfo, whereas
	/// HIDE_GUILD_MAIN_VIEW also removes the module.
	/// </summary>
	public const string HIDE_GUILD_MAIN_VIEW_WHEN_FIGHT = "HIDE_GUILD_MAIN_VIEW_WHEN_FIGHT";       // 当公会战开始通知隐藏界面

	public const string UPDATE_GUILD_POWER = "UPDATE_GUILD_POWER";                       // 更新公会强者战力

	public const string GET_GUILD_FIGHT_TIME = "GET_GUILD_FIGHT_TIME";                  // 询问公会战时间

	public const string SET_GUILD_APPLY_MODE = "SET_GUILD_APPLY_MODE";                  // 设置公会拒绝玩家申请
}
