/*
 * Declares the tutorial-progress and guide-logging messages as id-tagged commands and field-only
 * payloads, serialized in field order.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	#region 新手教程 33001-33003
	[CmdAttribute(33001, typeof(Get_toturial_processDown), "获取新手教程进度", true)]
	public class Get_toturial_processCmd : Command
	{
		public Get_toturial_processCmd() { }
	}

	/// <summary>
	/// The ToturialType values already completed.
	/// </summary>
	public class Get_toturial_processDown
	{
		/// <summary>
		/// An int count, then 4 bytes per completed value.
		/// </summary>
		public int[] process;
	}

	[CmdAttribute(33002, null, "完成新手教程", true)]
	public class Complete_toturialCmd : Command
	{
		public Complete_toturialCmd() { }
	}

	public class Complete_toturialUp
	{
		/// <summary>
		/// Carries one value per message, while Cover_toturialUp sends a whole list in the same
		/// layout as Get_toturial_processDown.
		/// </summary>
		public int process;
	}

	[CmdAttribute(33003, null, "覆盖新手教程", true)]
	public class Cover_toturialCmd : Command
	{
		public Cover_toturialCmd() { }
	}

	public class Cover_toturialUp
	{
		public int[] process;
	}
	#endregion

	#region 记录新手引导操作 66001
	[CmdAttribute(66001, null, "记录新手引导操作", true)]
	public class Record_guide_actionCmd : Command
	{
		public Record_guide_actionCmd() { }
	}

	public class Record_guide_actionUp
	{
		/// <summary>
		/// A short, so the step goes out as 2 bytes.
		/// </summary>
		public short step;
	}
	#endregion
}
