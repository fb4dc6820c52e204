/*
 * Declares the activity commands 35001 to 35003. CmdAttribute ties the list and update commands to
 * arrays of UpdateActivityDown, and ties the claim command to ClaimActivityRewardsDown.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	#region 琉璃常驻活动 35001-35003
	[CmdAttribute(35001, typeof(UpdateActivityDown[]), "活动列表", true)]
	public class GetActivityListCmd : Command
	{
		public GetActivityListCmd() { }
	}

	/// <summary>
	/// Tied to the same UpdateActivityDown array type as 35001.
	/// </summary>
	[CmdAttribute(35002, typeof(UpdateActivityDown[]), "更新活动", true)]
	public class UpdateActivityCmd : Command
	{
		public UpdateActivityCmd() { }
	}

	/// <summary>
	/// status follows NewActivityManager.ActivityStatus; leftSeconds counts from receipt.
	/// </summary>
	public class UpdateActivityDown
	{
		public int id;
		public byte status;
		public int progress;
		public int leftSeconds;
		public int[] pickedRewards;
	}

	[CmdAttribute(35003, typeof(ClaimActivityRewardsDown), "领取活动奖励", true)]
	public class ClaimActivityRewardsCmd : Command
	{
		public ClaimActivityRewardsCmd() { }
	}

	public class ClaimActivityRewardsUp
	{
		public int id;
		public int progress;
	}

	/// <summary>
	/// Any result but RESULT_SENT means the rewards were claimed already.
	/// </summary>
	public enum ClaimActivityRewardsResult : byte
	{
		RESULT_SENT = 0,
	}

	public class ClaimActivityRewardsDown
	{
		/// <summary>
		/// Only RESULT_SENT (0) has a name, so any other byte is an unnamed enum value.
		/// </summary>
		public ClaimActivityRewardsResult result;
	}
	#endregion
}
