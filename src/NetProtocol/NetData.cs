/********************************************************************
	purpose:	网络数据类
*********************************************************************/
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// Integer package codes grouped by feature. Each block mostly keeps to its own range, such as
    /// 28xxx for chat, 30xxx for guilds and 16xxx for templates. These are const fields, so their
    /// values are copied into every referencing assembly at compile time, and changing a code means
    /// rebuilding every caller.
    /// </summary>
    public class PackageType
    {
        /********************* 服务端列表请求 *********************/
        public const int GET_SERVER_LIST = 65000; //获得服务器列表
        /// <summary>
        /// Log push and guide recording use the 66xxx range, next to the 65000 server list request.
        /// </summary>
        public const int PUSH_LOG = 66000; //推送日志
        public const int RECORD_GUIDE_ACTION = 66001; //记录新手引导操作比输入的ID是否相等

        /********************* 聊天 *********************/
        public const int SEND_MSG_UPDATE = 28001;
        /// <summary>
        /// Chat codes run without gaps from 28001 to 28005.
        /// </summary>
        public const int GET_MSG = 28002;
        public const int SHARE_FIGHT_DATA = 28003;
        public const int UPDATE_MSG = 28004;
        public const int CLOSE_CHAT = 28005;

        /********************* HERO *********************/
        public const int UPDATE_SKILL_TIME = 64012; //刷新武将技能箱时间
        /// <summary>
        /// Hero codes are declared out of numeric order. The 640xx range is shared with promotion
        /// and evolution (64010, 64011) and with daily sign-in (64014, 64018), which are declared
        /// in their own blocks.
        /// </summary>
        public const int UPDATE_BUY_SKILL = 64015; //刷新武将技能箱,直接购买技能
        public const int UPDATE_HERO = 64001; //更新英雄
        public const int UPDATE_TEAM = 64004; //更新队伍
        public const int GET_TEAM = 64005; //获取队伍
        public const int GET_HERO = 64013; //获得英雄
        public const int SUB_SKILL = 64009; //扣除英雄技能点
        public const int UPDATE_COLLECT = 64008; //更新收藏英雄列表
        /// <summary>
        /// The stamina refresh and the stamina deduction are the neighbouring pair 64016 and 64017.
        /// </summary>
        public const int UPDATE_PHYSICAL_STRENGTH = 64016; //更新玩家体力（进入游戏时刷新）
        public const int SUBTRACT_PHYSICAL_STRENGTH = 64017; //扣除玩家体力（主要用于离线，退出游戏时刷新）

        /********************* 新手教程 *********************/
        public const int GET_TOTURIAL_PROCESS = 33001; //获取玩家新手教程的进度及需要打开的功能
        /// <summary>
        /// Completing one step and finishing the whole tutorial are 33002 and 33003, after the
        /// progress query at 33001.
        /// </summary>
        public const int COMPLETE_TOTURIAL = 33002; //玩家完成某一项新手教程内容
        public const int COVER_TOTURIAL = 33003; //发送完成新手教程的命令

        /********************* 系统公告 *********************/
        public const int SYSTEM_NOTICE = 32001; //系统公告

        //ach
        public const int UPDATE_ACHIEVEMENT = 31001; //更新成就（其中有，是否可以领取或点拨过的信息）
        /// <summary>
        /// Claiming and commenting follow the 31001 achievement update as 31002 and 31003.
        /// </summary>
        public const int LING_ACHIEVEMENT = 31002; //领取成就
        public const int DIAN_ACHIEVEMENT = 31003; //点评成就

        // mail
        public const int READ_MAIL = 19002; //读邮件
        /// <summary>
        /// Mail codes run from 19002 to 19006 without gaps.
        /// </summary>
        public const int REMOVE_MAIL = 19003; //移除邮件
        public const int UPDATE_MAILS = 19004; //更新邮件列表
        public const int UPDATE_MAIL_STATUS = 19005; //更新邮件状态
        public const int GET_MAIL_CONTENT = 19006; //获取邮件内容

        /// <summary>
        /// 使用平台账户登录
        /// </summary>
        public const int PLATFORM_LOGIN = 10000; //登录验证
        /// <summary>
        /// Reconnect sits right after platform login at 10001 and is bound to ReconnectCmd below.
        /// </summary>
        public const int RECONNECT = 10001; //断线重连

        /// <summary>
        /// 快速登录
        /// </summary>
        public const int QUICK_LOGIN = 10032; //quickLogin
        /// <summary>
        /// Quick login and mail login are adjacent codes, and both name DeviceLoginDown in their
        /// command attributes.
        /// </summary>
        public const int MAIL_LOGIN = 10033; //use mail account login

        /// <summary>
        /// Password recovery by mail before entering the game uses this code with BackPsdByMailCmd
        /// and BackPsdByMailUp; the in-game variant uses BACKPSD.
        /// </summary>
        public const int BACK_PSD_BY_MAIL = 10034; //通过邮箱找回密码


        /// <summary>
        /// Role list, role creation and entering the game are 10002 to 10004; Ping is 10006 and the
        /// logout notice is 10007.
        /// </summary>
        public const int GET_ROLE_LIST = 10002; //角色列表
        public const int CREATE_ROLE = 10003; //创建角色
        public const int ENTER_GAME = 10004; //选择角色进入游戏
        public const int PING = 10006; //Ping
        public const int LOGOUT = 10007; //服务端下发玩家下线
        public const int GET_USER_INFORMATION = 10008;//获取用户账户信息 

        // mail bind and backPsd
        public const int BINDMAIL = 11000; //绑定邮箱账号
        /// <summary>
        /// BACKPSD is bound to BackPsdCmd, with InGameBackPsdByMailUp as its request shape.
        /// </summary>
        public const int BACKPSD = 11001; //找回密码

        /********************* 玩家属性 *********************/
        public const int GET_PLAYER_INFO = 13001; //获取玩家基础属性
        public const int UPDATE_PLAYER_INFO_LONG = 13018; //更新玩家信息
        public const int UPDATE_PLAYER_INFO_STRING = 13019; //更新玩家信息
        /// <summary>
        /// The order id request and the recharge success notice are the consecutive codes 13103 and
        /// 13104.
        /// </summary>
        public const int GET_RECHARGE_ORDER_ID = 13103; // 获取充值订单号
        public const int RECHARGE_SUCCESS = 13104;	   // 充值成功
        public const int SET_JPUSH_FLAG = 13105;	   // 设置Jpush(订制推送)标识
        public const int SEND_REWARD_CODE = 13106;	   // 发送奖励码
        /// <summary>
        /// The friends list code is 13017, outside the 131xx run around it.
        /// </summary>
        public const int SEND_ALL_FRIENDS_LISTS = 13017;   //获取所有好友列表
        public const int SEND_BINDMSG = 13108;	   // 发送绑定邮件
        public const int GET_SERVER_MODE = 13107;	   // 获取当前服务器模式（新注册的账号是否有权限进入）
        public const int GET_SOCIAL_MESSAGE = 13019;   // 社交消息检测

        /********************** 物品类消息 ***********************/
        public const int GET_ITEM_INFO = 15510;
        /// <summary>
        /// Item codes mostly fall in 155xx; the backpack change code at 15140 is the exception.
        /// </summary>
        public const int ARRANGE_BACKPACK = 15532;	//整理背包
        public const int SELL_GOODS = 15522;	//出售物品
        public const int BACKPACK_CHANGE = 15140;	//背包改变
        public const int USE_GOODS = 15550;	//使用物品
        public const int EQUIPMENT_GOODS = 15530;   //装备上装备
        public const int UNLOAD_EQUIPMEMNT = 15531; //卸载装备
        public const int UPDATA_EQUIPMENT = 15529;  //升级宝物
        public const int STRENGTHEN_EQUIPMENT = 15535;  //强化宝物
        public const int FORGING_EQUIPMENT = 15534; //锻造宝物
        public const int WEAR_EQUIP = 15536; //一键穿戴
        public const int EQUIP_ENCHANTING = 15537; //一键强化

        /********************副本数据********************/
        public const int GET_COPY_DATA = 12900; //获取一个副本的动态数据
        /// <summary>
        /// Copy codes 12900 to 12905 cover data, entry, star rewards and wipes. The first two are
        /// bound to commands at the end of this file.
        /// </summary>
        public const int UPDATE_COPY_DATA = 12901; //更新一个副本的动态数据
        public const int ENTER_COPY_DATA = 12902; //进入副本
        public const int GET_COPY_REWARD = 12903; //是否获得了副本评星奖励

        // 扫荡相关
        public const int WIPE_COPY = 12904; //扫荡副本
        /// <summary>
        /// The elite reset code pairs with the left_wipe_times count returned in Get_copy_dataDown.
        /// </summary>
        public const int RESET_ELITE_WIPE_TIMES = 12905; //精英副本重置次数

        /********************进化/晋升********************/
        public const int APPLY_ADVANCE = 64010; //武将晋升
        /// <summary>
        /// Promotion and evolution use the hero range 640xx rather than a block of their own.
        /// </summary>
        public const int APPLY_EVOLUTION = 64011; //武将进化

        /********************商店*************************/
        public const int GET_SHOP_COMMODITY = 15513; //获取神秘商店的物品
        /// <summary>
        /// Shop codes are 15513, 15514, 15520 and 15521, which share the item range.
        /// </summary>
        public const int GET_MYSTERY_SHOP_TIME = 15514; //辅助刷新神秘商店物品
        public const int BUY_SHOP_COMMODITY = 15520; //购买神秘商店的物品
        public const int REFRESH_SHOP_COMMODITY = 15521; //刷新物品

        /********************货币兑换*********************/
        public const int GET_COIN_EXCHANGE_STEP = 15021; //获取银两兑换进度
        /// <summary>
        /// Each exchange has a progress getter in 150xx and an action in 131xx: coin is 15021 then
        /// 13101, and stamina is 15024 then 13100.
        /// </summary>
        public const int COIN_EXCHANGE = 13101; //银两兑换
        public const int GET_PHY_STRENGTH_EXCHANGE_STEP = 15024; //获取体力兑换进度
        public const int PHY_STRENGTH_EXCHANGE = 13100; //体力兑换

        /********************Pvp********************/
        public const int PVP_REWARD_TPL = 17001; //pvp首胜奖励
        /// <summary>
        /// The 17xxx range holds the PvP first-win reward (17001), this notice (17003) and the
        /// daily sign template (17002) declared further down.
        /// </summary>
        public const int ANOUNCEMENT = 17003; //公告
        /// <summary>
        /// Rankings and PvP player state use 21xxx, while the battle itself uses 22xxx below.
        /// </summary>
        public const int GUILD_RANK = 21002; //获取公会排行
        public const int GUILD_PLAYER_RANK = 21003; //获取公会成员排行
        public const int PVP_PLAYER_INFO = 21004; //pvp玩家状态
        public const int BUY_PVP_TIMES = 21006; //购买pvp挑战次数
        public const int PLAYER_RANK = 21007; //获取个人排行
        public const int PVP_FIGHT_NOTICE = 21008; //pvp挑战消息;
        public const int PVP_MAX_RANK = 21009; //玩家挑战过的最高排行
        public const int PLAYER_PET = 21010; //获取玩家伙伴
        public const int PVP_WIN_COUNT = 21011;

        /// <summary>
        /// Cooldown check, battle request, battle result and cooldown clearing run from 22001 to
        /// 22004 in that order.
        /// </summary>
        public const int PVP_CHECK_CHALLENGE_TIME = 22001; //是否已经过了挑战冷却时间
        public const int REQUEST_PVP_BATTLE = 22002; //请求pvp战斗
        public const int PVP_FIGHT_RESULT = 22003; //pvp战斗结果
        public const int CLEAR_PVP_CD_TIME = 22004; //清除pvp挑战CD时间

        /*********公会*********/
        public const int GUILD_CREATE = 30001; //创建公会
        public const int GUILD_APPLY_JOIN = 30002; //申请加入某公会
        public const int GUILD_CANCEL_JOIN = 30003; //取消申请
        public const int SEARCH_GUILD = 30004; //查找公会
        public const int LVUP_GUILD_BUILDING = 30005; //升级公会建筑
        public const int LVUP_ACC = 30006; //升级加速
        public const int QUIT_GUILD = 30007; //退出公会
        public const int TRANS_GUILD_OWNER = 30008; //公会转移
        public const int GUILD_CONTRIBUTE = 30009; //公会捐献
        public const int GET_GUILD = 30010; //获取公会
        public const int UPDATE_PLAYER_GUILD = 30011; //更新玩家公会
        public const int PUBLISH_GUILD_NOTICE = 30012; //发布公会公告
        public const int GET_GUILD_MEMBER = 30013; //获取公会成员
        public const int DELETE_GUILD_MEMBER = 30014; //请出公会成员
        public const int ADD_GUILD_MEMBER = 30015; //添加成员
        public const int SET_GUILD_MANAGER = 30016; //设置公会管理员
        public const int CANCEL_GUILD_MANAGER = 30017; //取消管理员
        public const int VOTE_TECH_ATTR = 30018; //投票公会科技属性
        public const int CANCEL_LVUP_TECH_ATTR = 30019; //取消公会科技升级
        public const int BUY_GUILD_GOODS = 30020; //购买公会商店商品
        public const int GET_APPLIED_GUILDS = 30024; //获得申请的公会
        public const int GET_APPLIED_MEMBER = 30025; //获得申请公会的成员
        public const int REFUSAL_GUILD_MEMBER = 30026; //拒绝加入公会
        public const int GUILD_PLAYER_INFO = 30027; //获取玩家公会属性
        public const int GUILD_FIGHT_INFO = 30030; //公会战数据
        public const int GUILD_FIGHT_OFFENSIVE = 30031; //发动公会战
        public const int GUILD_FIGHT_OVER = 30032; //公会战结束
        /// <summary>
        /// The guild range starts at 30000 with this own-guild info code, which is declared in the
        /// middle of the block.
        /// </summary>
        public const int GUILD_ONESELF_INFO = 30000; //自己所在公会的信息（包括公会名，id，人数，自己的职位）
        public const int GUILD_FIGHT_CANCEL_LOCKING = 30033; //公会战取消锁定
        public const int GUILD_FIGHT_STATISTICS = 30034; //公会战信息
        public const int GUILD_FIGHT = 30035; //结算公会战
        public const int GUILD_FIGHT_VIDEO = 30036; //公会战录像
        public const int GUILD_UPDATE_POWER = 30037; //公会内刷新能力值
        public const int GUILD_BE_REMOVED = 30038; //被某公会踢出
        public const int GUILD_FIGHT_TIME = 30039; //返回公会战开始时间
        public const int GUILD_GET_APPLIERS_NUM = 30040; //获得申请某公会的玩家数
        public const int GUILD_GET_OPP_GUILD_RESOURCES = 30041; //获得对手公会的科技与兵袋数量
        /// <summary>
        /// The fight status getter and the apply mode setter and getter continue up to 30044, the
        /// highest guild code here.
        /// </summary>
        public const int GUILD_GET_GUILD_FIGHT_STATUS = 30042;//获得公会战状态
        public const int GUILD_SET_GUILD_APPLY_MODE = 30043;//设置入会模式
        public const int GUILD_GET_GUILD_APPLY_MODE = 30044;// 获得公会入会模式

        /********************每日签到********************/
        public const int DAILY_SIGN_TPL = 17002; //累计签到奖励
        /// <summary>
        /// The sign-in template is 17002, while claiming and the update notice use the hero range
        /// codes 64014 and 64018.
        /// </summary>
        public const int DAILY_SIGN_REWARD = 64014; // 签到领取奖励
        public const int DAILY_SIGN_UPDATE = 64018; // 签到信息变化

        /*********远征**********/
        public const int GET_EXPEDITION_DATE = 26000; //获得远征数据
        /// <summary>
        /// Expedition codes run from 26000 to 26006: get, update, reset, hero check, fight, fight
        /// result and reward.
        /// </summary>
        public const int UPDATE_EXPEDITION_DATE = 26001; //更新远征数据
        public const int RESET_EXPEDITION_DATA = 26002; //重置远征数据
        public const int CHECK_EXPEDITION_HERO_DATE = 26003; //检查远征英雄数据情况
        public const int EXPEDITION_FIGHT = 26004; //远征战斗
        public const int EXPEDITION_FIGHT_RESULT = 26005; //远征战斗结果
        public const int GET_EXPEDITION_REWARD = 26006; //领取远征奖励

        /*********抽奖**********/
        public const int GET_LOTTERY_DATA = 23001; //获得抽奖数据
        /// <summary>
        /// Lottery uses 23001 for data and 23002 for buying.
        /// </summary>
        public const int BUY_LOTTERY_GOODS = 23002; //抽奖购买物品

        /*********战斗记录**********/
        public const int GET_FIGHT_RECORD = 24000; //获得战斗记录
        public const int REQUEST_FIGHT_DATA = 24001; //请求战斗数据

        /**************GM*********************/
        public const int GM = 18001; // GM命令

        /** 修改玩家信息 */
        public const int MOTIFY_PLAYER_INFO = 13102;
        /**************副本活动**************/
        public const int GET_COPY_ACTIVE_DATA = 27000; //获取副本活动数据
        /// <summary>
        /// Copy activity codes run from 27000 to 27004; the available-days query is the last one.
        /// </summary>
        public const int UPDATE_COPY_ACTIVE_DATA = 27001; //更新副本活动信息
        public const int COPY_ACTIVE_FIGHT_START = 27002; //副本活动战斗开始
        public const int COPY_ACTIVE_FIGHT_OVER = 27003; //副本活动战斗结束

        public const int GET_COPY_ACTIVE_DAY = 27004;//获取副本活动可用天数
        /**************信息推送服务*************/
        public const int INFORMATION_PUSH_SERVICE = 34001; //信息推送服务

        /**************邀请码相关（老拉新）*************/
        public const int SEND_INVITATION_CODE = 25000; // 发送邀请码

        /************************下发模板数据**************************/
        public const int UPDATE_TPL = 16000;
        /// <summary>
        /// Template codes run from 16000 but skip 16007, 16014 and 16023, and every name in this
        /// range ends in _TPL.
        /// </summary>
        public const int UPDATE_ENCHANTING_TPL = 16001;
        public const int UPDATE_SKILL_TPL = 16002;
        public const int UPDATE_EQUIP_TPL = 16003;
        public const int UPDATE_HEROTOSTONE_TPL = 16004;
        public const int UPDATE_HORN_TPL = 16005;
        public const int UPDATE_GOODS_TPL = 16006;
        public const int UPDATE_COLOR_TPL = 16008;
        public const int UPDATE_GUIDEHEROID_TPL = 16009;
        public const int UPDATE_LOTTERYGOODS_TPL = 16010;
        public const int UPDATE_VIP_TPL = 16011;
        public const int UPDATE_PLAYERLVUP_TPL = 16012;
        public const int UPDATE_OPENLIMIT_TPL = 16013;
        public const int UPDATE_PVPREWARD_TPL = 16015;
        //商会相关
        public const int UPDATE_SHOPBOSSSPEAK_TPL = 16016;
        /// <summary>
        /// Shop-related templates take 16016 to 16019.
        /// </summary>
        public const int UPDATE_COINEXCHANGE_TPL = 16017;
        public const int UPDATE_PSSTRENGTHEXCHANGE_TPL = 16018;
        public const int UPDATE_SHOPCOMMONDITY_TPL = 16019;

        public const int UPDATE_TASK_TPL = 16020;
        public const int UPDATE_VIPINTRODUCTION_TPL = 16021;

        //活跃度奖励
        public const int UPDATE_ACTIVITYREWARD_TPL = 16022;

        //呼叫英雄相关
        public const int UPDATE_ELITE_TPL = 16024;

        //活动相关
        public const int UPDATE_NEW_ACTIVITY_TPL = 16025;

        //琉璃常驻活动
        public const int GET_ACTIVITY_LIST = 35001;
        /// <summary>
        /// Resident activity list, info update and reward claim are 35001 to 35003.
        /// </summary>
        public const int UPDATE_ACTIVITY_INFO = 35002;
        public const int CLAIM_ACTIVITY_REWARDS = 35003;


        /************************社交相关**************************/

        public const int GET_SOCIAL_INFO = 29000; //获得社交信息
        /// <summary>
        /// Social codes come in pairs of an action and its _BE counterpart, as with 29001 and 29002
        /// or 29005 and 29006.
        /// </summary>
        public const int SEND_TO_FRIENDS = 29001; //赠送体力
        public const int SEND_TO_FRIEND_BE = 29002; //赠送体力被
        public const int EXTRACT_FRIEND_GIFT = 29003; //领取体力
        public const int ABANDON_FRIEND_GIFT = 29004; //放弃体力
        public const int REQUEST_FROM_FRIENDS = 29005; //请求取得
        public const int REQUEST_FROM_FRIENDS_BE = 29006; //请求取得被
        /// <summary>
        /// Abandoning a claim is 29007; the friends list request jumps to 29010.
        /// </summary>
        public const int ABANDON_FRIEND_GIFT_CLAIM = 29007; //放弃体力请求
        public const int GET_FRIENDS_LIST = 29010; //申请好友列表

        /************************进入游戏时的其余请求**************************/
        // Sent once by LoginEnterGameCmd.SendInitPts; no reply class here binds them.
        public const int AUTO = 14001;
        /// <summary>
        /// These codes run from 14001 to 14011 without gaps.
        /// </summary>
        public const int GET_ASSIST_RANDOM = 14002;
        public const int WISH_INITIAL = 14003;
        public const int HELL_COLDTIME = 14004;
        public const int MISSION = 14005;
        public const int GET_ACTIVITY_MSG = 14006;
        public const int GET_HERO_ALTAR = 14007;
        public const int GET_CDKEY_PACK_INFOS = 14008;
        public const int GIOVE_EXP = 14009;
        public const int GET_CAMP_PARAMS = 14010;
        public const int GET_VIP_INFO = 14011;
    }

    #region 断线重连
    /// <summary>
    /// This is the only command attribute here with just three arguments, and its type is null;
    /// every other attribute in the file passes a fourth argument, true.
    /// </summary>
    [CmdAttribute(PackageType.RECONNECT, null, "断线重连")]
    public class ReconnectCmd : Command { }
    #endregion

    // priority services: placed to this place
    #region 下发
    #region 下发 [0x0000] 登出
    [CmdAttribute(PackageType.LOGOUT, typeof(LogOutData), "服务器下发下线通知", true)]
    public class LogOutCmd : Command { }

    /// <summary>
    /// This is the payload named by LogOutCmd's attribute, and it holds just the reason code.
    /// </summary>
    public class LogOutData
    {
        public int reason; //下线原因
    }
    #endregion
    #endregion

    #region 上传

    //reconnect
    public class ReconnectUp
    {
        /// <summary>
        /// Combines the login fields gameId, loginWay and ticket, as in PlatformLoginUp, with
        /// playerId and the billing fields found in EnterGameEntity.
        /// </summary>
        public short sn;
        public long playerId;
        public long gameId;
        public byte loginWay;
        //visitor or mail login
        public string accName;
        public string ticket; //激活码
        /// <summary>
        /// The four fields from here match EnterGameEntity by name and type.
        /// </summary>
        public long BindPlatform;
        public string BindUserId;
        public string UserName;
        public string FromDevice;
    }
    #endregion
    // end priority services

    #region 登录
    [CmdAttribute(PackageType.PLATFORM_LOGIN, typeof(PlayerBaseData[]), "登陆", true)]
    public class LoginCmd : Command { }

    // [Request] 
    public class PlatformLoginUp
    {
        /// <summary>
        /// Request for PLATFORM_LOGIN; the reply named in LoginCmd's attribute is a PlayerBaseData
        /// array.
        /// </summary>
        public short sn;
        public long gameId;
        public int time;
        public string platformAccount;
        public string ticket;
        public byte loginWay;
    } // [/Request] 

    // [Response] 
    public class PlayerBaseData
    {
        /// <summary>
        /// RoleInfo has the same five fields and adds college, professional and sex.
        /// DeviceLoginDown also embeds an array of this type.
        /// </summary>
        public long id; // ID
        public byte state; // 当前状态，1：正常，2：被封号，参见枚举UserState
        public byte level; // 等级
        public short sn; // 区ID
        public string name; // 名称
    } // [/Response] 
    #endregion

    #region 使用设备登录 [0x000B][0x000D]
    /// <summary>
    /// Both this command and MailLoginCmd name DeviceLoginDown, so quick login and mail login share
    /// one reply shape.
    /// </summary>
    [CmdAttribute(PackageType.QUICK_LOGIN, typeof(DeviceLoginDown), "quick login", true)]
    public class QuickLoginCmd : Command { }

    [CmdAttribute(PackageType.MAIL_LOGIN, typeof(DeviceLoginDown), "mail login", true)]
    public class MailLoginCmd : Command { }

    // [Request] 
    public class QuickLoginUp
    {
        /// <summary>
        /// Quick login sends only the zone and the device code; MailLoginUp adds mail and password.
        /// </summary>
        public short sn; //区ID
        public string UDID; //设备码
    } // [/Request] 

    public class MailLoginUp
    {
        public short sn; //区ID 
        public string mail; //mail
        public string psd; //password
        public string UDID; //device id
    }

    // [Response] 
    public class DeviceLoginDown
    {
        public short result; //登录成功为1 ，-1表示账户不存在或者密码错误 -2该账号被封
        public long userId;
        public string udid; //设备码
        public string mail; //先前绑定的邮箱
        public int onlineTime; //下发服务器线性时间戳
        /// <summary>
        /// Holds the role list, using the same element type that LoginCmd's attribute names as its
        /// reply array.
        /// </summary>
        public PlayerBaseData[] playerBaseData; //玩家列表
    } // [/Response] 
    #endregion

    #region 找回密码 [0x000F]
    /// <summary>
    /// The type argument is null, as with RECONNECT and BACKPSD.
    /// </summary>
    [CmdAttribute(PackageType.BACK_PSD_BY_MAIL, null, "back psd by mail", true)]
    public class BackPsdByMailCmd : Command { }

    /// <summary>
    /// Has the same two fields, zone and mail, as BindMailUp and InGameBackPsdByMailUp.
    /// </summary>
    public class BackPsdByMailUp
    {
        public short sn;
        public string mail;
    }

    #endregion

    #region 创建角色 [0x000F]
    /// <summary>
    /// This class is declared without public, so it is internal to its assembly, unlike every other
    /// command here.
    /// </summary>
    [CmdAttribute(PackageType.CREATE_ROLE, typeof(CreatRoleResult), "创建角色", true)]
    class CreatRoleCmd : Command { }

    // [Request]
    public class CreatRole
    {
        /// <summary>
        /// Creation sends only the zone, and the reply carries just the new id.
        /// </summary>
        public short sn; // 区编号
    }
    // [/Request]

    // [Response]
    public class CreatRoleResult
    {
        public long id; // 玩家ID
    }
    // [/Response]
    #endregion

    #region 选择角色进入游戏 [0x0010]
    [CmdAttribute(PackageType.ENTER_GAME, typeof(EnterGameDown), "选择角色进入游戏", true)]
    public class EnterGameCmd : Command { }

    // [Response]
    public class EnterGameDown
    {
        public int curTimeZone; //服务端时区编码
    }
    // [/Response]

    // [Request]
    public class EnterGameEntity
    {
        /// <summary>
        /// Zone and player id have the same types as sn and id in PlayerBaseData.
        /// </summary>
        public short sn; // 区编号
        public long playerId; // 玩家 Id

        //用于多渠道计费
        public long BindPlatform;
        public string BindUserId;
        public string UserName;
        public string FromDevice;
    }
    // [/Request]
    #endregion

    #region Ping [0x0005]
    [CmdAttribute(PackageType.PING, typeof(PingResult), "Ping", true)]
    public class PingCmd : Command { }

    // [Response]
    public class PingResult
    {
        public int unixtime; // Unix 时间戳
    }
    #endregion

    #region 角色列表 [0x0015]
    /// <summary>
    /// RoleListCmd names RoleList, which wraps a RoleInfo array, where LoginCmd uses a bare array.
    /// </summary>
    [CmdAttribute(PackageType.GET_ROLE_LIST, typeof(RoleList), "获取角色", true)]
    public class RoleListCmd : Command { }

    // [Response]
    public class RoleList
    {
        public RoleInfo[] roleInfo;
    }

    public class RoleInfo
    {
        public long id; // 玩家 ID
        public byte state; // 当前状态
        public byte college; //门派
        public short professional; //职业
        public byte sex; //性别（1表示男，2表示女）
        public byte level; // 等级
        public short sn; // 区ID
        public string name; // 名称
    }
    // [/Response]
    #endregion
    #region 绑定邮箱账户 [0x001D]
    [CmdAttribute(PackageType.BINDMAIL, typeof(BindMailDown), "bind mail with user account", true)]
    public class BindMailCmd : Command { }

    /// <summary>
    /// Request for BINDMAIL with zone and mail; the reply BindMailDown adds userId and a psd
    /// string.
    /// </summary>
    public class BindMailUp
    {
        public short sn;
        public string mail;
    }

    public class BindMailDown
    {
        public long userId;
        public string mail;
        public string psd;
    }
    #endregion

    #region 找回密码 [0x1E]
    /// <summary>
    /// Like BACK_PSD_BY_MAIL, this passes null as its type; its request shape is
    /// InGameBackPsdByMailUp.
    /// </summary>
    [CmdAttribute(PackageType.BACKPSD, null, "find psd", true)]
    public class BackPsdCmd : Command { }

    public class InGameBackPsdByMailUp
    {
        public short sn;
        public string mail;
    }
    #endregion

    #region 副本相关
    #region [0x1A84] 获取一个副本的动态数据
    /// <summary>
    /// Request and reply both carry the copy type byte. The reply adds the number of wipes left and
    /// one Turn_data per turn.
    /// </summary>
    [CmdAttribute(PackageType.GET_COPY_DATA, typeof(Get_copy_dataDown), "get a copy dynamic data", true)]
    public class Get_copy_dataCmd : Command { }

    // [Request]
    public class Get_copy_dataUp
    {
        public byte type; // 副本类型
    }
    // [/Request]

    // [Response]
    public class Get_copy_dataDown
    {
        public byte type; // 副本类型
        /// <summary>
        /// left_wipe_times is a single int for the whole copy type, while the per-turn counters are
        /// shorts.
        /// </summary>
        public int left_wipe_times; // 剩余扫荡次数
        public Turn_data[] turn_data;
    }

    /// <summary>
    /// A per-turn entry keyed by turn_id, holding the star rating and two daily counters.
    /// </summary>
    public class Turn_data
    {
        public int turn_id; // 副本编号
        public byte star; // 星级
        public short wipe_times_today; // 护送跨服副本获得奖励次数
        public short break_times_today; // 发起反击次数
    }
    // [/Response]
    #endregion

    #region [0x1A85] 更新一个副本的动态数据
    [CmdAttribute(PackageType.UPDATE_COPY_DATA, typeof(Update_copy_dataDown), "update a copy's dynamic data", true)]
    public class Update_copy_dataCmd : Command { }
    #endregion
    #endregion
}
