using System.Linq;
using Xunit;

public class PVPTest
{
	/// <summary>
	/// The town's PVP building opens the arena with the account's rank, times and the players ranked
	/// just above as opponents, with no buy button while challenges are left and no front hero before a
	/// defence team; the rank button lists every ranked player, the account at its rank.
	/// </summary>
	[Fact]
	public void ArenaOpensFromTheTown()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnPVP", "", "screen", "tap GUI_PVPPanel/btnPVPRank", "", "screen" }).ToArray());
		Assert.Contains("GUI_PVPPanel/txtMyPVPRank label=\"120\"", output);
		Assert.Contains("GUI_PVPPanel/txtPvPRemainTime label=\"5/5\"", output);
		Assert.DoesNotContain("GUI_PVPPanel/btnBuyPVPCount", output);
		Assert.DoesNotContain("GUI_PVPPanel/imgFirstHero", output);
		Assert.Contains("phalanx/player1/txtplayerName label=\"Rival Two\"", output);
		Assert.Contains("GUI_PVPRankPanel/phalanx/rank3/txtNickName label=\"Hero\"", output);
		Assert.Contains("GUI_PVPRankPanel/phalanx/rank4/txtNickName label=\"Rookie\"", output);
		Assert.Contains("GUI_PVPRankPanel/phalanx/rank4/txtRank label=\"Rank 150\"", output);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// With a defence team set, its front hero's image plays an animation when tapped, and a challenge
	/// opens the formation; the team picked wins the fight (22003), the reward shows, the rank goes
	/// from 120 to the rival's 100 and the cooldown shows without the reset the VIP 1 account can't use; the fight is kept as a
	/// record whose replay (24001) plays to the same victory, and leaving it returns to the arena;
	/// shared to the world chat, the record opens there (28003) with both sides.
	/// </summary>
	[Fact]
	public void ChallengeIsWonRecordedAndReplayed()
	{
		string[] team = { "tap firstPhalanx/hero0", "", "tap firstPhalanx/hero1", "", "tap secondPhalanx/hero0", "", "tap GUI_FormationPanel/btnFight", "", "" };
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] { "tap Town/btnPVP", "", "", "tap btnPVPFight", "", "", "" })
			.Concat(team).Concat(new[] { "tap GUI_PVPPanel/imgFirstHero", "", "tap GUI_PVPPanel/phalanx/player1/challengeBtn", "", "", "" }).Concat(team).Concat(Enumerable.Repeat("", 36))
			.Concat(new[] { "screen", "tap GUI_CopyReward/btnExpeditionNext", "", "", "", "", "screen", "tap GUI_PVPPanel/btnFightRecord", "", "",
				"tap GUI_PVPFightRecordPanel/phalanx/record0/btnSelectRecord" }).Concat(Enumerable.Repeat("", 40))
			.Concat(new[] { "screen", "tap GUI_ChatGuildPanel/goParent2/btnExitReplay", "", "", "screen", "tap GUI_PVPFightRecordPanel/phalanx/record0/btnShare", "", "",
				"tap GUI_SeletcWorldOrGuildPanel/btnWorld", "", "", "tap GUI_PVPFightRecordPanel/btnClose", "", "tap GUI_PVPPanel/btnClose", "", "",
				"tap GUI_TownUIBar/btnChat", "", "", "", "tap GUI_ChatPanel/move/news/item0", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("UILayer2D/GUI_CopyReward", screens[1]);
		Assert.Contains("GUI_PVPPanel/txtMyPVPRank label=\"100\"", screens[2]);
		Assert.Contains("GUI_PVPPanel/txtPvPRemainTime label=\"4/5\"", screens[2]);
		Assert.Contains("GUI_PVPPanel/objTime", screens[2]);
		Assert.DoesNotContain("GUI_PVPPanel/btnResetPVP", screens[2]);
		Assert.Contains("GUI_ChatGuildPanel/name2 label=\"Rival Two\"", screens[3]);
		Assert.Contains("GUI_ChatGuildPanel/winOrLose1 sprite=Victory", screens[3]);
		Assert.Contains("GUI_PVPPanel/btnFightRecord", screens[4]);
		Assert.DoesNotContain("GUI_DotaUI", screens[4]);
		Assert.Contains("GUI_ChatPanel/move/news/item0/content label=\"Hero fought Rival Two - watch the replay\"", screens[5]);
		Assert.Contains("GUI_ChatGuildPanel/name2 label=\"Rival Two\"", screens[5]);
		Assert.DoesNotContain("Exception", output);
	}
}
