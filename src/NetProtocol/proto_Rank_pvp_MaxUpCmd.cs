/*
 * Declares command 21009 and Rank_pvp_MaxDown, a class of two int fields.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(21009, typeof(Rank_pvp_MaxDown), " 最高历史排名", true)]
	public class Rank_pvp_MaxCmd : Command
	{
		public Rank_pvp_MaxCmd()
		{
		}
	}

	public class Rank_pvp_MaxDown
	{
		public int pvp_rankTimes;

		public int pvp_diamond;
	}
}
