/*
 * Empty Command subclass tagged 22001, with a null type and its final attribute flag false.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(22001, null, "PVP查询剩余次数", false)]
	public class PVPCheckChallengeTime : Command
	{
		public PVPCheckChallengeTime()
		{
		}
	}
}
