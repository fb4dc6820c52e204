/*
 * Declares an empty Command subclass tagged with id 28005 and a null type.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(28005, null, "close chat msg", true)]
	public class CloseChatCmd : Command
	{
		public CloseChatCmd()
		{
		}
	}
}
