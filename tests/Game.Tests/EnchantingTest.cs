using System.IO;
using System.Linq;
using NetProtocol;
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
		Assert.Contains("GUI_EnchantingPanel/txtEquipLevel label=\"enchant_level1\"", screens[2]);
		Assert.Contains("GUI_EnchantingPanel/equip0/stars/star0", screens[2]);
		Assert.Contains("GUI_EnchantingRulePanel/txtRule label=\"enchanting_rule\"", screens[2]);
		Assert.Contains("GUI_EnchantingPanel/txtEquipLevel label=\"enchant_level5\"", screens[3]);
		Assert.Contains("GUI_Hint/content", screens[4]);
	}

	/// <summary>
	/// A level table stops at its first zero; stones beyond what is held change nothing; the
	/// quick enchanting fills the equipment to its full total for diamonds.
	/// </summary>
	[Fact]
	public void EnchantingExperienceRules()
	{
		EnchantingTplItem tpl = new EnchantingTplItem { enchanting_exp = "[10,20,0,40]" };
		Assert.Equal(2, tpl.GetMaxEnchantingLevel());
		Assert.Equal(30, tpl.GetAllExp());

		GameServer.Account account = GameServer.Account.Load(Path.Combine(System.AppContext.BaseDirectory, "seed.json"));
		GameServer.Server server = new GameServer.Server(account);
		EnchantingMaterial[] tooMany = { new EnchantingMaterial { itemId = 111, itemCount = 6 } };
		BagTest.Call<object>(server, "_Enchant", new EnchantingEquipUp { type = 1, heroTplId = 10002, equipPos = 0, materials = tooMany });
		Assert.Equal(0, account.heroes.Find(h => h.id == 10002).equip_exps[0]);
		EnchantingMaterial[] all = { new EnchantingMaterial { itemId = 111, itemCount = 5 } };
		BagTest.Call<object>(server, "_Enchant", new EnchantingEquipUp { type = 1, heroTplId = 10002, equipPos = 0, materials = all });
		Assert.Equal(50, account.heroes.Find(h => h.id == 10002).equip_exps[0]);
		Assert.Equal(312000 - 50 * 20, account.player.playerCoin);
		BagTest.Call<object>(server, "_Enchant", new EnchantingEquipUp { type = 2, heroTplId = 10002, equipPos = 0 });
		Assert.Equal(300, account.heroes.Find(h => h.id == 10002).equip_exps[0]);
		Assert.Equal(0, account.player.playerDiamond);
	}
}
