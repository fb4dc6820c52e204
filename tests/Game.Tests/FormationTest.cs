using System;
using System.Linq;
using Xunit;

public class FormationTest
{
	/// <summary>
	/// The arena's defence team: the formation lists the heroes by row; picking three and dropping
	/// one leaves two, confirm saves them (64004) and the arena shows their power; opening it again
	/// and cancelling goes back to the arena.
	/// </summary>
	[Fact]
	public void DefenceTeamIsPickedAndSaved()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnPVP", "", "", "tap btnPVPFight", "", "", "",
			"tap firstPhalanx/hero0", "", "tap firstPhalanx/hero1", "", "tap secondPhalanx/hero0", "",
			"tap firstPhalanx/hero1", "", "screen", "tap GUI_FormationPanel/btnFight", "", "", "screen",
			"tap btnPVPFight", "", "", "tap GUI_FormationPanel/btnClose", "", "screen" }).ToArray());
		int pickedAt = output.IndexOf("> screen");
		string picked = output.Substring(pickedAt, output.IndexOf("> tap", pickedAt) - pickedAt);
		Assert.Contains("thirdPhalanx/hero0/txtLevel label=\"5\"", picked);
		Assert.Equal(2, picked.Split("TeamerPanel/GUI_MoveIcon/txtLevel").Length - 1);
		int savedAt = output.IndexOf("> screen", output.IndexOf("> tap GUI_FormationPanel/btnFight"));
		string saved = output.Substring(savedAt, output.IndexOf("> tap", savedAt) - savedAt);
		Assert.Contains("GUI_PVPPanel/txtMyPower label=\"1380\"", saved);
		Assert.DoesNotContain("GUI_FormationPanel", saved);
		string cancelled = output.Substring(output.LastIndexOf("> screen"));
		Assert.Contains("GUI_PVPPanel/btnPVPFight", cancelled);
		Assert.DoesNotContain("GUI_FormationPanel", cancelled);
	}

	/// <summary>
	/// The team keeps the battle order (queue), takes at most five heroes and no hero twice.
	/// </summary>
	[Fact]
	public void TeamKeepsQueueOrderAndHoldsFive()
	{
		FormationProxy proxy = new FormationProxy(new MutualFormation { type = 2 });
		HeroData[] heroes = new[] { 30001, 10002, 20003, 10001, 30002, 20001 }.Select(q => new HeroData { queue = q }).ToArray();
		foreach (HeroData hero in heroes) proxy.JoinTeam(hero);
		proxy.JoinTeam(heroes[1]);
		Assert.Equal(new[] { 10001, 10002, 20003, 30001, 30002 }, proxy.team.Select(h => h.queue).ToArray());
		Assert.False(proxy.IsInTeam(heroes[5]));
		proxy.QuitTeam(heroes[0]);
		proxy.JoinTeam(heroes[5]);
		Assert.Equal(new[] { 10001, 10002, 20001, 20003, 30002 }, proxy.team.Select(h => h.queue).ToArray());
	}
}
