/*
 * Declares player-profile commands and PlayerData, the only class in these files with logic. Its
 * playerShowExp property subtracts a level-table exp value from the player's experience. Partial
 * updates arrive as key and value pairs, split into long values (13018) and string values (13019).
 * The remaining regions pair an up class with a down class for renaming, recharge orders, recharge
 * results, push settings, reward codes, server mode and account binding.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net;

namespace NetProtocol
{
    [CmdAttribute(13001, typeof(PlayerData), "拉取玩家信息", true)]
    public class GetPlayerInfoCmd : Command
    {
        public GetPlayerInfoCmd() : base() { }
    }

    public class PlayerData
    {
        public string playerName;
        public long playerId = 1;//这个写1不生效,登陆成功后会设置player唯一id
        public int playerExp;
        /// <summary>
        /// playerLevel defaults to 1; playerShowExp looks up the row for playerLevel - 1.
        /// </summary>
        public int playerLevel = 1;
        public int playerCoin;
        public int playerDiamond;
        public byte playerVipLevel;
        public int playerPhysicalStrength;
        public int playerMaxPhysicalStrength;
        public short status;
        public int playerPVPPoints;
        public int playerExpeditionPoints;
        public int playerContribute;
        public short playerIcon;
        public short playerexchangePs;
        public short playerexchangeCoin;
        public int playerVIPExp;
        public byte hadMotifyName;
        /// <summary>
        /// This is the same byte that SetJpushFlagUp sends for the push setting under command
        /// 13105.
        /// </summary>
        public byte jpushFlag;
        public int vipTime;

        /// <summary>
        /// The branch test and the experience both come from PlayerManager.me, but the table row
        /// comes from this instance's playerLevel. The result is only consistent when read on that
        /// same object. For example, at level 5 with playerExp 1200 and a level-4 row whose exp is
        /// 1000, it returns 200. At level 1 or below it returns playerExp unchanged and reads no
        /// table row.
        /// </summary>
        public int playerShowExp
        {
            get {
                if (PlayerManager.me.playerLevel <= 1)
                {
                    return PlayerManager.me.playerExp;
                }
                else
                {
                    return PlayerManager.me.playerExp - PlayerManager.instance.GetPlayerLevelUpData(playerLevel - 1).exp;
                }
            }
        }
    }

    [CmdAttribute(13018, typeof(UpdatePlayerDate_L), "更新玩家long类型数据", true)]
    public class UpdatePlayerDate_L_Cmd : Command
    {
        public UpdatePlayerDate_L_Cmd() : base() { }
    }
    public class UpdatePlayerDate_L
    {
        public PlayerSingleData_L[] singleDate;
    }

    /// <summary>
    /// Each entry updates one field chosen by key. A byte key allows at most 256 distinct keys; the
    /// string variant below has the same limit.
    /// </summary>
    public class PlayerSingleData_L
    {
        public byte key;
        public long value;
    } 


    [CmdAttribute(13019, typeof(UpdatePlayerDate_S), "更新玩家String类型数据", true)]
    public class UpdatePlayerDate_S_Cmd : Command
    {
        public UpdatePlayerDate_S_Cmd() : base() { }
    }

    public class UpdatePlayerDate_S
    {
        public PlayerSingleData_S[] singleDate;
    }

    public class PlayerSingleData_S
    {
        public byte key;
        public string value;
    }


    #region 修改玩家信息
    [CmdAttribute(13102, typeof(Motify_Player_Info_Down), "修改玩家信息", true)]
    public class Motify_Player_Info_Cmd : Command
    {
        public Motify_Player_Info_Cmd()
            : base() { }
    }
    /// <summary>
    /// Both icon and name exist on every instance, so code reading this must branch on type to know
    /// which one is meant.
    /// </summary>
    public class Motify_Player_Info_Up
    {
        public byte type; //0:icon 1:name
        public short icon;
        public string name;
    }
    public class Motify_Player_Info_Down
    {
        public byte type;
    }
    #endregion

    #region 获取订单ID
    [CmdAttribute(13103, typeof(Recharge_Order_Down), "获取订单ID", true)]
    public class Get_Recharge_Order_Id_Cmd : Command
    {
        public Get_Recharge_Order_Id_Cmd()
            : base() { }
    }
    public class Recharge_Order_Up
    {
        public int commodityId;
    }
    public class Recharge_Order_Down
    {
        public short sn; // 支付货币单位 3 为人民币 
        /// <summary>
        /// orderId is a long, wider than the int commodityId sent in Recharge_Order_Up.
        /// </summary>
        public long orderId;
        public string exInfo;
    }
    #endregion

    #region 充值成功
    [CmdAttribute(13104, typeof(Recharge_Success_Down), "充值成功", true)]
    public class Recharge_Success_Cmd : Command
    {
        public Recharge_Success_Cmd()
            : base() { }
    }
    public class Recharge_Success_Down
    {
        public int cash;
        public int diamond;
        public short paySource;
    }
    #endregion

    #region 更新推送设置
    [CmdAttribute(13105, null, "更新推送设置", true)]
    public class Set_Jpush_flag_Cmd : Command
    {
        public Set_Jpush_flag_Cmd()
            : base() { }
    }
    public class SetJpushFlagUp
    {
        public byte flag; //0:关闭 2.开启
    }
    #endregion

    #region 兑换码 13106

    [CmdAttribute(13106, null, "兑换码", true)]
    public class Seed_Reward_Code_Cmd : Command
    {
        public Seed_Reward_Code_Cmd()
            : base() { }
    }
    /// <summary>
    /// The code travels as a string under command 13106, which names no reply type.
    /// </summary>
    public class SeedRewardCode
    {
        public string rewardCode;
    }
    #endregion

    #region 获取服务器模式 13107

    [CmdAttribute(13107, typeof(GetServerModeDown), "Get Server Mode", true)]
    public class Get_Server_Mode_Cmd : Command
    {
        public Get_Server_Mode_Cmd()
            : base() { }
    }
    public class GetServerModeDown
    {
        /// <summary>
        /// serverMode is a single byte, 0 to 255.
        /// </summary>
        public byte serverMode;
    }
    #endregion

    #region 发送绑定按钮 13108

    [CmdAttribute(13108, null, "发送绑定按钮", true)]
    public class send_bindMsg_Cmd : Command
    {
        public send_bindMsg_Cmd()
            : base() { }
    }
    /// <summary>
    /// A platform number and that platform's user id string travel together, with bindMsg as a
    /// separate byte.
    /// </summary>
    public class SendBindMsgUp
    {
        public byte bindMsg;
        public int BindPlatform;
        public string BindUserId;
    }
    #endregion

}
