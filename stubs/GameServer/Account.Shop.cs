// Stand-in for the game's server: the account's shops, coin and strength exchanges and diamond orders.
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		// Each shop's commodities as last sent, filled from the shop table when first asked for.
		public List<ShopCommodityList> shops = new List<ShopCommodityList>();
		public int shopRefreshCost;				// diamonds per refresh, doubled by each refresh of the day
		public bool mysteryShopAtLogin;			// the mystery merchant turns up as the player enters
		public int mysteryShopStartTime;
		public long nextOrderId;
		// Diamond shop orders handed out; the billing stand-in never pays them.
		public List<Recharge_Order_Down> orders = new List<Recharge_Order_Down>();
	}
}
