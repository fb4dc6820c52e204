/*
 * Declares command 22002, an Up class holding an opponent id and a hero id array, and a Down
 * class. The Down class holds two sets of player name, icon and level, an exp int, and the
 * opponent heroes with their skill and equipment arrays.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(22002, typeof(Request_pvp_battleDown), "pvp战斗进入", true)]
	public class Request_pvp_battleCmd : Command
	{
		public Request_pvp_battleCmd()
		{
		}
	}

	public class Request_pvp_battleUp
	{
		public long opp_player_id;

		public int[] fightHeroList;
	}

	public class Request_pvp_battleDown
	{
		public long opp_player_id;

		public string playerName1;

		public string playerName2;

		public short playerIcon1;

		public short playerIcon2;

		/// <summary>
		/// Levels are bytes here, so values above 255 cannot be carried, while the icons beside
		/// them are shorts.
		/// </summary>
		public byte playerLevel1;

		public byte playerLevel2;

		public int addExp;

		public PVP_Opp_heroes[] opp_heroes;
	}

	public class PVP_Opp_heroes
	{
		public int hero_id;

		public int hero_grade;

		public int hero_star;

		public byte hero_lv;

		public PVP_Hero_skills[] hero_skills;

		public PVP_Hero_equips[] hero_equips;
	}

	public class PVP_Hero_skills
	{
		public byte hero_skill_pos;

		public int hero_skill_id;
	}

	public class PVP_Hero_equips
	{
		public byte hero_equip_pos;

		public int hero_equip_id;

		public int hero_ench_lv;
	}
}
