/*
 * Declares command 24001. Its Down class, a single byte array, is also named by command 28003.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(24001, typeof(Request_fight_dataDown), "PVP请求战报", true)]
	public class Request_fight_dataCmd : Command
	{
		public Request_fight_dataCmd()
		{
		}
	}

	public class Request_fight_dataUp
	{
		public long fight_data_id;
	}

	public class Request_fight_dataDown
	{
		public byte[] fight_data;
	}
}
