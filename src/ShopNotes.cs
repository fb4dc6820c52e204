/// <summary>
/// 商店系统消息通知
/// </summary>
public class ShopNotes
{
    //商店
    public const string SHOW_SHOP = "SHOW_SHOP";
    public const string HIDE_SHOP = "HIDE_SHOP";
    public const string UPDATE_SHOP = "UPDATE_SHOP";
    /// <summary>
    /// Handled by ShopCmd; the body is an IDictionary&lt;string,int&gt; holding commodityId and
    /// commodityNum.
    /// </summary>
    public const string BUY_COMMODITY = "BUY_COMMODITY";
    public const string BUY_COMMODITY_COMPLETE = "BUY_COMMODITY_COMPLETE";

	//商品详情
	public const string SHOW_SHOP_GOODS_TIPS_PANEL = "SHOW_SHOP_GOODS_TIPS_PANEL";
	public const string HIDE_SHOP_GOODS_TIPS_PANEL = "HIDE_SHOP_GOODS_TIPS_PANEL";

	/// <summary>
	/// COIN_EXCHANGE and PHY_STRENGTH_EXCHANGE go to ShopCmd with no body, and UPDATE_EXCHANGE
	/// makes ShopMediator refresh the open exchange panels.
	/// </summary>
	public const string COIN_EXCHANGE = "COIN_EXCHANGE";
    public const string UPDATE_EXCHANGE = "UPDATE_EXCHANGE";
    public const string PHY_STRENGTH_EXCHANGE = "PHY_STRENGTH_EXCHANGE";

    /// <summary>
    /// Opening the diamond shop also shows a loading alert, which the first UPDATE_DIAMONDSHOP
    /// removes.
    /// </summary>
    public const string SHOW_DIAMONDSHOP = "SHOW_DIAMONDSHOP";
    public const string HIDE_DIAMONDSHOP = "HIDE_DIAMONDSHOP";
    public const string UPDATE_DIAMONDSHOP = "UPDATE_DIAMONDSHOP";

    /// <summary>
    /// Both bodies must be boxed bytes holding the shop type.
    /// </summary>
    public const string REGET_SHOP_COMMODITY_DATA = "REGET_SHOP_COMMODITY_DATA";
    public const string REFRESH_SHOP_COMMODITY = "REFRESH_SHOP_COMMODITY";

    //铜钱兑换界面
    public const string SHOW_CIONREWARD_PANEL = "SHOW_CIONREWARD_PANEL";

    //出售垃圾物品界面
    public const string SHOW_RUBBISH_GOODS_PANEL = "SHOW_RUBBISH_GOODS_PANEL";
    public const string HIDE_RUBBISH_GOODS_PANEL = "HIDE_RUBBISH_GOODS_PANEL";

    //关闭神秘商店
    public const string HIDE_MYSTERY_SHOP = "HIDE_MYSTERY_SHOP";

    /// <summary>
    /// The string value differs from the constant name, and matching is by value, so always refer
    /// to the constant.
    /// </summary>
    public const string SHOW_ALERT_WAIT_PAY_CALL_BACK = "SHWO_ALERT_WAIT_PAY_CALL_BACK";
    public const string HIDE_ALERT_WAIT_PAY_CALL_BACK = "HIDE_ALERT_WAIT_PAY_CALL_BACK";
}
