using System.Linq;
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
}
