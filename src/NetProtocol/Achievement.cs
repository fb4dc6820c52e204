/*
 * Declares the achievement messages: command classes tagged with their ids, and payload classes
 * whose public fields, in order, form their bytes under PackageConverter.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	#region 更新成就 31001
	[CmdAttribute(31001, typeof(Update_achievementDown[]), "更新成就", true)]
	public class Update_achievementCmd : Command
	{
		public Update_achievementCmd() { }
	}

	/// <summary>
	/// One achievement or task; id is its task_id in the task table.
	/// </summary>
	public class Update_achievementDown
	{
		/// <summary>
		/// Each entry is 9 bytes of fields (int, byte, int), plus the presence byte when read as an
		/// array item.
		/// </summary>
		public int id;
		public byte status;
		public int progress;
	}
	#endregion

	#region 领取成就 31002
	[CmdAttribute(31002, typeof(Ling_achievementDown), "领取成就", true)]
	public class Ling_achievementCmd : Command
	{
		public Ling_achievementCmd() { }
	}

	public class Ling_achievementUp
	{
		/// <summary>
		/// Several ids go in one message: an int count, then 4 bytes per id.
		/// </summary>
		public int[] id;
	}

	public class Ling_achievementDown
	{
		public byte result;
	}
	#endregion

	#region 点评成就 31003
	[CmdAttribute(31003, typeof(Dian_achievementDown), "点评成就", true)]
	public class Dian_achievementCmd : Command
	{
		public Dian_achievementCmd() { }
	}

	/// <summary>
	/// Has no fields, so its body is zero bytes.
	/// </summary>
	public class Dian_achievementDown
	{
	}
	#endregion
}
