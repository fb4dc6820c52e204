using System.Collections.Generic;
using System.Linq;
using Xunit;

public class BattleTest
{
	/// <summary>
	/// A turn's fight from the book: three heroes chosen in the formation spawn from their prefabs,
	/// the first one's super skill is tapped, each cleared wave is gone on from with the next tip
	/// until the last falls (the hits' floating texts and effects with no error, none of the effects
	/// left behind); the server takes the result, the reward panel shows the drops (their experience
	/// raising the player a level) and its data button each side's damage per hero, and 'again'
	/// returns to the same turn, now with stars.
	/// </summary>
	[Fact]
	public void CopyFightIsWonAndReturnsToTheTurn()
	{
		List<string> taps = new List<string> { "tap Town/btnBattle", "", "tap GUI_Battle_1/turn1", "", "tap GUI_BattleLevelPanel/btnFight", "", "",
			"tap firstPhalanx/hero0", "tap secondPhalanx/hero0", "tap thirdPhalanx/hero0", "", "tap GUI_FormationPanel/btnFight", "", "", "", "", "", "",
			"tap GUI_DotaUI/heroBar/phalanx/hero2", "", "screen" };
		for (int i = 0; i < 8; i++) taps.AddRange(new[] { "", "", "", "", "", "", "tap GUI_DotaUI/goNextTip" });
		taps.AddRange(new[] { "", "", "", "", "", "", "", "", "screen", "tap GUI_PlayerLevelUp/btnClose", "tap GUI_OpenLimitFunctionPanel/Mask",
			"tap GUI_CopyReward/btnData", "", "screen", "tap GUI_DotaDataUI/btnClose", "tap GUI_CopyReward/btnAgain", "", "", "screen" });
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(taps).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_DotaUI/turnBar/turnCount label=\"1/3\"", screens[1]);
		Assert.Contains("\n10005\n", screens[1]);
		Assert.Contains("GUI_CopyReward/txtCoin label=\"+150\"", screens[2]);
		Assert.Matches("GUI_DotaDataUI/phxMyHero/hero0/txtHurt label=\"[1-9]", screens[3]);
		Assert.Matches("GUI_DotaDataUI/phxOppHero/hero2/txtHurt label=\"\\d+\"", screens[3]);
		Assert.Contains("GUI_BattleLevelPanel/txtLevelName label=\"River Ford\"", screens[4]);
		Assert.Contains("GUI_Battle_1/turn1/starsBg", screens[4]);
		Assert.Contains("txtPlayerCoin label=\"312150\"", screens[4]);
		Assert.Contains("GUI_TownUIBar/txtPlayerLevel label=\"11\"", screens[4]);
		Assert.DoesNotContain("\nfx\n", screens[4]);
		Assert.DoesNotContain("Exception", output);
		Assert.DoesNotContain("Error:", output);
	}

	/// <summary>
	/// A lone hero falls: the server takes a starless result and only the lost strength, the fail
	/// panel shows, and its menu choice goes back to the same turn.
	/// </summary>
	[Fact]
	public void LostCopyFightShowsTheFailPanel()
	{
		List<string> taps = new List<string> { "tap Town/btnBattle", "", "tap GUI_Battle_1/turn1", "", "tap GUI_BattleLevelPanel/btnFight", "", "",
			"tap thirdPhalanx/hero0", "", "tap GUI_FormationPanel/btnFight" };
		for (int i = 0; i < 8; i++) taps.AddRange(new[] { "", "", "", "", "", "", "tap GUI_DotaUI/goNextTip" });
		taps.AddRange(new[] { "", "", "screen", "tap GUI_CopyFail/btnMenu", "", "", "screen" });
		string[] screens = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(taps).ToArray()).Split("> screen");
		Assert.Contains("GUI_CopyFail/btnMenu", screens[1]);
		Assert.Contains("GUI_BattleLevelPanel/txtLevelName label=\"River Ford\"", screens[2]);
		Assert.Contains("txtPlayerPhysicalStrength label=\"69/70\"", screens[2]);
	}
}
