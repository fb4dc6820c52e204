/*
 * Declares commands 21004, 21007 and 21010 with their data classes; the first two pass false as
 * the final attribute argument. Player_list_hero holds the same seven fields as Player_list, in
 * the same order, plus an array of Player_pet_list. Command 21010 names an array of that same
 * Player_pet_list class.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(21004, typeof(Pvp_player_infoDown), "PVP玩家信息", false)]
	public class Pvp_player_infoCmd : Command
	{
		public Pvp_player_infoCmd()
		{
		}
	}

	public class Pvp_player_infoDown
	{
		/// <summary>
		/// pvp_times is an int here, as it is in Buy_pvp_timesDown, next to the int max and
		/// interval fields.
		/// </summary>
		public int pvp_times;

		public int pvp_max_time;

		public int pvp_internal_time;

		public Player_list_hero[] pvp_fight_players;

		public int pvp_rank;

		public int buy_pvp_time;
	}

	public class Player_list_hero
	{
		public string nickname;

		public int power;

		public long player_id;

		public int player_level;

		public int rank;

		public int win_count;

		public int playerIcon;

		public Player_pet_list[] player_pet_list;
	}

	[CmdAttribute(21007, typeof(Pvp_rank_dataDown), " 玩家等级和战斗力排行", false)]
	public class Player_rankCmd : Command
	{
		public Player_rankCmd()
		{
		}
	}

	public class Pvp_rank_dataDown
	{
		public Player_list[] rank_player_list;
	}

	public class Player_list
	{
		public string nickname;

		public int power;

		public long player_id;

		public int player_level;

		public int rank;

		public int win_count;

		public int playerIcon;
	}

	[CmdAttribute(21010, typeof(Player_pet_list[]), "玩家排行英雄详细信息", true)]
	public class Pvp_PlayerPetCmd : Command
	{
		public Pvp_PlayerPetCmd()
		{
		}
	}

	public class Pvp_PlayerPet_dataUp
	{
		public long playerId;
	}

	public class Player_pet_list
	{
		public int cfg_pet_id;

		public int grade;

		public int hero_level;

		public int star;

		public int queue;
	}
}
