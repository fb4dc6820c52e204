/*
 * Declares command 19005, which names an array of Update_mail_statusDown entries, each a long mail
 * id and a byte status.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(19005, typeof(Update_mail_statusDown[]), "server push mail's state to client if mail's state changed", true)]
	public class Update_mail_statusCmd : Command
	{
		public Update_mail_statusCmd()
		{
		}
	}

	public class Update_mail_statusDown
	{
		public long mail_id;

		public byte status;
	}
}
