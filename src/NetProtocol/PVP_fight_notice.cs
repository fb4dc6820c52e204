/*
 * Empty Command subclass tagged 21008, with a null type and its final flag true.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(21008, null, "Pvp被打提示", true)]
	public class PVP_fight_notice : Command
	{
		public PVP_fight_notice()
		{
		}
	}
}
