using System.Linq;
using Xunit;

public class LotteryTest
{
	/// <summary>
	/// From the town: the lottery shows its cards with the free gold draw; the free draw gives its
	/// goods without spending, drawing again from the result costs 10000 coins, and the single
	/// diamond draw is free once.
	/// </summary>
	[Fact]
	public void LotteryRunsFromTheTown()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnLottery", "", "", "screen",
			"tap coin1/m_BuyBtn", "", "", "", "", "", "", "", "", "screen",
			"tap GUI_LotteryGoods_Panel/m_btnAgain", "", "", "", "", "", "", "", "", "screen",
			"tap GUI_LotteryGoods_Panel/m_btnEnter", "tap grid/diamond1", "", "", "tap diamond1/m_BuyBtn", "", "", "", "", "", "", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("grid/coin1/m_labMoneyNum label=\"Free\"", screens[1]);
		Assert.Contains("grid/coin1/m_labTime label=\"Free today: 5/5\"", screens[1]);
		Assert.Contains("grid/diamond10/m_labMoneyNum label=\"2520\"", screens[1]);
		Assert.Contains("GUI_LotteryGoods_Panel/goods/goods0/m_labName label=\"Small EXP Potion\"", screens[2]);
		Assert.Contains("GUI_TownUIBar/txtPlayerCoin label=\"12000\"", screens[2]);
		Assert.Contains("goods0/m_labName label=\"Iron Ore\"", screens[3]);
		Assert.Contains("GUI_TownUIBar/txtPlayerCoin label=\"2000\"", screens[3]);
		Assert.Contains("goods0/m_labName label=\"Warrior Soul Stone\"", screens[4]);
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"500\"", screens[4]);
		Assert.DoesNotContain("Exception", output);
	}
}
