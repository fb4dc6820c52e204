/**
 * description:因为同种类型的消息比较多，把他们分成一个标签类进行查找
 **/
public class HeroNotes
{
    ///<remarks>
    /// 通知:
    /// SHOW_HERO_PANEL 显示英雄界面 body null
    /// HIDE_HERO_PANEL 隐藏英雄界面 body null
    /// UPDATE_HERO_CONTENT 刷新英雄界面  body null

    /// SHOW_ALLHERO_DETAIL_PANEL 显示英雄详细界面 body 英雄TPL_ID 
    /// HIDE_ALLHERO_DETAIL_PANEL 隐藏英雄详细介面 body null
    /// UPDATE_ALLHERO_DETAIL_PANEL 刷新英雄详细界面 body 英雄TPL_ID

    /// SHOW_HERO_ALTAS_PANEL 显示英雄图鉴界面 body 英雄TPL_ID
    /// HIDE_HERO_ALTAS_PANEL 隐藏英雄图鉴界面 body null
    /// UPDATE_HERO_ALTAS_PANEL 刷新英雄图鉴界面 body 英雄TPL_ID
    ///
    /// SHOW_HERO_SKILL_PANEL 显示英雄技能界面  body 英雄TPL_ID
    /// HIDE_HERO_SKILL_PANEL 隐藏英雄技能界面 body null
    /// UPDATE_SKILL_CONTENT 刷新英雄技能界面 body null
    /// MOVE_SKILL_CONTENT 移动技能界面 body hero TPL_ID
    ///
    /// SHOW_HERO_UPEXPERIENCE_PANEL 显示英雄升级界面
    /// HIDE_HERO_UPEXPERIENCE_PANEL 隐藏英雄升级界面
    ///
    /// SHOW_ONE_HERO_DETAIL_PANEL 显示单个英雄面板
    /// HIDE_ONE_HERO_DETAIL_PANEL 隐藏单个已经上阵的界面
    /// UPDATE_ONE_HERO_DETAIL_PANEL 刷新单个上阵界面
    /// (object[])(new object[]{tplid,isfb})
    /// 0,tpleid  ，1,是否是副本传送进去的(bool)
    ///
    /// SHOW_HERO_SOULSTONE_SOURCE 显示获取英雄魂石
    /// HIDE_HERO_SOULSTONE_SOURCE 隐藏获取英雄魂石
    /// </remarks>
    public const string SHOW_HERO_PANEL = "SHOW_HERO_PANEL";
    public const string HIDE_HERO_PANEL = "HIDE_HERO_PANEL";

    public const string UPDATE_HERO_CONTENT = "UPDATE_HERO_CONTENT";

    //英雄详细信息面板
    public const string SHOW_ALLHERO_DETAIL_PANEL = "SHOW_ALLHERO_DETAIL_PANEL";
    public const string HIDE_ALLHERO_DETAIL_PANEL = "HIDE_ALLHERO_DETAIL_PANEL";
    public const string UPDATE_ALLHERO_DETAIL_PANEL = "UPDATE_ALLHERO_DETAIL_PANEL";

    public const string SHOW_HERO_ALTAS_PANEL = "SHOW_HERO_ALTAS_PANEL";
    public const string HIDE_HERO_ALTAS_PANEL="HIDE_HERO_ALTAS_PANEL";
    public const string UPDATE_HERO_ALTAS_PANEL = "UPDATE_HERO_ALTAS_PANEL";


    public const string SHOW_HERO_SKILL_PANEL = "SHOW_HERO_SKILL_PANEL";
    public const string HIDE_HERO_SKILL_PANEL = "HIDE_HERO_SKILL_PANEL";

    public const string SHOW_HERO_SOULSTONE_SOURCE = "SHOW_HERO_SOULSTONE_SOURCE";
    public const string HIDE_HERO_SOULSTONE_SOURCE = "HIDE_HERO_SOULSTONE_SOURCE";

    //升级升阶面板
    public const string SHOW_HERO_UPEXPERIENCE_PANEL = "SHOW_HERO_UPEXPERIENCE_PANEL";
    public const string HIDE_HERO_UPEXPERIENCE_PANEL = "HIDE_HERO_UPEXPERIENCE_PANEL";
    //单个英雄信息面板
    public const string SHOW_ONE_HERO_DETAIL_PANEL = "SHOW_ONE_HERO_DETAIL_PANEL";
    public const string HIDE_ONE_HERO_DETAIL_PANEL = "HIDE_ONE_HERO_DETAIL_PANEL";
    public const string UPDATE_ONE_HERO_DETAIL_PANEL = "UPDATE_ONE_HERO_DETAIL_PANEL";


    //技能界面
    public const string UPDATE_SKILL_CONTENT = "UPDATE_SKILL_CONTENT";
    public const string MOVE_SKILL_CONTENT = "MOVE_SKILL_CONTENT";
    /// <summary>
    /// This note is not in HeroMediator's interest list, so the mediator never gets it.
    /// </summary>
    public const string GOTO_TURN_CONTENT = "GOTO_TURN_CONTENT";

    /// <summary>
    /// 战斗界面更新兑换钱和值
    /// </summary>
    public const string UPDATE_COIN_EXCHANGE = "HIDE_COIN_EXCHANGE";

    //升阶
    public const string FX_ADVANCE = "FX_ADVANCE";
    //进化
    public const string FX_EVOLUTION = "FX_EVOLUTION";
}
