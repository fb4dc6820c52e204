/*
 * Declares commands 27000 to 27004 and their data classes. 27000 and 27001 name Down classes with
 * identical fields (type_id, remain_time, times). 27002 names an array of reward entries, 27003
 * names none, and 27004 names a one-byte class.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(27000, typeof(Get_copy_active_dataDown), "拉取活动副本战斗", true)]
	public class Get_copy_active_dataCmd : Command
	{
		public Get_copy_active_dataCmd()
		{
		}
	}

	/// <summary>
	/// type_id is a byte here and in both Down classes, so it only carries values from 0 to 255.
	/// </summary>
	public class Get_copy_active_dataUp
	{
		public byte type_id;
	}

	public class Get_copy_active_dataDown
	{
		public byte type_id;

		public int remain_time;

		public short times;
	}

	[CmdAttribute(27001, typeof(Update_copy_active_dataDown), "更新活动副本战斗", true)]
	public class Update_copy_active_dataCmd : Command
	{
		public Update_copy_active_dataCmd()
		{
		}
	}

	public class Update_copy_active_dataDown
	{
		public byte type_id;

		public int remain_time;

		public short times;
	}

	[CmdAttribute(27002, typeof(Copy_active_fight_startDown[]), "发起活动副本战斗", true)]
	public class Copy_active_fight_startCmd : Command
	{
		public Copy_active_fight_startCmd()
		{
		}
	}

	/// <summary>
	/// The int heros array has the same element type as fightHeroList in the expedition and PVP
	/// battle Up classes.
	/// </summary>
	public class Copy_active_fight_startUp
	{
		public int copy_id;

		public int[] heros;
	}

	public class Copy_active_fight_startDown
	{
		public byte reward_type;

		public int reward_id;

		public int reward_num;
	}

	[CmdAttribute(27003, null, "活动副本战斗结算", true)]
	public class Copy_active_fight_overCmd : Command
	{
		public Copy_active_fight_overCmd()
		{
		}
	}

	public class Copy_active_fight_overUp
	{
		public byte fight_result;
	}

	[CmdAttribute(27004, typeof(Get_copy_active_dayDown), "获取今天是星期几", true)]
	public class Get_copy_active_dayCmd : Command
	{
		public Get_copy_active_dayCmd()
		{
		}
	}

	public class Get_copy_active_dayDown
	{
		public byte day;
	}
}
