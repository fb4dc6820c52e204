/*
 * Keeps the client's cached view of the local player's guild, built from server protocol messages.
 * Init registers a handler for each message id with ProtocolManager. Each handler checks the error
 * code and updates the shared fields: the player's own record, the guild record, the owner, the
 * member rows and the managers list. It then dispatches a named string event through EventManager
 * with the single instance as sender, so screens re-read the getters after the event. Init must
 * run before those messages arrive, and a quit or removal message resets the cached state in one
 * step.
 */
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;

/// <summary>
/// 公会数据维护模块
/// </summary>

public class GuildManager{

	#region Variables
    public const int BUFF_EFFECT_UNIT = 15;
    public const int MIN_GUILD_MEMBERS_FOR_GUILD_FIGHT = 2;

    public const int GUILD_NAME_MIN_LEN = 4;
    public const int GUILD_NAME_MAX_LEN = 6;


    public const int GUILD_FIGHT_ATTACK_CD = 3600; //攻击CD 3600秒
    public const int MAX_MANAGER_NUM = 2; // 最多2个管理员
    public const int GUILD_MEMBER_MAX_NUM = 25; //最大25个成员
    public const int MAX_GUILD_FIGHT_NUM = 2; //最大公会战次数
    public const int MIN_LEVEL_FOR_CREATING_GUILD = 13; //创建工会最小等级

    /// <summary>
    /// These values are compared with the office field of member records after an int cast, so 1 is
    /// the owner, 2 a manager and 3 an ordinary member.
    /// </summary>
    public enum GuildMemberOffice : byte
    {
        GUILD_OWNER = 1,
        GUILD_MANAGER = 2,
        GUILD_COMMON_MEMBER = 3
    }

    public enum GuildAgreeMode : byte
    {
        GUILD_AGREE_MODE_AUTO = 1,
        GUILD_AGREE_MODE_MANUAL = 2
    }

    public enum GuildMemberInfoType : byte
    {
        GUILD_APPLIER = 1,
        GUILD_MEMBER =2
    }

    public enum GuildFightEnemyStatus : byte
    {
        GUILD_ENEMY_MEMBER_STATUS_IN_FIGHT = 0,
        GUILD_ENEMY_MEMBER_STATUS_IN_RECOVER = 1,
        GUILD_ENEMY_MEMBER_STATUS_IN_IDLE = 2

    }

    public enum GuildFightType : byte
    {
        GUILD_FIGHT_TYPE_NOT_STARTED = 1, //战斗暂未开始
        GUILD_FIGHT_TYPE_NO_OPP = 2, //没有对手
        GUILD_TYPE_HAVE_OPP = 3, //有对手
        GUILD_TYPE_END = 4, //战斗结束
        GUILD_TYPE_TODAY_CREATE = 5 //今日新建公会
    }




    /// <summary>
    /// Both values are filled only by the 30040 handler, and the public properties also let outside
    /// code write them.
    /// </summary>
    private int _appliersNum;
    private byte _applyStep;
    public int appliersNum { get { return _appliersNum; } set { _appliersNum = value; } }
    public byte applyStep { get { return _applyStep; } set { _applyStep = value; } }

	private bool _isHaveGuild;
    private NetProtocol.Get_guildDown guildData;
    private NetProtocol.Get_guild_memberDown chairmanData;

	/// <summary>
	/// Created eagerly when the class is first used; every handler and every dispatched event goes
	/// through this instance, so this is the state other code reads through instance.
	/// </summary>
	private static GuildManager _instance = new GuildManager();
    private NetProtocol.Guild_oneself_infoDown _oneselfData;
    public const string GUILD_UPDATE_ONESELF_INFO = "GUILD_UPDATE_ONESELF_INFO";
    public const string GUILD_RANK = "GUILD_RANK";
    public const string GUILD_APPLIED_MEMEBER_DATA = "GUILD_APPLIED_MEMEBER_DATA";
    public bool isHaveGuild { get { return _isHaveGuild; } private set { _isHaveGuild = value; } }
    /// <summary>
    /// Each row holds, in order: office, player id, name, level, power, icon and vip. MemberInfo
    /// and GetAttackPowerByID unbox index 1 as long and index 4 as int, which only succeeds if the
    /// stored values have exactly those types.
    /// </summary>
    private List<object[]> memberData = new List<object[]>();
    /// <summary>
    /// Rebuilt on each member list message from the records whose office is manager; quit and
    /// removal do not clear it.
    /// </summary>
    private List<NetProtocol.Get_guild_memberDown> _guildManagersData = new List<NetProtocol.Get_guild_memberDown>();
    public List<NetProtocol.Get_guild_memberDown> guildManagersData { get { return _guildManagersData; } private set { _guildManagersData = value; } }

    private ShopCommodityTpl shopCommodityTpl;
    #endregion


    #region Functions


    public static GuildManager instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Ids 30000, 30010, 30013 and 30007 use the untyped params object[] form, where args[0] is the
    /// error code and args[1] the payload; the others use typed PtAction handlers.
    /// </summary>
    public void Init() {
        ProtocolManager.AddListener(30000, _OnGuildOneselfInfo);
        ProtocolManager.AddListener(30010, _OnGetGuildInfo);
        ProtocolManager.AddListener(30013, _OnGuildMembers);
        ProtocolManager.AddListener<PtAction<NetProtocol.Trans_guild_ownerDown>>(30008, _OnTransOwnerComplete);
        ProtocolManager.AddListener(30007, _OnQuitGuild);
        ProtocolManager.AddListener<PtAction<NetProtocol.GuildUpdatePowreDown>>(30037, _OnGuildPowerUpdated);
        ProtocolManager.AddListener<PtAction<NetProtocol.GuildBeRemovedDown>>(30038, _OnBeRemoved);
        ProtocolManager.AddListener<PtAction<NetProtocol.Update_player_guildDown>>(30011, _OnUpdatePlayerGuild);
        ProtocolManager.AddListener<PtAction<NetProtocol.GuildGetAppliersNumDown>>(30040, _OnGetAppliersNum);
        ProtocolManager.AddListener<PtAction<NetProtocol.GetGuildApplyModeDown>>(30044, _OnGetGuildApplyMode);
    }

//ETH-13065 【公会系统】【BUG】申请列表和申请入口开启关闭需同步
    public const string GUILD_GET_APPLY_MODE_DOWN = "GUILD_GET_APPLY_MODE_DOWN";
    /// <summary>
    /// On success, stores the auto-agree flag on the cached guild record and notifies listeners; a
    /// failed reply changes nothing and raises no event.
    /// </summary>
    private void _OnGetGuildApplyMode(int errCode, NetProtocol.GetGuildApplyModeDown down) {
        if (errCode == 0)
        {
            GuildData.agreeMode = down.autoAgree;
            EventManager.Dispatch(instance, GUILD_GET_APPLY_MODE_DOWN);
        }
    }

//ETH-10094 【公会系统】【界面】公会申请入口添加数量显示
    public const string GUILD_APPLIER_NUM_UPDATED = "GUILD_APPLIER_NUM_UPDATED";
    /// <summary>
    /// On success, stores the pending applier count and step, then raises
    /// GUILD_APPLIER_NUM_UPDATED; on failure the previous values remain.
    /// </summary>
    private void _OnGetAppliersNum(int errCode, NetProtocol.GuildGetAppliersNumDown down) {
        if (errCode == 0)
        {
            appliersNum = down.num;
            applyStep = down.step;
            EventManager.instance.DispatchEvent(instance, GUILD_APPLIER_NUM_UPDATED);
        }
    }

    private void _OnUpdatePlayerGuild(int errCode, NetProtocol.Update_player_guildDown down) {
        if (errCode == 0)
        {
            // Writes into the existing object, creating it first if no 30000 message has set it or
            // if a quit or removal cleared it.
            if (_oneselfData == null)
            {
                _oneselfData = new NetProtocol.Guild_oneself_infoDown();
            }
            // Only these four fields change; any other field of an existing record keeps its
            // earlier value.
            _oneselfData.guildId = down.guild_id;
            _oneselfData.office = down.office;
            _oneselfData.point = down.point;
            _oneselfData.robPoint = down.rob_point;
        }
    }

    public const string GUILD_BE_REMOVED = "GUILD_BE_REMOVED";
    /// <summary>
    /// Runs whatever the error code is. It drops the own record, the guild record, the owner and
    /// the member rows, marks the player as guildless, then raises GUILD_BE_REMOVED.
    /// </summary>
    private void _OnBeRemoved(int errCode, NetProtocol.GuildBeRemovedDown data) {
        _oneselfData = null;
        isHaveGuild = false;
        chairmanData = null;
        guildData = null;
        MemberData.Clear();
        EventManager.instance.DispatchEvent(instance, GUILD_BE_REMOVED);
    }

    public const string GUILD_UPDATE_POWER = "GUILD_UPDATE_POWER";
    /// <summary>
    /// On success the event fires even when no guild record is cached yet; in that case only the
    /// listeners learn of the new power.
    /// </summary>
    private void _OnGuildPowerUpdated(int errCode, NetProtocol.GuildUpdatePowreDown down) {
        JZLog.Log("Update guild power===========");
        if (errCode == 0)
        {
            if (guildData != null)
            {
                guildData.power = down.power;
            }
            EventManager.instance.DispatchEvent(instance, GUILD_UPDATE_POWER);
        }
        
    }

    /// <summary>
    /// Builds a fresh owner record from the transfer reply, then overwrites the matching member row
    /// in place with the same seven-value layout, so row order and count stay the same. If the new
    /// owner has no row, no row is added.
    /// </summary>
    private void _OnTransOwnerComplete(int error, NetProtocol.Trans_guild_ownerDown down) {
        if (error == 0)
        {
            chairmanData = new NetProtocol.Get_guild_memberDown { office = down.office, player_id = down.playrId, player_lv = down.level, player_name = down.name, player_power = down.power, player_icon = down.icon, player_vip = down.vipLevel };
            for (int i = 0; i < memberData.Count; i++)
            {
                if ((long)memberData[i][1]==chairmanData.player_id)
                {
                    JZLog.Log("更新会长信息");
                    object[] infos = new object[] { chairmanData.office, chairmanData.player_id, chairmanData.player_name, chairmanData.player_lv, chairmanData.player_power, chairmanData.player_icon, chairmanData.player_vip };
                    memberData[i] = infos;
                }
            }
            // When the local player is the new owner, their cached office is updated too, so
            // readers of oneselfData see it before the next full member refresh.
            if (down.playrId == PlayerManager.me.playerId)
            {
                oneselfData.office = down.office;
            }

            // Raises the members event rather than a transfer-specific one, so member list screens
            // redraw from the updated rows.
            EventManager.instance.DispatchEvent(_instance, GuildManager.GUILD_UPDATE_MEMBERS);
        }
    }

       public const string GUILD_DATA = "GUILD_DATA";
    /// <summary>
    /// Replaces the whole cached guild record on success; a failed reply keeps the previous one and
    /// raises nothing.
    /// </summary>
    private void _OnGetGuildInfo(params object[] args) {
        JZLog.Log("_OnGetGuildInfo" + (int)args[0]);
        int code = (int)args[0];
        if (code == 0)
        {
            guildData = args[1] as NetProtocol.Get_guildDown;



            EventManager.instance.DispatchEvent(_instance, GUILD_DATA);
        }
    }

  

    /// <summary>
    /// The comparison is reversed, so sorting puts larger values first: for a=30 and b=20 it
    /// returns -1, placing 30 ahead of 20.
    /// </summary>
    private int _CompareTo(int a, int b) {
        if (a == b) { return 0; }
        else if (a > b) {
            return -1;
        }
        else { return 1; }
    }
    /// <summary>
    /// Orders by level, then by power when levels tie, both highest first.
    /// </summary>
    private int _CompareTo(NetProtocol.Get_guild_memberDown a, NetProtocol.Get_guild_memberDown b) {
        int result = _CompareTo(a.player_lv, b.player_lv);
        if (result == 0)
            return _CompareTo(a.player_power, b.player_power);
        return result;
    }
    public const string GUILD_UPDATE_MEMBERS = "GUILD_UPDATE_MEMBERS";

    /// <summary>
    /// Full refresh: clears the managers list and the rows, sorts the incoming array by level only,
    /// highest first, and rebuilds the rows in that order. For example, levels 18, 40 and 25 end up
    /// as rows 40, 25, 18. Members with equal levels may come out in any order, because Array.Sort
    /// is not stable.
    /// </summary>
    private void _OnGuildMembers(params object[] args) {
        if ((int)args[0] == 0)
        {
            guildManagersData.Clear();
            NetProtocol.Get_guild_memberDown[] data = args[1] as NetProtocol.Get_guild_memberDown[];
            Array.Sort(data, (a, b) => { return _CompareTo(a.player_lv, b.player_lv); });
            memberData.Clear();
            for (int i = 0; i < data.Length; ++i)
            {
                object[] infos = new object[] { data[i].office, data[i].player_id, data[i].player_name, data[i].player_lv, data[i].player_power, data[i].player_icon, data[i].player_vip };
                // The owner is taken from whichever record has office 1. If none does,
                // chairmanData keeps its old value; if several do, the last one wins.
                if (data[i].office == (int)GuildMemberOffice.GUILD_OWNER)
                {
                    chairmanData = data[i];
                }

                if (data[i].office == (int)GuildMemberOffice.GUILD_MANAGER)
                {
                    guildManagersData.Add(data[i]);
                }

                if (data[i].player_id == PlayerManager.me.playerId) {
                    oneselfData.office = data[i].office;
                }
                memberData.Add(infos);
            }
            EventManager.instance.DispatchEvent(_instance, GuildManager.GUILD_UPDATE_MEMBERS);
        }
        else
        {
            JZLog.Log("获取公会成员"  + args[0]);
        }
    }

    public const string QUIT_GUILD_SUCCESS = "QUIT_GUILD_SUCCESS";
    /// <summary>
    /// Clears state only on success, but dispatches QUIT_GUILD_SUCCESS in every case with the error
    /// code as the argument, so listeners must check it.
    /// </summary>
    private void _OnQuitGuild(params object[] args) {

        if ((int)args[0] == 0)
        {
            _oneselfData = null;
            isHaveGuild = false;
            chairmanData = null;
            guildData = null;
            MemberData.Clear();
        }

        EventManager.instance.DispatchEvent(instance, QUIT_GUILD_SUCCESS, (int)args[0]);

    }

    private void _OnGuildOneselfInfo(params object[] args) {
        if ((int)args[0] == 0)
        {
            _oneselfData = args[1] as NetProtocol.Guild_oneself_infoDown;
            // A guild id of 0 means the player belongs to no guild. The update event below is
            // raised even on failure, when the cached record is left unchanged.
            if (_oneselfData.guildId != 0)
            {
                isHaveGuild = true;
            }
            else {
                isHaveGuild = false;
            }
        }

        EventManager.instance.DispatchEvent(_instance, GUILD_UPDATE_ONESELF_INFO);



    }

    public GuildManager() {
    }

    public NetProtocol.Guild_oneself_infoDown oneselfData {
        get {
            return _oneselfData;
        }
    }

    public bool IsHaveGuild {
        get {
            return isHaveGuild;
        }
    }

    public NetProtocol.Get_guildDown GuildData {
        get {
            return guildData;
        }
    }

    /// <summary>
    /// Returns the live list, not a copy, so a caller that changes it changes the cached rows.
    /// </summary>
    public List<object[]> MemberData {
        get {
            return memberData;
        }
    }

    public NetProtocol.Get_guild_memberDown ChairmanData {
        get {
            return chairmanData;
        }
    }

    /// <summary>
    /// False while no owner is cached, such as before the first member list arrives or after
    /// leaving the guild.
    /// </summary>
    public bool IsChairman {
        get {
            return chairmanData !=null && chairmanData.player_id == PlayerManager.me.playerId;
        }
    }

    /// <summary>
    /// Matches on the player id at index 1 and returns the first matching row, or null if the
    /// player is not in the cached list.
    /// </summary>
    public object[] MemberInfo(long playerId) {
        return memberData.Find((data) => {
            return (long)data[1] == playerId;
        });
    }

    /// <summary>
    /// Scans the commodity templates in order and returns the first entry with that id, or null if
    /// none matches.
    /// </summary>
    public ShopCommodity GetCommodityById(long commodityId) {
        foreach (var item in shopCommodityTpl.tpls)
        {
            if (item.commodity_id == commodityId)
            {
                return item;
            }
        }
        return null;
    }

    //根据id获取战力
    public int GetAttackPowerByID(long playerId) {
        // The result is -1 when the player has no cached row; otherwise it is the value at index
        // 4, the power slot of the row.
        int attackpower = -1;
        object[] tempdata;
        tempdata = memberData.Find((a)=>
            {
                if ((long)a[1] == playerId)
                {
                    return true;
                }
                else return false;
            }
        );
        if (tempdata != null)
        {
            attackpower = (int)tempdata[4];
        }
        return attackpower;
        
    }
    #endregion
}
