/*
 * Central store of analytics names and static entry points for tracking screens, logins, cart and
 * purchase steps, tutorial completion and level-ups. Constants are grouped by use: screens, event
 * categories, product actions, event actions, currency and MobileAppTracker actions. A static
 * constructor prepares the level milestone list, and userData keeps one SDK user record for the
 * whole process.
 */
using UnityEngine;
using Umeng;
using System.Collections.Generic;
using PureMVC.Patterns;
using NetProtocol;

public class GameAnalytics
{
	public const string APPSFLYER_DEV_KEY = "YOUR_APPSFLYER_DEV_KEY";

	#region 屏幕界面定义
	/// <summary>
	/// Screen names carry a screen_ prefix, unlike the event and product constants.
	/// </summary>
	public const string SCREEN_NAME_START = "screen_start";					// 启动画面
	public const string SCREEN_NAME_MAIN_VIEW = "screen_main_view";				// 主界面
	#endregion

	#region 事件类别定义
	/// <summary>
	/// Event category names; each is lowercase snake_case and distinct from the others.
	/// </summary>
	public const string GA_EVENT_CATEGORY_PLAYER_PROPERTIES_CHANGED = "player_properties_changed";
	public const string GA_EVENT_CATEGORY_PLAYER_ACTION = "player_action";
	public const string GA_EVENT_CATEGORY_PLAYER_EVENTS_IN_GAME = "player_events_in_game";

	/// <summary>
	/// This is the same string as MAT_ACTION_TUTORIAL_COMPLETE, so the two constants compare equal.
	/// </summary>
	public const string GA_IN_GAME_ACTION_TUTORIAL_COMPLETED = "tutorial_completed";
	#endregion

	#region 产品操作定义
	public const string GA_PRODUCT_ACTION_ADD = "add";											// Add / Remove products from shopping cart
	public const string GA_PRODUCT_ACTION_CHECKOUT = "checkout";								// Checkout step 0(view shopping cart的时候触发，需要包括所有购物车内的物品)
	public const string GA_PRODUCT_ACTION_CHECKOUT_OPTIONS = "checkout_options";				// 用户输入了购买路径的时候触发，比如：支付宝、微信等
	public const string GA_PRODUCT_ACTION_CLICK = "click";										// 点击某个商品
	public const string GA_PRODUCT_ACTION_DETAIL = "detail";									// 商品详情页面(GA_PRODUCT_ACTION_CLICK以及GA_PRODUCT_ACTION_DETAIL可以同时触发)
	public const string GA_PRODUCT_ACTION_PURCHASE = "purchase";								// 最终购买成功
	public const string GA_PRODUCT_ACTION_REFUND = "refund";									// 退款的时候触发
	public const string GA_PRODUCT_ACTION_REMOVE = "remove";									// Add / Remove products from shopping cart
	#endregion

	#region GA事件动作定义
	// 主定义
	public const string GA_EVENT_ACTION_LEVEL_UP = "level_up";						// 玩家升级时上传
	public const string GA_EVENT_ACTION_RUN_GAME = "run_game";						// 玩家打开游戏时上传
	public const string GA_EVENT_ACTION_INSTALL_GAME = "install_game";				// 安装游戏时上传
	public const string GA_EVENT_ACTION_LOGIN_GAME_SUCCESS = "login_game_success";	// 登录游戏成功上传
	#endregion

	#region 产品类型定义
	/// <summary>
	/// Lowercase currency code, used as the default currency argument of the ShopCommodity
	/// overloads of OnAddToCart and OnPurchase.
	/// </summary>
	public const string CURRENCY_TYPE_USD = "usd";
	#endregion

	#region MobileAppTracker Action定义
	/// <summary>
	/// Unlike the other groups, these action names are capitalised, except the last two, which are
	/// lowercase.
	/// </summary>
	public const string MAT_ACTION_OPEN = "Open";
	public const string MAT_ACTION_INSTALL = "Install";
	public const string MAT_ACTION_LOGIN = "Login";
	public const string MAT_ACTION_ADD_TO_CART = "Add_to_cart";
	public const string MAT_ACTION_ADDED_PAYMENT_INFO = "Added_payment_info";
	public const string MAT_ACTION_CHECKOUT_INITIATED = "Checkout_initiated";
	public const string MAT_ACTION_PURCHASE = "Purchase";
	public const string MAT_ACTION_TUTORIAL_COMPLETE = "tutorial_completed";
	public const string MAT_ACTION_REGISTRATION = "registration";
	#endregion

	/// <summary>
	/// Runs once before any static member is first used, so forcuedPlayerLevels is never null when
	/// read. It holds nine ascending levels: every 5 up to 20, then every 10 up to 70.
	/// </summary>
	static GameAnalytics()
	{
		forcuedPlayerLevels = new List<int>();
		forcuedPlayerLevels.Add(5);
		forcuedPlayerLevels.Add(10);
		forcuedPlayerLevels.Add(15);
		forcuedPlayerLevels.Add(20);
		forcuedPlayerLevels.Add(30);
		forcuedPlayerLevels.Add(40);
		forcuedPlayerLevels.Add(50);
		forcuedPlayerLevels.Add(60);
		forcuedPlayerLevels.Add(70);
	}

	public static void Init(string GATrackId, string MAT_Advertiser_ID, string MAT_Conversion_Key)
	{
	}

	public static void Stop()
	{
	}

	public static void BuildMATUserData()
	{

	}

	public static void BuildMATUserData(SDKHelper.UserData userData)
	{

	}


	public static void OnOpen()
	{
	}

	public static void OnInstall()
	{
	}

	public static void OnRegister(long id)
	{
	}

	public static void OnLogin(SDKHelper.UserData userData)
	{
		// Returns at once on the zalmerio platform.
		if (GameConfig.PLATFORM == Platform.zalmerio) return;
	}

	public static void OnLogin(PlayerBaseData playerData)
	{
		
	}

	/// <summary>
	/// Static and shared by every caller; the setter accepts null and does no checks.
	/// </summary>
	public static SDKHelper.UserData userData
	{
		get { return _userData; }
		set { _userData = value; }
	}

	// 加入购物车时上传
	public static void OnAddToCart(ShopCommodity shopCommodity, string refId, string currencyType = GameAnalytics.CURRENCY_TYPE_USD)
	{

	}

	// 加入购物车时上传
	public static void OnAddToCart(string id, string name, int quantity, double price, string currencyType, string refId)
	{

	}

	// 添加支付信息时上传
	public static void OnAddPaymentInfo()
	{

	}

	// 开始结算时上传
	public static void OnCheckoutInitiated()
	{

	}

	// 购买动作发生时上传
	public static void OnProductAction(string id, string name, string action, int position)
	{

	}

	// 购买成功时上传
	public static void OnPurchase(ShopCommodity shopCommodity, string refId = null, string currency = GameAnalytics.CURRENCY_TYPE_USD)
	{
	}

	/// <summary>
	/// The overloads differ by argument: a ShopCommodity with optional refId and currency, a
	/// product id with its ShopProductIdManager type, or raw id, name, quantity, price, currency
	/// and reference fields.
	/// </summary>
	public static void OnPurchase(string productId, ShopProductIdManager.ProductType type)
	{

	}

	public static void OnPurchase(string id, string name, int quantity, double price, string currencyType, string refId)
	{

	}

	// 完成新手引导时上传
	public static void OnTutorialComplete()
	{
	}

	// 玩家升级时上传
	public static void OnPlayerLevelUp()
	{
	}

	// 调试用强制上传升级动作
	public static void OnPlayerLevelUpDebug(int level)
	{
	}

	public static void SetScreenName(string screenName)
	{
	}

	public static void SendScreenView()
	{
	}

	public static void DoDebug()
	{
	}

	/// <summary>
	/// Public and mutable; entries keep insertion order, and nothing here blocks duplicates.
	/// </summary>
	public static List<int> forcuedPlayerLevels;
	private static SDKHelper.UserData _userData;
}
