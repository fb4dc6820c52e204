/*
 * Declares command 25000 with a null type, and InvitationCodeUp, which holds one string code.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(25000, null, "邀请码", true)]
	public class InvitationCodeUpCmd : Command
	{
		public InvitationCodeUpCmd()
		{
		}
	}

	public class InvitationCodeUp
	{
		public string code;
	}
}
