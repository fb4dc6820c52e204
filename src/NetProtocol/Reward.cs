/*
 * Declares reward and notice commands: PvP reward tiers (17001), the daily sign-in table (17002),
 * sign-in updates and sign-in rewards (64018 and 64014), and notices (17003), bound to an array.
 * The two 64000-range commands are the only ones here whose attribute flag is false. Each PvP tier
 * holds a rank pair and an array of Reward entries.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net;

namespace NetProtocol
{
    #region Pvp奖励
    [CmdAttribute(17001, typeof(Pvp_reward_tplDown), "pvp奖励", true)]
    public class Pvp_reward_tplCmd : Command
    {
        public Pvp_reward_tplCmd() : base() { }
    }

    public class Pvp_reward_tplDown
    {
        public Pvp_reward[] pvp_reward;
    }
    public class Pvp_reward
    {
        public int id;
        public int pre_rank;   //前一个排名
        public int suf_rank;   //后一个排名
        public Reward[] reward;
    }
    public class Reward
    {
        /// <summary>
        /// reward_id is a long, while the type, count and random fields are ints.
        /// </summary>
        public int reward_type;
        public long reward_id;
        public int reward_num;
        public int reward_random;
    }
    #endregion

    #region 每日签到
    [CmdAttribute(17002, typeof(Daily_sign_tplDown), "每日签到", true)]
    public class Daily_sign_tplCmd : Command
    {
        public Daily_sign_tplCmd() : base() { }
    }
    public class Daily_sign_tplDown
    {
        /// <summary>
        /// Here month and get_times are ints. Daily_sign_Update_Down carries the same names as
        /// bytes, so values copy from the update into this class without loss but not the other
        /// way.
        /// </summary>
        public int month;
        public int get_times;
        public byte today_get_reward_count;
        public Daily_sign_tpl_list[] daily_sign_tpl_list;
    }

    public class Daily_sign_tpl_list
    {
        public int id;
        public int type;
        public int good_id;
        public int num;
        public int least_vip;
    }


    #endregion

    #region 每日签到奖励

    [CmdAttribute(64018, typeof(Daily_sign_Update_Down), "每日签到奖励", false)]
    public class Daily_sign_Update_Cmd : Command
    {
        public Daily_sign_Update_Cmd() : base() { }
    }
    public class Daily_sign_Update_Down
    {
        public byte month;
        public byte get_times;
        public byte today_get_reward_count;
    }
    [CmdAttribute(64014, typeof(Daily_sign_reward_tplDown), "每日签到奖励", false)]
    public class Daily_sign_reward_tplCmd : Command
    {
        public Daily_sign_reward_tplCmd() : base() { }
    }
    public class Daily_sign_reward_tplDown
    {
        /// <summary>
        /// good_id and count are ints, while get_time is a byte.
        /// </summary>
        public int good_id;
        public int count;
        public byte get_time;
    }

    #endregion



    #region 公告
    [CmdAttribute(17003, typeof(AnouncementDown[]), "公告", true)]
    public class AnouncementCmd : Command
    {
        public AnouncementCmd() : base() { }
    }
    public class AnouncementDown
    {
        public int id;
        /// <summary>
        /// pic_id is a string while pic_position, type and isOpen are ints.
        /// </summary>
        public string pic_id;
        public int pic_position;
        public int type;
        public string effect;
        public int isOpen;
        /// <summary>
        /// begintime and endtime are plain strings, so this class does no time parsing and no
        /// ordering check between them.
        /// </summary>
        public string begintime;
        public string endtime;
    }
    #endregion
}
