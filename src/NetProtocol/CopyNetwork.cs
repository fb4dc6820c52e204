using JZWLEngine.Net.Protocol;
using JZWLEngine.Net;


namespace NetProtocol
{
    /// <summary>
    /// 副本更新信息
    /// </summary>
    public class Update_copy_dataDown
    {
        /// <summary>
        /// 副本关卡id
        /// </summary>
        public int turn_id;

        /// <summary>
        /// 获得星的最高分
        /// </summary>
        public byte star;

        /// <summary>
        /// 当日已次扫荡次数
        /// </summary>
        public short wipe_times_today;

        /// <summary>
        /// 当日已挑战总次数
        /// </summary>
        public short break_times_today;

        /// <summary>
        /// 挑战类型
        /// </summary>
        public byte type;
    }

    #region 进入副本
    /// <summary>
    /// 进入副本
    /// </summary>
     [CmdAttribute(12902, typeof(Enter_copy_dataDown[]), "enter a copy", true)]
    public class Enter_copy_dataCmd : Command
    {
         /// <summary>
         /// The attribute ties command 12902 to a reply decoded as an array of Enter_copy_dataDown,
         /// so the server answers with one entry per reward or hero slot rather than a single
         /// object.
         /// </summary>
         public Enter_copy_dataCmd() : base() { }
    }


    /// <summary>
    /// 进入副本通知服务器
    /// </summary>
    public class Enter_copy_dataUp
    {
        /// <summary>
        /// 副本关卡ID
        /// </summary>
        public int turn_id;

        /// <summary>
        /// 副本类型 1:普通 2:精英 3:世界
        /// </summary>
        public byte type;

        /// <summary>
        /// 出战英雄id的集合,
        /// 以后按照位置依次派boss之前的英雄，每个玩家访问由于是单机状态，所以play1固定，以后可能扩展多个
        /// </summary>
        public int[] heroes;
    }
    /// <summary>
    /// 进入副本返回信息
    /// </summary>
    public class Enter_copy_dataDown
    {
        /// <summary>
        /// 英雄位置
        /// </summary>
        public byte type;

        /// <summary>
        /// 实体id
        /// </summary>
        public int item_id;

        /// <summary>
        /// 数量
        /// </summary>
        public int count;
    }
    #endregion

    #region 获取副本物品奖励
    /// <summary>
    /// 获取副本物品奖励
    /// </summary>
     [CmdAttribute(12903, null, "get a copy's reward", true)]
    public class Get_copy_rewardCmd : Command
    {
         /// <summary>
         /// No reply type is registered for 12903, so the client expects no decoded body back for
         /// this request.
         /// </summary>
         public Get_copy_rewardCmd() : base() { }
    }


    /// <summary>
    /// 获取副本物品奖励上传字段
    /// </summary>
    public class Get_copy_rewardUp
    {
        /// <summary>
        /// 副本关卡ID
        /// </summary>
        public int turn_id;

        /// <summary>
        /// 使用的星
        /// </summary>
        public byte star;
    }
    #endregion

    #region 扫荡副本
    /// <summary>
    /// 扫荡副本
    /// </summary>
    [CmdAttribute(12904, typeof(Wipe_copyDown[]), "wipe copys", false)]
    public class Wipe_copyCmd : Command
    {
        /// <summary>
        /// Unlike its neighbours this command passes false as the last attribute argument; changing
        /// it alters how the framework treats 12904 for every sweep.
        /// </summary>
        public Wipe_copyCmd() : base() { }
    }


    /// <summary>
    /// 扫荡字段上传
    /// </summary>
    public class Wipe_copyUp
    {
        /// <summary>
        /// 副本关卡ID
        /// </summary>
        public int turn_id;

        /// <summary>
        /// 类型 1:普通 2:精英
        /// </summary>
        public byte type;

        /// <summary>
        /// 扫荡次数
        /// </summary>
        public short wipe_times;

       /// <summary>
        /// 扫荡类型
        /// </summary>
        public byte wipe_type;
    }
    /// <summary>
    /// 扫荡返回信息
    /// </summary>
    public class Wipe_copyDown
    {
        /// <summary>
        /// 扫荡奖励
        /// </summary>
        public Wipe_reward[] wipe_reward; 


        /// <summary>
        /// 特殊副本扫荡奖励
        /// </summary>
        public Wipe_other_reward[] wipe_other_reward; 

    }
    /// <summary>
    /// One entry per ordinary sweep reward, carried inside Wipe_copyDown.wipe_reward; an empty
    /// array means that sweep round gave nothing.
    /// </summary>
    public class Wipe_reward
    {
        /// <summary>
        /// 奖励类型
        /// </summary>
        public byte type;

        /// <summary>
        /// 实体ID
        /// </summary>
        public int item_id;

        /// <summary>
        /// 数量
        /// </summary>
        public int count;
    }

    /// <summary>
    /// Same shape as Wipe_reward but item_id here is a goods id from the special-stage sweep list,
    /// so the two arrays must not be merged by id.
    /// </summary>
    public class Wipe_other_reward
    {
        /// <summary>
        /// 奖励类型
        /// </summary>
        public byte type;

        /// <summary>
        /// 商品ID
        /// </summary>
        public int item_id;

        /// <summary>
        /// 数量
        /// </summary>
        public int count;
    }
    #endregion

    #region 重置精英副本挑战和扫荡
    /// <summary>
    /// 扫荡副本
    /// </summary>
    [CmdAttribute(12905, typeof(Reset_Elite_Wipe_TimeUp), "wipe copys", true)]
    public class Reset_Elite_Wipe_TimeUpCmd : Command
    {
        /// <summary>
        /// The registered reply type is the upload class itself, so the server echoes turn_id and
        /// type back for the reset stage.
        /// </summary>
        public Reset_Elite_Wipe_TimeUpCmd() : base() { }
    }


    /// <summary>
    /// 扫荡字段上传
    /// </summary>
    public class Reset_Elite_Wipe_TimeUp
    {
        /// <summary>
        /// 副本关卡ID
        /// </summary>
        public int turn_id;

        /// <summary>
        /// 类型 1:普通 2:精英
        /// </summary>
        public byte type;
    }
    #endregion

}
