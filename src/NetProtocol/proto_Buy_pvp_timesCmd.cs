/*
 * Declares command 21006 and the two-int Buy_pvp_timesDown class that its attribute names as its
 * type.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(21006, typeof(Buy_pvp_timesDown), " 购买pvp次数", true)]
	public class Buy_pvp_timesCmd : Command
	{
		public Buy_pvp_timesCmd()
		{
		}
	}

	public class Buy_pvp_timesDown
	{
		public int pvp_times;

		public int pvp_buy_times;
	}
}
