/*
 * Installs the guild feature in the PureMVC facade and removes it again. _Start registers
 * GuildProxy, maps guild request notifications to the command classes GuildInfoCmd,
 * GuildChairmanCmd, GuildUserCmd, GuildFightRewardCmd and ExitGuildFightCmd, and registers
 * GuildMediator, whose OnRegister opens the guild UI at once. Several names share one command
 * class. _Dispose removes the mediator first, so its OnRemove restores the hidden panels, and then
 * removes the proxy and the command mappings.
 */
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using PureMVC.Patterns;

/// <summary>
/// 公会模块管理
/// </summary>
public class GuildModule : BaseModule
{
    public GuildModule() : base(null)
    {
    }

    /// <summary>
    /// The proxy is registered before the mediator, so it already exists when the mediator's
    /// OnRegister opens a view.
    /// </summary>
    protected override void _Start()
    {
        /*通知*/
        facade.RegisterProxy(new GuildProxy());
        facade.RegisterCommand(GuildNotes.GET_ALL_GUILD_LIST, typeof(GuildInfoCmd)); // 获取所有的公会数据列表
        facade.RegisterCommand(GuildNotes.GUILD_FIGHT_INFO, typeof(GuildInfoCmd)); // 查询公会战信息
        facade.RegisterCommand(GuildNotes.GET_GUILD_INFO, typeof(GuildInfoCmd)); // 获取公会信息
        facade.RegisterCommand(GuildNotes.GUILD_RANK, typeof(GuildInfoCmd)); // 公会排名
        facade.RegisterCommand(GuildNotes.GUILD_PLAYER_RANK, typeof(GuildInfoCmd)); // 公会内部玩家数据
        facade.RegisterCommand(GuildNotes.FIGHT_STATISTICS, typeof(GuildInfoCmd)); // 战况
        facade.RegisterCommand(GuildNotes.CREAT_GUILD, typeof(GuildChairmanCmd)); // 创建公会
        facade.RegisterCommand(GuildNotes.PUBLIC_NOTICE, typeof(GuildChairmanCmd)); // 发布公告
        facade.RegisterCommand(GuildNotes.GET_APPLIED_MEMBER, typeof(GuildChairmanCmd)); // 查询可申请玩家信息
        facade.RegisterCommand(GuildNotes.ADD_GUILD_MEMBERS, typeof(GuildChairmanCmd)); // 添加公会新成员
        facade.RegisterCommand(GuildNotes.REFUSAL_GUILD_MEMBER, typeof(GuildChairmanCmd)); // 拒绝玩家申请请求
        facade.RegisterCommand(GuildNotes.DELETE_GUILD_MEMBERS, typeof(GuildChairmanCmd)); // 踢出公会
        facade.RegisterCommand(GuildNotes.SET_GUILD_MANAGER, typeof(GuildChairmanCmd)); // 设为副会长
        facade.RegisterCommand(GuildNotes.CANCEL_GUILD_MANAGER, typeof(GuildChairmanCmd)); // 取消副会长
        facade.RegisterCommand(GuildNotes.JOIN_GUILD, typeof(GuildUserCmd)); // 加入公会
        facade.RegisterCommand(GuildNotes.CANEL_JOIN_GUILD, typeof(GuildUserCmd)); // 取消加入公会
        facade.RegisterCommand(GuildNotes.GUILD_MEMEBERS, typeof(GuildUserCmd)); // 获取公会内部玩家
        facade.RegisterCommand(GuildNotes.QUIT_GUILD, typeof(GuildUserCmd)); // 退出公会
        facade.RegisterCommand(GuildNotes.GUILD_PLAYER_INFO, typeof(GuildUserCmd)); // 获取公会玩家信息
        facade.RegisterCommand(GuildNotes.GUILD_FIGHT_OFFENIVE, typeof(GuildUserCmd)); // 攻击据点
        facade.RegisterCommand(GuildNotes.GUILD_ONESELF_INFO, typeof(GuildUserCmd)); // 获取个人公会信息
        facade.RegisterCommand(GuildNotes.TRANSFER_GUILD, typeof(GuildChairmanCmd)); // 禅让会长
        // GuildMediator.OnRegister runs during this call and shows the main view or the enter
        // panel, which happens before the commands below are registered.
        facade.RegisterMediator(new GuildMediator());
        facade.RegisterCommand(GuildNotes.GUILD_FIGHT_REWARD, typeof(GuildFightRewardCmd)); // 获取公会战掠夺资源
        // The same name is also one of GuildMediator's interests, so leaving DOTA runs
        // ExitGuildFightCmd and the mediator's handler as well.
        facade.RegisterCommand("EXTERNAL_EXIT_DOTA", typeof(ExitGuildFightCmd)); // 退出公会战
        facade.RegisterCommand(GuildNotes.GET_GUILD_FIGHT_VIDEO, typeof(GuildUserCmd)); // 获取公会战回放
        facade.RegisterCommand(GuildNotes.GET_GUILD_FIGHT_TIME, typeof(GuildUserCmd)); // 获取公会战开启时间
        facade.RegisterCommand(GuildNotes.SET_GUILD_APPLY_MODE, typeof(GuildInfoCmd)); // 设置公会申请方式
    }

    /// <summary>
    /// The mediator is removed before the proxy, so OnRemove runs while the proxy is still
    /// registered. Each RemoveCommand takes the same name that was used at registration.
    /// </summary>
    protected override void _Dispose()
    {
        facade.RemoveMediator(GuildMediator.NAME);
        facade.RemoveProxy(GuildProxy.NAME);
        facade.RemoveCommand(GuildNotes.GET_ALL_GUILD_LIST);
        facade.RemoveCommand(GuildNotes.CREAT_GUILD);
        facade.RemoveCommand(GuildNotes.JOIN_GUILD);
        facade.RemoveCommand(GuildNotes.CANEL_JOIN_GUILD);
        facade.RemoveCommand(GuildNotes.PUBLIC_NOTICE);
        facade.RemoveCommand(GuildNotes.GUILD_MEMEBERS);
        facade.RemoveCommand(GuildNotes.GET_APPLIED_MEMBER);
        facade.RemoveCommand(GuildNotes.ADD_GUILD_MEMBERS);
        facade.RemoveCommand(GuildNotes.REFUSAL_GUILD_MEMBER);
        facade.RemoveCommand(GuildNotes.DELETE_GUILD_MEMBERS);
        facade.RemoveCommand(GuildNotes.QUIT_GUILD);
        facade.RemoveCommand(GuildNotes.GUILD_PLAYER_INFO);
        facade.RemoveCommand(GuildNotes.GUILD_FIGHT_INFO);
        facade.RemoveCommand(GuildNotes.GUILD_FIGHT_OFFENIVE);
        facade.RemoveCommand(GuildNotes.GUILD_ONESELF_INFO);
        facade.RemoveCommand(GuildNotes.GET_GUILD_INFO);
        facade.RemoveCommand("EXTERNAL_EXIT_DOTA");
        facade.RemoveCommand(GuildNotes.GUILD_RANK);
        facade.RemoveCommand(GuildNotes.GUILD_PLAYER_RANK);
        facade.RemoveCommand(GuildNotes.SET_GUILD_MANAGER);
        facade.RemoveCommand(GuildNotes.CANCEL_GUILD_MANAGER);
        facade.RemoveCommand(GuildNotes.FIGHT_STATISTICS);
        facade.RemoveCommand(GuildNotes.TRANSFER_GUILD);
        facade.RemoveCommand(GuildNotes.GET_GUILD_FIGHT_VIDEO);
        facade.RemoveCommand(GuildNotes.SET_GUILD_APPLY_MODE);
        facade.RemoveCommand(GuildNotes.GUILD_FIGHT_REWARD);
    }
}
