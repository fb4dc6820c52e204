using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameServer;
using ServerAccount = GameServer.Account;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net.Sockets;
using NetProtocol;
using Xunit;

public class ShopTest
{
	/// <summary>
	/// From the town: the shop lists its commodities, buying the potion slot spends 1000 coins and
	/// sells it out; the top bar's coin exchange gives 10000 coins for 10 diamonds; the diamond shop
	/// lists its packs and a purchase gets an order the billing stand-in never pays; the mystery
	/// merchant, come at login, shows his goods.
	/// </summary>
	[Fact]
	public void ShopRunsFromTheTown()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnshop", "", "", "screen",
			"tap commodity0/TipShowBtn", "", "tap GUI_ShopCommodityTip/btnBuy", "", "", "screen",
			"tap GUI_Shop/btnClose", "", "tap center/btnAddCoin", "", "tap GUI_ExchangeCoin/btnOK", "", "", "screen",
			"tap GUI_ExchangeCoin/btnCancel", "", "tap center/btnAddDiamond", "", "", "tap diamonds/diamond0/m_btnBuy", "", "", "", "screen",
			"tap GUI_BuyDiamondPanel/btnClose", "", "tap Town/btnHideShop", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_Shop/commodities/commodity0/commodityName label=\"Small EXP Potion\"", screens[1]);
		Assert.Contains("commodity0/goodsNum label=\"x5\"", screens[1]);
		Assert.Contains("GUI_Shop/txtBossSpeak label=\"Welcome, have a look.\"", screens[1]);
		Assert.Contains("commodity0/SellOf", screens[2]);
		Assert.Contains("GUI_TownUIBar/txtPlayerCoin label=\"321000\"", screens[3]);
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"490\"", screens[3]);
		Assert.Contains("GUI_ExchangeCoin/txtContent label=\"Exchanged today: 1/3\"", screens[3]);
		Assert.Contains("diamonds/diamond0/m_labDiamondName label=\"60 Diamonds\"", screens[4]);
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"490\"", screens[4]);
		Assert.Contains("commodity0/commodityName label=\"Priest Soul Stone\"", screens[5]);
		Assert.Contains("GUI_Shop/txtBossSpeak label=\"Rare goods, only today.\"", screens[5]);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// Short of diamonds the discounted slot is refused and nothing changes; with enough, it costs
	/// the discounted price (20 at 80%: 16).
	/// </summary>
	[Fact]
	public void DiamondSlotNeedsItsDiscountedPrice()
	{
		ServerAccount account = ServerCall.Seed();
		account.player.playerDiamond = 15;
		using (ServerCall call = new ServerCall(account))
		{
			Assert.Equal(-1, call.Ask(15520, new BuyShopCommodity { commodityId = 1003, commodityNum = 1 }).errCode);
			Assert.Equal(15, account.player.playerDiamond);
			Assert.Equal(5, account.goods.Find(g => g.goodsId == 111).goodsNum);

			account.player.playerDiamond = 20;
			Assert.Equal(0, call.Ask(15520, new BuyShopCommodity { commodityId = 1003, commodityNum = 1 }).errCode);
			Assert.Equal(4, account.player.playerDiamond);
			Assert.Equal(0, account.shops.Find(s => s.shopType == 1).Item.First(i => i.commodityId == 1003).count);
		}
	}

	/// <summary>
	/// A refresh restocks a sold-out slot for diamonds, each one dearer; without the diamonds it is refused.
	/// </summary>
	[Fact]
	public void RefreshRestocksForRisingDiamonds()
	{
		ServerAccount account = ServerCall.Seed();
		account.player.playerDiamond = 50;
		using (ServerCall call = new ServerCall(account))
		{
			call.Ask(15520, new BuyShopCommodity { commodityId = 1001, commodityNum = 1 });
			Assert.Equal(0, call.Ask(15521, new RequestShopCommodityList { shopType = 1 }).errCode);
			Assert.Equal(30, account.player.playerDiamond);
			Assert.Equal(5, account.shops[0].Item.First(i => i.commodityId == 1001).count);
			Assert.NotEqual(0, call.Ask(15521, new RequestShopCommodityList { shopType = 1 }).errCode);
			Assert.Equal(30, account.player.playerDiamond);
		}
	}

	/// <summary>
	/// At VIP 1 the coin exchange table (rows for VIP 0, 0, 1, 2, 12) allows three exchanges a day,
	/// each at its row's price; the fourth is refused without taking diamonds.
	/// </summary>
	[Fact]
	public void CoinExchangeStopsAtTheVipLimit()
	{
		ServerAccount account = ServerCall.Seed();
		using (ServerCall call = new ServerCall(account))
		{
			for (int i = 0; i < 3; i++) Assert.Equal(0, call.Ask(13101, null).errCode);
			Assert.Equal(500 - 10 - 20 - 20, account.player.playerDiamond);
			Assert.Equal(312000 + 30000, account.player.playerCoin);
			Assert.NotEqual(0, call.Ask(13101, null).errCode);
			Assert.Equal(450, account.player.playerDiamond);
			Assert.Equal(3, account.player.playerexchangeCoin);
		}
	}
}

/// <summary>
/// Sends requests straight to a server stand-in holding the given account, and reads each reply.
/// </summary>
sealed class ServerCall : IDisposable
{
	readonly Server _server;
	readonly TcpClient _client;
	readonly NetworkStream _stream;

	public static ServerAccount Seed()
	{
		return ServerAccount.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
	}

	public ServerCall(ServerAccount account)
	{
		_server = new Server(account);
		int port = _server.Start(IPAddress.Loopback, 0);
		_client = new TcpClient("127.0.0.1", port);
		_stream = _client.GetStream();
	}

	/// <summary>The reply to the request; the pushes after it are skipped.</summary>
	public PackageIn Ask(int id, object up)
	{
		PackageOut po = new PackageOut(id);
		if (up != null) PackageConverter.ObjectToPackage(up, po);
		po.WriteTo(_stream);
		PackageIn p;
		while ((p = Package.Read(_stream)).code != id) { }
		return p;
	}

	public void Dispose()
	{
		_client.Close();
		_server.Stop();
	}
}
