/*
 * Declares commands 21002 and 21003, each naming an array of its rank entry class. Both entries
 * carry an id, an int rank_index and a name. The guild entry adds level and serverName, and the
 * player entry adds level and two int counters.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(21002, typeof(Guild_rankDown[]), "公会排名", true)]
	public class Guild_rankCmd : Command
	{
		public Guild_rankCmd()
		{
		}
	}

	public class Guild_rankDown
	{
		public long guildId;

		public int rank_index;

		public string guild_name;

		public int guild_level;

		public string serverName;
	}

	[CmdAttribute(21003, typeof(Guild_player_rankDown[]), "公会玩家排名", true)]
	public class Guild_player_rankCmd : Command
	{
		public Guild_player_rankCmd()
		{
		}
	}

	public class Guild_player_rankDown
	{
		public long player_id;

		public int rank_index;

		public string nickname;

		public int player_level;

		public int player_members;

		public int snatch_res;
	}
}
