// Stand-in for the game's server: the one account it keeps, loaded from seed.json and changed by requests.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using NetProtocol;

namespace GameServer
{
	public partial class Account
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
		public long stateRole;					// the role whose own state _state holds
		public RoleState newRole = new RoleState();	// a new role's state when first entered

		// The player's state, in the messages' own types; the entered role's own part is held in
		// _state, the other roles' in their RoleRow.
		RoleState _state = new RoleState();
		public PlayerData player { get { return _state.player; } set { _state.player = value; } }
		public UpdatePhysicalStrength strength { get { return _state.strength; } set { _state.strength = value; } }
		public List<Update_heroDown> heroes { get { return _state.heroes; } set { _state.heroes = value; } }
		public int[] team { get { return _state.team; } set { _state.team = value; } }
		public List<GoodsArray> goods { get { return _state.goods; } set { _state.goods = value; } }
		public List<Get_copy_dataDown> copies { get { return _state.copies; } set { _state.copies = value; } }
		public List<Get_copy_active_dataDown> activeCopies = new List<Get_copy_active_dataDown>();
		public byte activeCopyDay;
		public Daily_sign_tplDown signIn = new Daily_sign_tplDown();
		public List<AnouncementDown> announcements = new List<AnouncementDown>();
		public List<Pvp_reward> pvpRewards = new List<Pvp_reward>();
		public List<Player_list> pvpRanks = new List<Player_list>();
		public byte chatTimes;
		public List<Get_msgDown> chats = new List<Get_msgDown>();
		public GetSocialInfoDown social = new GetSocialInfoDown();
		public List<SocialInfoDown> friends = new List<SocialInfoDown>();
		public List<Update_achievementDown> achievements = new List<Update_achievementDown>();
		public List<Update_mailsDown> mails = new List<Update_mailsDown>();
		public List<UpdateActivityDown> activities = new List<UpdateActivityDown>();

		static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

		public static Account Load(string path)
		{
			return JsonSerializer.Deserialize<Account>(File.ReadAllText(path), _options);
		}

		/// <summary>
		/// Makes the role's own state the account's: the state held so far goes back to its role,
		/// and a role entered for the first time starts from a copy of newRole.
		/// </summary>
		public void EnterRole(long id)
		{
			if (id == stateRole) return;
			RoleRow from = roles.Find(r => r.id == stateRole);
			if (from != null) from.saved = _state;
			RoleRow to = roles.Find(r => r.id == id);
			_state = to.saved ?? JsonSerializer.Deserialize<RoleState>(JsonSerializer.Serialize(newRole, _options), _options);
			stateRole = id;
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
		public List<int> tutorial = new List<int>();	// the steps passed; a new role has none
		public RoleState saved;		// its own state while another role's is the account's
	}

	public class RoleState
	{
		public PlayerData player = new PlayerData();
		public UpdatePhysicalStrength strength = new UpdatePhysicalStrength();
		public List<Update_heroDown> heroes = new List<Update_heroDown>();
		public int[] team = new int[0];
		public List<GoodsArray> goods = new List<GoodsArray>();
		public List<Get_copy_dataDown> copies = new List<Get_copy_dataDown>();
	}
}
