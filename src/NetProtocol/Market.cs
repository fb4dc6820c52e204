/*
 * Declares shop and exchange commands: 15513 lists a shop's commodities, 15520 buys one and 15521
 * refreshes. The pairs 15021 with 13101 and 15024 with 13100 fetch an exchange step and then
 * perform a coin or physical-strength exchange. Requests and replies are separate classes. For
 * example, RequestShopCommodityList goes with a shop type byte, and ShopCommodityList comes back
 * with the same byte and an item array.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net;

namespace NetProtocol
{
    #region 商店道具信息
    [CmdAttribute(15513, typeof(ShopCommodityList), "商店道具信息", true)]
    public class ShopCommodityCmd : Command
    {
        public ShopCommodityCmd()
            : base() { }
    }
    public class RequestShopCommodityList
    {
        public byte shopType;
    }
    #endregion

    #region 购买商店道具
    [CmdAttribute(15520, typeof(BuyShopCommodityResult), "购买商店道具", true)]
    public class BuyShopCommodityCmd : Command
    {
        public BuyShopCommodityCmd()
            : base() { }
    }
    public class ShopCommodityList
    {
        public byte shopType;  //1:商店商品 2:启示录商品
        /// <summary>
        /// RefreshNum and updateTime are bytes, each limited to 0 to 255.
        /// </summary>
        public byte RefreshNum;
        public byte updateTime;
        public ShopCommodityItem[] Item;
    }
    public class ShopCommodityItem
    {
        public int commodityId;
        public int count;
        public int cost;
        public byte isDiscounts;
        public int buyTimes;//已购买计次
    }
    public class BuyShopCommodity
    {
        /// <summary>
        /// commodityId is a long here but an int in ShopCommodityItem, so an id taken from a
        /// listing is widened before a buy.
        /// </summary>
        public long commodityId;
        public short commodityNum;
    }
    public class BuyShopCommodityResult
    {
        public byte result;
    }
    #endregion

    /// <summary>
    /// This command class names itself as the attribute's type argument, unlike its neighbours,
    /// which name a separate data class.
    /// </summary>
    [CmdAttribute(15521, typeof(Refresh_shop_commodity), "Refresh shop", true)]
    public class Refresh_shop_commodity : Command
    {
        public Refresh_shop_commodity()
            : base() { }
    }

    [CmdAttribute(15021, typeof(Get_coin_exchange_stepDown), "get coin_exchange step from server, server should push the command to client if the step changed", true)]
    public class Get_coin_exchange_stepCmd : Command
    {
         public Get_coin_exchange_stepCmd() : base() { }
    }
    public class Get_coin_exchange_stepDown
    {
        public int id;
    }

    [CmdAttribute(13101, typeof(Coin_exchangeDown), "do coin exchange", true)]
     public class Coin_exchangeCmd: Command
    {
         public Coin_exchangeCmd() : base() { }
    }
    public class Coin_exchangeDown
    {
        /// <summary>
        /// lastTimes is a short and is_crit a byte rather than a bool.
        /// </summary>
        public short lastTimes;
        public byte is_crit;
    }

    [CmdAttribute(15024, typeof(Get_phy_strength_exchange_stepDown), "get phy_strength_exchange step from server, server should push the command to client if the step changed", true)]
    public class Get_phy_strength_exchange_stepCmd : Command
    {
        public Get_phy_strength_exchange_stepCmd() : base() { }
    }
    public class Get_phy_strength_exchange_stepDown
    {
        public int id;
    }

    /// <summary>
    /// Id 13100 has a null type argument, while its step query 15024 is bound to a reply class
    /// holding an int id.
    /// </summary>
    [CmdAttribute(13100, null, "do phy strength exchange", true)]
    public class Phy_strength_exchangeCmd : Command
    {
        public Phy_strength_exchangeCmd() : base() { }
    }
}
