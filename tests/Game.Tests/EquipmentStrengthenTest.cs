using System.Linq;
using Xunit;

public class EquipmentStrengthenTest
{
	/// <summary>
	/// A hero's empty equipment opens the recipe; its ore is pushed onto the chain (showing where it
	/// drops) and popped again; forging spends the ore and makes the sword,
	/// which the item panel then offers to put on; putting it on closes both panels.
	/// </summary>
	[Fact]
	public void ForgeAndWearAHerosEquipment()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap GUI_TownUIBar/btnShowRightTownBar", "", "tap btnHero", "", "tap getPhalanx/hero2", "", "", "",
			"tap item/equip0", "", "", "screen", "tap materialItemsPhalanx/material0", "", "screen",
			"tap forgingChain/chain0", "", "tap GUI_Forging_1/forgingBtn", "", "", "screen",
			"tap GUI_Forging_2/forgingBtn", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_Forging_2/equipmentNameLable label=\"Iron Sword(0)\"", screens[1]);
		Assert.Contains("materialItemsPhalanx/material0/needNumLabel label=\"[524646]3[-][524646]/2\"", screens[1]);
		Assert.Contains("forgingChain/chain1", screens[2]);
		Assert.Contains("GUI_Forging_1/forgingBtnLabel label=\"Back\"", screens[2]);
		Assert.DoesNotContain("forgingChain/chain1", screens[3]);
		Assert.Contains("GUI_Forging_2/equipmentNameLable label=\"Iron Sword(1)\"", screens[3]);
		Assert.Contains("GUI_Forging_2/forgingBtnLabel label=\"Equip\"", screens[3]);
		Assert.DoesNotContain("GUI_Forging", screens[4]);
	}
}
