/*
 * Command 22003 passes a null type; its Up class pairs a byte result with a raw byte array.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(22003, null, "pvp战斗结算", true)]
	public class Pvp_fight_resultCmd : Command
	{
		public Pvp_fight_resultCmd()
		{
		}
	}

	public class Pvp_fight_resultUp
	{
		public byte is_win;

		public byte[] fight_data;
	}
}
