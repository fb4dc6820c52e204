/*
 * Command 21011 names Rank_pvp_winCountDown, whose only field is a byte array.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(21011, typeof(Rank_pvp_winCountDown), " PVP胜利次数", true)]
	public class Rank_pvp_winCountCmd : Command
	{
		public Rank_pvp_winCountCmd()
		{
		}
	}

	public class Rank_pvp_winCountDown
	{
		public byte[] winCount;
	}
}
