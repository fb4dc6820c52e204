using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using JZWLEngine.Managers;
using NetProtocol;
using Xunit;

/// <summary>
/// The server stand-in on loopback with a fresh seeded account, asked through the game's own
/// ProtocolManager and SocketManager as a panel asks it.
/// </summary>
sealed class SeededServer : IDisposable
{
	public readonly GameServer.Account account = GameServer.Account.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
	readonly GameServer.Server _server;

	public SeededServer()
	{
		account.currentPlayerId = 100001;
		_server = new GameServer.Server(account);
		int port = _server.Start(IPAddress.Loopback, 0);
		ProtocolManager.instance.Init(typeof(Get_server_listCmd).Assembly);
		SocketManager.instance.Init();
		SocketManager.instance.Connect("127.0.0.1", port);
		Stopwatch watch = Stopwatch.StartNew();
		while (!SocketManager.instance.socket.Connected && watch.ElapsedMilliseconds < 5000) Thread.Sleep(5);
	}

	/// <summary>The reply's error code and body.</summary>
	public (int err, object down) Ask(int id, object up = null)
	{
		object[] reply = null;
		EventListener listener = args => reply = args;
		ProtocolManager.AddListener(id, listener);
		ProtocolManager.Send(id, up);
		Stopwatch watch = Stopwatch.StartNew();
		while (reply == null && watch.ElapsedMilliseconds < 5000) { ProtocolManager.instance.Update(); Thread.Sleep(5); }
		ProtocolManager.RemoveListener(id, listener);
		Assert.NotNull(reply);
		return ((int)reply[0], reply.Length > 1 ? reply[1] : null);
	}

	public void Dispose()
	{
		SocketManager.instance.Close();
		_server.Stop();
	}
}

public class PVPTest
{
	/// <summary>
	/// The town's PVP building opens the arena with the account's rank, times and the players ranked
	/// just above as opponents; the rank button lists every ranked player, the account at its rank.
	/// </summary>
	[Fact]
	public void ArenaOpensFromTheTown()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnPVP", "", "screen", "tap GUI_PVPPanel/btnPVPRank", "", "screen" }).ToArray());
		Assert.Contains("GUI_PVPPanel/txtMyPVPRank label=\"120\"", output);
		Assert.Contains("GUI_PVPPanel/txtPvPRemainTime label=\"5/5\"", output);
		Assert.Contains("phalanx/player1/txtplayerName label=\"Rival Two\"", output);
		Assert.Contains("GUI_PVPRankPanel/phalanx/rank3/txtNickName label=\"Hero\"", output);
		Assert.Contains("GUI_PVPRankPanel/phalanx/rank4/txtNickName label=\"Rookie\"", output);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// With a defence team set, a challenge opens the formation; the team picked wins the fight
	/// (22003), the reward shows, the rank goes from 120 to the rival's 100; the fight is kept as a
	/// record whose replay (24001) plays to the same victory, and leaving it returns to the arena;
	/// shared to the world chat, the record opens there (28003) with both sides.
	/// </summary>
	[Fact]
	public void ChallengeIsWonRecordedAndReplayed()
	{
		string[] team = { "tap firstPhalanx/hero0", "", "tap firstPhalanx/hero1", "", "tap secondPhalanx/hero0", "", "tap GUI_FormationPanel/btnFight", "", "" };
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] { "tap Town/btnPVP", "", "", "tap btnPVPFight", "", "", "" })
			.Concat(team).Concat(new[] { "tap GUI_PVPPanel/phalanx/player1/challengeBtn", "", "", "" }).Concat(team).Concat(Enumerable.Repeat("", 36))
			.Concat(new[] { "screen", "tap GUI_CopyReward/btnExpeditionNext", "", "", "", "", "screen", "tap GUI_PVPPanel/btnFightRecord", "", "",
				"tap GUI_PVPFightRecordPanel/phalanx/record0/btnSelectRecord" }).Concat(Enumerable.Repeat("", 40))
			.Concat(new[] { "screen", "tap GUI_ChatGuildPanel/btnExitReplay", "", "", "screen", "tap GUI_PVPFightRecordPanel/phalanx/record0/btnShare", "", "",
				"tap GUI_SeletcWorldOrGuildPanel/btnWorld", "", "", "tap GUI_PVPFightRecordPanel/btnClose", "", "tap GUI_PVPPanel/btnClose", "", "",
				"tap GUI_TownUIBar/btnChat", "", "", "", "tap GUI_ChatPanel/move/news/item0", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("UILayer2D/GUI_CopyReward", screens[1]);
		Assert.Contains("GUI_PVPPanel/txtMyPVPRank label=\"100\"", screens[2]);
		Assert.Contains("GUI_PVPPanel/txtPvPRemainTime label=\"4/5\"", screens[2]);
		Assert.Contains("GUI_ChatGuildPanel/name2 label=\"Rival Two\"", screens[3]);
		Assert.Contains("GUI_ChatGuildPanel/winOrLose1 sprite=Victory", screens[3]);
		Assert.Contains("GUI_PVPPanel/btnFightRecord", screens[4]);
		Assert.DoesNotContain("GUI_DotaUI", screens[4]);
		Assert.Contains("GUI_ChatPanel/move/news/item0/content label=\"Hero fought Rival Two - watch the replay\"", screens[5]);
		Assert.Contains("GUI_ChatGuildPanel/name2 label=\"Rival Two\"", screens[5]);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// The challenge check fails with its two codes: no times left, then the cooldown after a fight;
	/// buying times spends diamonds and clearing the cooldown lets the check pass.
	/// </summary>
	[Fact]
	public void ChallengeCheckAndItsErrors()
	{
		using (var s = new SeededServer())
		{
			Assert.Equal(0, s.Ask(22001).err);
			var fight = s.Ask(22002, new Request_pvp_battleUp { opp_player_id = 900003, fightHeroList = new[] { 10001 } });
			Assert.Equal(0, fight.err);
			Assert.Equal("Rival Three", ((Request_pvp_battleDown)fight.down).playerName2);
			Assert.Equal(2100001, s.Ask(22001).err);
			Assert.Equal(0, s.Ask(22004).err);
			Assert.Equal(450, s.account.player.playerDiamond);
			Assert.Equal(0, s.Ask(22001).err);

			s.account.pvpArena.pvp_times = 0;
			Assert.Equal(2100000, s.Ask(22001).err);
			var bought = (Buy_pvp_timesDown)s.Ask(21006).down;
			Assert.Equal(5, bought.pvp_times);
			Assert.Equal(1, bought.pvp_buy_times);
			Assert.Equal(350, s.account.player.playerDiamond);
		}
	}

	/// <summary>
	/// A win over a better-ranked player swaps the ranks and is kept as a record whose fight data
	/// comes back for the replay; a loss changes no rank.
	/// </summary>
	[Fact]
	public void WinSwapsRanksAndIsRecorded()
	{
		using (var s = new SeededServer())
		{
			s.Ask(22002, new Request_pvp_battleUp { opp_player_id = 900002, fightHeroList = new[] { 10001 } });
			Assert.Equal(0, s.Ask(22003, new Pvp_fight_resultUp { is_win = 1, fight_data = new byte[] { 7, 8 } }).err);
			var info = (Pvp_player_infoDown)s.Ask(21004).down;
			Assert.Equal(100, info.pvp_rank);
			Assert.Equal(120, s.account.pvpRanks.Find(p => p.player_id == 900002).rank);
			Assert.Equal(520, s.account.player.playerDiamond);

			s.account.pvpArena.pvp_internal_time = 0;
			s.Ask(22002, new Request_pvp_battleUp { opp_player_id = 900001, fightHeroList = new[] { 10001 } });
			s.Ask(22003, new Pvp_fight_resultUp { is_win = 0, fight_data = new byte[] { 9 } });
			Assert.Equal(100, s.account.pvpArena.pvp_rank);

			var records = (Get_Fight_RecordDown[])s.Ask(24000).down;
			Assert.Equal(new[] { 20, 0 }, records.Select(r => r.rank_change));
			var replay = (Request_fight_dataDown)s.Ask(24001, new Request_fight_dataUp { fight_data_id = records[0].fightRecordId }).down;
			Assert.Equal(new byte[] { 7, 8 }, replay.fight_data);
		}
	}
}
