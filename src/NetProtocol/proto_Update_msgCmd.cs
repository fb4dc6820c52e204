/*
 * Declares command 28004, which names an array of Get_msgDown. It also declares Get_msg_list,
 * which wraps those same entries with a byte chatTimes and is named by command 28002.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(28004, typeof(Get_msgDown[]), "update chat msg", true)]
	public class Update_msgCmd : Command
	{
		public Update_msgCmd()
		{
		}
	}

	public class Update_msg
	{
		public byte type;
	}

	public class Get_msg_list
	{
		public byte chatTimes;

		public Get_msgDown[] chatList;
	}

	public class Get_msgDown
	{
		public byte type;

		public byte subtype;

		public string icon;

		public string name;

		public short level;

		public string content;

		public int time;

		public string nametwo;

		public int leveltwo;

		public int icontwo;

		public long fightId;

		public bool isWin;
	}
}
