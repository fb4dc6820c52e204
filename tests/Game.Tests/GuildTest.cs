using System.Linq;
using NetProtocol;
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

	/// <summary>
	/// Managers are set by the owner up to two; ownership passes to a member; the owner cannot leave
	/// while members remain, a member can, and then may apply, cancel and join.
	/// </summary>
	[Fact]
	public void OfficesQuittingAndJoining()
	{
		using (var s = new SeededServer())
		{
			s.Ask(30015, new Add_guild_memberUp { player_id = 600003 });
			Assert.Equal(0, s.Ask(30016, new Set_guild_managerUp { player_id = 600001 }).err);
			Assert.Equal(0, s.Ask(30016, new Set_guild_managerUp { player_id = 600002 }).err);
			Assert.NotEqual(0, s.Ask(30016, new Set_guild_managerUp { player_id = 600003 }).err);
			Assert.Equal(0, s.Ask(30017, new Cancel_guild_managerUp { player_id = 600002 }).err);

			Assert.NotEqual(0, s.Ask(30007).err);
			var owner = (Trans_guild_ownerDown)s.Ask(30008, new Trans_guild_ownerUp { player_id = 600001 }).down;
			Assert.Equal("Mira", owner.name);
			Assert.NotEqual(0, s.Ask(30016, new Set_guild_managerUp { player_id = 600002 }).err);
			Assert.Equal(0, s.Ask(30007).err);
			Assert.Equal(0, ((Guild_oneself_infoDown)s.Ask(30000).down).guildId);

			Assert.Equal(0, s.Ask(30002, new Guild_apply_joinUp { guild_id = 700003 }).err);
			Assert.Equal(new long[] { 700003 }, ((Get_applied_guildsDown[])s.Ask(30024).down).Select(g => g.guild_id));
			Assert.Equal(0, s.Ask(30003, new Guild_cancel_joinUp { guild_id = 700003 }).err);
			Assert.NotEqual(0, s.Ask(30003, new Guild_cancel_joinUp { guild_id = 700003 }).err);
			Assert.Equal(0, s.Ask(30002, new Guild_apply_joinUp { guild_id = 700002 }).err);
			Assert.Equal(700002, s.account.guildMine.guildId);
			Assert.Equal(2, ((Search_guildDown[])s.Ask(30004).down).First(g => g.guild_id == 700002).member_count);
		}
	}

	/// <summary>
	/// A guild is made only under a free name and for diamonds; in the fight an idle enemy is locked,
	/// fought and plundered, then recovers; the fight goes into the statistics with its video.
	/// </summary>
	[Fact]
	public void CreatingAndTheGuildFight()
	{
		using (var s = new SeededServer())
		{
			Assert.NotEqual(0, s.Ask(30031, new Guild_fight_offensiveUp { playerId = 600022 }).err);
			Assert.Equal(0, s.Ask(30031, new Guild_fight_offensiveUp { playerId = 600021 }).err);
			var fight = (Guild_FightDown)s.Ask(30035, new Guild_FightUp { playerId = 600021, heroIds = new[] { 10001 } }).down;
			Assert.Equal(2, fight.opp_heroes.Length);
			var over = (GuildFightOverDown)s.Ask(30032, new GuildFightOverUp { fightResult = 1, video = new byte[] { 5 } }).down;
			Assert.Equal(120, over.resourcePoints);
			Assert.Equal(1, ((Guild_oneself_infoDown)s.Ask(30000).down).atkTimes);
			Assert.NotEqual(0, s.Ask(30031, new Guild_fight_offensiveUp { playerId = 600021 }).err);
			var stats = (Guild_fight_statistics[])s.Ask(30034).down;
			Assert.Equal("Selene", stats[0].defendName);
			Assert.Equal(new byte[] { 5 }, ((GuildFightVideoDown)s.Ask(30036, new GuildFightVideoUp { videoTimeStamp = stats[0].video_time_stamp }).down).video);

			s.account.guildMine = new Guild_oneself_infoDown();
			Assert.NotEqual(0, s.Ask(30001, new Guild_createUp { guild_name = "Iron Pact" }).err);
			Assert.Equal(0, s.Ask(30001, new Guild_createUp { guild_name = "Ashen" }).err);
			Assert.Equal(200, s.account.player.playerDiamond);
			Assert.Equal(1, s.account.guildMine.office);
		}
	}
}
