using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ExpeditionTest
{
	/// <summary>
	/// The town's expedition building opens the ladder; a chest shows its gold, the rule opens, and
	/// the reset, once confirmed, uses up the one reset left.
	/// </summary>
	[Fact]
	public void ExpeditionOpensFromTheTownAndResets()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnExpedition", "", "tap GUI_ExpeditionPanel/reward0", "", "tap GUI_ExpeditionPanel/btnCheckExpeditionRewardRule", "",
			"screen", "tap GUI_ExpeditionPanel/btnResetExpedition", "", "tap GUI_Alert/btnOK", "", "", "screen" }).ToArray());
		Assert.Contains("GUI_ExpeditionRewardPanel/txtRewardMoney label=\"1000\"", output);
		Assert.Contains("GUI_ExpeditionRewardRulePanel/txtRule", output);
		Assert.Contains("GUI_ExpeditionPanel/txtRemainedCount label=\"1\"", output);
		Assert.Contains("GUI_ExpeditionPanel/txtRemainedCount label=\"0\"", output);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// The first level's team shows; the Knight (the one hero at the expedition's level 20) is
	/// picked in the formation and wins the fight by itself; the server takes the result (26005),
	/// and back on the ladder the first chest pays its 1000 gold.
	/// </summary>
	[Fact]
	public void LevelIsFoughtAndItsChestClaimed()
	{
		List<string> taps = new List<string> { "tap Town/btnExpedition", "", "tap GUI_ExpeditionPanel/level0", "", "", "screen",
			"tap GUI_ExpeditionOtherTeamPanel/btnFight", "", "", "", "tap firstPhalanx/hero0", "", "tap GUI_FormationPanel/btnFight" };
		taps.AddRange(Enumerable.Repeat("", 40));
		taps.AddRange(new[] { "screen", "tap GUI_CopyReward/btnExpeditionNext", "", "", "", "tap GUI_ExpeditionPanel/reward0", "", "", "screen" });
		string[] screens = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(taps).ToArray()).Split("> screen");
		Assert.Contains("GUI_ExpeditionOtherTeamPanel/txtPlayerName label=\"Bandit 1   (1/15)\"", screens[1]);
		Assert.Contains("GUI_CopyReward/btnExpeditionNext", screens[2]);
		Assert.Contains("GUI_ExpeditionGetRewardPanel/box/reward0/txtRewardCount label=\"X1000\"", screens[3]);
		Assert.Contains("txtPlayerCoin label=\"313000\"", screens[3]);
	}
}
