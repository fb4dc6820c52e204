// Stand-in for the game's server: the shops (lists, buying, refresh), the mystery shop's time,
// the diamond shop's orders and the coin exchange (selling is the backpack's part, buying
// strength the player's). Prices and limits come from the game's own tables (Resources/TPL).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const int ShopNoMoney = -1;		// the client's "货币不足"
		const int ShopNoStock = 2;
		const int ShopOverLimit = 3;

		void _RegistShop()
		{
			_On<RequestShopCommodityList, ShopCommodityList>(15513, up => _Shop(up.shopType));
			_On<BuyShopCommodity, BuyShopCommodityResult>(15520, _BuyCommodity);
			_On<RequestShopCommodityList, Refresh_shop_commodity>(15521, _RefreshShop);
			_On<Recharge_Order_Up, Recharge_Order_Down>(13103, _RechargeOrder);
			_On<Coin_exchangeDown>(13101, _CoinExchange);
		}

		/// <summary>
		/// After entering: when the mystery merchant comes at login, the time he came.
		/// </summary>
		void _PushMysteryShop()
		{
			if (_account.mysteryShopAtLogin) _account.mysteryShopStartTime = _Now();
			_Push(15514, new RequestMysteryShopTime { mysteryShopStartTime = _account.mysteryShopStartTime });
		}

		ShopCommodityList _Shop(byte shopType)
		{
			ShopCommodityList shop = _account.shops.Find(s => s.shopType == shopType);
			if (shop == null)
			{
				shop = new ShopCommodityList { shopType = shopType };
				_Restock(shop);
				_account.shops.Add(shop);
			}
			return shop;
		}

		// Every commodity of the shop's type back at its full count and price.
		static void _Restock(ShopCommodityList shop)
		{
			List<ShopCommodityItem> items = new List<ShopCommodityItem>();
			foreach (ShopCommodity c in _Tpl<ShopCommodity>("data_shop"))
			{
				if (c.shoptype == shop.shopType)
					items.Add(new ShopCommodityItem { commodityId = c.commodity_id, count = c.goods_num, cost = c.price, isDiscounts = (byte)(c.commidity_flag == 1 ? 1 : 0) });
			}
			shop.Item = items.ToArray();
		}

		/// <summary>
		/// Buying takes the whole slot: its count of goods for its price (discounted slots at their
		/// discount), and the slot is sold out.
		/// </summary>
		BuyShopCommodityResult _BuyCommodity(BuyShopCommodity up)
		{
			ShopCommodity c = Array.Find(_Tpl<ShopCommodity>("data_shop"), t => t.commodity_id == up.commodityId);
			ShopCommodityList shop = c == null ? null : _Shop(c.shoptype);
			ShopCommodityItem item = shop == null ? null : Array.Find(shop.Item, i => i.commodityId == up.commodityId);
			if (item == null || item.count <= 0)
			{
				_Fail(ShopNoStock);
				return null;
			}
			int price = c.commidity_flag == 1 ? (int)(item.cost * (c.discount / 100f)) : item.cost;
			if (!_ShopPay(c.currency_type, price))
			{
				_Fail(ShopNoMoney);
				return null;
			}
			_GoodsAdd(c.type_id, item.count);
			item.count = 0;
			item.buyTimes++;
			_ShopPushGoods();
			_ShopPushPlayer(PlayerManager.COIN, PlayerManager.DIAMOND, PlayerManager.PVPPOTS, PlayerManager.EXPEDITIONPOTS, PlayerManager.CONTRIBUTE);
			_Push(15513, shop);
			return new BuyShopCommodityResult { result = 0 };
		}

		/// <summary>
		/// A refresh restocks the shop for diamonds; each refresh costs twice the one before.
		/// </summary>
		Refresh_shop_commodity _RefreshShop(RequestShopCommodityList up)
		{
			ShopCommodityList shop = _Shop(up.shopType);
			int cost = _account.shopRefreshCost << shop.RefreshNum;
			if (!_ShopPay((byte)ShopCommodity.CurrencyType.Diamond, cost))
			{
				_Fail(ShopNoMoney);
				return null;
			}
			_Restock(shop);
			shop.RefreshNum++;
			_ShopPushPlayer(PlayerManager.DIAMOND);
			_Push(15513, shop);
			return new Refresh_shop_commodity();
		}

		/// <summary>
		/// An order for a diamond shop commodity; the payment is the store's, which here never pays.
		/// </summary>
		Recharge_Order_Down _RechargeOrder(Recharge_Order_Up up)
		{
			Recharge_Order_Down order = new Recharge_Order_Down { sn = 3, orderId = ++_account.nextOrderId, exInfo = "{\"productId\":" + up.commodityId + "}" };
			_account.orders.Add(order);
			return order;
		}

		// The exchanges of a day: rows of the table up to the first one needing a higher VIP.
		int _ExchangeLimit(int[] vips)
		{
			int limit = Array.FindIndex(vips, v => v > _account.player.playerVipLevel);
			return limit < 0 ? vips.Length : limit;
		}

		/// <summary>
		/// The row of today's exchange count sets the diamonds and coins; every 100/critPossible-th
		/// exchange doubles the coins.
		/// </summary>
		Coin_exchangeDown _CoinExchange()
		{
			CoinExchangeItem[] rows = _Tpl<CoinExchangeItem>("data_diamond_exchange_coin");
			int done = _account.player.playerexchangeCoin;
			if (done >= _ExchangeLimit(Array.ConvertAll(rows, r => r.vip)))
			{
				_Fail(ShopOverLimit);
				return null;
			}
			CoinExchangeItem row = rows[done];
			if (!_ShopPay((byte)ShopCommodity.CurrencyType.Diamond, row.diamond))
			{
				_Fail(ShopNoMoney);
				return null;
			}
			byte crit = (byte)(row.critPossible > 0 && (done + 1) % (100 / row.critPossible) == 0 ? 2 : 1);
			_account.player.playerCoin += row.coin * crit;
			_account.player.playerexchangeCoin++;
			_ShopPushPlayer(PlayerManager.COIN, PlayerManager.DIAMOND, PlayerManager.EXCHANGECOIN);
			return new Coin_exchangeDown { lastTimes = (short)done, is_crit = crit };
		}

		#region 货币与物品
		// Takes the price in the currency when the player holds it.
		bool _ShopPay(byte currency, int price)
		{
			PlayerData p = _account.player;
			switch ((ShopCommodity.CurrencyType)currency)
			{
				case ShopCommodity.CurrencyType.Gold: if (p.playerCoin < price) return false; p.playerCoin -= price; return true;
				case ShopCommodity.CurrencyType.Diamond: if (p.playerDiamond < price) return false; p.playerDiamond -= price; return true;
				case ShopCommodity.CurrencyType.GuildPoint: if (p.playerContribute < price) return false; p.playerContribute -= price; return true;
				case ShopCommodity.CurrencyType.ExpeditionPoint: if (p.playerExpeditionPoints < price) return false; p.playerExpeditionPoints -= price; return true;
				case ShopCommodity.CurrencyType.PVPPoint: if (p.playerPVPPoints < price) return false; p.playerPVPPoints -= price; return true;
				default: return false;
			}
		}

		// Sent before the player's update, so the views it redraws see the new bag.
		void _ShopPushGoods()
		{
			_Push(15510, new ItemData { goodsArray = _account.goods.ToArray() });
		}

		// Sends the player's fields of these keys (PlayerManager's) as they now are.
		void _ShopPushPlayer(params byte[] keys)
		{
			PlayerData p = _account.player;
			List<PlayerSingleData_L> data = new List<PlayerSingleData_L>();
			foreach (byte key in keys)
			{
				long value;
				switch (key)
				{
					case PlayerManager.COIN: value = p.playerCoin; break;
					case PlayerManager.DIAMOND: value = p.playerDiamond; break;
					case PlayerManager.PHYSICALSTRENGTH: value = p.playerPhysicalStrength; break;
					case PlayerManager.EXCHANGECOIN: value = p.playerexchangeCoin; break;
					case PlayerManager.EXCHANGEPS: value = p.playerexchangePs; break;
					case PlayerManager.PVPPOTS: value = p.playerPVPPoints; break;
					case PlayerManager.EXPEDITIONPOTS: value = p.playerExpeditionPoints; break;
					case PlayerManager.CONTRIBUTE: value = p.playerContribute; break;
					default: continue;
				}
				data.Add(new PlayerSingleData_L { key = key, value = value });
			}
			_Push(13018, new UpdatePlayerDate_L { singleDate = data.ToArray() });
		}

		// The rows of one of the game's tables (Resources/TPL/<name>.asset.json).
		static T[] _Tpl<T>(string name)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "TPL", name + ".asset.json");
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				return JsonSerializer.Deserialize<T[]>(doc.RootElement.GetProperty("tpls").GetRawText(), new JsonSerializerOptions { IncludeFields = true });
			}
		}
		#endregion
	}
}
