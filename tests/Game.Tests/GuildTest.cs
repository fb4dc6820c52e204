using System.Linq;
using Xunit;

public class GuildTest
{
	/// <summary>
	/// The town's guild building opens the owner's guild with its members; the rank list ranks the
	/// guilds by power with their wins, the own guild first in it and in its own row; the applier list
	/// takes an applier in, and the guild fight panel shows the enemy guild's members.
	/// </summary>
	[Fact]
	public void GuildOpensFromTheTown()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnGuild", "", "", "tap GUI_GuildMainView/guildRankBtn", "", "", "screen", "tap GUI_GuildRankList/closeBtn", "",
			"tap GUI_GuildMainView/appliersListBtn", "", "", "tap GUI_GuildMemberListPanel/content/member0/bg", "", "",
			"screen", "tap GUI_GuildMemberInfo/agreeBtn", "", "", "tap GUI_GuildMemberListPanel/closeBtn", "", "", "tap GUI_GuildMainView/guildFightBtn", "", "", "screen" }).ToArray());
		Assert.Contains("GUI_GuildMainView/guildName label=\"Dawn Blades\"", output);
		Assert.Contains("GUI_GuildRankList/constent/rank0/guildName label=\"Dawn Blades\"", output);
		Assert.Contains("GUI_GuildRankList/constent/rank1/winNums label=\"5\"", output);
		Assert.Contains("GUI_GuildRankList/selfRank/top3RankSprite sprite=pvp_rank_1st", output);
		Assert.Contains("GUI_GuildMemberInfo/name label=\"Kesh\"", output);
		Assert.Contains("GUI_GuildMainView/members/member3/playerName label=\"Kesh\"", output);
		Assert.Contains("GUI_GuildFightPanel/content/enemy0/playerName label=\"Selene\"", output);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// The chairman can't leave while members remain; in the guild's hall a notice typed and saved
	/// shows in the hall and the guild's view, one past 100 letters is refused; from the hall he
	/// hands the guild to Mira and then, a member, leaves it; the guild building next lists the guilds to join.
	/// </summary>
	[Fact]
	public void ChairmanHandsTheGuildOverThenLeaves()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnGuild", "", "", "tap GUI_GuildMainView/quitGuildBtn", "", "screen", "tap GUI_Notify/btnOK",
			"tap GUI_GuildMainView/guildHallBtn", "", "", "tap GUI_GuildHallPanel/editBtn", "type GUI_GuildHallPanel/inputEditor Muster at nine.",
			"tap GUI_GuildHallPanel/editorBtn", "", "screen", "tap GUI_Alert/btnOK", "", "", "screen", "type GUI_GuildHallPanel/inputEditor " + new string('a', 101),
			"tap GUI_GuildHallPanel/editorBtn", "", "screen", "tap GUI_Notify/btnOK", "tap GUI_GuildHallPanel/changeChirm", "", "",
			"tap GUI_TransferOwnerPanel/content/member0/transferBtn", "tap GUI_Alert/btnOK", "", "", "screen",
			"tap GUI_TransferOwnerPanel/closeBtn", "tap GUI_GuildHallPanel/btnClose", "tap GUI_GuildMainView/quitGuildBtn", "tap GUI_Alert/btnOK", "", "",
			"tap Town/btnGuild", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_Notify/txtContent label=\"The chairman can't leave while there are other members. Hand the guild over first.\"", screens[1]);
		Assert.Contains("GUI_Alert/txtContent label=\"Save the new notice?\"", screens[2]);
		Assert.Contains("GUI_GuildHallPanel/inputEditor/editor label=\"Muster at nine.\"", screens[3]);
		Assert.Contains("GUI_GuildMainView/editor label=\"Muster at nine.\"", screens[3]);
		Assert.Contains("GUI_Notify/txtContent label=\"A notice has at most 100 characters.\"", screens[4]);
		Assert.Contains("GUI_GuildHallPanel/chairman label=\"Mira\"", screens[5]);
		Assert.DoesNotContain("GUI_GuildMainView", screens[6]);
		Assert.Contains("GUI_GuildEnterPanel/content/guild2/guildMember label=\"2/25\"", screens[6]);
	}

	/// <summary>
	/// In the guild fight an enemy is attacked with a team from the formation and, once confirmed
	/// (30031, 30035), beaten; the over (30032) shows the 120 resources plundered, one attack is
	/// used, and the statistics' video replays the fight to the same victory.
	/// </summary>
	[Fact]
	public void GuildFightIsWonAndItsVideoWatched()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] { "tap Town/btnGuild", "", "", "tap GUI_GuildMainView/guildFightBtn", "", "",
			"tap GUI_GuildFightPanel/content/enemy0/offeniveBtn", "", "", "", "tap firstPhalanx/hero0", "", "tap firstPhalanx/hero1", "", "tap secondPhalanx/hero0", "",
			"tap GUI_FormationPanel/btnFight", "", "", "tap GUI_Alert/btnOK" }).Concat(Enumerable.Repeat("", 40)).Concat(new[] { "screen",
			"tap GUI_GuildFightRewardPanel/btnOK", "", "", "", "tap GUI_GuildMainView/guildFightBtn", "", "", "screen", "tap GUI_GuildFightPanel/fightStatisticsBtn", "", "",
			"tap GUI_GuildFightStatisticPanel/content/record0/watchBtn" }).Concat(Enumerable.Repeat("", 40)).Concat(new[] { "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_GuildFightRewardPanel/resourcePointsLabel label=\"000000120\"", screens[1]);
		Assert.Contains("GUI_GuildFightPanel/offensiveTimes label=\"[00D2FF]1/2[-]\"", screens[2]);
		Assert.Contains("GUI_ChatGuildPanel/name2 label=\"Selene\"", screens[3]);
		Assert.Contains("GUI_ChatGuildPanel/winOrLose1 sprite=Victory", screens[3]);
		Assert.DoesNotContain("Exception", output);
	}
}
