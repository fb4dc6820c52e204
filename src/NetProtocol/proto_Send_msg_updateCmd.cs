/*
 * Declares command 28001, whose Down class holds one byte, and the Up class for an outgoing
 * message that includes a fight id and a win flag.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(28001, typeof(Send_msg_down), "send msg", true)]
	public class Send_msg_updateCmd : Command
	{
		public Send_msg_updateCmd()
		{
		}
	}

	public class Send_msg_down
	{
		public byte chatTimes;
	}

	public class Send_msg_updateUp
	{
		public byte type;

		public byte subtype;

		public string content;

		public string name;

		public int level;

		public int icon;

		public long fightId;

		public bool isWin;
	}
}
