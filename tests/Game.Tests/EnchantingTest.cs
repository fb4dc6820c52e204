using System.Linq;
using Xunit;

public class EnchantingTest
{
	/// <summary>
	/// The enchanting building: choosing the Mage and his sword, two enchanting stones and
	/// enchanting lift the sword to level 1; the rule panel shows its text. Three more stones and the
	/// quick enchanting fill the sword to level 5; a quick enchanting more is refused with its error.
	/// </summary>
	[Fact]
	public void EnchantAHerosEquipment()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnEnchant", "", "", "tap GUI_EnchantingPanel/btnSelectHero", "", "", "tap phalanx/hero2", "",
			"tap GUI_EnchantingPanel/equip0", "", "tap GUI_EnchantingPanel/txtBackPackDes", "",
			"tap phalanx/material0", "tap phalanx/material0", "", "screen", "tap GUI_EnchantingPanel/btnEnchanting", "", "",
			"tap GUI_EnchantingPanel/btnHelp", "", "screen", "tap GUI_EnchantingRulePanel/btnClose", "", "tap GUI_EnchantingPanel/txtBackPackDes", "",
			"tap phalanx/material0", "tap phalanx/material0", "tap phalanx/material0", "", "tap GUI_EnchantingPanel/btnEnchanting", "", "",
			"tap GUI_EnchantingPanel/btnQuickEnchant", "", "", "screen", "tap GUI_EnchantingPanel/btnQuickEnchant", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_EnchantingPanel/txtEquipName label=\"Steel Sword\"", screens[1]);
		Assert.Contains("phalanx/material0/txtCount label=\"3\"", screens[1]);
		Assert.Contains("GUI_EnchantingPanel/txtEquipLevel label=\"Enchant Lv.1\"", screens[2]);
		Assert.Contains("GUI_EnchantingPanel/equip0/stars/star0", screens[2]);
		Assert.Contains("GUI_EnchantingRulePanel/txtRule label=\"Enchanting raises an equipment's stats.\n", screens[2]);
		Assert.Contains("GUI_EnchantingPanel/txtEquipLevel label=\"Enchant Lv.5\"", screens[3]);
		Assert.Contains("GUI_Hint/content label=\"Nothing can be enchanted with that.\"", screens[4]);
	}

	/// <summary>
	/// A level table stops at its first zero, and its total counts the levels before it.
	/// </summary>
	[Fact]
	public void EnchantingLevelTableStopsAtItsFirstZero()
	{
		EnchantingTplItem tpl = new EnchantingTplItem { enchanting_exp = "[10,20,0,40]" };
		Assert.Equal(2, tpl.GetMaxEnchantingLevel());
		Assert.Equal(30, tpl.GetAllExp());
	}
}
