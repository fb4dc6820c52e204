/*
 * Command 28002 names Get_msg_list from the chat-update file, and Get_msgUp holds one byte.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(28002, typeof(Get_msg_list), "get chat msg", true)]
	public class Get_msgCmd : Command
	{
		public Get_msgCmd()
		{
		}
	}

	public class Get_msgUp
	{
		public byte type;
	}
}
