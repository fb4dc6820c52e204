// Stand-in for the game's server: the one account it keeps, loaded from seed.json and changed by requests.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public class Account
	{
		public string userId = string.Empty;	// platform account, set by 65000
		public long platformId;					// set by 65000
		public string gameTick = string.Empty;
		public byte isBinded;
		public string notice = string.Empty;
		public int timeZone;
		public long nextPlayerId;
		public long currentPlayerId;			// set by 10004
		public List<ServerRow> servers = new List<ServerRow>();
		public List<RoleRow> roles = new List<RoleRow>();

		public static Account Load(string path)
		{
			JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
			return JsonSerializer.Deserialize<Account>(File.ReadAllText(path), options);
		}
	}

	public class ServerRow
	{
		public short serverNo;
		public string serverName = string.Empty;
		public byte status;
	}

	public class RoleRow
	{
		public long id;
		public byte state = 1;
		public byte level = 1;
		public short sn;
		public string name = string.Empty;
	}
}
