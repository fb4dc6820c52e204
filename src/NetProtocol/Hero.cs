using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	#region 更新英雄 64001
	[CmdAttribute(64001, typeof(Update_heroDown[]), "更新英雄", true)]
	public class Update_heroCmd : Command
	{
		public Update_heroCmd() { }
	}

	/// <summary>
	/// One hero's state; skills holds the four skill levels, equip_grades and equip_exps the six
	/// equipment slots in order.
	/// </summary>
	public class Update_heroDown
	{
		public int id;
		public short level;
		public int exp;
		public int star;
		public int grade;
		public int[] skills;
		public int[] equip_grades;
		public int[] equip_exps;
	}
	#endregion

	#region 更新队伍 64004
	[CmdAttribute(64004, null, "更新队伍", true)]
	public class Update_teamCmd : Command
	{
		public Update_teamCmd() { }
	}

	public class Update_teamUp
	{
		public int[] hero_id;
		public int team_power;
	}
	#endregion

	#region 扣除英雄技能点 64009
	[CmdAttribute(64009, null, "扣除英雄技能点", true)]
	public class Update_SkillCmd : Command
	{
		public Update_SkillCmd() { }
	}

	/// <summary>
	/// index is the skill slot counted from 1.
	/// </summary>
	public class Update_SkillUp
	{
		public int id;
		public byte index;
	}
	#endregion

	#region 武将晋升 64010 / 进化 64011
	[CmdAttribute(64010, typeof(Advance_Good_Info), "武将晋升", true)]
	public class ApplyForAdvanceCmd : Command
	{
		public ApplyForAdvanceCmd() { }
	}

	public class ApplyForAdvanceUp
	{
		public int id;
	}

	/// <summary>
	/// good_info lists the goods given back on promotion.
	/// </summary>
	public class Advance_Good_Info
	{
		public int id;
		public int[] good_info;
	}

	/// <summary>
	/// Both the request and the reply: the hero id.
	/// </summary>
	[CmdAttribute(64011, typeof(ApplyForEvolution), "武将进化", true)]
	public class ApplyForEvolutionCmd : Command
	{
		public ApplyForEvolutionCmd() { }
	}

	public class ApplyForEvolution
	{
		public int id;
	}
	#endregion

	#region 技能点 64012 / 64015
	[CmdAttribute(64012, typeof(Update_timeDown), "刷新武将技能箱时间", true)]
	public class Update_timeCmd : Command
	{
		public Update_timeCmd() { }
	}

	/// <summary>
	/// point is the skill points held, time the seconds until the next one.
	/// </summary>
	public class Update_timeDown
	{
		public int point;
		public int time;
		public int buyTimes;
	}

	[CmdAttribute(64015, typeof(Update_BuyDown), "直接购买技能", true)]
	public class Update_BuyCmd : Command
	{
		public Update_BuyCmd() { }
	}

	public class Update_BuyDown
	{
		public int points;
		public int times;
	}
	#endregion

	#region 获得英雄 64013
	[CmdAttribute(64013, typeof(Get_heroDown), "获得英雄", true)]
	public class Get_heroCmd : Command
	{
		public Get_heroCmd() { }
	}

	public class Get_heroUp
	{
		public int id;
	}

	public class Get_heroDown
	{
		public int[] id;
	}
	#endregion

	#region 体力 64016 / 64017
	[CmdAttribute(64016, typeof(UpdatePhysicalStrength), "更新玩家体力", true)]
	public class UpdatePhysicalStrengthCmd : Command
	{
		public UpdatePhysicalStrengthCmd() { }
	}

	[CmdAttribute(64017, typeof(UpdatePhysicalStrength), "扣除玩家体力", true)]
	public class SubtractPhysicalStrengthCmd : Command
	{
		public SubtractPhysicalStrengthCmd() { }
	}

	public class UpdatePhysicalStrength
	{
		public int physicalStrength;
		public int lastUpdateTime;
	}
	#endregion
}
