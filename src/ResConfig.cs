/*
 * Holds only named string constants, one static path array (RESDIR) and a small enum, so other
 * code can refer to templates, audio clips, GUI panels, effects, sprites, resource bundle IDs and
 * data tables by identifier instead of by literal. Nothing here runs, and the only mutable state
 * is RESDIR, an ordinary static field whose elements can be reassigned at run time, unlike the
 * const members. Const values are substituted at compile time wherever they are read, so a changed
 * value reaches its readers only when they are recompiled. A lookup receives the string value, not
 * the C# name, and many names differ from their values, such as GUI_GUIDE holding "GUI_Toturial".
 */
using UnityEngine;
///<sumary>
///供给资源加载模块的配置数据
///<sumary>
public class ResConfig
{

    //s模板
    
    public const string TPL_PLAYERNAME_NAME = "PlayerNameTpl";
    /// <summary>
    /// Template names in this group are plain camel-case words, unlike the data_ and client_data_
    /// table names near the end of the class; TPL_NOTICE, for example, resolves to
    /// "AnnouncementTpl".
    /// </summary>
    public const string TPL_NOTICE = "AnnouncementTpl";
    public const string TPL_BOOK_CHAPTER = "BookChapterTpl";
    public const string TPL_ALL_HERO_DATA = "AllHeroData";
    public const string TPL_DOTA_BG = "DotaBackground";
    public const string TPL_ALL_TURN_CHAPTERS = "AllTurnChapters";
    /// <summary>
    /// This is the only entry in the group written in the data_ table style rather than camel case.
    /// </summary>
    public const string TPL_ACTIVITY_TPL = "data_activity";
    public const string TPL_FACEBOOK_CONFIG_TPL = "FaceBookConfigTpl";
	
    //音效
    public const string AUDIO_ADVANCE = "Advance";//选择英雄
    /// <summary>
    /// AUDIO_ values are bare clip keys with no folder or file extension; the directory word
    /// appears separately, as the "AUDIO/" entry of RESDIR and as AUDIO_ID.
    /// </summary>
    public const string AUDIO_LOGIN_BGM = "LoginBGM";
    public const string AUDIO_BGM = "BGM";
    public const string AUDIO_FIGHT_BGM = "FightBGM";//战斗音乐
    public const string AUDIO_CANCLE = "Cancle";//取消
    public const string AUDIO_CLICK_FIGHT = "ClickFight";//开始战斗
    public const string AUDIO_CLICK_TUTORIALS_NOTICE = "ClickTutorialsNotice";
    public const string AUDIO_CLOSE = "Close";//关闭关卡
    public const string AUDIO_EQUIP_ITEM= "EquipItem";//升级
    /// <summary>
    /// The value "MakeEquit" is spelled differently from the constant name, and only the value
    /// reaches a lookup.
    /// </summary>
    public const string AUDIO_MAKE_EQUIP = "MakeEquit";//锻造成功
    public const string AUDIO_EVOLUTION_SUCCESS = "Evolution";//进化成功
    public const string AUDIO_FIGHT_VICTOR = "FightVictory";//战斗胜利
    public const string AUDIO_FINISH_TASK = "FinishTask";//任务完成
    public const string AUDIO_FLIPBOOK = "FlipBook";//翻书
    public const string AUDIO_HINTNOTICE = "HintNotice";
    public const string AUDIO_OK = "Cancle";//确定
    public const string AUDIO_GET_REWARD = "OpenReward";//领取奖励
    public const string AUDIO_RECOVER_PHY = "RecoverPhy";
    public const string AUDIO_RETURN = "Return";//返回
    public const string AUDIO_SALEGOOD = "SaleGood";//出售物品
    public const string AUDIO_CHEER= "Cheer";
    public const string AUDIO_FAILD = "Fail";
    public const string AUDIO_LOGO = "Logo";//主页点击logo
    
    //特效
    public const string SCENE_GAME = "SCENE_Game";
    /// <summary>
    /// GUI_ values name interface panels, grouped under the feature named in the preceding comment
    /// line; the two splash values differ only in their trailing digit.
    /// </summary>
    public const string GUI_SPLASH_1 = "GUI_Splash_1";
    public const string GUI_SPLASH_2 = "GUI_Splash_2";
    public const string GUI_LOGO = "GUI_Logo";
    
    //预加载界面
    public const string GUI_LOAD_PANEL = "GUI_Load";
	
    //服务器选择界面
    public const string GUI_SERVER_SELECT_PANEL = "GUI_SelectServer";
    
    //升级/进化/锻造
    public const string FX_ADVANCED = "FX_Advanced";
    
    //抽卡界面
    public const string FX_LOTTERY = "FX_Lottery";
    /// <summary>
    /// The lottery variants add a lower-case tier suffix (_bronze, _gold) to the FX_Lottery stem,
    /// which FX_LOTTERY also uses as a complete value.
    /// </summary>
    public const string FX_LOTTERY_BRONZE = "FX_Lottery_bronze";
    public const string FX_LOTTERY_GOLD = "FX_Lottery_gold";
	
    //装备特效
    public const string EQUIP_FX = "EquipFX";
    
    public const string GUI_SHOW = "GUI_SHOW";

    //抽卡界面
    public const string GUI_LOTTERY_HERO_SHOW = "GUI_Lottery_Hero_Show";
    //移动图标
    public const string GUI_MOVEICON = "GUI_MoveIcon";
   
    //阵型界面
    public const string GUI_FORMATION_PANEL = "GUI_FormationPanel";
	
    //英雄主界面
    public const string GUI_HERO_PANEL = "GUI_HeroPanel";
    //英雄图鉴
    public const string GUI_HERO_ALTAS_PANEL = "GUI_HeroAltas";
    //英雄详细信息界面
    public const string GUI_HERO_DETAIL_PANEL = "GUI_HeroDetailedInfoPanel";
    //英雄左右界面            
    public const string GUI_RIGHT_LEFT_PANEL = "GUI_RightAndLeftPanel";
    //英雄界面
    public const string GUI_ONE_HERO_DETAIL_PANEL = "GUI_OneHeroDetailPanel";
    /// <summary>
    /// Several hero sub-panel values differ in spelling from their names, such as
    /// GUI_EXPRIENCEPANEL holding "GUI_ExperiencePanel". When locating the matching asset, search
    /// by value.
    /// </summary>
    public const string GUI_SKILL_PANEL = "GUI_SkillPanel";
    public const string GUI_GETSOULSTONE = "GUI_GetSoulStone";
    public const string GUI_EXPRIENCEPANEL = "GUI_ExperiencePanel";
    public const string GUI_EXCHANGESKILLPANEL = "GUI_ExchangeSkillPanel";
    public const string GUI_EVOLUTIONSUCCESSPANEL = "GUI_EvolutionSuccessPanel";
    public const string GUI_ADVANCESUCCESSPANEL = "GUI_AdvanceSuccessPanel";
	public const string GUI_GET_NEW_HERO_PANEL = "GUI_GetNewHeroPanel";
	public const string GUI_NEW_HERO_ANIMATION_PANEL = "GUI_NewHeroAnimationPanel";
	
	
	//全局设置面板
	public const string GUI_SETUP = "GUI_SetupPanel";
	
	//绑定邮箱面板
	public const string GUI_BIND_MAIL = "GUI_BindMail";
	/// <summary>
	/// GUI_ENTER holds "GUI_Entry", another place where the constant name and the value differ.
	/// </summary>
	public const string GUI_MAIL_BINDED = "GUI_MailBindedPanel";
	public const string GUI_BIND_MAIL_SUCCESS = "GUI_BindMailSuccess";
	public const string GUI_PSD_SEND = "GUI_PsdSend";
	public const string GUI_ENTER = "GUI_Entry";
	public const string GUI_CHANGE_ACCOUNT = "GUI_ChangeAccount";
	public const string GUI_BACK_PSD_BY_MAIL = "GUI_BackPsdByMail";
	
    //报警会话框
    public const string GUI_ALERT = "GUI_Alert";
    /// <summary>
    /// Each alert variant adds a suffix about its buttons to the shared GUI_Alert stem.
    /// </summary>
    public const string GUI_ALERT_NOBTN = "GUI_Alert_NoBtn";
    public const string GUI_ALERT_BTNOK = "GUI_Alert_BtnOK";
    
    //消息提示面板
    public const string GUI_NOTIFY = "GUI_Notify";
    
    //遮罩层
    public const string GUI_MASK = "GUI_Mask";
    /// <summary>
    /// GUI_SPE_DISABLE_TOUCH is a separate value from GUI_DISABLE_TOUCH, not an alias, because the
    /// two strings differ.
    /// </summary>
    public const string GUI_MASK_WITHOUTPANEL = "GUI_MaskWithOutPanel";
    public const string GUI_DISABLE_TOUCH = "GUI_DisableTouch";    
	public const string GUI_SPE_DISABLE_TOUCH = "GUI_SpeDisableTouch";    
    //提示层
    public const string GUI_HINT = "GUI_Hint";
	
	//系统设置界面
	public const string GUI_SYSTEM_SETING_PANEL = "GUI_SystemSetingPanel";
	
	//兑换界面
	public const string GUI_EXCHANGE_CODE_PANEL = "GUI_ExchangeCodeInputPanel";
    
	
    //链接提示界面
    public const string GUI_CONNECT_PANEL ="GUI_Connect";
	
	//副本
	public const string GUI_COPY_REWARD = "GUI_CopyReward";//副本战利品
    public const string GUI_COPY_FAIL = "GUI_CopyFail";//副本入场失败
    public const string GUI_COPY_WIPE_REWARD = "GUI_CopyWipeReward";	//副本扫荡战利品
	public const string GUI_WIPEREWARDINFO_PANEL = "GUI_WipeRewardItemInfoPanel";
    public const string GUI_ENEMYDETAILEDINFOPANEL = "GUI_EnemyDetailedInfoPanel";
	
	//新手引导
	public const string GUI_GUIDE = "GUI_Toturial";
	/// <summary>
	/// Both tutorial values use the spelling "Toturial", which differs from the constant names, and
	/// lookups see it exactly as written.
	/// </summary>
	public const string GUI_BATTLE_GUIDE = "GUI_BattleToturial";
    //公会世界的聊天
    public const string SHOW_WORLD_OR_GUILD = "GUI_ChatGuildPanel";
    /// <summary>
    /// SHOW_WORLD_OR_GUILD here and SELECT_WORLD_OR_GUILD in the arena group hold two distinct
    /// values.
    /// </summary>
    public const string GUI_CHAT = "GUI_ChatPanel";
    public const string GUI_TASK_PANEL = "GUI_TaskPanel";
    //带道具的弹出框
    public const string GUI_ALERT_PANEL_WITH_ITEMS = "GUI_AlertPanel";
    //网页带道具的弹出框
    public const string GUI_WEB_ALERT_PANEL_WITH_ITEMS = "WEB_AlertPanel";
    //登录界面
    public const string GUI_LOGIN_PANEL = "GUI_LoginPanel";
    //登录外国界面
    public const string GUI_LOGIN_FOREIGN_PANEL = "GUI_LoginPanelForeign";
    //公告界面
    public const string GUI_NOTICE_PANEL = "GUI_NoticePanel";
    //邮箱界面
    public const string GUI_MAIL = "GUI_MailBox";
    public const string GUI_MAIL_DETAILS = "GUI_MailDetails";
    //主界面
    public const string TOWN_UI = "GUI_TownUIBar";
    /// <summary>
    /// TOWN_UI and TOWN_RIGHT_TOP_BAR drop the GUI_ prefix from the constant name, but their values
    /// keep it.
    /// </summary>
    public const string GUI_COIN_EXCHANGE_PANEL = "GUI_ExchangeCoin";
    public const string GUI_PHY_STRENGTH_EXCHANGE_PANEL = "GUI_ExchangePhyStrength";
    public const string TOWN_RIGHT_TOP_BAR = "GUI_TopRightBar";
    public const string GUI_DOWNLOAD_GIFT_PANEL = "GUI_Moregift";
    //进入地下城界面
    public const string DOTA_UI = "GUI_DotaUI";
    /// <summary>
    /// The DOTA_ constants, HERO_UNIT_HUD and FLOATING_TEXT belong to one group, and every value in
    /// it keeps the GUI_ prefix.
    /// </summary>
    public const string DOTA_PAUSE_UI = "GUI_DotaPause";
    public const string DOTA_DATA_UI = "GUI_DotaDataUI";
    public const string DOTA_GOODREWARD = "GUI_DotaGoodReward";
    public const string DOTA_COINREWARD = "GUI_DotaCoinReward";
    public const string DOTA_LIGHT_CIRCLE = "GUI_LightCircle";
    public const string HERO_UNIT_HUD = "GUI_HeroUnitHUD";
    public const string FLOATING_TEXT = "GUI_FloatingText";
    
    //画册首页
    public const string GUI_BOOK_PANEL = "GUI_BookPanel";
    /// <summary>
    /// The book screens use short values (GUI_BH, GUI_BC, GUI_BAC, GUI_BT, GUI_ABT) that do not
    /// spell out their constant names. GUI_BOOK_PANEL is a separate, full-length value.
    /// </summary>
    public const string GUI_BOOK_HOME = "GUI_BH";
    //画册章节
    public const string GUI_BOOK_CHAPTER = "GUI_BC";
    //限时画册章节
    public const string GUI_BOOK_ACTIVITY_CHAPTER = "GUI_BAC";
    //章节具体关卡
    public const string GUI_BOOK_TURN = "GUI_BT";
    //限时活动的章节具体关卡
    public const string GUI_BOOK_ACTIVITY_TURN = "GUI_ABT";
    //左右页
    public const string GUI_BOOK_LEFT = "_A";
    /// <summary>
    /// The left and right page values begin with an underscore and have no GUI_ prefix, so neither
    /// is a complete panel name on its own.
    /// </summary>
    public const string GUI_BOOK_RIGHT = "_B";
    
    //背包
    public const string GUI_BACKPACK_PANEL = "GUI_BackPack";
    /// <summary>
    /// SELL_GOODS, GOODS_TIPS and HERO_CHOSE_PANEL drop the GUI_ prefix only in their constant
    /// names.
    /// </summary>
    public const string SELL_GOODS = "GUI_SellGoodsPanel";
    public const string GOODS_TIPS = "GUI_GoodsDetailsPanel";
    public const string HERO_CHOSE_PANEL = "GUI_ChooseHeroPanel";
    
    //使用物品面板
    public const string USE_GOODS_PANEL = "GUI_UseGoods";
    public const string GOODS_FROM_PANEL = "GUI_AFromGoods";
    public const string GOODS_DETAILS_PANEL = "GUI_GoodsDetailDescription";
    
    //商店
    public const string SHOP_PANEL = "GUI_Shop";
    public const string SHOP_DIAMOND_PANEL = "GUI_BuyDiamondPanel";
    public const string SHOP_BUYCONFIRM_PANEL = "GUI_ShopBuyPanel";
    public const string SHOP_COMMODITY_TIP = "GUI_ShopCommodityTip";
    
    //出售自定垃圾
    public const string SELL_RUBBISH_GOODS_PANEL = "GUI_SellRubbishGoods_Panel"; 
 
    //抽卡界面
    public const string LOTTERY_PANEL = "GUI_Lottery_Panel";
    //抽卡界面特效
    public const string LOTTERY_PANEL_SOUL = "GUI_Lottery_Panel_Soul";
    //抽卡物品
    public const string LOTTERY_GOODS_PANEL = "GUI_LotteryGoods_Panel";
    //英雄
    public const string LOTTERY_SOULBOX_PANEL = "GUI_SoulBox_Panel";
    
    //活动
    public const string ANNOUNCEMENT_PANEL = "GUI_AnnouncementPanel";
    public const string ANNOUNCEMENT_DESC = "GUI_AnnouncementActionDesc";
    
    
    //装备锻造
    public const string EQUIPMENT_FORGING_PANEL = "GUI_Forging_2";
    /// <summary>
    /// The numbering runs against the names: the parent constant holds "GUI_Forging_2" and the
    /// child holds "GUI_Forging_1".
    /// </summary>
    public const string EQUIPMENT_FORGING_PANEL_CHILD = "GUI_Forging_1";
    
    
    //公会主界面
    public const string GUILD_ENTER_PANEL = "GUI_GuildEnterPanel";
    /// <summary>
    /// GUILD_CONTRIBUTION_PANEL holds "GUI_GuildDonateResPanel", so its name and value use
    /// different words.
    /// </summary>
    public const string GUILD_CREAT_PANEL = "GUI_GuildCreatePanel";
    public const string GUILD_MAIN_VIEW = "GUI_GuildMainView";
    public const string GUILD_HALL_PANEL = "GUI_GuildHallPanel";
    public const string GUILD_MEMBER_PANEL = "GUI_GuildMemberListPanel";
    public const string GUILD_TRANSFER_OWNER = "GUI_TransferOwnerPanel";

    public const string GUILD_FIGHT_INFO_PANEL = "GUI_GuildFightPanel";
    public const string GUILD_FIGHT_REWARD = "GUI_GuildFightRewardPanel";


    public const string GUILD_RANK_PANEL = "GUI_GuildRankList";
    public const string GUILD_RANK_PLAYER_PANEL = "GUI_GuildPlayerRankPanel";
    public const string GUILD_CONTRIBUTION_PANEL = "GUI_GuildDonateResPanel";

    public const string GUILD_FIGHT_STATISTICS_PANEL = "GUI_GuildFightStatisticPanel";

    public const string GUI_GUILD_MEMBER_INFO = "GUI_GuildMemberInfo";
    public const string GUI_GUILD_ENEMY_MEMBER_INFO = "GUI_GuildEnemyMemberInfo";
    
   public const string GUI_GUILD_ENEMY_GUILD_INFO = "GUI_EnemyGuildInfo";
   public const string GUI_GUILD_FIGHT_RULE = "GUI_GuildFightRule";


    //竞技场
    public const string PVP_PANEL = "GUI_PVPPanel";
    /// <summary>
    /// SELECT_WORLD_OR_GUILD and PVP_MAX_RANK_PANEL are also declared in the arena group. The value
    /// "GUI_RankPanel" has no PVP marker, and "GUI_SeletcWorldOrGuildPanel" must be matched with
    /// its spelling as written.
    /// </summary>
    public const string PVP_RANK_PANEL = "GUI_PVPRankPanel";
    public const string PVP_REWARD_PANEL = "GUI_PVPRewardPanel";
    public const string PVP_PLAYERINFO_PANEL = "GUI_PVPPlayerInfoPanel";
    public const string PVP_NOTICE_PANEL = "GUI_PVPNoticePanel";
    public const string PVP_BUY_NOTICE_PANEL = "GUI_PVPBuyNotice";
    public const string PVP_FIGHT_RECORD_PANEL = "GUI_PVPFightRecordPanel";
    public const string SELECT_WORLD_OR_GUILD = "GUI_SeletcWorldOrGuildPanel";
    public const string PVP_MAX_RANK_PANEL = "GUI_RankPanel";
    
    //签到
    public const string SIGNIN_PANEL = "GUI_SignInPanel";
    /// <summary>
    /// The reward item info value follows the same ...ItemInfoPanel pattern as
    /// GUI_WipeRewardItemInfoPanel and the new-activity rewards panel.
    /// </summary>
    public const string SIGNIN_REWARD_PANEL = "GUI_SignInRewardPanel";
    public const string SIGNIN_REWARD_ITEM_INFO_PANEL = "GUI_SignInRewardItemInfoPanel";
    public const string GET_SIGNIN_REWARD_PANEL = "GUI_GetSignInRewardPanel";

    
    /// <summary>
    /// The player panels have no group comment. The MOTIFY spelling appears in both the constant
    /// names and their values.
    /// </summary>
    public const string PLAYER_PANEL = "GUI_PlayerPanel";
    public const string PLAYER_LEVELUP_PANEL = "GUI_PlayerLevelUp";
    public const string PLAYER_MOTIFY_ICON_PANEL = "GUI_PlayerMotifyIconPanel";
    public const string PLAYER_MOTIFY_NAME_PANEL = "GUI_PlayerMotifyNamePanel";
    public const string PLAYER_MOTIFY_NAME_CHARGE_PANEL = "GUI_PlayerMotifyNameChargePanel";
    
    //远征
    public const string EXPEDITION_PANEL = "GUI_ExpeditionPanel";
    /// <summary>
    /// Every expedition value shares the GUI_Expedition stem.
    /// </summary>
    public const string EXPEDITION_REWARD_RULE_PANEL = "GUI_ExpeditionRewardRulePanel";
    public const string EXPEDITION_REWARD_PANEL = "GUI_ExpeditionRewardPanel";
    public const string EXPEDITION_OTHER_HERO_TEAM_PANEL = "GUI_ExpeditionOtherTeamPanel";
    public const string EXPEDITION_GET_REWARD_PANEL = "GUI_ExpeditionGetRewardPanel";
	
	public const string ACTIVITY_BATTLE_PANEL = "GUI_ActivityBattlePanel";
	public const string ACTIVITY_NOTICE = "GUI_ActivityNoticePanel";
    public const string ACTIVITY_DETAILS_PANEL = "GUI_ActivityDetailsPanel";
    public const string ACTIVITY_LEVEL_PANEL = "GUI_ActivityLevelPanel";
    
    //设置名字面板
    public const string INPUT_PANEL = "GUI_InputPanel";	
	
	/// <summary>
	/// The select-hero and select-material values carry no Enchanting marker, unlike the first two
	/// enchanting values.
	/// </summary>
	public const string ENCHANTING_PANEL = "GUI_EnchantingPanel";
	public const string ENCHANTING_RULE_PANEL = "GUI_EnchantingRulePanel";
	public const string ENCHANTING_SELECT_HERO_PANEL = "GUI_SelectHeroPanel";
	public const string ENCHANTING_SELECT_MATERIAL = "GUI_SelectMaterial";
	
    /// <summary>
    /// NEW_ACTIVITY_PANEL resolves to "GUI_SpecialActivity", a different word from its constant
    /// name.
    /// </summary>
    public const string NEW_ACTIVITY_PANEL = "GUI_SpecialActivity";
    public const string NEW_ACTIVITY_REWARDS_INFO_PANEL = "GUI_NewActivityRewardsItemInfoPanel";
    
    #region 资源包ID
    
    /// <summary>
    /// Most bundle IDs match a RESDIR directory entry (AUDIO, GUI, TURN, DOTABG, HERO, HERODATA,
    /// TPL, ANIMATION, OTHER, HEROCARD, TEXTURE, HEROHALFPHOTO). OT and POOL_ITEMS have no matching
    /// entry, and RESDIR's FX/ has no ID here.
    /// </summary>
    public const string OT = "OT";
    public const string GUI_ID = "GUI";                //UI和表现有关系的
    public const string HERO_ID = "HERO";
    public const string HERODATA_ID = "HERODATA";
    public const string DOTABG_ID = "DOTABG";
    public const string AUDIO_ID = "AUDIO";
	
    public const string TPL_ID = "TPL";            //数据表的
    
    public const string HERO_CARD = "HEROCARD";
    public const string TURN_ID = "TURN";
    /// <summary>
    /// This is the only bundle ID in mixed case. C# string equality is case-sensitive by default,
    /// so "Items" and "ITEMS" would not compare equal.
    /// </summary>
    public const string POOL_ITEMS = "Items";
    public const string TEXTURE = "TEXTURE";
    public const string OTHER = "OTHER";
    public const string HEROHALFPHOTO = "HEROHALFPHOTO";
    public const string ANIMATION = "ANIMATION";
    
    #endregion
	  
    //pvpdotabgid
    public const string PVP_DOTA_BG = "3005";
		
	//开启单个功能界面
	public const string OPEN_LIMIT_FUNCTION_PANEL = "GUI_OpenLimitFunctionPanel";
	
	//通用icon
	public const string GOLD_SPRITE_NAME = "goldicon";
	/// <summary>
	/// These are sprite names for common currency icons. The expedition and guild-point values are
	/// numeric strings, but they are held as text like the rest.
	/// </summary>
	public const string DIAMOND_SPRITE_NAME = "Diamond_Single";
	public const string PVPPOINT_SPRITE_NAME = "Point";
	public const string EXPEDITION_SPRITE_NAME = "80";
	public const string GUILDPOINT_SPRITE_NAME = "1081";
    public const string DISCOUNT = "discountA";
    public const string DISCOUNT_9 = "9discount";
	
	/// <summary>
	/// This value begins with FRAME_PREFIX ("BG"), as do MAIL_DEFAULT_BORDER, NOT_SELECT_HERO and
	/// both HERO_BG_ values below.
	/// </summary>
	public const string DEFAULT_FRAME = "BG01";//默认的背景框 英雄头像
	/// <summary>
	/// This is only a two-letter stem; complete frame names such as DEFAULT_FRAME extend it with
	/// more characters.
	/// </summary>
	public const string FRAME_PREFIX = "BG";//背景框 英雄头像
	
	/// <summary>
	/// The value includes its trailing dot and no space, so appending 12 gives "LV.12".
	/// </summary>
	public const string LEVEL_PREFIX = "LV.";	//等级前缀 
	
	/// <summary>
	/// The three hero attribute sprite names are plain English words with no prefix.
	/// </summary>
	public const string AGILITY_HERO_SPRITE = "Agility";
	public const string INTELLIGENCE_HERO_SPRITE = "Intelligence";
	public const string STRENGTH_HERO_SPRITE = "Strength";
	
	public const string STARFULL = "StarFull";
	public const string STAREMPTY = "StarEmpty";
	
	public const string SPECIAL_BTN_SPRITE_HIGHTLIGHT = "BT04";
	
	/// <summary>
	/// The unread and read mail icons share the mailbox_maillist_letter_ stem and differ only by
	/// "_open" before "_icon".
	/// </summary>
	public const string MAIL_DEFAULT_ICON_UNREAD = "mailbox_maillist_letter_icon";//邮件界面默认  未读icon
	public const string MAIL_DEFAULT_ICON_READED = "mailbox_maillist_letter_open_icon";//邮件界面默认 已读icon
	public const string MAIL_DEFAULT_BORDER = "BG02";//邮件界面默认 边框
	
	public const string NOT_SELECT_HERO = "BG19";//没有选择英雄时的背景遮罩
	
	public const string MAIL_DEFAULT_PART_ICON = "";//邮件界面默认 正文icon
	
	/// <summary>
	/// The constant is named as a layer rather than a sprite. Its upper-case value resembles the
	/// bundle IDs but is not one of them.
	/// </summary>
	public const string UIFX_LAYER = "UIFX";//特效
	
	public const string NO_EQUIP = "gocha";                              //空装备
	
	/// <summary>
	/// The red and green values differ only in their two-digit suffix.
	/// </summary>
	public const string HERO_BG_RED = "BG_hero01";                             //英雄背景是红色的
	public const string HERO_BG_GREEN = "BG_hero02";                             //英雄背景是绿色的
	
	public const string BATTLE_PANEL = "GUI_BattlePanel";
	
	/// <summary>
	/// The value ends in an underscore, so it is not a complete panel name on its own. The elite
	/// value inserts "Elite_" after the same stem.
	/// </summary>
	public const string BATTLE_CHAPTER_PANEL = "GUI_Battle_";//普通关的关卡选面板名字
	public const string BATTLE_CHAPTER_PANEL_ELITE = "GUI_Battle_Elite_";//精英关的关卡选面板名字
	
	public const string BATTLE_LEVEL_PANEL = "GUI_BattleLevelPanel";

	/// <summary>
	/// This is the data-table file extension, including its leading dot, so appending it to
	/// "data_vip" gives "data_vip.dat".
	/// </summary>
	public const string TPL_DATA = ".dat";
		
		
		
	//精英突破表
	public const string TPL_ETILE_BREAK = "data_elite_break";
	
	//附魔
	public const string TPL_ENCHANTING = "data_enchanting";
	
	//技能表
	public const string TPL_HERO_SKILL = "client_data_skill";
	//装备表
	public const string TPL_HERO_EQUIP = "data_equips";
	//英雄升级材料表
	public const string TPL_HEROTOSTONE = "data_hero_to_stone";
	/// <summary>
	/// Table names here start with either data_ or client_data_, and the prefix is part of the
	/// value. TPL_HORN_NAME, for example, holds "data_notice".
	/// </summary>
	public const string TPL_HORN_NAME = "data_notice";
    //物品表
    public const string TPL_GOODS_NAME = "data_goods";
	//装备颜色表
	public const string TPL_EQUIP_COLOR_TPL = "client_data_color";
	
    //玩家初始化英雄id和技能id表
    public const string TPL_GUIDE_HERO_ID = "data_player_init";
    
	public const string TPL_LOTTERY_GOODS = "data_lottery";
	
	public const string TPL_VIP = "data_vip";
	public const string TPL_PLAYER_EXP = "data_player";
	
	//开启限制表
	public const string TPL_OPNE_LIMIT = "client_data_openlimit";
	
	//商店界面
	public const string TPL_PVP_REWARD = "data_rank_pvp_reward";
	public const string TPL_SHOP_BOSS_SPEAK = "client_data_shop_hint";
	//钻石兑换金币表
	public const string TPL_COINEXCHANGE = "data_diamond_exchange_coin";
	/// <summary>
	/// The coin and physical-strength exchange tables share the data_diamond_exchange_ stem and end
	/// in "coin" and "ps" respectively.
	/// </summary>
	public const string TPL_PHYSTRENGTHEXCHANGE = "data_diamond_exchange_ps";
	
	public const string TPL_SHOPCOMMODITY = "data_shop";
	
	/// <summary>
	/// TPL_TASK_NAME resolves to "data_achievements", a different word from its constant name.
	/// </summary>
	public const string TPL_TASK_NAME = "data_achievements";
	
	
	
	public const string TPL_VIP_INTRODUCTION = "client_data_vip_hint";
	
	public const string TPL_ACTIVITY_REWARD = "client_data_activecopy_hint";
	
	/// <summary>
	/// This is a camel-case template name like those at the top of the class, not a data_ table.
	/// </summary>
	public const string TPL_HERO_BG_TPL = "HeroBgTpl";
	
	
	//路径
	public static string[] RESDIR = new string[]{
		"AUDIO/","FX/","GUI/","TURN/","DOTABG/","HERO/",
		"HERODATA/","TPL/","GUI/Book/","TURN/Chapters/",
		"ANIMATION/", "OTHER/", "HEROCARD","TEXTURE","HEROHALFPHOTO/"};
    
    /// <summary>
    /// The members take the implicit values Login = 0 and Game = 1. Their ToString() text, "Login"
    /// and "Game", differs from the SCENE_GAME string "SCENE_Game".
    /// </summary>
    public enum SceneName
    {
        Login,
        Game
    }
	
		
	//遮罩
	public const string BLANK_MASK = "GUI_BlankMask";
	/// <summary>
	/// The Facebook panels use GUI_ values. The block after them uses WEB_ values, several of which
	/// mirror GUI_ ones, such as "WEB_LoginPanelForeign" beside "GUI_LoginPanelForeign".
	/// </summary>
	public const string GUI_BINDFACEBOOK = "GUI_BindFacebook";
	public const string GUI_FACEBOOK_INVITE = "GUI_FacebookInvite";
	//****************************国际版
	//自由交易新主页
	public const string WEB_TOWN_UI = "WEB_TownUIBar";
	//背包
	public const string  WEB_BACKPACK_PANEL = "WEB_Backpack";
	//道具tips
	public const string WEB_GOODS_TIPS = "WEB_GoodsDetailsPreviewPanel";
	
	//shopId表
	public const string TPL_SHOP_PRODUCT_ID_TPL = "ProductIdTpl";
	
	//网页登录界面
	public const string WEB_LOGINPANEL = "WEB_LoginPanelForeign";
	
}
