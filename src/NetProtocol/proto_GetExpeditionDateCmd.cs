/*
 * Groups seven commands, numbered 26000 to 26006, with the data classes their attributes name and
 * the Up classes declared beside them. Each command class is empty and carries only its
 * CmdAttribute. That attribute's second argument is a Down class, an array of one (26006), or null
 * (26002 and 26005). No attribute shown here names an Up class, so anything sending one must match
 * it to its command by its own means. Nested arrays reach further classes: Expedition_FightDown
 * holds Opp_heroes entries with skill and equipment arrays, and ExpeditionFightResultUp holds
 * separate winning and losing hero lists.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(26000, typeof(GetExpeditionDateDown), "远征数据", true)]
	public class GetExpeditionDateCmd : Command
	{
		public GetExpeditionDateCmd()
		{
		}
	}

	public class GetExpeditionDateDown
	{
		public short currentLevel;

		public short remaindCount;

		public UsedHeroList[] usedHeroList;

		public int[] levelRewardMoney;

		public short getRewardCount;
	}

	public class UsedHeroList
	{
		public int heroTplId;

		public int heroHp;

		public short heroMp;

		public int maxHp;
	}

	[CmdAttribute(26001, typeof(UpdateExpeditionDateDown), "更新远征关卡数据", true)]
	public class UpdateExpeditionHeroDateCmd : Command
	{
		public UpdateExpeditionHeroDateCmd()
		{
		}
	}

	/// <summary>
	/// Holds only the currentLevel and getRewardCount fields of GetExpeditionDateDown, with the
	/// same short widths.
	/// </summary>
	public class UpdateExpeditionDateDown
	{
		public short currentLevel;

		public short getRewardCount;
	}

	[CmdAttribute(26002, null, "重置远征", true)]
	public class ResetExpeditionDataCmd : Command
	{
		public ResetExpeditionDataCmd()
		{
		}
	}

	[CmdAttribute(26003, typeof(CheckExpeditionHeroDateDown), "查看关卡英雄队伍", true)]
	public class CheckExpeditionHeroDateCmd : Command
	{
		public CheckExpeditionHeroDateCmd()
		{
		}
	}

	public class CheckExpeditionHeroDateUp
	{
		public short level;
	}

	public class CheckExpeditionHeroDateDown
	{
		public short level;

		public long playerId;

		public short icon;

		public int playerLevel;

		public string playerName;

		public EnemyHeroList[] otherHeroList;

		public string guildName;
	}

	public class EnemyHeroList
	{
		public int heroTplId;

		public int heroLevel;

		public byte heroStar;

		public int heroGrade;

		public int heroCurrentHp;

		public int heroMaxHp;
	}

	[CmdAttribute(26004, typeof(Expedition_FightDown), "发起远征战斗", true)]
	public class Expedition_FightCmd : Command
	{
		public Expedition_FightCmd()
		{
		}
	}

	public class Expedition_FightUp
	{
		public int[] fightHeroList;
	}

	public class Expedition_FightDown
	{
		public Opp_heroes[] opp_heroes;

		public Expedition_reward[] expedition_reward;
	}

	public class Opp_heroes
	{
		public long hero_player_id;

		public int hero_id;

		public int hero_grade;

		public int hero_star;

		public byte hero_lv;

		public Hero_skills[] hero_skills;

		public Hero_equips[] hero_equips;

		public int hero_hp;

		public int hero_max_hp;

		public int hero_mp;
	}

	public class Hero_skills
	{
		public byte hero_skill_pos;

		public int hero_skill_id;
	}

	/// <summary>
	/// Same layout as PVP_Hero_equips, except that the last int is named hero_ench_exp rather than
	/// hero_ench_lv.
	/// </summary>
	public class Hero_equips
	{
		public byte hero_equip_pos;

		public int hero_equip_id;

		public int hero_ench_exp;
	}

	public class Expedition_reward
	{
		public byte type;

		public int item_id;

		public int count;
	}

	[CmdAttribute(26005, null, "远征战斗结算", true)]
	public class ExpeditionFightResultCmd : Command
	{
		public ExpeditionFightResultCmd()
		{
		}
	}

	public class ExpeditionFightResultUp
	{
		public byte fightResult;

		public WinPlayerList[] winPlayerList;

		public LostPlayerList[] lostPlayerList;
	}

	/// <summary>
	/// Same four fields, widths and order as UsedHeroList (int, int, short, int), with the last
	/// field named heroMaxHp instead of maxHp.
	/// </summary>
	public class WinPlayerList
	{
		public int heroTplId;

		public int heroHp;

		public short heroMp;

		public int heroMaxHp;
	}

	public class LostPlayerList
	{
		public int heroTplId;
	}

	/// <summary>
	/// Unlike the other commands here, the attribute names an array type, so the type tied to 26006
	/// is a list of GetExpeditionRewardDown entries rather than one object.
	/// </summary>
	[CmdAttribute(26006, typeof(GetExpeditionRewardDown[]), "领取远征奖励", true)]
	public class GetExpeditionRewardCmd : Command
	{
		public GetExpeditionRewardCmd()
		{
		}
	}

	public class GetExpeditionRewardDown
	{
		public byte type;

		public int itemTplId;

		public int itemNum;
	}
}
