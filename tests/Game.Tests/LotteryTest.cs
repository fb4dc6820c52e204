using System.Linq;
using GameServer;
using ServerAccount = GameServer.Account;
using NetProtocol;
using JZWLEngine.Net.Sockets;
using Xunit;

public class LotteryTest
{
	/// <summary>
	/// From the town: the lottery shows its cards with the free gold draw; the free draw gives its
	/// goods without spending, drawing again from the result costs 10000 coins, and the single
	/// diamond draw is free once; drawing it again for 280 diamonds brings the Priest, shown in one
	/// new-hero panel.
	/// </summary>
	[Fact]
	public void LotteryRunsFromTheTown()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnLottery", "", "", "screen",
			"tap coin1/m_BuyBtn", "", "", "", "", "", "", "", "", "screen",
			"tap GUI_LotteryGoods_Panel/m_btnAgain", "", "", "", "", "", "", "", "", "screen",
			"tap GUI_LotteryGoods_Panel/m_btnEnter", "tap grid/diamond1", "", "", "tap diamond1/m_BuyBtn", "", "", "", "", "", "", "", "", "screen",
			"tap GUI_LotteryGoods_Panel/m_btnAgain", "", "", "", "", "", "", "", "", "tap GUI_GetNewHeroPanel/Mask", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("grid/coin1/m_labMoneyNum label=\"Free\"", screens[1]);
		Assert.Contains("grid/coin1/m_labTime label=\"Free today: 5/5\"", screens[1]);
		Assert.Contains("grid/diamond10/m_labMoneyNum label=\"2520\"", screens[1]);
		Assert.Contains("GUI_LotteryGoods_Panel/goods/goods0/m_labName label=\"Small EXP Potion\"", screens[2]);
		Assert.Contains("GUI_TownUIBar/txtPlayerCoin label=\"312000\"", screens[2]);
		Assert.Contains("goods0/m_labName label=\"Iron Ore\"", screens[3]);
		Assert.Contains("GUI_TownUIBar/txtPlayerCoin label=\"302000\"", screens[3]);
		Assert.Contains("goods0/m_labName label=\"Warrior Soul Stone\"", screens[4]);
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"500\"", screens[4]);
		Assert.Contains("GUI_NewHeroAnimationPanel/txtHeroName label=\"Priest\"", screens[5]);
		Assert.DoesNotContain("GUI_GetNewHeroPanel", screens[5]);
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"220\"", screens[5]);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// The free gold draw starts its cooldown; the next single draw costs 10000 coins, and one more
	/// without the coins is refused and gives nothing.
	/// </summary>
	[Fact]
	public void DrawWithoutTheCostIsRefused()
	{
		ServerAccount account = ServerCall.Seed();
		account.player.playerCoin = 12000;
		using (ServerCall call = new ServerCall(account))
		{
			Assert.Equal(0, call.Ask(23002, new LotteryUp { goodsId = 1 }).errCode);
			Assert.Equal(12000, account.player.playerCoin);
			Assert.Equal(4, account.lotteryFreeCount);
			Assert.Equal(0, call.Ask(23002, new LotteryUp { goodsId = 1 }).errCode);
			Assert.Equal(2000, account.player.playerCoin);
			int goods = account.goods.Sum(g => g.goodsNum);
			Assert.Equal(-1, call.Ask(23002, new LotteryUp { goodsId = 1 }).errCode);
			Assert.Equal(2000, account.player.playerCoin);
			Assert.Equal(goods, account.goods.Sum(g => g.goodsNum));
		}
	}

	/// <summary>
	/// The ten diamond draw gives the owned Warrior twice, each as the 10 soul stones of his birth star
	/// 1 (not of his star 2) that he counts, and reports the heroes held before the draw; the single
	/// diamond draw's second turn adds a new hero.
	/// </summary>
	[Fact]
	public void HeroesDrawnAreAddedOrTurnedToSoulStones()
	{
		ServerAccount account = ServerCall.Seed();
		account.player.playerDiamond = 5000;
		using (ServerCall call = new ServerCall(account))
		{
			PackageIn p = call.Ask(23002, new LotteryUp { goodsId = 4 });
			BuyLotteryGoodsResult ten = PackageConverter.PackageToObject<BuyLotteryGoodsResult>(p);
			Assert.Equal(10, ten.Item.Length);
			Assert.Equal(new[] { 10001, 10002, 10003, 10005 }, ten.hero.Select(h => h.heroId));
			Assert.Equal(35 + 2 * 10, account.goods.Find(g => g.goodsId == 10001).goodsNum);
			Assert.Equal(4, account.heroes.Count);

			for (int i = 0; i < 2; i++) call.Ask(23002, new LotteryUp { goodsId = 3 });
			Assert.Contains(account.heroes, h => h.id == 10004);
		}
	}

	/// <summary>
	/// The soul box needs VIP 11; below it the draw is refused without spending.
	/// </summary>
	[Fact]
	public void SoulBoxNeedsVip11()
	{
		ServerAccount account = ServerCall.Seed();
		using (ServerCall call = new ServerCall(account))
		{
			Assert.NotEqual(0, call.Ask(23002, new LotteryUp { goodsId = 10 }).errCode);
			Assert.Equal(500, account.player.playerDiamond);
			account.player.playerVipLevel = 11;
			account.player.playerDiamond = 1000;
			Assert.Equal(0, call.Ask(23002, new LotteryUp { goodsId = 10 }).errCode);
			Assert.Equal(0, account.player.playerDiamond);
		}
	}
}
