/*
 * Defines the guild protocol: an id enum and, for each message, a command class carrying its id in
 * CmdAttribute plus Up/Down payload classes. Payloads hold no logic. PackageConverter writes their
 * public fields in declaration order, so adding, removing, reordering or retyping a field changes
 * the bytes on both ends. Nested types such as PlayerHero are shared by several payloads, so
 * changing one changes every message that contains it.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	/// <summary>
	/// Guild message ids as GuildProxy names them.
	/// </summary>
	public enum ProtocallCommandType
	{
		/// <summary>
		/// Where a value also appears in a CmdAttribute below, the two match; for example,
		/// GuildPlayerInfo 30027 pairs with Guild_player_infoCmd. The two rank ids sit outside the
		/// 30000 range.
		/// </summary>
		GetGuildOneselfInfo = 30000,
		CreatGuild = 30001,
		JoinGuild = 30002,
		CancelJoinGuild = 30003,
		GetAllGuildList = 30004,
		QuitGuild = 30007,
		TransferOwer = 30008,
		GetGuildInfo = 30010,
		GetGuildPlayerInfo = 30011,
		PulibshNotice = 30012,
		GuildMembers = 30013,
		DeleteGuildMember = 30014,
		AddGuildMember = 30015,
		SetGuildManager = 30016,
		CancelGuildManager = 30017,
		GetGuildRank = 21002,
		GetGuildPlayerRank = 21003,
		GetAppliedGuild = 30024,
		GetAppliedMember = 30025,
		RefusalGuildMember = 30026,
		GuildPlayerInfo = 30027,
		GuildFightInfo = 30030,
		GuildFightOffenive = 30031,
		GuildFightCancelLocking = 30033,
		GuildFightStatistics = 30034,
		GuildFight = 30035,
		GuildFightVideo = 30036,
		GetGuildFightTime = 30039,
		SetGuildApplyMode = 30043,
	}

	#region 自己所在公会的信息 30000
	[CmdAttribute(30000, typeof(Guild_oneself_infoDown), "guild of oneself", true)]
	public class Guild_oneself_infoCmd : Command
	{
		public Guild_oneself_infoCmd() { }
	}

	/// <summary>
	/// guildId 0 means no guild; office follows GuildMemberOffice.
	/// </summary>
	public class Guild_oneself_infoDown
	{
		/// <summary>
		/// guildId is a long (8 bytes). office here is an int (4 bytes), while
		/// Guild_player_infoDown and EnemyPlayerInfo send office as a single byte.
		/// </summary>
		public long guildId;
		public string guildName;
		public int office;
		public int point;
		public int robPoint;
		public int atkTime;
		public int atkTimes;
		public int buffAdd;
	}
	#endregion

	#region 申请 30024-30026
	[CmdAttribute(30024, typeof(Get_applied_guildsDown[]), "guilds applied to", true)]
	public class Get_applied_guildsCmd : Command
	{
		public Get_applied_guildsCmd() { }
	}

	public class Get_applied_guildsDown
	{
		public long guild_id;
	}

	[CmdAttribute(30025, typeof(Get_applied_memberDowm), "players applying to the guild", true)]
	public class Get_applied_memberCmd : Command
	{
		public Get_applied_memberCmd() { }
	}

	public class Get_applied_memberDowm
	{
		/// <summary>
		/// memberInfos comes before applyStep, so applyStep is the last byte, after all the applier
		/// entries.
		/// </summary>
		public AppliedMemberInfo[] memberInfos;
		public byte applyStep;
	}

	public class AppliedMemberInfo
	{
		/// <summary>
		/// Each applier takes 1 presence byte + 8 + (4 + name bytes) + 4 + 4, so a 3-byte name
		/// gives 24 bytes.
		/// </summary>
		public long player_id;
		public string player_name;
		public int player_lv;
		public int player_power;
	}

	[CmdAttribute(30026, null, "refuse applying players", true)]
	public class Refusal_guild_memberCmd : Command
	{
		public Refusal_guild_memberCmd() { }
	}

	/// <summary>
	/// An empty list refuses every applier.
	/// </summary>
	public class Refusal_guild_memberUp
	{
		/// <summary>
		/// An empty list is sent as just a 4-byte zero count.
		/// </summary>
		public long[] player_id;
	}
	#endregion

	#region 玩家公会属性 30027
	[CmdAttribute(30027, typeof(Guild_player_infoDown), "guild info of a player", true)]
	public class Guild_player_infoCmd : Command
	{
		public Guild_player_infoCmd() { }
	}

	public class Guild_player_infoUp
	{
		/// <summary>
		/// type is one byte, and Guild_player_infoDown sends it back in the same position, right
		/// after player_id.
		/// </summary>
		public long player_id;
		public byte type;
	}

	/// <summary>
	/// type echoes the GuildMemberInfoType asked for; office is 0 for an applier.
	/// </summary>
	public class Guild_player_infoDown
	{
		/// <summary>
		/// Example size: the name "Ann" and two heroes make 8 + 1 + 7 + 16 + 1 + 4 + 2 × 25 = 87
		/// bytes, where each hero is a presence byte and six ints.
		/// </summary>
		public long player_id;
		public byte type;
		public string player_name;
		public int player_icon;
		public int player_lv;
		public int player_power;
		public int player_vip;
		public byte office;
		public PlayerHero[] heroes;
	}
	#endregion

	#region 公会战 30030-30036
	[CmdAttribute(30030, typeof(Guild_fight_infoDown), "guild fight info", true)]
	public class Guild_fight_infoCmd : Command
	{
		public Guild_fight_infoCmd() { }
	}

	/// <summary>
	/// type 3: the fight is on, 5: the guild is not in it. Times are seconds left.
	/// </summary>
	public class Guild_fight_infoDown
	{
		public byte type;
		public long fightStartTime;
		public long endTime;
		public byte rewardsIndex;
		public int rewardsRemain;
		public int guildPoint;
		public long enemyGuildId;
		public string enemyGuildName;
		public int rank;
		/// <summary>
		/// The variable-length enemy list comes last; each entry is its own flagged object with a
		/// nested hero array.
		/// </summary>
		public EnemyPlayerInfo[] enemyPlayerInfo;
	}

	/// <summary>
	/// canFight follows GuildManager.GuildFightEnemyStatus; office 1 is the owner.
	/// </summary>
	public class EnemyPlayerInfo
	{
		public long playerId;
		public string nickname;
		/// <summary>
		/// icon is a short here, so 2 bytes, unlike the int player_icon in Guild_player_infoDown.
		/// </summary>
		public short icon;
		public int level;
		public int power;
		public int point;
		public byte office;
		public byte canFight;
		public int buff;
		/// <summary>
		/// Field names never reach the bytes, only position and type, so heors here and heroes in
		/// Guild_player_infoDown have the same layout.
		/// </summary>
		public PlayerHero[] heors;
	}

	public class PlayerHero
	{
		/// <summary>
		/// Six ints make 24 bytes per hero, and this layout is shared by every payload that holds a
		/// PlayerHero.
		/// </summary>
		public int cfg_id;
		public int level;
		public int star;
		public int color;
		public int hp;
		public int hp_limit;
	}

	[CmdAttribute(30031, null, "lock a guild fight target", true)]
	public class Guild_fight_offensiveCmd : Command
	{
		public Guild_fight_offensiveCmd() { }
	}

	public class Guild_fight_offensiveUp
	{
		public long playerId;
	}

	[CmdAttribute(30032, typeof(GuildFightOverDown), "guild fight over", true)]
	public class GuildFightOverCmd : Command
	{
		public GuildFightOverCmd() { }
	}

	/// <summary>
	/// fightResult 1 is a win; video is the saved battle.
	/// </summary>
	public class GuildFightOverUp
	{
		public byte fightResult;
		public WinPlayerList[] winPlayerList;
		public LostPlayerList[] lostPlayerList;
		/// <summary>
		/// byte[] is treated like any other array: a 4-byte count, then one byte per element.
		/// </summary>
		public byte[] video;
	}

	public class GuildFightOverDown
	{
		public int resourcePoints;
	}

	[CmdAttribute(30033, null, "cancel the locked target", true)]
	public class Guild_fight_cancel_lockingCmd : Command
	{
		public Guild_fight_cancel_lockingCmd() { }
	}

	/// <summary>
	/// This is the same single long as Guild_fight_offensiveUp, so both bodies are 8 bytes.
	/// </summary>
	public class Guild_fight_cancel_locking
	{
		public long playerId;
	}

	[CmdAttribute(30034, typeof(Guild_fight_statistics[]), "guild fight statistics", true)]
	public class Guild_fight_statisticsCmd : Command
	{
		public Guild_fight_statisticsCmd() { }
	}

	/// <summary>
	/// result 1 is a win; video_time_stamp names the replay for 30036.
	/// </summary>
	public class Guild_fight_statistics
	{
		public string offensiveName;
		public string defendName;
		public byte result;
		public int plunderRes;
		public long video_time_stamp;
	}

	[CmdAttribute(30035, typeof(Guild_FightDown), "start the guild fight", true)]
	public class Guild_FightCmd : Command
	{
		public Guild_FightCmd() { }
	}

	public class Guild_FightUp
	{
		public long playerId;
		/// <summary>
		/// heroIds follows the 8-byte target id as an int count followed by the ids.
		/// </summary>
		public int[] heroIds;
	}

	public class Guild_FightDown
	{
		public Opp_heroes[] opp_heroes;
		public Expedition_reward[] expedition_reward;
	}

	[CmdAttribute(30036, typeof(GuildFightVideoDown), "guild fight video", true)]
	public class GuildFightVideoCmd : Command
	{
		public GuildFightVideoCmd() { }
	}

	public class GuildFightVideoUp
	{
		/// <summary>
		/// This is a long, like Guild_fight_statistics.video_time_stamp, so a value from the
		/// statistics list can be sent back unchanged.
		/// </summary>
		public long videoTimeStamp;
	}

	public class GuildFightVideoDown
	{
		/// <summary>
		/// The battle comes back as a count plus raw bytes, the same shape as
		/// GuildFightOverUp.video.
		/// </summary>
		public byte[] video;
	}
	#endregion

	#region 推送 30037-30044
	[CmdAttribute(30037, typeof(GuildUpdatePowreDown), "guild power updated", true)]
	public class GuildUpdatePowreCmd : Command
	{
		public GuildUpdatePowreCmd() { }
	}

	public class GuildUpdatePowreDown
	{
		public int power;
	}

	[CmdAttribute(30038, typeof(GuildBeRemovedDown), "removed from the guild", true)]
	public class GuildBeRemovedCmd : Command
	{
		public GuildBeRemovedCmd() { }
	}

	/// <summary>
	/// Has no fields, so the body is zero bytes.
	/// </summary>
	public class GuildBeRemovedDown
	{
	}

	[CmdAttribute(30039, typeof(Guild_FightTimeDown), "guild fight time", true)]
	public class Guild_FightTimeCmd : Command
	{
		public Guild_FightTimeCmd() { }
	}

	/// <summary>
	/// Seconds left until the fight starts and ends, and the rewards step.
	/// </summary>
	public class Guild_FightTimeDown
	{
		/// <summary>
		/// Two longs, then a byte and an int: 21 bytes in all.
		/// </summary>
		public long RemainStart;
		public long RemainOver;
		public byte rewardsIndex;
		public int rewardsRemain;
	}

	[CmdAttribute(30040, typeof(GuildGetAppliersNumDown), "number of appliers", true)]
	public class GuildGetAppliersNumCmd : Command
	{
		public GuildGetAppliersNumCmd() { }
	}

	public class GuildGetAppliersNumDown
	{
		public int num;
		public byte step;
	}

	[CmdAttribute(30041, typeof(GuildUpdateOppGuildResourcesDown), "opponent guild resources", true)]
	public class GuildUpdateOppGuildResourcesCmd : Command
	{
		public GuildUpdateOppGuildResourcesCmd() { }
	}

	/// <summary>
	/// type 3: the fight is on.
	/// </summary>
	public class GuildUpdateOppGuildResourcesDown
	{
		public byte type;
		public string oppGuildName;
		public int resources;
		public int rank;
	}

	[CmdAttribute(30042, typeof(GuildFightStatusDown), "guild fight status", true)]
	public class GuildFightStatusCmd : Command
	{
		public GuildFightStatusCmd() { }
	}

	/// <summary>
	/// type 5: the guild is not in the fight.
	/// </summary>
	public class GuildFightStatusDown
	{
		public byte type;
		/// <summary>
		/// These are the same timing fields as in Guild_FightTimeDown, shifted by the leading type
		/// byte.
		/// </summary>
		public long startRemain;
		public long endRemain;
		public byte rewardsIndex;
		public int rewardsRemain;
	}

	[CmdAttribute(30043, null, "set guild apply mode", true)]
	public class SetGuildApplyModeCmd : Command
	{
		public SetGuildApplyModeCmd() { }
	}

	public class SetGuildApplyModeUp
	{
		/// <summary>
		/// One byte; GetGuildApplyModeDown returns the same one-byte layout.
		/// </summary>
		public byte autoAgree;
	}

	[CmdAttribute(30044, typeof(GetGuildApplyModeDown), "get guild apply mode", true)]
	public class GetGuildApplyModeCmd : Command
	{
		public GetGuildApplyModeCmd() { }
	}

	public class GetGuildApplyModeDown
	{
		public byte autoAgree;
	}
	#endregion
}
