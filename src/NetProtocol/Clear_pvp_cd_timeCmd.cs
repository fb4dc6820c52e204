/*
 * Declares an empty Command subclass tagged with id 22004 and a null type.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(22004, null, "清除pvp的cd时间", true)]
	public class Clear_pvp_cd_timeCmd : Command
	{
		public Clear_pvp_cd_timeCmd()
		{
		}
	}
}
