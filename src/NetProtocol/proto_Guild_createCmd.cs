/*
 * Declares guild commands 30001 to 30018, each an empty Command whose attribute names a Down
 * class, an array of Search_guildDown or Get_guild_memberDown, or null. Twelve of the eighteen
 * pass null and carry at most an Up class of one or two fields. Quit_guildCmd and
 * Vote_tech_attrCmd have no Up class at all.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(30001, typeof(Guild_createDown), "create a guild", true)]
	public class Guild_createCmd : Command
	{
		public Guild_createCmd()
		{
		}
	}

	/// <summary>
	/// The only field is the guild name string, and the matching Down class carries just a long
	/// guild_id.
	/// </summary>
	public class Guild_createUp
	{
		public string guild_name;
	}

	public class Guild_createDown
	{
		public long guild_id;
	}

	[CmdAttribute(30002, null, "apply join guild", true)]
	public class Guild_apply_joinCmd : Command
	{
		public Guild_apply_joinCmd()
		{
		}
	}

	public class Guild_apply_joinUp
	{
		public long guild_id;
	}

	[CmdAttribute(30003, null, "cancel join a guild", true)]
	public class Guild_cancel_joinCmd : Command
	{
		public Guild_cancel_joinCmd()
		{
		}
	}

	public class Guild_cancel_joinUp
	{
		public long guild_id;
	}

	[CmdAttribute(30004, typeof(Search_guildDown[]), "cancel join a guild", true)]
	public class Search_guildCmd : Command
	{
		public Search_guildCmd()
		{
		}
	}

	/// <summary>
	/// Per-guild entry for the array named by 30004; its four fields open Get_guildDown in the same
	/// order and with the same types.
	/// </summary>
	public class Search_guildDown
	{
		public long guild_id;

		public string guild_name;

		public int member_count;

		public int power;
	}

	[CmdAttribute(30005, null, "make guild level up", true)]
	public class Lvup_guild_buildingCmd : Command
	{
		public Lvup_guild_buildingCmd()
		{
		}
	}

	/// <summary>
	/// Carries two ints, type and sub_type, while Lvup_accUp for 30006 carries only type.
	/// </summary>
	public class Lvup_guild_buildingUp
	{
		public int type;

		public int sub_type;
	}

	[CmdAttribute(30006, null, "make guild level up quickly", true)]
	public class Lvup_accCmd : Command
	{
		public Lvup_accCmd()
		{
		}
	}

	public class Lvup_accUp
	{
		public int type;
	}

	[CmdAttribute(30007, null, "quit guild", true)]
	public class Quit_guildCmd : Command
	{
		public Quit_guildCmd()
		{
		}
	}

	[CmdAttribute(30008, typeof(Trans_guild_ownerDown), "translate the owner to other", true)]
	public class Trans_guild_ownerCmd : Command
	{
		public Trans_guild_ownerCmd()
		{
		}
	}

	public class Trans_guild_ownerUp
	{
		public long player_id;
	}

	/// <summary>
	/// The player id field is spelled playrId here, unlike player_id in Get_guild_memberDown, so
	/// code that touches both classes must use each spelling as it stands.
	/// </summary>
	public class Trans_guild_ownerDown
	{
		public long playrId;

		/// <summary>
		/// office is a byte here and in Get_guild_memberDown, but an int in
		/// Update_player_guildDown.
		/// </summary>
		public byte office;

		public string name;

		public int level;

		public int power;

		public int icon;

		public int vipLevel;
	}

	[CmdAttribute(30009, null, "contribute to guild", true)]
	public class Guild_contributeCmd : Command
	{
		public Guild_contributeCmd()
		{
		}
	}

	public class Guild_contributeUp
	{
		public int diamond_count;
	}

	[CmdAttribute(30010, typeof(Get_guildDown), "get guild information", true)]
	public class Get_guildCmd : Command
	{
		public Get_guildCmd()
		{
		}
	}

	public class Get_guildUp
	{
		public long guild_id;
	}

	/// <summary>
	/// After the four Search_guildDown fields come an int res, rank and total_rank, a win/lose
	/// pair, the notice string, applicant ids and the agreeMode byte.
	/// </summary>
	public class Get_guildDown
	{
		public long guild_id;

		public string guild_name;

		public int member_count;

		public int res;

		public int power;

		public int rank;

		public int total_rank;

		public int win;

		public int lose;

		public string notice;

		/// <summary>
		/// Applicants are bare long ids, with no names or levels in this class.
		/// </summary>
		public long[] apply_joiner;

		public byte agreeMode;
	}

	[CmdAttribute(30011, typeof(Update_player_guildDown), "get player informaiton in guild", true)]
	public class Update_player_guildCmd : Command
	{
		public Update_player_guildCmd()
		{
		}
	}

	/// <summary>
	/// Pairs guild_id with four ints: office, contribute, point and rob_point.
	/// </summary>
	public class Update_player_guildDown
	{
		public long guild_id;

		public int office;

		public int contribute;

		public int point;

		public int rob_point;
	}

	[CmdAttribute(30012, null, "pulibsh notice in guild", true)]
	public class Publish_guild_noticeCmd : Command
	{
		public Publish_guild_noticeCmd()
		{
		}
	}

	public class Publish_guild_noticeUp
	{
		public string notice;
	}

	[CmdAttribute(30013, typeof(Get_guild_memberDown[]), "get members of guild", true)]
	public class Get_guild_memberCmd : Command
	{
		public Get_guild_memberCmd()
		{
		}
	}

	public class Get_guild_memberUp
	{
		public long guild_id;
	}

	/// <summary>
	/// Entry type for the array named by 30013, with the same member fields as
	/// Trans_guild_ownerDown apart from the id spelling and field order.
	/// </summary>
	public class Get_guild_memberDown
	{
		public byte office;

		public long player_id;

		public string player_name;

		public int player_lv;

		public int player_power;

		public int player_icon;

		public int player_vip;
	}

	[CmdAttribute(30014, null, "delete guild member", true)]
	public class Delete_guild_memberCmd : Command
	{
		public Delete_guild_memberCmd()
		{
		}
	}

	/// <summary>
	/// The delete, add, set-manager and cancel-manager Up classes each carry only a long player_id,
	/// the same as Trans_guild_ownerUp.
	/// </summary>
	public class Delete_guild_memberUp
	{
		public long player_id;
	}

	[CmdAttribute(30015, null, "add guild member", true)]
	public class Add_guild_memberCmd : Command
	{
		public Add_guild_memberCmd()
		{
		}
	}

	public class Add_guild_memberUp
	{
		public long player_id;
	}

	[CmdAttribute(30016, null, "set guild manager", true)]
	public class Set_guild_managerCmd : Command
	{
		public Set_guild_managerCmd()
		{
		}
	}

	public class Set_guild_managerUp
	{
		public long player_id;
	}

	[CmdAttribute(30017, null, "cancel guild manager", true)]
	public class Cancel_guild_managerCmd : Command
	{
		public Cancel_guild_managerCmd()
		{
		}
	}

	public class Cancel_guild_managerUp
	{
		public long player_id;
	}

	[CmdAttribute(30018, null, "vote tech attr to lv up", true)]
	public class Vote_tech_attrCmd : Command
	{
		public Vote_tech_attrCmd()
		{
		}
	}
}
