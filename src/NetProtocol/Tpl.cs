/*
 * Declares the configuration-table update commands in the 16000 range. Most are bound to an array
 * of a row class, one element per row. The row classes for enchanting, skills, equipment, lottery
 * goods and shop commodities are declared here. Update_tplCmd (16000) instead carries a suffix
 * with table names and versions. Several rows hold structured data as strings, such as skill
 * effect parameters and level-up item lists, which this code does not interpret.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net;

namespace NetProtocol
{
    #region 更新TPL配置
    [CmdAttribute(16000, typeof(UpdateTplDown), "更新TPL配置", true)]
    public class Update_tplCmd : Command
    {
        public Update_tplCmd() : base() { }
    }

    /// <summary>
    /// tplName and tplVersion are separate arrays with no length check between them, so code that
    /// pairs them by index must first confirm both lengths match.
    /// </summary>
    public class UpdateTplDown
    {
        public string suffix;
        public string[] tplName;
        public int[] tplVersion;
    }
    #endregion

    #region 更新精英副本重置配置
    /// <summary>
    /// Id 16024 is bound to an array of EliteBreakTplItem rows.
    /// </summary>
    [CmdAttribute(16024, typeof(EliteBreakTplItem[]), "更新精英副本重置配置", true)]
    public class Update_elite_tplCmd : Command
    {
        public Update_elite_tplCmd() : base() { }
    }
    #endregion

    #region 更新附魔配置
    [CmdAttribute(16001, typeof(EnchantingTplDown[]), "更新附魔配置", true)]
    public class Update_enchanting_tplCmd : Command
    {
        public Update_enchanting_tplCmd() : base() { }
    }

    public class EnchantingTplDown
    {
        public int equip_grade;       //装备品阶
        /// <summary>
        /// enchanting_exp is a string, unlike the int cost, rate and diamond fields beside it, so
        /// its content is text this class does not interpret.
        /// </summary>
        public string enchanting_exp;
        public int enchanting_cost;
        public int convert_rate;
        public int diamond_cost;
    }
    #endregion

    #region 更新技能描述配置
    [CmdAttribute(16002, typeof(SkillTplDown[]), "更新技能描述配置", true)]
    public class Update_skill_tplCmd : Command
    {
        public Update_skill_tplCmd() : base() { }
    }

    public class SkillTplDown
    {
        public int id;                      //技能ID
        public int hero_id;                 //英雄ID
        public int positon;                 //技能类型
        /// <summary>
        /// The coin fields are ints, while the effect parameters below are strings.
        /// </summary>
        public int base_lvup_coin;          //升级消耗基础货币
        public int coin_bylv;               //升级消耗相对货币倍率
        /// <summary>
        /// The effect parameters arrive as text; whatever builds the skill description must
        /// interpret both base_display and display_bylv.
        /// </summary>
        public string base_display;         //基础效果参数
        public string display_bylv;         //效果参数强度参数
        public string name;                 //技能名
        public string desc;                 //精简描述
        public string detail_desc;          //详细描述
        /// <summary>
        /// icon is an int while name and descriptions are strings.
        /// </summary>
        public int icon;
        /// <summary>
        /// hurt is a string, like the display parameters above.
        /// </summary>
        public string hurt;
        /// <summary>
        /// 技能属性加成
        /// </summary>
        public string skill_property_add;
    }
    #endregion

    #region 更新装备配置
    [CmdAttribute(16003, typeof(EquipTplDown[]), "更新装备配置", true)]
    public class Update_equip_tplCmd : Command
    {
        public Update_equip_tplCmd() : base() { }
    }

    /// <summary>
    /// EquipTplDown holds one int per stat, so every stat value is a whole number; the fields
    /// marked *100 store hundredths instead.
    /// </summary>
    public class EquipTplDown
    {
        public int id;                  //装备ID
        public string name;             //装备名称 no return
        public string desc;             //描述 no return
        public int icon;                //图标
        public int strength;            //统御力
        public int intelligence;        //智力
        public int agility;             //敏捷
        public int maxhealth;           //HP
        public int maxenergy;           //MP
        public int attack;              //物理攻击
        public int magic;               //魔法攻击
        public int defense;             //物理防御
        public int antimagic;           //魔法防御
        public int phycrit;             //物理暴击
        public int magiccrit;           //魔法暴击
        public int hpspeed;             //生命恢复速度
        public int mpspeed;             //生命恢复速度
        public int phypen;              //物理穿透
        public int magicpen;            //魔法穿透
        public int vampire;             //伤害吸血
        public int cure;                //治疗强度
        public int dodge;               //闪避
        /// <summary>
        /// Stored multiplied by 100 per its comment, so a stored 25 stands for 0.25.
        /// </summary>
        public int energycostdec;       //技能消耗减少 *100
        public int attackdistance;      //攻击距离
        /// <summary>
        /// Also multiplied by 100, so a stored 120 reads as 1.2 and has to be divided before use as
        /// a rate.
        /// </summary>
        public int attackspeed;         //攻击速度 *100
        public int movespeed;           //移动速度
        public int forgingcost;         //锻造消耗
        public int forginglevel;        //锻造等级 no return
        public int lvup_need_coin;      //升级需要金币 no return
        /// <summary>
        /// Per its comment, this list is a brace-wrapped, comma-separated string, so it must be
        /// split before any value can be read. This class does not fix which parts are item ids and
        /// which are counts.
        /// </summary>
        public string lvup_need_items;  //升级需要物品{1010,1023,12} no return
        public int gradeColor;          //装备等级底色 no return

    }
    #endregion
    #region 更新英雄转化灵魂石配置
    /// <summary>
    /// From here each command follows the same pattern: an empty Command subclass whose attribute
    /// names an array of a row class and a description.
    /// </summary>
    [CmdAttribute(16004, typeof(HeroToStone[]), "更新英雄转化灵魂石配置", true)]
    public class Update_herotostone_tplCmd : Command
    {
        public Update_herotostone_tplCmd() : base() { }
    }
    #endregion

    #region 更新公告配置
    [CmdAttribute(16005, typeof(HornList[]), "更新公告配置", true)]
    public class Update_horn_tplCmd : Command
    {
        public Update_horn_tplCmd() : base() { }
    }
    #endregion

    #region 更新物品配置
    /// <summary>
    /// Id 16006 is bound to an array of GoodsEntity rows.
    /// </summary>
    [CmdAttribute(16006, typeof(GoodsEntity[]), "更新物品配置", true)]
    public class Update_goods_tplCmd : Command
    {
        public Update_goods_tplCmd() : base() { }
    }
    #endregion


    #region 更新颜色配置
    [CmdAttribute(16008, typeof(EquipColor[]), "更新颜色配置", true)]
    public class Update_color_tplCmd : Command
    {
        public Update_color_tplCmd() : base() { }
    }
    #endregion

    #region 更新教程英雄配置
    /// <summary>
    /// Id 16009 is bound to an array of GuideHeroIdTPlItem rows.
    /// </summary>
    [CmdAttribute(16009, typeof(GuideHeroIdTPlItem[]), "更新教程英雄配置", true)]
    public class Update_guideheroId_tplCmd : Command
    {
        public Update_guideheroId_tplCmd() : base() { }
    }
    #endregion

    #region 更新抽奖物品配置
    [CmdAttribute(16010, typeof(LotteryGoodsTplDown[]), "更新抽奖物品配置", true)]
    public class Update_lotterygoods_tplCmd : Command
    {
        public Update_lotterygoods_tplCmd() : base() { }
    }
    /// <summary>
    /// Lottery_CostType is a byte and Lottery_Cooldown counts seconds per its comment, so a
    /// cooldown of 3600 is one hour. Lottery_Icon is a string, unlike the int icons in the skill
    /// and equipment rows.
    /// </summary>
    public class LotteryGoodsTplDown
    {
        /// <summary>
        /// 抽取编号
        /// </summary>
        public int Lottery_Id;

        /// <summary>
        /// 抽取名称
        /// </summary>
        public string Lottery_Name;

        /// <summary>
        /// 抽取介绍
        /// </summary>
        public string Lottery_Intor;

        /// <summary>
        /// 抽取消耗类型
        /// </summary>
        public byte Lottery_CostType;

        /// <summary>
        /// 抽取消耗数量
        /// </summary>
        public int Lottery_CostNum;

        /// <summary>
        /// 每次获得道具数量
        /// </summary>
        public int Lottery_GoodsNum;

        /// <summary>
        /// 抽取冷却时间(单位：秒)
        /// </summary>
        public int Lottery_Cooldown;

        /// <summary>
        /// 抽取图标
        /// </summary>
        public string Lottery_Icon;
    }
    #endregion

    #region 更新VIP配置
    /// <summary>
    /// Id 16011 is bound to an array of VipTplItem rows; 16021 is bound to a separate
    /// VIPIntroduction array.
    /// </summary>
    [CmdAttribute(16011, typeof(VipTplItem[]), "更新VIP配置", true)]
    public class Update_vip_tplCmd : Command
    {
        public Update_vip_tplCmd() : base() { }
    }
    #endregion

    #region 更新战队升级配置
    /// <summary>
    /// Id 16012 is bound to an array of PlayerLevelUpTplItem rows.
    /// </summary>
    [CmdAttribute(16012, typeof(PlayerLevelUpTplItem[]), "更新战队升级配置", true)]
    public class Update_playerlvup_tplCmd : Command
    {
        public Update_playerlvup_tplCmd() : base() { }
    }
    #endregion

    #region 更新功能解锁配置
    [CmdAttribute(16013, typeof(OpenLimitTplItem[]), "更新功能解锁配置", true)]
    public class Update_openlimit_tplCmd : Command
    {
        public Update_openlimit_tplCmd() : base() { }
    }
    #endregion

    #region 更新pvp奖励o描述配置
    [CmdAttribute(16015, typeof(RewardItem[]), "更新pvp奖励o描述配置", true)]
    public class Update_pvpreward_tplCmd : Command
    {
        public Update_pvpreward_tplCmd() : base() { }
    }
    #endregion

    #region 更新商店英雄说话配置
    [CmdAttribute(16016, typeof(ShopBossSpeakTplItem[]), "更新商店英雄说话配置", true)]
    public class Update_shopbossspeak_tplCmd : Command
    {
        public Update_shopbossspeak_tplCmd() : base() { }
    }
    #endregion

    #region 更新金币兑换配置
    [CmdAttribute(16017, typeof(CoinExchangeItem[]), "更新金币兑换配置", true)]
    public class Update_coinexchange_tplCmd : Command
    {
        public Update_coinexchange_tplCmd() : base() { }
    }
    #endregion

    #region 更新体力兑换配置
    [CmdAttribute(16018, typeof(PhyStrengthExchangeItem[]), "更新体力兑换配置", true)]
    public class Update_psstrengthexchange_tplCmd : Command
    {
        public Update_psstrengthexchange_tplCmd() : base() { }
    }
    #endregion

    #region 更新商店商品配置
    /// <summary>
    /// Id 16019 is bound to an array of ShopCommodityTplDown, each row carrying its own
    /// extra-reward array.
    /// </summary>
    [CmdAttribute(16019, typeof(ShopCommodityTplDown[]), "更新商店商品配置", true)]
    public class Update_shopcommondity_tplCmd : Command
    {
        public Update_shopcommondity_tplCmd() : base() { }
    }

    /// <summary>
    /// commodity_id is an int here, while BuyShopCommodity sends commodityId as a long, so an id
    /// from these rows is widened before a buy.
    /// </summary>
    public class ShopCommodityTplDown
    {
        public int commodity_id;
        public int type_id;
        public string commodity_name;
        public byte shoptype;//1:商商品 2:启示录商品
        public byte commidity_flag;//1:仅可购买一次
        public byte currency_type;
        /// <summary>
        /// price and discount are both ints; currency_type is a byte.
        /// </summary>
        public int price;
        public int discount;
        public ExtraRewardsDown[] extra_rewards; //只有物品才有额外奖励 
    }

    public class ExtraRewardsDown
    {
        public int index; // 1:英雄碎片 2:酒馆抽取券 3:竞技场货币 4:远征赛道币 5:小兵卡
        /// <summary>
        /// rewardsNum is the amount for the reward kind chosen by index.
        /// </summary>
        public int rewardsNum;
    }
    #endregion

    #region 更新任务配置
    /// <summary>
    /// Id 16020 is bound to an array of Tasklist rows.
    /// </summary>
    [CmdAttribute(16020, typeof(Tasklist[]), "更新任务配置", true)]
    public class Update_task_tplCmd : Command
    {
        public Update_task_tplCmd() : base() { }
    }
    #endregion

    #region 更新Vipo描述配置
    [CmdAttribute(16021, typeof(VIPIntroduction[]), "更新Vipo描述配置", true)]
    public class Update_vipintroduction_tplCmd : Command
    {
        public Update_vipintroduction_tplCmd() : base() { }
    }
    #endregion

    #region 更新活动副本奖励配置
    /// <summary>
    /// Id 16022 is bound to an array of ActivityRewardItem rows.
    /// </summary>
    [CmdAttribute(16022, typeof(ActivityRewardItem[]), "更新活动副本奖励配置", true)]
    public class Update_activityreward_tplCmd : Command
    {
        public Update_activityreward_tplCmd() : base() { }
    }
    #endregion

    #region Update

    //活动
    [CmdAttribute(16025, typeof(Activity[]), "更新活动配置", true)]
    public class Update_NewActivityCmd : Command
    {
        /// <summary>
        /// Id 16025 is bound to an array of Activity and sits in a region titled Update, apart from
        /// the per-table region names used above.
        /// </summary>
        public Update_NewActivityCmd() : base() { }
    }
    #endregion
}
