using System.Linq;
using Xunit;

public class BagTest
{
	/// <summary>
	/// The right bar opens the bag with the seed goods; a goods' tips sell two pieces of three;
	/// using an experience potion on a chosen hero takes one from the bag; the materials tab lists
	/// the ore alone.
	/// </summary>
	[Fact]
	public void SellAndUseGoodsFromTheBag()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap GUI_TownUIBar/btnShowRightTownBar", "", "tap btnBackPack", "", "screen",
			"tap phalanx/slot1", "", "tap GUI_GoodsDetailsPanel/btnSell", "", "tap GUI_SellGoodsPanel/addNumBtn", "screen",
			"tap GUI_SellGoodsPanel/btnConfirm", "", "",
			"tap phalanx/slot0", "", "tap GUI_GoodsDetailsPanel/useOrDetailsBtn", "", "tap heros/hero1/bg", "",
			"tap GUI_ChooseHeroPanel/closeBtn", "", "", "screen", "tap GUI_BackPack/materialsBtn", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("phalanx/slot1/txtLabel label=\"3\"", screens[1]);
		Assert.Contains("GUI_SellGoodsPanel/sellNumLabel label=\"2/3\"", screens[2]);
		Assert.Contains("GUI_SellGoodsPanel/totalPrice label=\"40\"", screens[2]);
		Assert.Contains("phalanx/slot1/txtLabel label=\"1\"", screens[3]);
		Assert.Contains("txtPlayerCoin label=\"312040\"", screens[3]);
		Assert.Contains("phalanx/slot0/txtLabel label=\"4\"", screens[3]);
		Assert.Contains("phalanx/slot0/imgIcon sprite=iron_ore", screens[4]);
		Assert.DoesNotContain("phalanx/slot1", screens[4]);
	}
}
