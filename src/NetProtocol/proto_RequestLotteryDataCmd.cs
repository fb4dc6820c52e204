/*
 * Declares command 23001 and RequestLotteryData: a free count, two int timestamp fields, one
 * weekly hero id and an array of daily hero ids.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(23001, typeof(RequestLotteryData), "抽奖道具信息", true)]
	public class RequestLotteryDataCmd : Command
	{
		public RequestLotteryDataCmd()
		{
		}
	}

	public class RequestLotteryData
	{
		public int freeCount;

		public int goldTimestamp;

		public int diamondTimestamp;

		public int weeklyHeroId;

		public int[] dailyHeroIds;
	}
}
