// Stand-in for the game's server: the guilds and the account's place in them (seed keys guilds,
// guildMine, guildFight).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		public List<GuildRow> guilds = new List<GuildRow>();
		// The account's own guild state (guildId 0: none); its office is kept here, the other
		// members in the guild's row.
		public Guild_oneself_infoDown guildMine = new Guild_oneself_infoDown();
		public List<long> guildApplied = new List<long>();
		public long guildAtkSince;					// when the attacks began to recover (atkTimes: attacks left)
		public GuildFightRow guildFight = new GuildFightRow();
	}

	public class GuildRow
	{
		// guild_id, guild_name, res, power, rank, total_rank, win, lose, notice, agreeMode (1 auto, 2 manual)
		public Get_guildDown info = new Get_guildDown();
		public List<Get_guild_memberDown> members = new List<Get_guild_memberDown>();
		public List<AppliedMemberInfo> appliers = new List<AppliedMemberInfo>();
		public int snatchRes;
	}

	public class GuildFightRow
	{
		// type: 1 not started, 2 no opponent, 3 fighting, 4 over, 5 guild made today.
		public Guild_fight_infoDown info = new Guild_fight_infoDown();
		public long locked;							// the enemy locked by 30031
		public List<GuildFightRecord> records = new List<GuildFightRecord>();
		public int enemyResources;
	}

	public class GuildFightRecord
	{
		public Guild_fight_statistics statistics = new Guild_fight_statistics();
		public byte[] video = new byte[0];
	}
}
